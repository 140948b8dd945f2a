// Stand-in for the host SDK's schematic namespace (SCH): the schematic server with its symbol
// libraries, components, implementations (model links) and parameters, the simulation server's
// model files, the supplier search interface and the library type enum.
// The working servers behind them are in StandIn/LibrarySchServer.cs and StandIn/LibrarySimServer.cs.
using System.Linq;

namespace SCH
{
    public static class GlobalVars
    {
        public static ISch_ServerInterface SchServer = new HostStandIn.SchServer();
    }

    // Names that mean one kind of library share one value (see DESIGN.md):
    // component libraries (.SchLib, .IntLib), footprint libraries (.PcbLib), database libraries (.DBLib, .SVNDBLib).
    public enum TLibraryType
    {
        eSchematicLibrary = 0,
        eLibIntegrated = 0,
        ltIntegrated = 0,
        eLibCompLocal = 0,
        ePCBLibrary = 1,
        eLibDatafile = 1,
        eModelOnly = 1,
        eVaultLibrary = 2,
        eLibDatabase = 2,
        eTLibDatabase = 2,
        ltDatabase = 2,
        ePCBModelLibrary = 3,
        eLibCompSource = 4
    }

    public enum TObjectId
    {
        eSchComponent,
        eImplementation,
        eParameter
    }

    public class TObjectSet
    {
        private readonly TObjectId[] ids;

        public TObjectSet(params TObjectId[] ids)
        {
            this.ids = ids;
        }

        internal bool Contains(TObjectId id)
        {
            return ids.Contains(id);
        }
    }

    public class TSkipOptionSet
    {
    }

    public interface ISch_ServerInterface
    {
        ISch_Lib CreateSchLibrary();
        void DestroySchLibrary(ref ISch_Lib library);
    }

    public static class ISch_ServerInterfaceHelper
    {
        public static ISch_Lib CreateSchLibrary(ISch_ServerInterface server)
        {
            return server.CreateSchLibrary();
        }

        public static void DestroySchLibrary(ISch_ServerInterface server, ref ISch_Lib library)
        {
            server.DestroySchLibrary(ref library);
        }
    }

    public interface ISch_Iterator
    {
        void AddFilter_ObjectSet(TObjectSet objectSet);
        void SetState_IterationDepth(int depth);
        object FirstSchObject();
        object NextSchObject();
    }

    public interface ISch_Lib
    {
        void LoadFromFile(string fileName);
        ISch_Iterator SchLibIterator_Create();
        void SchIterator_Destroy(ref ISch_Iterator iterator);
    }

    public interface ISch_Component
    {
        string GetState_LibReference();
        int GetState_AliasCount();
        string GetState_AliasAt(int index);
        string GetState_ComponentDescription();
        string GetGraphicalHash();
        bool HasConfiguredPinMapping();
        ISch_Parameter GetState_SchComment();
        ISch_Iterator SchIterator_Create();
        void SchIterator_Destroy(ref ISch_Iterator iterator);
    }

    public interface ISch_Implementation
    {
        string GetState_ModelType();
        string GetState_ModelName();
        string GetState_Description();
        string GetState_MapAsString();
        ISch_Iterator SchIterator_Create();
        void SchIterator_Destroy(ref ISch_Iterator iterator);
    }

    public interface ISch_Parameter
    {
        string GetState_Name();
        string GetState_Text();
    }

    public interface ISimSupportServerModule
    {
        ISimImplementationFile CreateSimImplementationFile();
    }

    public static class ISimSupportServerModuleHelper
    {
        public static ISimImplementationFile CreateSimImplementationFile(ISimSupportServerModule server)
        {
            return server.CreateSimImplementationFile();
        }
    }

    public interface ISimImplementationFile
    {
        void SetModelName(string name);
        void SetModelFilename(string fileName);
        void SetDescription(string description);
        void SetKind(string kind);
        void SetSubKind(string subKind);
        void SetNetlist(string netlist);
        void SetSpicePrefix(string spicePrefix);
        void SetExcludedParts(string excludedParts);
        void SetParameterValueByName(string name, string value);
    }

    public interface ISupplier
    {
        ISupplierRelationship SearchBySupplierPartNumber(string select, TSkipOptionSet options);
    }

    public interface ISupplierRelationship
    {
        string GetState_ProviderGUID();
        string GetState_PartId();
        string GetState_ManufacturerPartNumber();
        string GetState_ManufacturerName();
        string GetState_Description();
    }
}
