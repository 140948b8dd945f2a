using System;
using System.Windows.Forms;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Opens the migration dialog for the library whose GUID the command's parameter string names
    /// as "ImportLibraryGuid".
    /// </summary>
    public class Presenter
    {
        public void Show(string parameters)
        {
            // Any failure is shown to the user in a message box instead of reaching the host.
            try
            {
                string importLibraryGuid = string.Empty;
                // If "ImportLibraryGuid" is absent, the GUID stays empty and the dialog lists every
                // registered library.
                DXP.Utils.GetParamterValue(parameters, "ImportLibraryGuid", ref importLibraryGuid);
                Views.MainServerDialogForm dialog = new Views.MainServerDialogForm(importLibraryGuid);
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

}
