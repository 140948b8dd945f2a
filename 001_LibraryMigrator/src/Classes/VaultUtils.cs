using DXP;
using System.Runtime.InteropServices;

namespace LibraryMigrator.Classes
{
    public static class VaultUtils
    {
        /// <summary>
        /// Subscribes the handler to a new callback object that the vault calls when an async
        /// operation completes.
        /// </summary>
        public static IEDM_AsyncCallback CreateAsyncCallback(VaultCallbackHandler handler)
        {
            var result = new AsyncVaultCallback();

            result.OnRecieveResult += handler;

            return result;
        }
    }

    /// <summary>
    /// AutoDispatch together with DispId(1664) lets COM callers invoke HandleResult by dispatch ID.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AsyncVaultCallback : IEDM_AsyncCallback
    {
        public event VaultCallbackHandler OnRecieveResult;

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.Runtime.InteropServices.DispId(1664)]
        public void HandleResult(object argResult)
        {
            if (this.OnRecieveResult!=null)
            {
                this.OnRecieveResult(argResult);
            }
        }
    }
}
