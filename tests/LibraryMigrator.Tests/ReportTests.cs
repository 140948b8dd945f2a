/*
 * Tests exporting the migration report. After two registered libraries are migrated, the test
 * right-clicks a report row to show the context menu, then runs the export command twice through
 * the save dialog: once as CSV and once as text with a ".doc" name. The dialog is filled from an
 * Application.Idle handler, because the export call does not return until the dialog closes. That
 * handler is attached just before the menu click and removed right after it. The test expects only
 * report.csv to be written, a task dialog refusing the second type, and a header followed by one
 * comma-joined line per migrated row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HostStandIn;
using LibraryMigrator.Classes;
using LibraryMigrator.Views;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class ReportTests
    {
        /// <summary>Right-clicks a shown row of the report grid, as a user opens its context menu.</summary>
        private static void RightClickReportRow(MigrationControl window)
        {
            // Single throws unless gcReport holds exactly one DataGridView, so the test fails
            // early if the grid's makeup changes.
            var grid = window.Get<DevExpress.XtraGrid.GridControl>("gcReport").Controls.OfType<DataGridView>().Single();
            var cell = grid.GetCellDisplayRectangle(0, grid.FirstDisplayedScrollingRowIndex, false);
            // OnMouseUp is protected, so reflection raises it as a real right click would. The
            // point sits 2 pixels inside the first cell of the first visible row, so it lands on
            // that row and not on a border.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0) });
        }

        /// <summary>Chooses Export to file, and in the save dialog the file type and name, then Save.</summary>
        private static void ExportReport(MigrationControl window, string fileType, string fileName)
        {
            EventHandler idle = (s, e) =>
            {
                // Idle fires again and again while the modal dialog runs, and each call returns
                // until a visible form titled "Save As" is open.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(i => i.Visible && i.Text == "Save As");
                if (dialog == null) return;
                try
                {
                    var boxes = dialog.Controls.OfType<ComboBox>().ToList();
                    // The file-type box is the combo whose first item holds a "(*." pattern. The
                    // other plain ComboBox is taken as the file-name box.
                    var types = boxes.Single(i => i.Items.Count > 0 && i.Items[0].ToString().Contains("(*."));
                    // IndexOf gives -1 when fileType is not listed, which leaves no type selected.
                    types.SelectedIndex = types.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(fileType);
                    boxes.Single(i => i != types && i.GetType() == typeof(ComboBox)).Text = fileName;
                    dialog.Controls.OfType<Button>().Single(i => i.Text == "Save").PerformClick();
                }
                catch (Exception)
                {
                    // If any control is missing or a Single fails, the dialog is closed so the
                    // blocking export returns instead of hanging the test.
                    dialog.Close();
                }
            };
            Application.Idle += idle;
            try
            {
                window.Get<ContextMenuStrip>("cmsReport").Items["tsmiExportToFile"].PerformClick();
            }
            finally
            {
                // Removing the handler in finally stops it from answering dialogs opened later.
                Application.Idle -= idle;
            }
        }

        [Fact]
        public void ExportWritesTheReportRowsInTheChosenFileTypeAndRefusesAnUnknownOne()
        {
            TestHost.StartSignedIn();
            MigrationTests.Register("Passives.SchLib", "Passives.PcbLib");
            var asked = new List<string>();
            // Each task dialog records its instruction and answers 0. The last one recorded must
            // come from the refused second export.
            Client.TaskDialogAnswer = instruction => { asked.Add(instruction); return 0; };
            var folder = Path.Combine(Path.GetTempPath(), "report-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            List<ReportData> rows = null;
            try
            {
                TestWindow.Run(string.Empty, window =>
                {
                    rows = MigrationTests.Migrate(window, "Passives.SchLib", "Passives.PcbLib");
                    RightClickReportRow(window);
                    Assert.True(window.Get<ContextMenuStrip>("cmsReport").Visible);
                    ExportReport(window, "CSV File (*.csv)", Path.Combine(folder, "report"));
                    ExportReport(window, "Text File (*.txt)", Path.Combine(folder, "report.doc"));
                });
                var csv = Path.Combine(folder, "report.csv");
                // The first export gets ".csv" from the chosen type, and the refused export leaves
                // no file at all.
                Assert.Equal(new[] { csv }, Directory.GetFiles(folder));
                Assert.Equal("Unsupported file type", asked.Last());
                var lines = File.ReadAllLines(csv);
                Assert.Equal("Id,Time,Event,Source Entity,Target Entity,Details", lines[0]);
                // The rows are expected in report order, joined with bare commas and no quoting.
                Assert.Equal(rows.Select(i => string.Join(",", i.Id, i.Time, i.Event, i.SourceEntity, i.TargetEntity, i.Details)), lines.Skip(1));
            }
            finally
            {
                // Runs even when an assert fails, so the answer hook is cleared and the temp
                // folder is removed recursively.
                Client.TaskDialogAnswer = null;
                Directory.Delete(folder, true);
            }
        }
    }
}
