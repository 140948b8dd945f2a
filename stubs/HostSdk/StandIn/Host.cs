// Stand-in for the host program's start-up: it creates the client, its server modules and the
// global variables that the host hands a plug-in, and the sign-in to the (stand-in) vault.
using DXP;

namespace HostStandIn
{
    public static class Host
    {
        /// <summary>When true, LoginWithUI acts as if the user cancelled the sign-in.</summary>
        public static bool LoginCancels;

        static Host()
        {
            ServerManager = new ServerManager();
            SupplierManager = new SupplierManager();
        }

        public static Client Client { get; private set; }
        public static EDesignData EDesignData { get; private set; }
        public static ServerManager ServerManager { get; private set; }
        public static SupplierManager SupplierManager { get; private set; }

        /// <summary>The vault the user signs in to.</summary>
        public static Vault Vault
        {
            get { return ServerManager.Vault; }
            set { ServerManager.Vault = value; }
        }

        /// <summary>Creates the client with its server modules and a new vault (not signed in), and sets DXP.GlobalVars.</summary>
        public static Client Start()
        {
            Client = new Client();
            EDesignData = new EDesignData();
            ServerManager = new ServerManager { Vault = new Vault() };
            SupplierManager = new SupplierManager();
            var supplierPartsFile = System.Environment.GetEnvironmentVariable("SUPPLIER_PARTS_FILE");
            if (!string.IsNullOrEmpty(supplierPartsFile))
            {
                SupplierManager.AddSource("Ciiva", new SupplierPartsFile(supplierPartsFile));
            }
            Client.AddServerModule("IntegratedLibrary", new LibraryServer());
            Client.AddServerModule("EDesignData", EDesignData);
            Client.AddServerModule("SIM", new SimServer());
            Client.AddServerModule("UnifiedComponent", new ComponentLibraryManager());
            GlobalVars.Client = Client;
            GlobalVars.EDesignData = EDesignData;
            return Client;
        }
    }

    /// <summary>Sign-in without credentials: signing in makes Vault the current vault.</summary>
    public class ServerManager : EDP.IDXPServerManager
    {
        public Vault Vault { get; set; }
        public bool SignedIn { get; private set; }

        public void LoginWithUI(string parameters)
        {
            if (!Host.LoginCancels && Vault != null)
                SignedIn = true;
        }

        public void Logout()
        {
            SignedIn = false;
        }

        public IEDMS_Vault GetEnterpriseVault()
        {
            return SignedIn ? Vault : null;
        }

        public IEDMS_SettingsService GetSettingsService()
        {
            return SignedIn ? Vault.SettingsService : null;
        }

        public IEDMS_SearchTemplatesService GetSearchTemplatesService()
        {
            return SignedIn ? Vault.SearchTemplatesService : null;
        }
    }
}
