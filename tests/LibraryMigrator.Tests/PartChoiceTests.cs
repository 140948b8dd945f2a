/*
 * Migrates Choices.SchLib with Passives.PcbLib and checks which part choices reach the part
 * catalog. With a supplier source and a local PartCatalogServer, choices are stored per component.
 * When the vault has no catalog URL, the step is left out. Migrate records every dialog and
 * restores the caller's dialog handler afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using HostStandIn;
using LibraryMigrator.Classes;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class PartChoiceTests
    {
        /// <summary>
        /// Choices.SchLib and Passives.PcbLib through the window: Next, Next, Migrate, every task
        /// dialog answered with its first option (Continue). Returns the report.
        /// </summary>
        private static List<ReportData> Migrate(List<string> dialogs)
        {
            TestHost.LoadLibraries("Choices.SchLib", "Passives.PcbLib");
            // The current handler is saved so finally can put it back, instead of clearing it.
            var answer = Client.TaskDialogAnswer;
            Client.TaskDialogAnswer = instruction => { dialogs.Add(instruction); return 0; };
            try
            {
                List<ReportData> report = null;
                TestWindow.Run(string.Empty, window =>
                {
                    TestWindow.Click(window, "btnGoToConfigureMigration");
                    TestWindow.Click(window, "btnGoToPreview");
                    TestWindow.Click(window, "btnMigrate");
                    // The report is read only after isMigrateCompleted turns true, and it is
                    // copied with ToList.
                    TestWindow.WaitFor(() => window.Get<bool>("isMigrateCompleted"));
                    report = window.Get<List<ReportData>>("reportDataList").ToList();
                });
                return report;
            }
            finally
            {
                Client.TaskDialogAnswer = answer;
            }
        }

        private static string ComponentGuid(string description)
        {
            // A component is found by its latest revision's description; Single throws unless
            // exactly one component matches.
            return Host.Vault.Items.Single(i => i.ContentTypeGuid == Vault.ContentTypeComponent && i.LatestRevision.Description == description).Guid;
        }

        [Fact]
        public void TheMigrationSendsTheFoundSupplierPartsAndTheManufacturerPartsToThePartCatalog()
        {
            TestHost.StartSignedIn();
            Host.SupplierManager.AddSource("Ciiva", new SupplierPartsFile(TestHost.Data("suppliers.txt")));
            // Binding to port 0 lets the system pick a free loopback port; the listener is stopped
            // so the catalog server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Host.Vault.CatalogUrl = string.Format("http://127.0.0.1:{0}/PartCatalog", port);
            // The server is stopped in finally, even when an assertion fails.
            var server = PartCatalogServer.PartCatalogServer.Start(Host.Vault.CatalogUrl);
            try
            {
                var report = Migrate(new List<string>());

                Assert.Equal("Success", report.Single(i => i.Event == "Migrate component part choices").Details);
                // The choices are sorted by Type, so led[0] is type 1, the one with a part ID, and
                // led[1] is type 4, with an empty part ID and a part source GUID.
                var led = server.GetStoredPartChoices(ComponentGuid("Red LED")).OrderBy(i => i.Type).ToList();
                Assert.Equal(new[] { 1, 4 }, led.Select(i => i.Type));
                Assert.Equal(new[] { "PD-754-1116", "" }, led.Select(i => i.PartId));
                Assert.All(led, i => Assert.Equal("APT1608EC", i.Mpn));
                Assert.All(led, i => Assert.Equal("Kingbright", i.ManufacturerName));
                Assert.Equal("LED red 0603", led[0].Description);
                Assert.Equal("7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8", led[1].PartSourceGuid);
                // FUSE's supplier part is not in suppliers.txt, and it has no manufacturer part.
                Assert.Empty(server.GetStoredPartChoices(ComponentGuid("Fuse")));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AVaultWithoutACatalogSkipsThePartChoices()
        {
            TestHost.StartSignedIn();
            Host.SupplierManager.AddSource("Ciiva", new SupplierPartsFile(TestHost.Data("suppliers.txt")));
            // An empty catalog URL should make the migration skip part choices.
            Host.Vault.CatalogUrl = string.Empty;
            var dialogs = new List<string>();

            var report = Migrate(dialogs);

            Assert.Contains("PartCatalog2 is not supported. Part choices will not migrate.", dialogs);
            Assert.Contains(report, i => i.Event == "Release component" && i.Details == "Success");
            // Components are still released, but no part choice row is reported at all.
            Assert.DoesNotContain(report, i => i.Event == "Migrate component part choices");
        }
    }
}
