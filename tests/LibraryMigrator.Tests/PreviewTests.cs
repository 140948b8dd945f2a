/*
 * Drives the migration window to its preview page and checks the folder tree, the component grid
 * and its columns, and the model, error and part choice grids. It also checks that renames and
 * component type changes chosen from context menus reach the VaultComponent objects. OpenPreview
 * registers the files, ticks every library and presses Next twice. Answer fills the modal dialog
 * that a menu item opens. Folder, Rows, Components and Models flatten the controls into strings or
 * lists for comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using HostStandIn;
using LibraryMigrator.Classes;
using LibraryMigrator.Views;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class PreviewTests
    {
        [Fact]
        public void NextAnalysesTheLibrariesIntoFoldersOfComponentsWithParametersModelsAndErrors()
        {
            TestHost.StartSignedIn();
            // The hash is built from the PcbLib file's MD5 and the footprint name. The revision
            // below stores it as altium.hash, so the preview treats R0603 as already released in
            // the vault.
            var footprintHash = Helper.GetComponentHash(DXP.Utils.GetFileMD5Hash(TestHost.Data("Passives.PcbLib")), "R0603");
            // This folder's GUID is given to the revision, so the preview shows that footprint in
            // "Footprints".
            Host.Vault.Folders.Add(new VaultFolder { Guid = "FOLDER-FP", Hrid = "Footprints" });
            var revision = new VaultItemRevision { Guid = "REV-R0603", FolderGuid = "FOLDER-FP" };
            revision.Parameters.Add(new RevisionParameter { RevisionGuid = revision.Guid, Name = "altium.hash", Value = footprintHash });
            var item = new VaultItem { Guid = "ITEM-R0603", Hrid = "PCC-000-0001" };
            item.Revisions.Add(revision);
            Host.Vault.Items.Add(item);

            OpenPreview(window =>
            {
                var tree = window.Get<TreeList>("tlPreview");
                // The tree flattens to a name with its children in brackets: Passives and Missing
                // under Components.
                Assert.Equal("Components(Passives,Missing)", Folder(window, tree.Nodes[0]));
                // The folder with an error comes up first, its component's error and absent footprint shown.
                Assert.Equal("Missing", Folder(window, tree.FocusedNode));
                Assert.Equal("CMP-002-0001 Diode 1N4148", Rows(window, "ID", "Comment", "Value").Single());
                var path = TestHost.Data("Diodes.PcbLib");
                Assert.Equal("Model 'SOD123' (PCBLIB) not found in '" + path + "' library.", string.Join("|", ((List<MessageInfo>)window.Get<GridControl>("gcComponentDetails").DataSource).Select(i => i.Message)));
                // The footprint that is not found has no vault item and no folder, which leaves
                // two trailing spaces in its string.
                Assert.Equal(new[] { "PCBLIB SOD123 " + path + "  ", "SCHLIB DIODE " + TestHost.Data("Missing.SchLib") + @" SYM-002-0001 Components\Models\Symbols\Missing" }, Models(window));

                // A folder with no components of its own shows none, nor their columns.
                tree.PerformNodeClick(tree.Nodes[0], MouseButtons.Left);
                // The parent folder has no components of its own.
                Assert.Equal("No components", window.Get<Label>("lblPreviewDetailsHeader").Text);
                Assert.False(window.Get<GridColumn>("colPreviewComponentSymbolName").Visible);

                tree.PerformNodeClick(tree.Nodes[0].Nodes[0], MouseButtons.Left);
                Assert.Equal("Components (3)", window.Get<Label>("lblPreviewDetailsHeader").Text);
                // CAP has no manufacturer, part number or symbol name column value shown, giving
                // three spaces before 100n, and only CAP has a Voltage.
                Assert.Equal(new[] { "CMP-001-0001 RES Yageo RC0603FR-0710KL 10k ", "CMP-001-0002 RESISTOR Yageo RC0603FR-0710KL 10k ", "CMP-001-0003 CAP   100n 16V" },
                    Rows(window, "ID", "Symbol Name", "Manufacturer", "Manufacturer Part Number", "Value", "Voltage"));
                // The single part choice source is built from the manufacturer and the
                // manufacturer part number.
                var choice = ((List<PartChoiceSourceInfo>)window.Get<GridControl>("gcPartChoices").DataSource).Single();
                Assert.Equal("Yageo/RC0603FR-0710KL", choice.ManufacturerOrSupplierName + "/" + choice.ManufacturerOrSupplierPartNumber);
                // The released footprint's ID and folder come from the vault.
                Assert.Equal(new[] { "SCHLIB RES " + TestHost.Data("Passives.SchLib") + @" SYM-001-0001 Components\Models\Symbols\Passives",
                    "PCBLIB R0603 " + TestHost.Data("Passives.PcbLib") + " PCC-000-0001 Footprints",
                    "SIM RESISTOR " + TestHost.Data("RES.ckt") + @" SIM-001-0001 Components\Models\Simulation\Passives" }, Models(window));
            }, "Passives.SchLib", "Missing.SchLib");
        }

        [Fact]
        public void ParameterAndFolderRenamedInThePreviewAreRenamedOnTheirComponents()
        {
            TestHost.StartSignedIn();
            OpenPreview(window =>
            {
                var grid = window.Get<GridView>("gvPreviewComponentList");
                // Right-clicking a cell of the Value column picks the parameter that the menu item
                // renames.
                grid.PerformRowCellClick(0, grid.Columns.Single(i => i.Caption == "Value"), MouseButtons.Right);
                Answer<RenameParameterForm>(form => form.Controls.OfType<TextBox>().Single().Text = "Rating", "tsmiRenameParameter", window);
                Assert.Contains("Rating", grid.Columns.Where(i => i.Visible).Select(i => i.Caption));
                // The rename reaches the parameter of every component, not only the one clicked.
                Assert.Equal(new[] { "10k", "10k", "100n" }, Components(window).Select(i => i.Parameters.Single(p => p.Name == "Rating").Value));

                // Folder names are matched literally, so a name with brackets can be renamed again.
                var tree = window.Get<TreeList>("tlPreview");
                // The folder is renamed twice, and the second rename must find a current name that
                // contains brackets.
                foreach (var name in new[] { "Passive (SMD)", "Passive" })
                {
                    tree.PerformNodeClick(tree.Nodes[0].Nodes[0], MouseButtons.Right);
                    Answer<RenameFolderForm>(form => form.Controls.OfType<TextBox>().Single().Text = name, "tsmiRenameFolder", window);
                    Assert.Equal("Components(" + name + ")", Folder(window, tree.Nodes[0]));
                    Assert.All(Components(window), i => Assert.Equal("Components\\" + name, i.FolderPath));
                }

                // A parameter named like a system column gets a column of its own when the folder's list loads again.
                grid.PerformRowCellClick(0, grid.Columns.Single(i => i.Caption == "Voltage"), MouseButtons.Right);
                // Voltage is renamed to a name that a system column already uses.
                Answer<RenameParameterForm>(form => form.Controls.OfType<TextBox>().Single().Text = "Description", "tsmiRenameParameter", window);
                // Clicking the parent and then the child folder reloads the child's component
                // list.
                tree.PerformNodeClick(tree.Nodes[0], MouseButtons.Left);
                tree.PerformNodeClick(tree.Nodes[0].Nodes[0], MouseButtons.Left);
                // Two columns are now captioned Description: the system one and the parameter one.
                // Each row joins both, so CAP shows "Capacitor|16V".
                var columns = grid.Columns.Where(i => i.Caption == "Description").ToList();
                Assert.Equal(new[] { "Resistor|", "Resistor|", "Capacitor|16V" },
                    Enumerable.Range(0, grid.RowCount).Select(row => string.Join("|", columns.Select(c => Convert.ToString(grid.GetRowCellValue(row, c))))));
            }, "Passives.SchLib");
        }

        [Fact]
        public void ComponentTypeChangedForTheSelectedComponentsIsResolvedForEach()
        {
            TestHost.StartSignedIn();
            OpenPreview(window =>
            {
                var grid = window.Get<GridView>("gvPreviewComponentList");
                // Row 0 is focused and row 2 is selected as well, leaving row 1 out of the change.
                grid.FocusedRowHandle = 0;
                grid.SelectRow(2);
                grid.PerformRowCellClick(2, grid.Columns.Single(i => i.Caption == "Comment"), MouseButtons.Right);
                // Renaming is not offered for the Comment column.
                Assert.False(window.Get<ToolStripMenuItem>("tsmiRenameParameter").Available);
                // The template is resolved for each selected component from its own Value: 10k and
                // 100n. The unselected row keeps "Passives".
                Answer<ChangeComponentTypeForm>(form => form.Controls.OfType<ComboBoxEdit>().Single().Text = @"Passive\[Parameter.Value]", "tsmiChangeComponentType", window);
                Assert.Equal(new[] { @"Passive\10k", "Passives", @"Passive\100n" }, Rows(window, "Component Type"));
                Assert.Equal(new[] { @"Passive\10k", "Passives", @"Passive\100n" }, Components(window).Select(i => i.ComponentTypeName));
            }, "Passives.SchLib");
        }

        /// <summary>Registers the files, opens the window, checks every library and goes Next, Next to the preview.</summary>
        private static void OpenPreview(Action<MigrationControl> act, params string[] files)
        {
            var server = (LibraryServer)DXP.GlobalVars.Client.GetServerModuleByName("IntegratedLibrary");
            files.Select(TestHost.Data).ToList().ForEach(server.RegisterLibrary);
            TestWindow.Run(string.Empty, window =>
            {
                var libraries = window.Get<GridView>("gvSelectLibraries");
                for (var row = 0; row < libraries.RowCount; row++)
                {
                    // Every library row is ticked, so all registered files go into the preview.
                    libraries.PerformCellEdit(row, window.Get<GridColumn>("colImport"), true);
                }
                TestWindow.Click(window, "btnGoToConfigureMigration");
                TestWindow.Click(window, "btnGoToPreview");
                act(window);
            });
        }

        /// <summary>Chooses the menu item; fills the dialog it opens and presses OK.</summary>
        private static void Answer<T>(Action<T> fill, string menuItem, MigrationControl window) where T : Form
        {
            // The menu click opens the dialog modally and returns only once it closes. So a 20 ms
            // timer, started first, runs inside the dialog's message loop. It finds the visible
            // form, stops, fills the form and presses its accept button.
            using (var timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<T>().FirstOrDefault(i => i.Visible);
                    if (form != null)
                    {
                        timer.Stop();
                        fill(form);
                        form.AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                window.Get<ToolStripMenuItem>(menuItem).PerformClick();
            }
        }

        private static string Folder(MigrationControl window, TreeListNode node)
        {
            var name = (string)node.GetValue(window.Get<TreeListColumn>("colPreviewFolderName"));
            // A leaf gives its name, and a parent gives its name with its children's results,
            // comma-joined, in brackets.
            return node.Nodes.Count == 0 ? name : name + "(" + string.Join(",", node.Nodes.Select(i => Folder(window, i))) + ")";
        }

        private static List<string> Rows(MigrationControl window, params string[] captions)
        {
            var grid = window.Get<GridView>("gvPreviewComponentList");
            // Each row becomes the captions' cell values joined by spaces, with null shown as
            // empty. Single throws when a caption names no column or more than one.
            return Enumerable.Range(0, grid.RowCount)
                .Select(row => string.Join(" ", captions.Select(c => Convert.ToString(grid.GetRowCellValue(row, grid.Columns.Single(i => i.Caption == c))))))
                .ToList();
        }

        private static List<VaultComponent> Components(MigrationControl window)
        {
            var grid = window.Get<GridView>("gvPreviewComponentList");
            // The hidden colComponent cell holds a VaultComponentHolder whose Component is the
            // migrated object.
            return Enumerable.Range(0, grid.RowCount).Select(row => ((VaultComponentHolder)grid.GetRowCellValue(row, window.Get<GridColumn>("colComponent"))).Component).ToList();
        }

        private static List<string> Models(MigrationControl window)
        {
            // Each model becomes its kind, name, source path, vault item and vault folder joined
            // by spaces.
            return ((List<ComponentModelInfo>)window.Get<GridControl>("gcComponentModels").DataSource)
                .Select(i => string.Join(" ", i.Kind, i.Name, i.SourceLibraryPath, i.VaultItem, i.VaultFolder)).ToList();
        }
    }
}
