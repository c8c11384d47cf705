/*
 * Checks the data source view the emitter writes for a connection. Each test builds a SampleModel,
 * adds tables, columns or references to it, calls Run, and reads the written .dsv back through
 * Read. The first test compiles the embedded XSD with XmlSchemaSet, then inspects its table
 * elements, msprop and msdata annotations, unique constraints and keyrefs. The second expects a
 * column with no XSD type to produce one reported error and to stop the run before the file is
 * written.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System.Data;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Table;
    using Xunit;

    public class DataSourceViewTests
    {
        /// <summary>
        /// The xs:schema and its element, choice, unique and keyref nodes live in this namespace.
        /// Msprop and Msdata hold the annotation attributes that the assertions read.
        /// </summary>
        private static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace Msprop = "urn:schemas-microsoft-com:xml-msprop";
        private static readonly XNamespace Msdata = "urn:schemas-microsoft-com:xml-msdata";

        [Fact]
        public void WritesTheTablesColumnsAndConstraintsOfTheConnection()
        {
            var model = new SampleModel();
            // The space must come back encoded as Sales_x0020_Portal in the dataset element name.
            // The file name keeps it as is: Sales Portal.dsv.
            model.Connection.Name = "Sales Portal";
            // A space and a slash in one name test name encoding: the column is expected as
            // Unit_x0020_Price_x002F_EUR, and Currency is expected to map to xs:decimal.
            SampleModel.AddColumn(model.ProductTable, "Unit Price/EUR", DbType.Currency);
            model.ProductTable.Columns.Add(new AstTableColumnNode(model.ProductTable) { Name = "Label", DataType = DbType.String, Length = 80, IsSsasNamedCalculation = true, Computed = "ProductName + ' ' + Color" });

            // Date&Time: referenced only by FactSales.DateKey and FactSales.ShipDateKey.
            var dates = model.AddTable("Date&Time");
            var dateKey = SampleModel.AddColumn(dates, "DateKey", DbType.Int32);
            SampleModel.AddPrimaryKey(dates, dateKey);
            // This key name becomes the name of the unique constraint and the refer target of both
            // keyrefs into Date&Time.
            dates.Keys[0].Name = "PK_DimDate";
            model.SalesTable.Columns.Add(new AstTableColumnTableReferenceNode(model.SalesTable) { Name = "DateKey", Table = dates });
            // A second reference to the same table needs its own keyref name, so the test expects
            // the suffix 1: dbo_FactSales_Date_x0026_Time1.
            model.SalesTable.Columns.Add(new AstTableColumnTableReferenceNode(model.SalesTable) { Name = "ShipDateKey", Table = dates });

            // DimStore: a logical view with a two-column key, referenced only by FactSales, through two columns.
            var stores = model.AddTable("DimStore");
            // A logical view is expected to surface as msprop:QueryDefinition with
            // msprop:IsLogical set to "True".
            stores.View = new AstTableViewNode(stores) { ViewType = ViewType.Logical, SelectSql = "SELECT StoreId, Region FROM dbo.Stores" };
            var storeId = SampleModel.AddColumn(stores, "StoreId", DbType.Int32);
            var region = SampleModel.AddColumn(stores, "Region", DbType.AnsiString, 10);
            SampleModel.AddPrimaryKey(stores, storeId, region);
            // Both columns share the group name Store, so they must form one keyref,
            // FK_dbo_FactSales_DimStore_Store, with its fields in the order StoreId, StoreRegion.
            model.SalesTable.Columns.Add(new AstMultipleColumnTableReferenceNode(model.SalesTable) { Name = "StoreId", MultipleColumnTableReferenceGroupName = "Store", ForeignColumn = storeId });
            model.SalesTable.Columns.Add(new AstMultipleColumnTableReferenceNode(model.SalesTable) { Name = "StoreRegion", MultipleColumnTableReferenceGroupName = "Store", ForeignColumn = region });

            model.Run();

            Assert.Single(model.Written(), f => f.EndsWith(".dsv"));
            var xmlSchema = model.Read("Sales Portal.dsv").Root.Element(SampleModel.Engine + "Schema").Element(Xs + "schema");
            // Compile throws if the emitted schema is inconsistent, for example a keyref whose
            // refer names no key.
            var schemaSet = new XmlSchemaSet();
            schemaSet.Add(null, xmlSchema.CreateReader());
            schemaSet.Compile();
            var schema = xmlSchema.Element(Xs + "element");
            Assert.Equal("Sales_x0020_Portal", (string)schema.Attribute("name"));
            // Every table is expected under a single xs:choice. ToDictionary also fails the test
            // if two tables get the same name.
            var tables = schema.Descendants(Xs + "choice").Single().Elements(Xs + "element").ToDictionary(t => (string)t.Attribute("name"));
            // Names are schema_table with & encoded as _x0026_. They are sorted because the emit
            // order is not part of the contract.
            Assert.Equal(new[] { "dbo_Date_x0026_Time", "dbo_DimProduct", "dbo_DimStore", "dbo_FactSales" }, tables.Keys.OrderBy(k => k));

            var product = tables["dbo_DimProduct"];
            Assert.Equal(new[] { "DimProduct", "DimProduct", "dbo" }, new[] { "FriendlyName", "DbTableName", "DbSchemaName" }.Select(a => (string)product.Attribute(Msprop + a)));
            var columns = product.Descendants(Xs + "element").ToDictionary(c => (string)c.Attribute("name"));
            // The key column of the sample table is expected as an auto-increment xs:int,
            // ProductName as a restriction of maxLength 50, and Color as optional with minOccurs
            // 0.
            Assert.Equal("true", (string)columns["ProductKey"].Attribute(Msdata + "AutoIncrement"));
            Assert.Equal("xs:int", (string)columns["ProductKey"].Attribute("type"));
            Assert.Equal("50", (string)columns["ProductName"].Descendants(Xs + "maxLength").Single().Attribute("value"));
            Assert.Equal("0", (string)columns["Color"].Attribute("minOccurs"));
            Assert.Equal("xs:decimal", (string)columns["Unit_x0020_Price_x002F_EUR"].Attribute("type"));
            Assert.Equal("ProductName + ' ' + Color", (string)columns["Label"].Attribute(Msprop + "ComputedColumnExpression"));

            var view = tables["dbo_DimStore"];
            Assert.Equal("SELECT StoreId, Region FROM dbo.Stores", (string)view.Attribute(Msprop + "QueryDefinition"));
            Assert.Equal("True", (string)view.Attribute(Msprop + "IsLogical"));

            // One unique constraint is expected per table with a primary key. Names other than
            // PK_DimDate follow PK_ plus the table name.
            Assert.Equal(
                new[] { "PK_DimDate", "PK_DimProduct", "PK_DimStore", "PK_FactSales" },
                schema.Elements(Xs + "unique").Select(u => (string)u.Attribute("name")).OrderBy(n => n));
            // Each keyref is flattened to "refer:field,field" so that the target key and the
            // column order are checked in one comparison.
            var keyrefs = schema.Elements(Xs + "keyref").ToDictionary(k => (string)k.Attribute("name"), k => (string)k.Attribute("refer") + ":" + string.Join(",", k.Elements(Xs + "field").Select(f => (string)f.Attribute("xpath"))));
            Assert.Equal("PK_DimProduct:ProductKey", keyrefs["dbo_FactSales_DimProduct"]);
            Assert.Equal("PK_DimDate:DateKey", keyrefs["dbo_FactSales_Date_x0026_Time"]);
            Assert.Equal("PK_DimDate:ShipDateKey", keyrefs["dbo_FactSales_Date_x0026_Time1"]);
            Assert.Equal("PK_DimStore:StoreId,StoreRegion", keyrefs["FK_dbo_FactSales_DimStore_Store"]);
            // Exactly four keyrefs: one to DimProduct, two to Date&Time and one grouped reference
            // to DimStore.
            Assert.Equal(4, keyrefs.Count);
        }

        [Fact]
        public void ReportsAColumnWhoseTypeHasNoXsdTypeAndStops()
        {
            var model = new SampleModel();
            // DbType.Object has no XSD type, so emitting this column must fail.
            SampleModel.AddColumn(model.ProductTable, "Picture", DbType.Object);

            Assert.Throws<AlreadyReportedValidationException>(() => model.Run());

            // Exactly one error is expected, and its text must name both the column and its table.
            var error = Assert.Single(model.Reporter.Messages, m => m.Severity == Severity.Error);
            Assert.Contains("Picture", error.Message);
            Assert.Contains("DimProduct", error.Message);
            Assert.DoesNotContain("Sales.dsv", model.Written());
        }
    }
}
