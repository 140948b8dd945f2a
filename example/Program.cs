// The example host: it does the host program's part and no more. It sets up the stand-in client
// and vault, signs in as a user would, registers the library files named on the command line,
// starts the part-catalog stand-in where the vault's catalog URL points, loads the plug-in through
// its factory and runs its command as the host's menu does. An argument "ImportLibraryGuid=<GUID>"
// is the command's parameter string, as the host's library panel passes it; an argument
// "<GUID>.LibraryMigrator" is asked for as a document instead, as the host's document manager does.
using System;
using System.IO;
using System.Windows.Forms;
using CSharpPlugin;
using HostStandIn;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var client = Host.Start();
            EDP.Utils.GetDXPServerManager().LoginWithUI(string.Empty);

            var libraryServer = (LibraryServer)client.GetServerModuleByName("IntegratedLibrary");
            var parameters = string.Empty;
            string documentName = null;
            foreach (var arg in args)
            {
                if (arg.StartsWith("ImportLibraryGuid=", StringComparison.OrdinalIgnoreCase))
                    parameters = arg;
                else if (arg.EndsWith(".LibraryMigrator", StringComparison.OrdinalIgnoreCase))
                    documentName = arg;
                else
                    libraryServer.RegisterLibrary(Path.GetFullPath(arg));
            }

            var catalogUrl = Host.Vault.CatalogUrl;
            var catalog = string.IsNullOrEmpty(catalogUrl) ? null : PartCatalogServer.PartCatalogServer.Start(catalogUrl);

            var module = (DXP.ServerModule)new PluginFactory().InvokePluginFactory(client);
            client.AddServerModule("LibraryMigrator", module);
            var ran = true;
            if (documentName == null)
            {
                ran = client.RunCommand("LibraryMigrator", "ShowLibraryMigrator", parameters);
            }
            else
            {
                // The host shows the document's form until it closes, and a failed request as a message.
                try
                {
                    var document = module.NewDocument("LibraryMigrator", documentName) as DXP.ServerDocument;
                    if (document != null)
                        Application.Run(document.ServerEditorForm);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (catalog != null)
            {
                catalog.Stop();
            }
            return ran ? 0 : 1;
        }
    }
}
