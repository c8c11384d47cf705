/*
 * Runs the phase once on the unchanged sample model and checks the full set of files written to
 * the SSAS folder, the data source's connection string, the dimension's attribute order and the
 * project's entries for the data source, the view and the dimension.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    public class PhaseTests
    {
        private static readonly XNamespace Engine = SampleModel.Engine;

        [Fact]
        public void WritesTheAnalysisServicesProjectOfTheModel()
        {
            var model = new SampleModel().Run();

            // Written returns file names sorted by name, so this list is alphabetical and not in
            // the order the files were written.
            Assert.Equal(
                new[] { "Analysis.database", "Analysis.dwproj", "Product.dim", "Readers.role", "Sales.cube", "Sales.ds", "Sales.dsv", "Sales.partitions" },
                model.Written());

            var dataSource = model.Read("Sales.ds").Root;
            // The connection string is expected exactly as it was set on the sample connection,
            // provider included.
            Assert.Equal("Provider=SQLNCLI11;Data Source=localhost;Initial Catalog=Sales", (string)dataSource.Element(Engine + "ConnectionString"));

            var dimension = model.Read("Product.dim").Root;
            Assert.Equal(new[] { "Product", "Color" }, dimension.Element(Engine + "Attributes").Elements().Select(a => (string)a.Element(Engine + "Name")));

            var project = model.Read("Analysis.dwproj").Root;
            Assert.Equal("Sales.ds", (string)project.Element("DataSources").Element("ProjectItem").Element("Name"));
            Assert.Equal("Sales.dsv", (string)project.Element("DataSourceViews").Element("ProjectItem").Element("Name"));
            Assert.Equal("Product.dim", (string)project.Element("Dimensions").Element("ProjectItem").Element("Name"));
        }
    }
}
