// Stand-in for the host SDK's library data interfaces (namespace SCH): what the host's
// "IntegratedLibrary" server module hands out about installed and loaded library files.
// The working reader behind them is HostStandIn.LibraryServer (StandIn/LibraryServer.cs).
namespace SCH
{
    public interface ILibraryServer
    {
        ILibraryDataReader GetDataReader();
    }

    public interface ILibraryDataReader
    {
        int Count();
        ILibraryData Get(int index);
        ILibraryData LoadLibrary(string fileName);
    }

    public interface ILibraryData
    {
        string Name();
        string GUID();
        TLibraryType Kind();
        string FilePath();
        bool Activated();
        string GetVisibleColumns();
        ILibraryComponentData First();
        ILibraryComponentData Next();
        ILibraryComponentData FindComponentByGUID(string guid);
        int KeyFieldCount();
        string GetKeyField(int index);
        ISubLibraryList SubLibraryList();
    }

    public interface ISubLibraryList
    {
        int GetCount();
        ISubLibraryData GetSubLibraryData(int index);
    }

    public interface ISubLibraryData
    {
        string Name();
        string GUID();
        ILibraryComponentData First();
        ILibraryComponentData Next();
        ILibraryComponentData FindComponentByGUID(string guid);
        int KeyFieldCount();
        string GetKeyField(int index);
    }

    public interface ILibraryComponentData
    {
        string GUID();
        string Name();
        bool IsLoaded();
        void Load();
        int ModelCount();
        ILibraryModelData GetModel(int index);
        int ParamCount();
        ILibraryParameterData GetParameter(int index);
    }

    public interface ILibraryParameterData
    {
        string Name();
        string Value();
        bool IsVisible();
    }

    public interface ILibraryModelData
    {
        string Kind();
        string Name();
        string FilePath();
        bool IsVFSFile();
        bool IsDefault();
        bool ExportVFSDataToFile(string fileName);
    }
}
