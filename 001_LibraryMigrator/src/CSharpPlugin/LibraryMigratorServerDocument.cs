using DXP;

namespace CSharpPlugin
{
    /// <summary>
    /// The host document of a "{GUID}.LibraryMigrator" file. Its view shows ServerEditorForm,
    /// which must be set before AddViews.
    /// </summary>
    public class LibraryMigratorServerDocument : ServerDocument
    {
        public LibraryMigratorServerDocument(IServerModule argServerModule, string argKind, string argFileName) :
            base(argServerModule, argKind, argFileName)
        {
        }
    }
}
