using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using HostStandIn;
using LibraryMigrator.Classes;
using LibraryMigrator.Views;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// Ticks the named libraries in the first step (unticks the others), then Next, Next and
        /// Migrate. Returns the report rows.
        /// </summary>
        internal static List<ReportData> Migrate(MigrationControl window, params string[] libraryNames)
        {
            // Every row is edited, set to true only when its name was passed, so a registered
            // library that was not named is unticked.
            var grid = window.Get<GridView>("gvSelectLibraries");
            for (var row = 0; row < grid.RowCount; row++)
            {
                var name = (string)grid.GetRowCellValue(row, window.Get<GridColumn>("colLibraryName"));
                // The edit's result is asserted, so a row that refuses the edit fails the test.
                Assert.True(grid.PerformCellEdit(row, window.Get<GridColumn>("colImport"), libraryNames.Contains(name)));
            }
            // The clicks follow the wizard's order: configuration, then preview, then migrate.
            TestWindow.Click(window, "btnGoToConfigureMigration");
            TestWindow.Click(window, "btnGoToPreview");
            TestWindow.Click(window, "btnMigrate");
            // The report is read from the window's reportDataList field once Migrate has been
            // clicked.
            return window.Get<List<ReportData>>("reportDataList");
        }

        internal static void Register(params string[] files)
        {
            // The IntegratedLibrary server module is cast to LibraryServer so files can be
            // registered on it.
            var server = (LibraryServer)DXP.GlobalVars.Client.GetServerModuleByName("IntegratedLibrary");
            foreach (var file in files)
                server.RegisterLibrary(TestHost.Data(file));
        }

        private static string Row(ReportData row)
        {
            // Gives the form that the Contains checks compare against, such as "Release
            // model|R0603|PCC-001-0001|Success".
            return string.Join("|", row.Event, row.SourceEntity, row.TargetEntity, row.Details);
        }

        private static VaultItemRevision Revision(string hrid)
        {
            // Single throws unless exactly one item has the HRID.
            return Host.Vault.Items.Single(i => i.Hrid == hrid).LatestRevision;
        }

        [Fact]
        public void MigratingASymbolAndAFootprintLibraryFillsTheVaultAndReportsEveryStep()
        {
            TestHost.StartSignedIn();
            Register("Passives.SchLib", "Passives.PcbLib");
            var asked = new List<string>();
            // Each instruction is recorded and answered with option 0.
            Client.TaskDialogAnswer = instruction => { asked.Add(instruction); return 0; };
            List<ReportData> rows = null;
            try
            {
                TestWindow.Run(string.Empty, window =>
                {
                    rows = Migrate(window, "Passives.SchLib", "Passives.PcbLib");
                    // After migrating, the window has switched to the report tab.
                    Assert.True(window.Get<DevExpress.XtraBars.Ribbon.BackstageViewTabItem>("bvtiReport").Selected);
                    TestWindow.Click(window, "btnShowInVaultExplorer");
                });
            }
            finally
            {
                Client.TaskDialogAnswer = null;
            }

            // The three notices are expected in this order.
            Assert.Equal(new[] { "Migration of pin mapping is not supported.", "PartCatalog2 is not supported. Part choices will not migrate.", "Ciiva supplier is not available. Part choices will not migrate." }, asked);
            Assert.All(rows, i => Assert.Equal(ReportDataKind.rdkNormal, i.Kind));
            // Details are either Success or one of the two counts (3 components, 2 models).
            Assert.All(rows, i => Assert.Matches("^(Success|Component count: 3|Model count: 2)$", i.Details));
            Assert.Contains("Release model|R0603|PCC-001-0001|Success", rows.Select(Row));
            Assert.Contains("Release component|CAP|CMP-001-0003|Success", rows.Select(Row));

            var vault = Host.Vault;
            Assert.Equal("Components\\Passives", vault.GetFolderPath(Host.EDesignData.ReleaseManager.ShownFolderGuid));
            Assert.Equal("PCB Component Library", vault.FolderTypes[vault.FindFolder("Components\\Models\\Footprints\\Passives").FolderTypeGuid]);
            // Ordering by StartsWith("CMP-") puts non-component items first and components last,
            // each group sorted by text; "CMPT-0001" does not start with "CMP-", so it leads the
            // first group.
            Assert.Equal("CMPT-0001 PCC-001-0001 PCC-001-0002 SIM-001-0001 SYM-001-0001 SYM-001-0002 SYM-001-0003 CMP-001-0001 CMP-001-0002 CMP-001-0003",
                string.Join(" ", vault.Items.Select(i => i.Hrid).OrderBy(i => i.StartsWith("CMP-")).ThenBy(i => i)));
            var res = vault.Items.Single(i => i.Hrid == "CMP-001-0001");
            Assert.Equal(vault.FindFolder("Components\\Passives").Guid, res.FolderGuid);
            Assert.Equal("Passives", vault.FindTagByGuid(res.TagGuids.Single()).Hrid);
            Assert.Equal("10k", res.LatestRevision.ParameterValue("Value"));
            // Links are compared as revision GUIDs in the order symbol, footprint, simulation,
            // then the CMPT item.
            Assert.Equal(new[] { "SYM-001-0001", "PCC-001-0001", "SIM-001-0001", "CMPT-0001" }.Select(i => Revision(i).Guid), res.LatestRevision.Links.Select(i => i.ChildItemRevisionGuid));
        }

        [Fact]
        public void ASecondMigrationReusesTheReleasedFootprintsAndKeepsEachLibrarysNumber()
        {
            TestHost.StartSignedIn();
            Register("Opamps.IntLib", "Passives.SchLib", "Passives.PcbLib");
            Client.TaskDialogAnswer = instruction => 0;
            List<ReportData> rows = null;
            try
            {
                // The first run releases the passives, and the second run adds the IntLib against
                // the same vault.
                TestWindow.Run(string.Empty, window => Migrate(window, "Passives.SchLib", "Passives.PcbLib"));
                TestWindow.Run(string.Empty, window => rows = Migrate(window, "Opamps.IntLib", "Passives.SchLib", "Passives.PcbLib"));
            }
            finally
            {
                Client.TaskDialogAnswer = null;
            }

            // Only three footprint items exist: the passives' two from the first run, plus one
            // numbered 003 for the IntLib.
            Assert.Equal(new[] { "PCC-001-0001", "PCC-001-0002", "PCC-003-0001" }, Host.Vault.Items.Where(i => i.Hrid.StartsWith("PCC-")).Select(i => i.Hrid));
            // The second run finds R0603 already released and reuses it.
            Assert.Contains(rows, i => i.SourceEntity == "R0603" && i.Details == "Already released. Used existing.");
            // RES is numbered 0004, following on from the first run's three components.
            Assert.Contains("Release component|RES|CMP-001-0004|Success", rows.Select(Row));
            Assert.Contains("Release component|LM358|CMP-003-0001|Success", rows.Select(Row));
            string index, description;
            // Each library's index is kept as a vault setting named after its file; Opamps.IntLib
            // holds "3".
            Host.Vault.SettingsService.GetSetting("LibraryMigrator.LibraryIndex.Opamps.IntLib", out index, out description);
            Assert.Equal("3", index);
        }

        [Fact]
        public void StopDuringTheMigrationEndsItWithTheTerminatedRow()
        {
            TestHost.StartSignedIn();
            Register("Passives.SchLib", "Passives.PcbLib");
            var asked = new List<string>();
            Client.TaskDialogAnswer = instruction => { asked.Add(instruction); return 0; };
            List<ReportData> rows = null;
            try
            {
                TestWindow.Run(string.Empty, window =>
                {
                    var report = window.Get<GridView>("gvReport");
                    // Stop is clicked as soon as the first report row appears, so the run ends
                    // partway.
                    report.RowCountChanged += (s, e) =>
                    {
                        if (report.RowCount == 1) TestWindow.Click(window, "btnMigrateStop");
                    };
                    rows = Migrate(window, "Passives.SchLib", "Passives.PcbLib");
                    Assert.True(window.Get<DevExpress.XtraBars.Ribbon.BackstageViewTabItem>("bvtiReport").Selected);
                    // After termination, the button that shows the result in Vault Explorer is
                    // hidden.
                    Assert.False(window.Get<DevExpress.XtraEditors.SimpleButton>("btnShowInVaultExplorer").Visible);
                });
            }
            finally
            {
                Client.TaskDialogAnswer = null;
            }

            Assert.Equal("Do you want to terminate migration process?", asked.Last());
            // The terminated row has empty source and target entities, so the three separators sit
            // side by side.
            Assert.Equal("Terminated|||Terminated by user", Row(rows.Last()));
            Assert.Equal(ReportDataKind.rdkError, rows.Last().Kind);
            // The stop came early enough that the vault holds no items.
            Assert.Empty(Host.Vault.Items);
        }
    }
}
