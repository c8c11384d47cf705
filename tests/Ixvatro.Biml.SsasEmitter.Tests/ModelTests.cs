/*
 * Builds a Database object model directly in code, without the Biml compiler, and checks the XML
 * that GetBimlFragment writes for it. BuildDatabase assembles a data source, a dimension with a
 * key attribute, a second attribute and a two-level hierarchy, and a cube with one measure group.
 * The single test serializes that tree to text, parses it back with XElement, and asserts on
 * element names and their order in the engine namespace.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Utility.Common;
    using Xunit;

    public class ModelTests
    {
        /// <summary>
        /// The namespace comes from the sample model so that every element lookup uses the same
        /// qualified names; an unqualified name would match nothing.
        /// </summary>
        private static readonly XNamespace Engine = SampleModel.Engine;

        /// <summary>A database with a data source, a dimension with two attributes and a hierarchy, and a cube with a measure group.</summary>
        internal static Database BuildDatabase()
        {
            // The database is the root of this tree, so it gets a null parent; each child below is
            // constructed with its owner passed in and is then also added to the owner's
            // collection.
            var database = new Database(null) { ID = "Sales", Name = "Sales" };
            database.DataSources.Add(new DataSource(database) { ID = "Sales", Name = "Sales", ConnectionString = "Data Source=localhost", XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance" });

            var dimension = new Dimension(database) { ID = "Product", Name = "Product" };
            dimension.Attributes.Add(new Attribute(dimension) { ID = "Product", Name = "Product", AttributeUsage = AttributeUsage.Key });
            dimension.Attributes.Add(new Attribute(dimension) { ID = "Color", Name = "Color" });
            var hierarchy = new Hierarchy(dimension) { ID = "Products", Name = "Products" };
            // Levels are added Color first and Product second, while the attributes were added in
            // the opposite order; the test checks both orders, so each list must keep its own
            // insertion order.
            hierarchy.Levels.Add(new HierarchyLevel(hierarchy) { ID = "Color", Name = "Color", SourceAttributeID = "Color" });
            hierarchy.Levels.Add(new HierarchyLevel(hierarchy) { ID = "Product", Name = "Product", SourceAttributeID = "Product" });
            dimension.Hierarchies.Add(hierarchy);
            database.Dimensions.Add(dimension);

            var cube = new Cube(database) { ID = "Sales", Name = "Sales" };
            cube.Dimensions.Add(new CubeDimension(cube) { ID = "Product", Name = "Product", DimensionID = "Product" });
            var measureGroup = new MeasureGroup(cube) { ID = "Sales", Name = "Sales" };
            measureGroup.Measures.Add(new Measure(measureGroup) { ID = "Amount", Name = "Amount", AggregateFunction = AggregateFunction.Sum });
            cube.MeasureGroups.Add(measureGroup);
            database.Cubes.Add(cube);
            return database;
        }

        [Fact]
        public void WritesTheAsslOfAModelBuiltInCode()
        {
            var builder = new CulturedStringBuilder();
            // The builder collects the fragment as text, which must parse as one well-formed root
            // element for the assertions below.
            BuildDatabase().GetBimlFragment(builder, 0, true);
            var database = XElement.Parse(builder.ToString());

            Assert.Equal(Engine + "Database", database.Name);
            Assert.Equal("Data Source=localhost", (string)database.Element(Engine + "DataSources").Element(Engine + "DataSource").Element(Engine + "ConnectionString"));
            var dimension = database.Element(Engine + "Dimensions").Element(Engine + "Dimension");
            Assert.Equal(new[] { "Product", "Color" }, dimension.Element(Engine + "Attributes").Elements(Engine + "Attribute").Select(a => (string)a.Element(Engine + "ID")));
            // Descendants reaches the levels through the hierarchy's nesting, so the expected
            // Color, Product order comes from the level list and not from the attribute list.
            Assert.Equal(new[] { "Color", "Product" }, dimension.Descendants(Engine + "Level").Select(l => (string)l.Element(Engine + "SourceAttributeID")));
            var measureGroup = database.Element(Engine + "Cubes").Element(Engine + "Cube").Element(Engine + "MeasureGroups").Element(Engine + "MeasureGroup");
            Assert.Equal("Amount", (string)measureGroup.Element(Engine + "Measures").Element(Engine + "Measure").Element(Engine + "Name"));
        }
    }
}
