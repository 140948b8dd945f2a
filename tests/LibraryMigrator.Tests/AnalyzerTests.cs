/*
 * xUnit tests that start a signed-in host, load libraries from the test data and run the analysis,
 * then check what comes out. The first checks each component's names, item IDs, parameters and
 * models. The second checks that a footprint whose hash a vault revision carries as a parameter is
 * marked released with that revision. The third checks that a model missing from its library
 * becomes an absent model and an error that blocks release.
 */
using System.Linq;
using HostStandIn;
using LibraryMigrator.Classes;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class AnalyzerTests
    {
        [Fact]
        public void AnalysedLibrariesGiveComponentsWithItemIdsParametersAndModels()
        {
            TestHost.StartSignedIn();
            var libraries = TestHost.LoadLibraries("Passives.SchLib");
            TestHost.Analyse(libraries);

            var components = libraries[0].MigrateComponentList;
            // The joined string fixes both order and numbering: three components, consecutively
            // CMP-001-0001 to CMP-001-0003.
            Assert.Equal("RES CMP-001-0001|RESISTOR CMP-001-0002|CAP CMP-001-0003", string.Join("|", components.Select(i => i.Name + " " + i.Hrid)));
            var res = components[0];
            Assert.Empty(res.Errors);
            Assert.Equal("10k|Resistor|Components\\Passives", string.Join("|", res.Comment, res.Description, res.FolderPath));
            // Each parameter is written name=value with + if visible and - if not, so only Value
            // is visible here and Voltage has an empty value.
            Assert.Equal("Manufacturer=Yageo-|Manufacturer Part Number=RC0603FR-0710KL-|Value=10k+|Voltage=-",
                string.Join("|", res.Parameters.Select(i => i.Name + "=" + i.Value + (i.IsVisible ? "+" : "-"))));
            // Each model kind draws its own ID series and gets a folder under Components\Models by
            // kind and library.
            Assert.Equal("RES SYM-001-0001 Components\\Models\\Symbols\\Passives|R0603 PCC-001-0001 Components\\Models\\Footprints\\Passives|RESISTOR SIM-001-0001 Components\\Models\\Simulation\\Passives",
                string.Join("|", res.Models.Select(i => i.Name + " " + i.ItemHrid + " " + i.FolderPath)));
            Assert.All(res.Models, i => Assert.False(i.IsReleased));
        }

        [Fact]
        public void FootprintAlreadyInTheVaultComesOutAsReleased()
        {
            TestHost.StartSignedIn();
            var libraries = TestHost.LoadLibraries("Passives.SchLib");
            TestHost.Analyse(libraries);
            var footprint = libraries[0].MigrateComponentList[0].Models.Single(i => i.Name == "R0603");
            var revision = new VaultItemRevision { Guid = "REV-R0603" };
            revision.Parameters.Add(new RevisionParameter { RevisionGuid = revision.Guid, Name = "altium.hash", Value = footprint.Hash });
            var item = new VaultItem { Guid = "ITEM-R0603", Hrid = "PCC-000-0001" };
            item.Revisions.Add(revision);
            Host.Vault.Items.Add(item);

            // The second analysis runs on the same library objects and must see the item added to
            // the vault since the first.
            TestHost.Analyse(libraries);

            // Distinct drops repeated model objects from the flattened lists, so Single fails only
            // if a second, different model is released.
            var models = libraries[0].MigrateComponentList.SelectMany(i => i.Models).Distinct().ToList();
            var released = models.Single(i => i.IsReleased);
            Assert.Equal("R0603", released.Name);
            Assert.Equal("REV-R0603", released.RevisionGuid);
        }

        [Fact]
        public void ComponentWhoseFootprintNoLibraryHoldsGetsTheAbsentModelError()
        {
            TestHost.StartSignedIn();
            var libraries = TestHost.LoadLibraries("Missing.SchLib");
            TestHost.Analyse(libraries);

            var diode = libraries[0].MigrateComponentList.Single();
            var absent = diode.AbsentModels.Single();
            // Kind, model name and full path of the library the model was expected in, joined by
            // spaces.
            Assert.Equal("PCBLIB SOD123 " + TestHost.Data("Diodes.PcbLib"), string.Join(" ", absent.Kind, absent.Name, absent.SourceLibraryPath));
            Assert.Equal("Model 'SOD123' (PCBLIB) not found in '" + TestHost.Data("Diodes.PcbLib") + "' library.", diode.Errors.Single());
            Assert.False(diode.CanBeReleased);
        }
    }
}
