using System;
using System.Windows.Forms;

using CSharpPlugin;



namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Opens the migration dialog for the library request named in the add-in's parameter string.
    /// </summary>
    public class Presenter
    {
        public void Show(string parameters)
        {
            // Any failure is shown to the user in a message box instead of reaching the host.
            try
            {
                string requestIdFilePath = string.Empty;
                // If "ImportLibraryGuid" is absent, the path stays empty and the dialog is still
                // opened with an empty request.
                DXP.Utils.GetParamterValue(parameters, "ImportLibraryGuid", ref requestIdFilePath);
                Views.MainServerDialogForm dialog = new Views.MainServerDialogForm(requestIdFilePath);
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }

}
