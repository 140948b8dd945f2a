/*
 * Loads sample libraries and checks what they expose. These are the components, parameters and
 * models of a SchLib, the footprints of the PcbLib beside it, one library per DBLib table, the
 * models stored inside an IntLib, and the entries left out for unsupported files or libraries that
 * are not found. Each test signs in first, and the file-based tests call LoadComponentModels and
 * then LoadModelsFromModelLibraries before they check models.
 */
using System.Linq;
using LibraryMigrator.Classes;
using SCH;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class LibraryReadingTests
    {
        [Fact]
        public void SchLibLoadsItsComponentsParametersAndTheFootprintsOfThePcbLibBesideIt()
        {
            TestHost.StartSignedIn();
            var library = TestHost.LoadLibraries("Passives.SchLib").Single();
            library.LoadComponentModels();
            library.LoadModelsFromModelLibraries();

            Assert.Equal(TLibraryKind.eComponent, library.Kind);
            Assert.Equal(new[] { "RES", "RESISTOR", "CAP" }, library.ComponentDataList.Select(i => i.Name));
            var res = library.ComponentDataList[0];
            // Each parameter is written as Name=Value plus "+" when visible or "-" when hidden, so
            // Value is shown and Manufacturer is hidden.
            Assert.Equal("Comment=10k+|Description=Resistor-|Value=10k+|Manufacturer=Yageo-|Manufacturer Part Number=RC0603FR-0710KL-",
                string.Join("|", res.Parameters.Select(i => i.Name + "=" + i.Value + (i.IsVisible ? "+" : "-"))));
            // Models come in the order symbol, footprint, simulation, so index 1 below is the
            // footprint.
            Assert.Equal("SCHLIB RES|PCBLIB R0603|SIM RESISTOR", string.Join("|", res.Models.Select(i => i.Kind + " " + i.Name)));
            Assert.Equal(TestHost.Data("Passives.PcbLib"), res.Models[1].FilePath);

            // ModelList is keyed by the library's full path in upper case.
            var footprints = library.ModelList[TestHost.Data("Passives.PcbLib").ToUpper()];
            Assert.Equal(new[] { "R0603", "C0805" }, footprints.Select(i => i.Name));
            Assert.Equal("Chip resistor 0603", footprints[0].Description);
            // Different footprints must get different hashes.
            Assert.NotEqual(footprints[0].Hash, footprints[1].Hash);
            var symbol = library.ModelList[TestHost.Data("Passives.SchLib").ToUpper()].First(i => i.Name == "RES");
            // The symbol has a single implementation, and its Data is the simulation model whose
            // kind, subkind, SPICE prefix and port map are joined below.
            var simulation = (SimulationModelData)symbol.ImplementationList.Single().Data;
            Assert.Equal("RESISTOR", symbol.ImplementationList[0].Name);
            Assert.Equal("General|Resistor|R|1:1 2:2", string.Join("|", simulation.Kind, simulation.SubKind, simulation.SpicePrefix, simulation.PortMap));
        }

        [Fact]
        public void DatabaseLibraryGivesOneLibraryPerTableWithItsKeyFields()
        {
            TestHost.StartSignedIn();
            var libraries = LibraryWrapper.LoadLibrary(TestHost.Data("Parts.DBLib"));

            // Each table becomes its own library, named after the file and the table joined by " -
            // ".
            Assert.Equal(new[] { "Parts.DBLib - Resistors", "Parts.DBLib - Capacitors" }, libraries.Select(i => i.Name));
            Assert.Equal("Resistors", libraries[0].TableName);
            var resistors = libraries[0];
            // For a table library, the component list is loaded explicitly before its models.
            resistors.LoadComponentDataList();
            resistors.LoadComponentModels();
            Assert.Equal(new[] { "Part Number" }, resistors.KeyFieldList);
            Assert.Equal(new[] { "RES-10K", "RES-1K" }, resistors.ComponentDataList.Select(i => i.Name));
            // A table row's simulation model is read from its parameters.
            var simulation = (SimulationModelData)resistors.ComponentDataList[0].Models.Single(i => i.Kind == "SIM").ExtendedData;
            // The simulation parameters are joined as Key=Value, so the value and tolerance come
            // from the row.
            Assert.Equal("General|Resistor|R|Value=10k,Tol=1%", string.Join("|", simulation.Kind, simulation.SubKind, simulation.SpicePrefix,
                string.Join(",", simulation.Parameters.Select(i => i.Key + "=" + i.Value))));
        }

        [Fact]
        public void IntegratedLibraryModelsComeOutOfTheLibraryItself()
        {
            TestHost.StartSignedIn();
            var library = TestHost.LoadLibraries("Opamps.IntLib").Single();
            library.LoadComponentModels();
            library.LoadModelsFromModelLibraries();

            var lm358 = library.ComponentDataList.Single();
            Assert.Equal("LM358", lm358.Name);
            // Every model of an IntLib component is marked as a file inside the library.
            Assert.True(lm358.Models.All(i => i.IsVFSFile));
            var models = library.ModelList.Values.SelectMany(i => i).ToList();
            Assert.Equal("LM358|SOIC8", string.Join("|", models.Select(i => i.Name)));
            // Every model's FileName is the IntLib's own path, not a separate model library.
            Assert.All(models, i => Assert.Equal(library.FilePath, i.FileName));
            Assert.Equal("SOIC, 8 leads, 1.27 mm pitch", models[1].Description);
        }

        [Fact]
        public void UnsupportedFilesAndModelsOfMissingLibrariesAreLeftOut()
        {
            TestHost.StartSignedIn();
            // A file that is not a library gives null rather than an empty list.
            Assert.Null(LibraryWrapper.LoadLibrary(TestHost.Data("Notes.txt")));

            var library = TestHost.LoadLibraries("Missing.SchLib").Single();
            library.LoadComponentModels();
            library.LoadModelsFromModelLibraries();
            // The PCBLIB reference stays on the component even though its library gives no models.
            Assert.Equal("PCBLIB SOD123", string.Join("|", library.ComponentDataList.Single().Models.Where(i => i.Kind == "PCBLIB").Select(i => i.Kind + " " + i.Name)));
            // No entry is made in ModelList for the library that is not found.
            Assert.False(library.ModelList.ContainsKey(TestHost.Data("Diodes.PcbLib").ToUpper()));
        }
    }
}
