/*
 * xUnit tests that drive the migration window through its own controls. Each test registers data
 * libraries with the signed-in host's IntegratedLibrary server and opens the window with
 * TestWindow.Run. It then acts as a user would: it raises the controls' non-public On... handlers,
 * edits grid cells, clicks buttons, answers dialogs and sends key presses through the X server.
 * The tests cover the library selection step, the per-library and <All Libraries> settings of the
 * configure step with its folder preview, and the parameter-mapping grid. Dialog and browse
 * answers are static, so a test that sets them clears them in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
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
    public class ConfigureTests
    {
        [Fact]
        public void ChoosingLibrariesChecksAddsAndRefusesFiles()
        {
            Register("Passives.SchLib", "Parts.DBLib");
            TestWindow.Run(string.Empty, window =>
            {
                var view = window.Get<GridView>("gvSelectLibraries");
                var checkAll = window.Get<CheckBox>("cbSourceLibrariesCheckAll");
                var next = window.Get<SimpleButton>("btnGoToConfigureMigration");
                var list = window.Get<BindingList<SelectLibraryBinding>>("selectLibraryBindingList");
                // Each row as its name plus + if set to import and - if not, sorted so the asserts
                // don't depend on row order.
                Func<IEnumerable<string>> listed = () => list.Select(i => i.LibraryName + (i.IsImport ? "+" : "-")).OrderBy(i => i);

                // After one click on check-all every row is unchecked; Parts.DBLib is listed as
                // two rows, named after the file and a suffix.
                Raise(checkAll, "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { "Parts.DBLib - Capacitors-", "Parts.DBLib - Resistors-", "Passives.SchLib-" }, listed());
                // With nothing checked the step can't be left.
                Assert.False(next.Enabled);
                // The list index is turned into a grid row handle through GetRowHandle before the
                // cell is edited.
                view.PerformCellEdit(view.GetRowHandle(list.ToList().FindIndex(i => i.LibraryName == "Parts.DBLib - Resistors")), window.Get<GridColumn>("colImport"), true);
                Assert.True(next.Enabled);
                // One row of three checked leaves check-all indeterminate.
                Assert.Equal(CheckState.Indeterminate, checkAll.CheckState);

                // The Add button's file dialog, filled in and confirmed as a user does.
                var answered = false;
                // The Add button's dialog is modal, so the click doesn't return until it closes.
                // Application.Idle still fires inside the dialog's loop, so this handler finds the
                // first open form that isn't the main form and fills it. The answered flag makes
                // it act once only, even though idle events keep coming.
                EventHandler idle = (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainServerDialogForm));
                    if (dialog == null || answered) return;
                    answered = true;
                    // The empty combo box is taken as the file name field; setting the IntLib's
                    // path there and clicking Open confirms the dialog.
                    dialog.Controls.OfType<ComboBox>().Single(i => i.Text == string.Empty).Text = TestHost.Data("Opamps.IntLib");
                    dialog.Controls.OfType<Button>().Single(i => i.Text == "Open").PerformClick();
                };
                Application.Idle += idle;
                // finally removes the handler even if the click throws, so it can't answer a later
                // test's dialogs.
                try { TestWindow.Click(window, "btnLibrariesAdd"); }
                finally { Application.Idle -= idle; }

                // Dropped files: a text file is refused, a listed library is not added twice.
                var panel = window.Get<Control>("pnlDragDropLibraries");
                // Dragging only a text file sets the effect to None, so the panel refuses it.
                Assert.Equal(DragDropEffects.None, Drop(panel, "Notes.txt").Effect);
                // The drop adds the PcbLib checked, skips the text file, and keeps the already
                // listed SchLib as its single unchecked row.
                Raise(panel, "OnDragDrop", Drop(panel, "Notes.txt", "Passives.PcbLib", "Passives.SchLib"));
                Assert.Equal(new[] { "Opamps.IntLib+", "Parts.DBLib - Capacitors-", "Parts.DBLib - Resistors+", "Passives.PcbLib+", "Passives.SchLib-" }, listed());

                TestWindow.Click(window, "btnGoToConfigureMigration");
                // Only checked libraries reach the configure step, together with an <All
                // Libraries> row; the unchecked Passives.SchLib is absent.
                Assert.Equal(new[] { "<All Libraries>", "Opamps.IntLib", "Parts.DBLib - Resistors", "Passives.PcbLib" }, Bindings(window).Select(i => i.LibraryName).OrderBy(i => i));
            });
        }

        [Fact]
        public void ALibraryIsConfiguredOnItsOwnAndAllLibrariesCarryAChangeToTheOthers()
        {
            Register("Passives.SchLib", "Parts.DBLib");
            // Two tags of the component-type family, the second parented to the first, form the
            // type Passive\Fixed; the folders form Parts\Resistors; the browse answers below
            // return these paths.
            var passive = new VaultTag { Guid = "T1", Hrid = "Passive", TagFamilyGuid = Vault.ComponentTypeTagFamilyGuid };
            Host.Vault.Tags.AddRange(new[] { passive, new VaultTag { Guid = "T2", Hrid = "Fixed", TagFamilyGuid = passive.TagFamilyGuid, ParentTagGuid = "T1" } });
            Host.Vault.Folders.AddRange(new[] { new VaultFolder { Guid = "F1", Hrid = "Parts" }, new VaultFolder { Guid = "F2", Hrid = "Resistors", ParentFolderGuid = "F1" } });
            var refusals = 0;
            // Every task dialog is counted and answered with 0; exactly one is expected by the
            // time manufacturer info is added.
            Client.TaskDialogAnswer = instruction => { refusals++; return 0; };
            VaultGUIActions.BrowseComponentTypeAnswer = () => "Passive\\Fixed";
            VaultGUIActions.BrowseFoldersAnswer = () => "Parts\\Resistors";
            try
            {
                TestWindow.Run(string.Empty, window =>
                {
                    TestWindow.Click(window, "btnGoToConfigureMigration");
                    var type = window.Get<ComboBoxEdit>("cbComponentType");
                    var folder = window.Get<ComboBoxEdit>("cbFolderPath");
                    var template = window.Get<ComboBoxEdit>("cbComponentTemplate");

                    var resistors = Focus(window, "Parts.DBLib - Resistors");
                    // Each combo box's button runs its browse action, and the static answer
                    // becomes the focused library's value.
                    type.Controls.OfType<Button>().Single().PerformClick();
                    folder.Controls.OfType<Button>().Single().PerformClick();
                    template.Text = "Same as Passives.SchLib";
                    // After its own edits the Resistors row offers Reset to Default, and its
                    // template names the library it copies.
                    Assert.Equal("Passive\\Fixed|Parts\\Resistors|Passives.SchLib|Reset to Default", string.Join("|", resistors.Settings.ComponentType,
                        resistors.Settings.FolderPath, resistors.Settings.ComponentTemplateSettings.LibraryName, resistors.ResetCaption));

                    var all = Focus(window, "<All Libraries>");
                    // Bad/Type is entered and then replaced, so only Passive should reach the
                    // other libraries.
                    type.Text = "Bad/Type";
                    type.Text = "Passive";
                    // The folder is stored trimmed, with the spaces around each part and the
                    // trailing backslash removed: the assert below expects Lib\[ComponentType].
                    folder.Text = " Lib \\ [ComponentType] \\";
                    template.Text = "Do not create";
                    window.Get<GridView>("gvNamingTemplates").PerformCellEdit(0, window.Get<GridColumn>("colTemplate"), "CMP-{000}");
                    TestWindow.Click(window, "btnAddManufacturerInfo");
                    var added = all.Settings.PartChoiceFieldMapList.Single().Id;
                    Assert.Equal(1, refusals);
                    // The settings of every library except Resistors, which was configured on its
                    // own; rows with no Library, such as <All Libraries>, are left out.
                    var others = Bindings(window).Where(i => i.Library != null && i != resistors).Select(i => i.Settings).ToList();
                    foreach (var settings in others)
                    {
                        // Type, folder, template usage and first naming template all came from the
                        // <All Libraries> edits.
                        Assert.Equal("Passive|Lib\\[ComponentType]|ctuDoNotCreate|CMP-{000}", string.Join("|", settings.ComponentType, settings.FolderPath,
                            settings.ComponentTemplateSettings.Usage, settings.EntityNamingTemplateList[0].Template));
                        // The manufacturer-info row added on <All Libraries> appears in each
                        // library under the same Id.
                        Assert.Contains(settings.PartChoiceFieldMapList, i => i.Id == added);
                    }
                    TestWindow.Click(window, "btnRemoveManufacturerInfo");
                    // Removing it on <All Libraries> removes it from each library too, while
                    // Resistors keeps the type it set itself.
                    Assert.DoesNotContain(others.SelectMany(i => i.PartChoiceFieldMapList), i => i.Id == added);
                    Assert.Equal("Passive\\Fixed", resistors.Settings.ComponentType);
                    // In the preview [ComponentType] becomes Passive, so 4 components land in
                    // Lib\Passive and the 2 of Resistors in its own folder.
                    Assert.Equal(new[] { "Lib\\Passive=4", "Parts\\Resistors=2" }, Folders(window));

                    var view = window.Get<GridView>("gvMigrateLibraries");
                    // Clicking the Preferences cell of the Resistors row resets it to default
                    // settings, after which its 2 components go to Components\Resistor.
                    view.PerformRowCellClick(view.GetRowHandle(Bindings(window).IndexOf(resistors)), window.Get<GridColumn>("colPreferences"), MouseButtons.Left);
                    Assert.True(resistors.IsDefaultSettings);
                    Assert.Equal(new[] { "Lib\\Passive=4", "Components\\Resistor=2" }, Folders(window));
                });
            }
            finally
            {
                // Cleared so the static answers can't respond to dialogs in later tests.
                Client.TaskDialogAnswer = null;
                VaultGUIActions.BrowseComponentTypeAnswer = null;
                VaultGUIActions.BrowseFoldersAnswer = null;
            }
        }

        [Fact]
        public void TheParameterMappingGridKeepsSystemRowsAndShowsErrors()
        {
            Register("Passives.SchLib", "Opamps.IntLib");
            TestWindow.Run(string.Empty, window =>
            {
                TestWindow.Click(window, "btnGoToConfigureMigration");
                var view = window.Get<GridView>("gvParameterMapping");
                var import = window.Get<GridColumn>("colIsImport");
                var name = window.Get<GridColumn>("colVaultParameter");
                var checkAll = window.Get<CheckBox>("cbParameterMappingCheckAll");
                // Each row's state as its enum name without the first three characters,
                // comma-joined in row order.
                Func<LibrarySettings, string> states = settings => string.Join(",", settings.ParameterMappingList.Select(i => i.State.ToString().Substring(3)));

                // Unchecking all on <All Libraries> reaches every library, but not the system rows.
                Focus(window, "<All Libraries>");
                // With <All Libraries> focused, clearing check-all leaves Opamps' three ordinary
                // rows Normal and its two system rows Disabled; the second click toggles it back
                // before Passives is edited.
                Raise(checkAll, "OnClick", EventArgs.Empty);
                Assert.Equal("Normal,Normal,Normal,Disabled,Disabled", states(Bindings(window).Single(i => i.LibraryName == "Opamps.IntLib").Settings));
                Raise(checkAll, "OnClick", EventArgs.Empty);

                var passives = Focus(window, "Passives.SchLib").Settings;
                // Row 0's import box and row 1's vault name refuse edits, but row 1's source
                // parameter accepts one, which marks that row Modified.
                Assert.False(view.PerformCellEdit(0, import, false));
                Assert.False(view.PerformCellEdit(1, name, "Note"));
                Assert.True(view.PerformCellEdit(1, window.Get<GridColumn>("colSourceParameter"), "Value"));
                // After the blank name and the name value, rows 3 to 5 are all Error, though row 5
                // was not edited itself.
                view.PerformCellEdit(3, name, " ");
                view.PerformCellEdit(4, name, "value");
                // Unchecking import on row 6 disables it and sets its source to <Skip>.
                view.PerformCellEdit(6, import, false);
                Assert.Equal("Normal,Modified,Normal,Error,Error,Error,Disabled", states(passives));
                Assert.Equal("<Skip>", passives.ParameterMappingList[6].SourceParameter);

                // Insert adds a custom row; Ctrl+Del deletes custom rows only.
                var grid = window.Get<Control>("gcParameterMapping").Controls[0];
                grid.Focus();
                // The X keysym 0xff63 is Insert; it adds a custom row at index 7, which starts in
                // Error.
                PressKey(grid, 0xff63, false);
                Assert.Equal("Error", states(passives).Split(',')[7]);
                // With Ctrl held, 0xffff is Ctrl+Del; the first press leaves all 8 rows, and only
                // once custom row 7 is focused does it delete.
                PressKey(grid, 0xffff, true);
                Assert.Equal(8, view.RowCount);
                view.FocusedRowHandle = 7;
                PressKey(grid, 0xffff, true);
                Assert.Equal(7, view.RowCount);
            });
        }

        /// <summary>
        /// Starts the signed-in host and registers each data file with the IntegratedLibrary
        /// server, so the window lists it.
        /// </summary>
        private static void Register(params string[] files)
        {
            TestHost.StartSignedIn();
            var server = (LibraryServer)Host.Client.GetServerModuleByName("IntegratedLibrary");
            foreach (var file in files)
            {
                server.RegisterLibrary(TestHost.Data(file));
            }
        }

        private static BindingList<MigrateLibraryBinding> Bindings(MigrationControl window)
        {
            return window.Get<BindingList<MigrateLibraryBinding>>("migrateLibraryBindingList");
        }

        /// <summary>Focuses the library's row of the configure step, as a click on it does.</summary>
        private static MigrateLibraryBinding Focus(MigrationControl window, string libraryName)
        {
            var binding = Bindings(window).Single(i => i.LibraryName == libraryName);
            var view = window.Get<GridView>("gvMigrateLibraries");
            view.FocusedRowHandle = view.GetRowHandle(Bindings(window).IndexOf(binding));
            return binding;
        }

        /// <summary>The folder preview tree: "path=count" of each folder that gets components.</summary>
        private static IEnumerable<string> Folders(MigrationControl window, IEnumerable<TreeListNode> nodes = null, string path = "")
        {
            var name = window.Get<TreeListColumn>("colFolderStructurePreviewFolderName");
            var count = window.Get<TreeListColumn>("colFolderStructurePreviewComponentCount");
            // Walks the tree depth-first. Each node with a count above 0 gives path=count, and its
            // children are walked with the node's name and a backslash added to the path. For
            // example, Lib with 0 components and a child Passive with 4 gives only Lib\Passive=4.
            return (nodes ?? window.Get<TreeList>("tlFolderStructurePreview").Nodes).SelectMany(node =>
                ((int)node.GetValue(count) > 0 ? new[] { path + node.GetValue(name) + "=" + node.GetValue(count) } : new string[0])
                    .Concat(Folders(window, node.Nodes, path + node.GetValue(name) + "\\")));
        }

        /// <summary>Raises a control's event as the user's action does, through its On... method.</summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // Finds the non-public instance method taking exactly the args' runtime type, e.g.
            // OnDragDrop(DragEventArgs); if the control has none, the call fails on null.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Drags the data files over the control (DragEnter sets the drop's effect).</summary>
        private static DragEventArgs Drop(Control control, params string[] files)
        {
            // The files' full data paths as FileDrop data, with key state and coordinates 0, all
            // effects allowed, and the effect starting at None so that DragEnter alone sets it.
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, files.Select(TestHost.Data).ToArray()), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            Raise(control, "OnDragEnter", e);
            return e;
        }

        /// <summary>
        /// Xlib calls used by PressKey, so these tests need libX11 and a reachable X display.
        /// </summary>
        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xKeyEvent);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Presses the key (an X keysym) on the control through the X server, Ctrl held down if
        /// asked, so the window sees the key and Control.ModifierKeys as from a keyboard.
        /// </summary>
        private static void PressKey(Control control, int keysym, bool ctrl)
        {
            // A null name opens the display that the DISPLAY environment variable names.
            var display = XOpenDisplay(IntPtr.Zero);
            // type is the X event type: 2 for KeyPress, 3 for KeyRelease.
            Action<int, int> send = (sym, type) =>
            {
                // XKeyEvent: type, ..., display, window, ..., state | keycode << 32, same_screen
                var e = new long[24];
                e[0] = type;
                e[3] = (long)display;
                e[4] = (long)control.Handle;
                // state and keycode share one slot as two 32-bit ints: ControlMask (4) in the low
                // half when Ctrl is held, the keycode in the high half.
                e[10] = (ctrl ? 4L : 0L) | ((long)XKeysymToKeycode(display, (IntPtr)sym) << 32);
                e[11] = 1;
                // Mask 1 is KeyPressMask and 2 is KeyReleaseMask, chosen to match the event type.
                XSendEvent(display, control.Handle, true, (IntPtr)(type == 2 ? 1 : 2), e);
            };
            // 0xffe3 is left Control, pressed before the key and released after it, so the key
            // arrives with Ctrl down.
            if (ctrl) send(0xffe3, 2);
            send(keysym, 2);
            send(keysym, 3);
            if (ctrl) send(0xffe3, 3);
            // Closing the display flushes the queued events to the server.
            XCloseDisplay(display);
            // Pumping messages for 300 ms lets the window receive and handle the key events before
            // the test asserts on them.
            for (var end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end;)
            {
                Application.DoEvents();
            }
        }
    }
}
