// Stand-in for the host program's SDK, namespace EDP: the server manager (vault sign-in and the
// signed-in vault's services) and the supplier manager, both served by the stand-in host.
namespace EDP
{
    public interface IDXPServerManager
    {
        void LoginWithUI(string parameters);
        DXP.IEDMS_Vault GetEnterpriseVault();
        DXP.IEDMS_SettingsService GetSettingsService();
        DXP.IEDMS_SearchTemplatesService GetSearchTemplatesService();
    }

    public interface ISupplierManager
    {
        SCH.ISupplier GetSourceByName(string name);
    }

    public static class Utils
    {
        public static IDXPServerManager GetDXPServerManager()
        {
            return HostStandIn.Host.ServerManager;
        }

        public static ISupplierManager GetSupplierManager()
        {
            return HostStandIn.Host.SupplierManager;
        }
    }
}
