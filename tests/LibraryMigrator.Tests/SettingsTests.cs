/*
 * Tests the LibrarySettings backup and how parameter mappings are matched across libraries. The
 * first test records a library's settings and then edits the folder, component type, template
 * usage, a mapping and a naming template. It also adds a mapping and marks the settings custom. It
 * then restores the backup, checks that every recorded value is back and that the binding again
 * reports default settings. It repeats this twice, so a restore must leave the backup usable. The
 * second test checks that four vault parameters, cloned from the first library's mappings, each
 * find the same parameter by key in a database library.
 */
using System;
using System.Linq;
using LibraryMigrator.Classes;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class SettingsTests
    {
        // MigrationControl.EventHandlers.cs GvMigrateLibraries_RowCellClick on a library whose settings the user changed.
        [Fact]
        public void ResetToDefaultGivesBackTheBackedUpSettings()
        {
            TestHost.StartSignedIn();
            var library = TestHost.LoadLibraries("Passives.SchLib").Single();
            var settings = library.Settings;
            // The binding shares this settings instance, so ResetCaption and IsDefaultSettings
            // follow the edits made below.
            var binding = new MigrateLibraryBinding { Library = library, Settings = settings, LibraryName = library.Name };
            var folderPath = settings.FolderPath;
            var componentType = settings.ComponentType;
            var usage = settings.ComponentTemplateSettings.Usage;
            // The mappings are snapshotted as text so that editing the same mapping objects later
            // cannot change the expected value.
            var mappings = Describe(settings);
            var templates = string.Join("|", settings.EntityNamingTemplateList.Select(i => i.EntityType + "=" + i.Template));

            // The second pass edits again after a restore, which shows that RestoreBackup leaves
            // the backup in place for reuse.
            for (var pass = 0; pass < 2; pass++)
            {
                settings.FolderPath = "Parts\\Other";
                settings.ComponentType = "[Parameter.Value]";
                settings.ComponentTemplateSettings.Usage = ComponentTemplateUsage.ctuDoNotCreate;
                var value = settings.ParameterMappingList.First(i => i.VaultParameter == "Value");
                value.IsImport = false;
                value.VaultParameter = "Resistance";
                settings.AddParameterMapping(string.Empty, false, true, true, true, "Note", "<Skip>");
                settings.EntityNamingTemplateList[0].Template = "X-{000}";
                settings.Kind = SettingsKind.skCustom;
                // Once the settings are custom, the binding offers a reset.
                Assert.Equal("Reset to Default", binding.ResetCaption);

                // Restored through library.Settings, which is the same object as settings, so the
                // asserts below read the restored state.
                library.Settings.RestoreBackup();

                Assert.Equal(folderPath, settings.FolderPath);
                Assert.Equal(componentType, settings.ComponentType);
                Assert.Equal(usage, settings.ComponentTemplateSettings.Usage);
                Assert.Equal(mappings, Describe(settings));
                Assert.Equal(templates, string.Join("|", settings.EntityNamingTemplateList.Select(i => i.EntityType + "=" + i.Template)));
                Assert.True(binding.IsDefaultSettings);
                Assert.Equal(string.Empty, binding.ResetCaption);
            }
        }

        // MigrationControl.SelectLibraries.cs FillAllLibrariesNodeSettings and MigrationControl.DetailsMappingsReport.cs
        // GvParameterMapping_CellValueChanged find a library's mapping by the key of the
        // "<All Libraries>" row's copy; the library adds its mappings with an empty key.
        [Fact]
        public void MappingsAddedWithoutKeyAreFoundByKeyFromTheAllLibrariesRow()
        {
            TestHost.StartSignedIn();
            var libraries = TestHost.LoadLibraries("Passives.SchLib", "Parts.DBLib");
            // Cloned as the "<All Libraries>" row holds copies, so the lookup below matches by key
            // and not by object identity.
            var allLibrariesRow = libraries[0].Settings.ParameterMappingList.Select(i => (ParameterMapping)i.Clone()).ToList();

            foreach (var name in new[] { "ID", "Comment", "Description", "Value" })
            {
                var rowMapping = allLibrariesRow.Single(i => i.VaultParameter == name);
                foreach (var library in libraries.Skip(1))
                {
                    // Keys are compared ignoring case. If nothing matches, FirstOrDefault gives
                    // null and the next line throws, which fails the test.
                    var found = library.Settings.ParameterMappingList.FirstOrDefault(i => i.Key.Equals(rowMapping.Key, StringComparison.OrdinalIgnoreCase));
                    Assert.Equal(name, found.VaultParameter);
                }
            }
            // Matched by the vault name even though the source differs (a key field of the table).
            Assert.Equal("Part Number", libraries[1].Settings.ParameterMappingList.Single(i => i.VaultParameter == "Comment").SourceParameter);
        }

        private static string Describe(LibrarySettings settings)
        {
            // Each mapping becomes key, vault name, source name, import flag, type and modified
            // flag joined by commas, and mappings are joined by '|'. Order is kept, so a
            // reordering also counts as a difference.
            return string.Join("|", settings.ParameterMappingList.Select(i => string.Join(",", i.Key, i.VaultParameter, i.SourceParameter, i.IsImport, i.Type, i.IsModified())));
        }
    }
}
