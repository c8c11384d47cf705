/*
 * Checks how the phase groups its output into Analysis Services projects. It covers the default
 * Analysis project built from every emitted cube, and explicit cube projects that select cubes,
 * dimensions, connections and principals into their own folders. Tests add cubes or dimensions
 * through AddCube and AddDimension, run the sample model, and compare file lists with the
 * ProjectItem names in each .dwproj. Separate tests cover missing settings, a dimension whose
 * connection has no data source view, and cubes whose Biml file is not emitted.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Files;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Cube.Partition;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Fact;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Project;
    using Ixvatro.Languages.Biml.Table;
    using Xunit;

    public class ProjectTests
    {
        [Fact]
        public void TheAnalysisProjectNamesEveryFileWrittenForEveryCube()
        {
            var model = new SampleModel();
            AddCube(model, "Inventory");
            model.Run();

            var project = model.Read("Analysis.dwproj").Root;
            Assert.Equal(new[] { "Sales.ds" }, Items(project, "DataSources"));
            Assert.Equal(new[] { "Sales.dsv" }, Items(project, "DataSourceViews"));
            Assert.Equal(new[] { "Product.dim" }, Items(project, "Dimensions"));
            // Cube items are sorted before comparing because the test does not depend on the order
            // in which the project lists cubes.
            Assert.Equal(new[] { "Inventory.cube", "Sales.cube" }, Items(project, "Cubes").OrderBy(n => n));
            Assert.Equal(new[] { "Readers.role" }, Items(project, "Roles"));
            Assert.Equal("Analysis.database", (string)project.Element("Database").Element("Name"));
            var sales = project.Element("Cubes").Elements("ProjectItem").Single(i => (string)i.Element("Name") == "Sales.cube");
            Assert.Equal(new[] { "Sales.partitions" }, Items(sales, "Dependencies"));
            // Every file in the SSAS folder except the project itself must appear as some Name in
            // the project, dependencies included, and no other name may appear; both sides are
            // sorted for the comparison.
            Assert.Equal(model.Written().Where(f => f != "Analysis.dwproj"), project.Descendants("Name").Select(n => (string)n).OrderBy(n => n));
        }

        [Fact]
        public void EachCubeProjectHoldsOnlyWhatItSelectsInItsOwnFolder()
        {
            var model = new SampleModel();
            var inventory = AddCube(model, "Inventory");
            var store = AddDimension(model, "Store", model.Connection);
            var warehouse = new AstDbConnectionNode(model.Root) { Name = "Warehouse", ConnectionString = "Data Source=localhost;Initial Catalog=Warehouse" };
            var auditors = new AstPrincipalNode(model.Root) { Name = "Auditors", PrincipalType = PrincipalType.WindowsGroup };
            model.Root.Principals.Add(auditors);

            var retail = new AstCubeProjectNode(model.Root) { Name = "Retail" };
            // Retail takes the Sales cube with its dimensions but without its connections; the
            // Sales connection is referenced by hand on the next line.
            retail.Cubes.Add(new AstCubeReferenceNode(retail) { Cube = model.Cube, IncludeDimensions = true, IncludeConnections = false });
            retail.Connections.Add(new AstConnectionReferenceNode(retail) { Connection = model.Connection });
            // ProjectSubpath places Stock's files in a Stock folder under TargetPath, beside the
            // SSAS folder rather than inside it.
            var stock = new AstCubeProjectNode(model.Root) { Name = "Stock", ProjectSubpath = "Stock" };
            stock.Cubes.Add(new AstCubeReferenceNode(stock) { Cube = inventory });
            stock.Dimensions.Add(new AstDimensionReferenceNode(stock) { Dimension = store });
            stock.Connections.Add(new AstConnectionReferenceNode(stock) { Connection = warehouse });
            stock.Principals.Add(new AstPrincipalReferenceNode(stock) { Principal = auditors });
            model.Root.Projects.Add(retail);
            model.Root.Projects.Add(stock);
            model.Run();

            // The expected SSAS folder holds no Analysis project, only Retail's files: the Product
            // dimension pulled in by IncludeDimensions, the Sales cube, data source, view and
            // partitions, and the Readers role.
            Assert.Equal(
                new[] { "Product.dim", "Readers.role", "Retail.database", "Retail.dwproj", "Sales.cube", "Sales.ds", "Sales.dsv", "Sales.partitions" },
                model.Written());
            var stockPath = Path.Combine(model.TargetPath, "Stock");
            // The Stock folder is expected to hold Sales.ds and Sales.dsv as well as Warehouse.ds,
            // next to the Auditors role, the Store dimension and the Inventory cube with its
            // partitions.
            Assert.Equal(
                new[] { "Auditors.role", "Inventory.cube", "Inventory.partitions", "Sales.ds", "Sales.dsv", "Stock.database", "Stock.dwproj", "Store.dim", "Warehouse.ds" },
                model.Written(stockPath));
            var project = XDocument.Load(Path.Combine(stockPath, "Stock.dwproj")).Root;
            Assert.Equal(new[] { "Store.dim" }, Items(project, "Dimensions"));
            Assert.Equal(new[] { "Inventory.cube" }, Items(project, "Cubes"));
        }

        [Theory]
        [InlineData("SsasVersion")]
        [InlineData("TargetPath")]
        public void AMissingSettingIsFatalAndNothingIsWritten(string setting)
        {
            // Run removes the named setting from the compiler settings before executing the phase.
            var model = new SampleModel().Run(setting);

            // Exactly one fatal message naming the setting is expected, and the target folder must
            // not exist, so nothing was created on disk.
            var fatal = Assert.Single(model.Reporter.Messages, m => m.Severity == Severity.Fatal);
            Assert.Contains(setting, fatal.Message);
            Assert.False(Directory.Exists(model.TargetPath));
        }

        [Fact]
        public void ADimensionWhoseConnectionHasNoDataSourceViewIsWarnedOfAndACubeIsStillWritten()
        {
            var model = new SampleModel();
            // The Store table uses a new Warehouse connection that has no data source view, and
            // both references below exclude connections.
            var store = AddDimension(model, "Store", new AstDbConnectionNode(model.Root) { Name = "Warehouse", ConnectionString = "Data Source=localhost" });
            var project = new AstCubeProjectNode(model.Root) { Name = "Stores" };
            project.Dimensions.Add(new AstDimensionReferenceNode(project) { Dimension = store, IncludeConnections = false });
            project.Cubes.Add(new AstCubeReferenceNode(project) { Cube = model.Cube, IncludeConnections = false });
            model.Root.Projects.Add(project);
            model.Run();

            // A single warning must name both the connection and the dimension; the written list
            // shows that Store.dim, the cube and its partitions are still written, with no .ds or
            // .dsv file.
            var warning = Assert.Single(model.Reporter.Messages, m => m.Severity == Severity.Warning);
            Assert.Contains("connection Warehouse", warning.Message);
            Assert.Contains("dimension Store", warning.Message);
            // Sorted ordinally so that the expected order does not depend on culture-sensitive
            // comparison.
            Assert.Equal(new[] { "Readers.role", "Sales.cube", "Sales.partitions", "Store.dim", "Stores.database", "Stores.dwproj" }, model.Written().OrderBy(f => f, System.StringComparer.Ordinal));
        }

        [Fact]
        public void NothingIsWrittenWhenTheCubesComeFromAFileThatIsNotEmitted()
        {
            var model = new SampleModel();
            // Setting ChangesOnly on the only cube's file leaves nothing to emit, and the test
            // expects the target folder never to be created.
            model.Cube.BimlFile = new BimlFile { EmitType = XmlIRDocumentType.ChangesOnly };
            model.Run();

            Assert.False(Directory.Exists(model.TargetPath));
        }

        [Fact]
        public void ACubeFromAFileThatIsNotEmittedIsLeftOut()
        {
            var model = new SampleModel();
            // Only Inventory's file is ChangesOnly; Sales must still be written and listed.
            AddCube(model, "Inventory").BimlFile = new BimlFile { EmitType = XmlIRDocumentType.ChangesOnly };
            model.Run();

            Assert.DoesNotContain("Inventory.cube", model.Written());
            Assert.DoesNotContain("Inventory.cube", Items(model.Read("Analysis.dwproj").Root, "Cubes"));
            Assert.Contains("Sales.cube", model.Written());
        }

        /// <summary>
        /// Returns the ProjectItem names of one section in document order; if the section element
        /// is absent, the call on the null Element result throws.
        /// </summary>
        private static IEnumerable<string> Items(XElement parent, string section)
        {
            return parent.Element(section).Elements("ProjectItem").Select(i => (string)i.Element("Name"));
        }

        /// <summary>
        /// The new cube reuses the sample's Product dimension, fact and measure and gets one DSV
        /// partition named after the cube, so the tests expect files such as "Inventory.cube" and
        /// "Inventory.partitions".
        /// </summary>
        private static AstCubeNode AddCube(SampleModel model, string name)
        {
            var cube = new AstCubeNode(model.Root) { Name = name };
            model.Root.Cubes.Add(cube);
            cube.CubeDimensions.Add(new AstCubeDimensionNode(cube) { Name = "Product", Dimension = model.Dimension });
            var measureGroup = new AstCubeMeasureGroupNode(cube) { Name = "Sales", Fact = model.Fact };
            measureGroup.Measures.Add(new AstMeasureReferenceNode(measureGroup) { Measure = model.Measure });
            var partition = new AstPartitionNode(measureGroup) { Name = name };
            partition.Source = new AstDsvTablePartitionSourceNode(partition) { Table = model.SalesTable };
            measureGroup.Partitions.Add(partition);
            cube.CubeMeasureGroups.Add(measureGroup);
            return cube;
        }

        /// <summary>
        /// The table is named "Dim" plus the name, and its connection replaces the default that
        /// AddTable sets. The dimension gets a single key attribute on an Int32 column that is also
        /// the table's primary key.
        /// </summary>
        private static AstDimensionMetadataNode AddDimension(SampleModel model, string name, AstDbConnectionNode connection)
        {
            var table = model.AddTable("Dim" + name);
            table.Connection = connection;
            var key = SampleModel.AddColumn(table, name + "Key", DbType.Int32);
            SampleModel.AddPrimaryKey(table, key);
            var dimension = new AstDimensionMetadataNode(table) { Name = name };
            table.AnalysisMetadata.Add(dimension);
            var attribute = new AstAttributeNode(dimension) { Name = name, AttributeUsage = SsasAttributeUsage.Key };
            attribute.KeyColumns.Add(new AstAttributeColumnNode(attribute) { Column = key });
            dimension.Attributes.Add(attribute);
            return dimension;
        }
    }
}
