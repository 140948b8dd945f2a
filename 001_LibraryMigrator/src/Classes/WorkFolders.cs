/*
 * Groups four folder references, for components, footprints, symbols and component templates; each
 * stays null until assigned.
 */
using DXP;

namespace LibraryMigrator.Classes
{
    public class WorkFolders
    {
        public IULB_Folder ComponentsFolder { get; set; }
        public IULB_Folder FootprintsFolder { get; set; }
        public IULB_Folder SymbolsFolder { get; set; }
        public IULB_Folder ComponentTemplatesFolder { get; set; }
    }
}
