/*
 * Wraps a VaultCallbackHandler in a COM-visible IEDM_AsyncCallback object. Each HandleResult call
 * forwards its result to the subscribed handlers.
 */
using DXP;
using System.Runtime.InteropServices;

namespace LibraryMigrator.Classes
{
    public static class VaultUtils
    {
        public static IEDM_AsyncCallback CreateAsyncCallback(VaultCallbackHandler handler)
        {
            var callback = new AsyncVaultCallback();

            callback.OnReceiveResult += handler;

            return callback;
        }
    }

    /// <summary>
    /// AutoDispatch exposes the class to COM clients through a late-bound dispatch interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AsyncVaultCallback : IEDM_AsyncCallback
    {
        public event VaultCallbackHandler OnReceiveResult;

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DispId(1664)]
        public void HandleResult(object argResult)
        {
            // Does nothing when no handler is subscribed.
            if (this.OnReceiveResult!=null)
            {
                this.OnReceiveResult(argResult);
            }
        }
    }
}
