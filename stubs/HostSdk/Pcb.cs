// Stand-in for the host SDK's PCB namespace (PCB): the PCB server with its footprint libraries
// and their library components. The working server behind it is StandIn/LibraryPcbServer.cs.
namespace PCB
{
    public static class GlobalVars
    {
        public static IPCB_ServerInterface PCBServer = new HostStandIn.PcbServer();
    }

    public interface IPCB_ServerInterface
    {
        IPCB_Library GetPCBLibraryByPath(string fileName);
        IPCB_Library LoadPCBLibraryFromFile(string fileName);
        void DestroyPCBLibrary(ref IPCB_Library library);
    }

    public static class IPCB_ServerInterfaceHelper
    {
        public static IPCB_Library GetPCBLibraryByPath(IPCB_ServerInterface server, string fileName)
        {
            return server.GetPCBLibraryByPath(fileName);
        }

        public static IPCB_Library LoadPCBLibraryFromFile(IPCB_ServerInterface server, string fileName)
        {
            return server.LoadPCBLibraryFromFile(fileName);
        }

        public static void DestroyPCBLibrary(IPCB_ServerInterface server, ref IPCB_Library library)
        {
            server.DestroyPCBLibrary(ref library);
        }
    }

    public interface IPCB_Library
    {
        IPCB_LibraryIterator LibraryIterator_Create();
        void LibraryIterator_Destroy(ref IPCB_LibraryIterator iterator);
    }

    public interface IPCB_LibraryIterator
    {
        IPCB_Primitive FirstPCBObject();
        IPCB_Primitive NextPCBObject();
    }

    public interface IPCB_Primitive
    {
    }

    public interface IPCB_LibComponent : IPCB_Primitive
    {
        string GetState_Pattern();
        string GetState_Description();
    }
}
