/*
 * Tests the ways the migrator window starts. With no parameters the command lists every registered
 * library. An ImportLibraryGuid parameter opens that library on the configure step, and an unknown
 * GUID shows "Library not found". A document request named after a library GUID first offers
 * sign-in, then opens an editor form for that library and reuses it. Message boxes are read and
 * closed by MessageShownBy, which watches Application.Idle while the blocking call runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DXP;
using HostStandIn;
using LibraryMigrator.Classes;
using LibraryMigrator.Views;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheCommandOpensTheWindowListingTheRegisteredLibraries()
        {
            TestHost.StartSignedIn();
            TestHost.LoadLibraries("Passives.SchLib", "Passives.PcbLib");
            List<string> listed = null;
            TestWindow.Run(string.Empty, window =>
            {
                listed = window.Get<IEnumerable<SelectLibraryBinding>>("selectLibraryBindingList").Select(i => i.LibraryName).ToList();
                Assert.True(window.Get<DevExpress.XtraBars.Ribbon.BackstageViewTabItem>("bvtiSelectLibraries").Enabled);
            });
            // The names are sorted first, so the check does not depend on listing order.
            Assert.Equal(new[] { "Passives.PcbLib", "Passives.SchLib" }, listed.OrderBy(i => i));
        }

        [Fact]
        public void ALibraryGuidOpensThatLibraryOnTheConfigureStepAndAnUnknownOneIsNotFound()
        {
            TestHost.StartSignedIn();
            var opamps = TestHost.LoadLibraries("Passives.SchLib", "Opamps.IntLib").Single(i => i.Name == "Opamps.IntLib");
            // The plugin is loaded directly because the unknown GUID is sent through
            // Host.Client.RunCommand and not through TestWindow.Run.
            TestWindow.LoadPlugin();
            var message = MessageShownBy(() => Host.Client.RunCommand("LibraryMigrator", "ShowLibraryMigrator", "ImportLibraryGuid=" + Guid.NewGuid()));
            Assert.Equal("Library not found", message);

            TestWindow.Run("ImportLibraryGuid=" + opamps.Guid, window =>
            {
                // Assert.Same requires the selected tab to be the configure tab object itself.
                Assert.Same(window.Get<BackstageViewTabItem>("bvtiConfigureMigration"), window.Get<BackstageViewControl>("bvcMain").SelectedTab);
                Assert.Equal("Opamps.IntLib", window.Get<IEnumerable<MigrateLibraryBinding>>("migrateLibraryBindingList").Single().LibraryName);
            });
        }

        [Fact]
        public void ADocumentRequestOffersSignInFirstAndReusesTheLibrarysDocument()
        {
            // Host.Start without sign-in, so the document request below must offer login first.
            Host.Start();
            ((LibraryServer)Host.Client.GetServerModuleByName("IntegratedLibrary")).RegisterLibrary(TestHost.Data("Passives.SchLib"));
            var module = TestWindow.LoadPlugin();
            // The document name is the registered library's GUID followed by ".LibraryMigrator".
            var name = LibraryWrapper.GetRegisteredLibraryList().Single().Guid + ".LibraryMigrator";
            IServerDocument document = null;
            // With LoginCancels set, the sign-in offer is declined, so the "Please login" message
            // shows and no document is returned. The flag is cleared in finally.
            Host.LoginCancels = true;
            try
            {
                Assert.StartsWith("Please login", MessageShownBy(() => document = module.NewDocument("LibraryMigrator", name)));
            }
            finally
            {
                Host.LoginCancels = false;
            }
            Assert.Null(document);

            document = module.NewDocument("LibraryMigrator", name);
            var form = ((ServerDocument)document).ServerEditorForm;
            try
            {
                Assert.True(form.Visible);
                var window = form.Controls.OfType<MigrationControl>().Single();
                Assert.Equal("Passives.SchLib", window.Get<IEnumerable<MigrateLibraryBinding>>("migrateLibraryBindingList").Single().LibraryName);
                // A second request with the same name must return the same document instead of
                // opening another form.
                Assert.Same(document, module.NewDocument("LibraryMigrator", name));
            }
            finally
            {
                // The editor form is closed even when an assert fails.
                form.Close();
            }
        }

        /// <summary>Runs act and closes the message box that it shows (Mono's MessageBoxForm); returns the box's text.</summary>
        private static string MessageShownBy(Action act)
        {
            string text = null;
            EventHandler idle = (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                // The box's text is read from its private msgbox_text field through reflection,
                // before the box is closed.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.Close();
            };
            Application.Idle += idle;
            // The handler is removed even if act throws. The result stays null when no box was
            // shown.
            try { act(); }
            finally { Application.Idle -= idle; }
            return text;
        }
    }
}
