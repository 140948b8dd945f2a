using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HostStandIn;
using LibraryMigrator.Classes;

namespace LibraryMigrator.Tests
{
    /// <summary>
    /// The host's part for the tests (a started client signed in to a fresh stand-in vault, the data
    /// files registered) and the window's calls that load and analyse libraries.
    /// </summary>
    public static class TestHost
    {
        public static Client StartSignedIn()
        {
            var client = Host.Start();
            EDP.Utils.GetDXPServerManager().LoginWithUI("");
            return client;
        }

        /// <summary>The full path of a file in the output data folder.</summary>
        public static string Data(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(TestHost).Assembly.Location), "data", name);
        }

        /// <summary>
        /// Registers the data files with the host, picks their libraries from the registered list
        /// (MigrationControl.Initialize) and loads them as Next does
        /// (MigrationControl.SelectLibraries.cs PrepareConfigureMigrationLibraryList), default settings included.
        /// </summary>
        public static List<Library> LoadLibraries(params string[] files)
        {
            var server = (LibraryServer)DXP.GlobalVars.Client.GetServerModuleByName("IntegratedLibrary");
            var paths = files.Select(Data).ToList();
            paths.ForEach(server.RegisterLibrary);
            var libraries = LibraryWrapper.GetRegisteredLibraryList().Where(i => paths.Contains(i.FilePath, StringComparer.OrdinalIgnoreCase)).ToList();

            var storage = new VaultSettingsStorage();
            foreach (var library in libraries)
            {
                library.LoadComponentDataList();
                library.ResetIsNeededRefreshFolderStructure();
                var index = storage.GetLibraryIndex(library.Name);
                if (index != -1)
                {
                    library.Settings.RecreateEntityNamingTemplateList(index);
                }
                if (!library.Settings.IsBackupCreated())
                {
                    library.Settings.CreateBackup();
                }
            }
            return libraries;
        }

        /// <summary>
        /// What Next to the preview does (MigrationControl.SelectLibraries.cs BtnGoToPreview_Click, no dialog:
        /// type names and folders of the components; MigrationControl.ConfigureMigration.cs PrepareComponentsToMigrate).
        /// </summary>
        public static void Analyse(List<Library> libraries)
        {
            foreach (var library in libraries)
            {
                foreach (var componentData in library.ComponentDataList)
                {
                    componentData.ComponentTypeName = Helper.GetComponentTypeName(library, componentData.Parameters);
                    componentData.FolderPath = Helper.PrepareComponentPath(library, componentData, componentData.ComponentTypeName);
                }
            }
            foreach (var library in libraries)
            {
                library.LoadComponentModels();
                library.LoadModelsFromModelLibraries();
            }
            ComponentAnalyzer.PrepareLibraryComponentsToMigrate(Helper.GetCurrentVault(), libraries, (name, index) => { });
        }
    }
}
