// The example host: it does the host program's part and no more. It sets up the stand-in client
// and vault, signs in as a user would, registers the library files named on the command line,
// starts the part-catalog stand-in where the vault's catalog URL points, loads the plug-in through
// its factory and runs its command as the host's menu does.
using System;
using System.IO;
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
            foreach (var path in args)
            {
                libraryServer.RegisterLibrary(Path.GetFullPath(path));
            }

            var catalogUrl = Host.Vault.CatalogUrl;
            var catalog = string.IsNullOrEmpty(catalogUrl) ? null : PartCatalogServer.PartCatalogServer.Start(catalogUrl);

            var module = (DXP.IServerModule)new PluginFactory().InvokePluginFactory(client);
            client.AddServerModule("LibraryMigrator", module);
            var ran = client.RunCommand("LibraryMigrator", "ShowLibraryMigrator", string.Empty);

            if (catalog != null)
            {
                catalog.Stop();
            }
            return ran ? 0 : 1;
        }
    }
}
