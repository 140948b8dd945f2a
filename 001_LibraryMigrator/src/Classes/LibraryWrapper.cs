/*
 * Builds Library objects through the IntegratedLibrary server module, either for every registered
 * library or for one file loaded by path. Unsupported kinds are filtered out; a vault library
 * expands into one Library per sub-library, and any other supported library becomes a single
 * Library.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DXP;
using SCH;

namespace LibraryMigrator.Classes
{
    public static class LibraryWrapper
    {
        /// <summary>
        /// Returns an empty list rather than null when the server module is missing; libraries
        /// rejected by CreateLibraryList add nothing.
        /// </summary>
        public static List<Library> GetRegisteredLibraryList()
        {
            List<Library> list = new List<Library>();
            ILibraryDataReader reader = GetLibraryDataReader();
            if (reader == null)
            {
                return list;
            }
            
            for (int i = 0; i < reader.Count(); ++i)
            {
                ILibraryData libraryData = reader.Get(i);
                List<Library> libraries = CreateLibraryList(libraryData, true);
                if (libraries != null && libraries.Any())
                {
                    list.AddRange(libraries);
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike GetRegisteredLibraryList, this returns null when the server module is missing or
        /// the loaded file is not a supported library.
        /// </summary>
        public static List<Library> LoadLibrary(string fullFileName)
        {
            ILibraryDataReader reader = GetLibraryDataReader();
            if (reader == null)
            {
                return null;
            }

            ILibraryData libraryData = reader.LoadLibrary(fullFileName);
            return CreateLibraryList(libraryData, false);
        }

        /// <summary>
        /// Schematic, PCB model and vault libraries are accepted as they are; a PCB library only
        /// when its file extension is .PcbLib in any case.
        /// </summary>
        private static bool IsSupportedLibrary(ILibraryData library)
        {
            switch (library.Kind())
            {
                case TLibraryType.eSchematicLibrary:
                case TLibraryType.ePCBModelLibrary:
                case TLibraryType.eVaultLibrary:
                    return true;
                case TLibraryType.ePCBLibrary:
                    string ext = Path.GetExtension(library.FilePath());
                    return ext.Equals(".PcbLib", System.StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        private static ILibraryDataReader GetLibraryDataReader()
        {
            // Gives null rather than a reader when no module named IntegratedLibrary is found.
            ILibraryServer server = (ILibraryServer)DXP.GlobalVars.Client.GetServerModuleByName("IntegratedLibrary");
            if (server == null)
            {
                return null;
            }
            return server.GetDataReader();
        }

        private static List<Library> CreateLibraryList(ILibraryData libraryData, bool isRegistered)
        {
            if (libraryData == null || !IsSupportedLibrary(libraryData))
            {
                return null;
            }

            List<Library> libraries = new List<Library>();
            // A vault library with no sub-libraries yields an empty list, not null.
            if (libraryData.Kind() == TLibraryType.eVaultLibrary)
            {
                for (int i = 0; i < libraryData.SubLibraryList().GetCount(); ++i)
                {
                    Library library = new Library(libraryData, libraryData.SubLibraryList().GetSubLibraryData(i), isRegistered);
                    libraries.Add(library);
                }
            }
            else
            {
                Library library = new Library(libraryData, null, isRegistered);
                libraries.Add(library);
            }

            return libraries;
        }
    }
}
