/*
 * Tests that run a sample model holding a cube and check the XML the emitter writes for it. Each
 * test builds a fresh CubeModel, which extends a SampleModel with a second cube dimension, a
 * Returns measure group, a KPI, an MDX script, three actions, a perspective and cube permissions.
 * Some tests change one exposed node before calling Run. The output is read back by file name,
 * chiefly Sales.cube, and queried with LINQ to XML under the engine namespace and the
 * schema-instance namespace. The failure cases add nested subclasses that no translator
 * recognizes, then check the reported message or the thrown exception.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Cube.Action;
    using Ixvatro.Languages.Biml.Cube.Calculation;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Fact;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Table;
    using Xunit;

    public class CubeTests
    {
        /// <summary>
        /// Taken from SampleModel so that every query here uses the same namespace as the sample's
        /// own checks.
        /// </summary>
        private static readonly XNamespace Engine = SampleModel.Engine;

        /// <summary>
        /// Namespace of the xsi:type attribute, which marks the concrete kind of a polymorphic
        /// element such as a measure group dimension, an action or a partition binding.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Broad check over the unmodified CubeModel: the parts added in its constructor appear in
        /// Sales.cube in the order they were added, and the data source view gains the returns fact
        /// table.
        /// </summary>
        [Fact]
        public void WritesTheCubeOfTheModel()
        {
            var sample = new CubeModel().Sample.Run();

            // Only messages of Error severity or above fail here; warnings and informational
            // messages are allowed.
            Assert.DoesNotContain(sample.Reporter.Messages, m => m.Severity >= Severity.Error);
            var cube = sample.Read("Sales.cube").Root;
            // Cube dimensions come out in insertion order: the sample's Product first, then Ship
            // Product from the CubeModel constructor.
            Assert.Equal(new[] { "Product", "Ship Product" }, Names(cube.Element(Engine + "Dimensions")));
            var shipProduct = cube.Element(Engine + "Dimensions").Elements().Last();
            // Ship Product is a second cube dimension over the same database dimension, so its
            // DimensionID is Product rather than its own name.
            Assert.Equal("Product", (string)shipProduct.Element(Engine + "DimensionID"));
            // Single() also proves that only one attribute of Ship Product carries
            // AttributeHierarchyVisible, the one set to false in the constructor.
            Assert.Equal("false", (string)shipProduct.Descendants(Engine + "AttributeHierarchyVisible").Single());
            Assert.Equal("Products", (string)shipProduct.Descendants(Engine + "HierarchyID").Single());
            var groups = cube.Element(Engine + "MeasureGroups").Elements().ToList();
            Assert.Equal(new[] { "Sales", "Returns" }, groups.Select(g => (string)g.Element(Engine + "Name")));
            Assert.Equal(new[] { "Sales Amount" }, Names(groups[0].Element(Engine + "Measures")));
            Assert.Equal(new[] { "Return Amount", "Return Count" }, Names(groups[1].Element(Engine + "Measures")));
            // Max and Count come from the two Returns measures in the order they were added; the
            // same order holds for their format strings on the next line.
            Assert.Equal(new[] { "Max", "Count" }, groups[1].Descendants(Engine + "AggregateFunction").Select(f => (string)f));
            Assert.Equal(new[] { "#,0.00", "#,0" }, groups[1].Descendants(Engine + "FormatString").Select(f => (string)f));
            Assert.Equal("Retours", (string)groups[1].Element(Engine + "Translations").Element(Engine + "Translation").Element(Engine + "Caption"));
            // Six measure group dimensions across both groups in order. Sales yields two Regular
            // ones, its sample binding plus the Ship Product binding. Returns yields Regular,
            // Reference, ManyToMany and Degenerate, and the last of these comes from its fact
            // binding.
            Assert.Equal(
                new[] { "RegularMeasureGroupDimension", "RegularMeasureGroupDimension", "RegularMeasureGroupDimension", "ReferenceMeasureGroupDimension", "ManyToManyMeasureGroupDimension", "DegenerateMeasureGroupDimension" },
                groups.SelectMany(g => g.Element(Engine + "Dimensions").Elements()).Select(d => (string)d.Attribute(Xsi + "type")));
            Assert.Equal(new[] { "Sales Status" }, Names(cube.Element(Engine + "Kpis")));
            var view = cube.Element(Engine + "Perspectives").Element(Engine + "Perspective");
            // Each element name is paired with the value expected at its last occurrence in the
            // perspective, so one assertion covers every reference kind. Last() skips earlier Name
            // elements, such as the perspective's own "Sales View", and reaches the named set
            // reference.
            Assert.Equal(
                new[] { "Product", "Color", "Products", "Sales", "Sales Amount", "Top Products", "Sales Status", "Browse" },
                new[] { "CubeDimensionID", "AttributeID", "HierarchyID", "MeasureGroupID", "MeasureID", "Name", "KpiID", "ActionID" }.Select(n => (string)view.Descendants(Engine + n).Last()));
            Assert.Equal(new[] { "Browse", "Details", "Report" }, Names(cube.Element(Engine + "Actions")));
            // Five commands: the leading CALCULATE command plus one each for Margin, Top Products,
            // Scope and Extra.
            Assert.Equal(5, cube.Descendants(Engine + "Command").Count());
            // Comes from the calculation property of the script, not from the Margin member
            // itself.
            Assert.Equal("[Measures].[Margin]", (string)cube.Descendants(Engine + "CalculationReference").Single());
            Assert.Equal("Ventes", (string)cube.Element(Engine + "Translations").Element(Engine + "Translation").Element(Engine + "Caption"));
            // Only the first CubePermission is read here; it is the one whose role is Readers and
            // which holds the permissions added in the constructor.
            var permission = cube.Element(Engine + "CubePermissions").Element(Engine + "CubePermission");
            Assert.Equal("Readers", (string)permission.Element(Engine + "RoleID"));
            Assert.Single(permission.Descendants(Engine + "CellPermission"));
            // Product is listed before Ship Product, although its attribute permission was added
            // after the Ship Product dimension permission.
            Assert.Equal(new[] { "Product", "Ship Product" }, permission.Descendants(Engine + "CubeDimensionID").Select(d => (string)d));
            Assert.Equal("Color", (string)permission.Descendants(Engine + "AttributeID").Single());
            Assert.Equal("[Measures].[Sales Amount]", (string)cube.Element(Engine + "DefaultMeasure"));
            Assert.Equal("Sales", (string)cube.Element(Engine + "Source").Element(Engine + "DataSourceViewID"));

            // Tables are matched as element nodes by local name only, so the namespace of the data
            // source view schema does not affect the lookup.
            var tables = sample.Read("Sales.dsv").Descendants().Where(e => e.Name.LocalName == "element").Select(e => (string)e.Attribute("name")).ToList();
            Assert.Contains("dbo_FactSales", tables);
            Assert.Contains("dbo_FactReturns", tables);
        }

        /// <summary>
        /// Checks the binding details of the six measure group dimensions, in the order given in
        /// WritesTheCubeOfTheModel.
        /// </summary>
        [Fact]
        public void WritesEachKindOfMeasureGroupDimension()
        {
            var cube = new CubeModel().Sample.Run().Read("Sales.cube").Root;

            var dimensions = cube.Element(Engine + "MeasureGroups").Elements().SelectMany(g => g.Element(Engine + "Dimensions").Elements()).ToList();
            // Each dimension becomes its key columns joined by spaces, each written as
            // table.column with the first four characters of TableID dropped. For example,
            // dbo_FactSales with ProductKey becomes FactSales.ProductKey. The Returns binding
            // writes both columns of its multiple-column group, while the reference and
            // many-to-many dimensions write no key column and yield empty strings.
            Assert.Equal(
                new[] { "FactSales.ProductKey", "FactSales.ShipProductKey", "FactReturns.ReturnProductKey FactReturns.ReturnProductName", string.Empty, string.Empty, "DimProduct.ProductKey" },
                dimensions.Select(d => string.Join(" ", d.Descendants(Engine + "KeyColumn").Select(k => ((string)k.Descendants(Engine + "TableID").Single()).Substring(4) + "." + (string)k.Descendants(Engine + "ColumnID").Single()))));
            // The many-to-many dimension writes no AttributeID, so SingleOrDefault gives null;
            // every other kind names the Product granularity attribute.
            Assert.Equal(new[] { "Product", "Product", "Product", "Product", null, "Product" }, dimensions.Select(d => (string)d.Descendants(Engine + "AttributeID").SingleOrDefault()));
            // Reference dimension: the intermediate cube dimension and attribute come from the
            // binding, and Materialized = false is written as Indirect.
            Assert.Equal(new[] { "Product", "Color", "Indirect" }, new[] { "IntermediateCubeDimensionID", "IntermediateGranularityAttributeID", "Materialization" }.Select(n => (string)dimensions[3].Element(Engine + n)));
            // The many-to-many dimension names its intermediate measure group, the sample's Sales.
            Assert.Equal("Sales", (string)dimensions[4].Element(Engine + "MeasureGroupID"));
        }

        [Fact]
        public void EveryReferenceToACubeDimensionNamesItsId()
        {
            var model = new CubeModel();
            // Ids that differ from the names let the test tell whether each reference is written
            // from the Id or from the Name.
            model.Sample.CubeDimension.Id = "Dim Product";
            model.ShipProduct.Id = "Dim Ship Product";

            var cube = model.Sample.Run().Read("Sales.cube").Root;

            Assert.Equal(new[] { "Dim Product", "Dim Ship Product" }, cube.Element(Engine + "Dimensions").Elements().Select(d => (string)d.Element(Engine + "ID")));
            var references = cube.Descendants().Where(e => e.Name == Engine + "CubeDimensionID" || e.Name == Engine + "IntermediateCubeDimensionID").Select(e => (string)e).ToList();
            // Eleven references spread over the measure group dimensions, the perspective, the
            // permissions and the drillthrough columns. Assert.All then requires each of them to
            // carry the "Dim " prefix of the new Ids.
            Assert.Equal(11, references.Count);
            Assert.All(references, r => Assert.StartsWith("Dim ", r));
        }

        [Fact]
        public void ReportsACubeDimensionBindingOfAnUnknownKind()
        {
            var model = new CubeModel();
            // UnknownBinding derives from the binding base node but matches none of the known
            // binding kinds, so the translator cannot map it.
            model.Returns.CubeDimensionBindings.Add(new UnknownBinding(model.Returns) { CubeDimension = model.ShipProduct });

            // The translator reports the binding and hands back no dimension; the model then fails on the empty item (left as written).
            Assert.NotNull(Record.Exception(() => model.Sample.Run()));

            // Exactly one error is expected, and its message names Returns, the measure group that
            // holds the binding.
            var error = Assert.Single(model.Sample.Reporter.Messages, m => m.Severity == Severity.Error);
            Assert.Equal("The object type of a CubeDimensionBinding in measure group Returns was not recognized. Please contact Ixvatro support for a resolution.", error.Message);
        }

        /// <summary>
        /// Each row sets the Browse target type and Biml path and expects the Target that is
        /// written. Cube becomes CURRENTCUBE, Cells writes no Target, and paths resolve to
        /// bracketed names. For example, the dimension path Sales.Ship Product becomes [Ship
        /// Product].
        /// </summary>
        [Theory]
        [InlineData(ActionTargetType.Cube, null, "CURRENTCUBE")]
        [InlineData(ActionTargetType.Cells, null, "")]
        [InlineData(ActionTargetType.AttributeMembers, "Product.Color", "[Product].[Color]")]
        [InlineData(ActionTargetType.DimensionMembers, "Sales.Ship Product", "[Ship Product]")]
        [InlineData(ActionTargetType.Hierarchy, "Sales.Product.Products", "[Product].[Products]")]
        [InlineData(ActionTargetType.Hierarchy, "Sales.Ship Product.Product", "[Ship Product].[Product]")]
        [InlineData(ActionTargetType.Level, "Product.Products.Color", "[Product].[Products].[Color]")]
        public void WritesTheTargetOfAStandardAction(ActionTargetType targetType, string target, string expected)
        {
            var model = new CubeModel();
            model.Browse.TargetType = targetType;
            model.Browse.Target = target;

            // Browse is the first action added in the constructor, so First() picks it.
            var action = model.Sample.Run().Read("Sales.cube").Root.Element(Engine + "Actions").Elements().First();

            // The ?? turns an absent Target element into the empty string expected by the Cells
            // row.
            Assert.Equal(expected, (string)action.Element(Engine + "Target") ?? string.Empty);
            // The target type is written by its enum member name.
            Assert.Equal(targetType.ToString(), (string)action.Element(Engine + "TargetType"));
        }

        /// <summary>
        /// Each row names something that the model lacks, either as the Browse target or as an
        /// extra drillthrough column on Details. The run then throws
        /// AlreadyReportedValidationException after reporting the error.
        /// </summary>
        [Theory]
        [InlineData(ActionTargetType.AttributeMembers, "Product.Size", null)]
        [InlineData(ActionTargetType.DimensionMembers, "Sales.Store", null)]
        [InlineData(ActionTargetType.Hierarchy, "Sales.Ship Product.Sizes", null)]
        [InlineData(ActionTargetType.Cube, null, "Size")]
        [InlineData(ActionTargetType.Cube, null, "Sales.Sales.Quantity")]
        [InlineData(ActionTargetType.Cube, null, "Product.Size")]
        public void ReportsAnActionTargetOrDrillthroughColumnThatNamesNothing(ActionTargetType targetType, string target, string column)
        {
            var model = new CubeModel();
            model.Browse.TargetType = targetType;
            model.Browse.Target = target;
            // Rows with a null column test only the target; the Cube rows have no target, so only
            // the added column can fail to resolve.
            if (column != null)
            {
                model.Details.Columns.Add(column);
            }

            Assert.Throws<AlreadyReportedValidationException>(() => model.Sample.Run());

            var error = Assert.Single(model.Sample.Reporter.Messages, m => m.Severity == Severity.Error);
            // Every row sets exactly one failing path, so the message starts with the target when
            // there is one and with the column otherwise.
            Assert.StartsWith("Could not resolve reference to '" + (target ?? column) + "'", error.Message);
        }

        [Fact]
        public void WritesEachKindOfAction()
        {
            var actions = new CubeModel().Sample.Run().Read("Sales.cube").Root.Element(Engine + "Actions").Elements().ToList();

            // The xsi types follow the order in which Browse, Details and Report were added.
            Assert.Equal(new[] { "StandardAction", "DrillThroughAction", "ReportAction" }, actions.Select(a => (string)a.Attribute(Xsi + "type")));
            Assert.Equal(new[] { "Url", "DrillThrough", "Report" }, actions.Select(a => (string)a.Element(Engine + "Type")));
            Assert.Equal("\"http://x/\" + [Product].[Product].CurrentMember.Name", (string)actions[0].Element(Engine + "Expression"));
            // The drillthrough target Sales.Sales (cube, then measure group) is written as a
            // MeasureGroupMeasures call.
            Assert.Equal("MeasureGroupMeasures(\"Sales\")", (string)actions[1].Element(Engine + "Target"));
            // Columns mix measures and attributes, so each is read from MeasureID or else
            // AttributeID, in the order of the Columns list.
            Assert.Equal(new[] { "Sales Amount", "Color" }, actions[1].Element(Engine + "Columns").Elements().Select(c => (string)(c.Element(Engine + "MeasureID") ?? c.Element(Engine + "AttributeID"))));
            // Only the attribute column, Product.Color, carries a CubeDimensionID, which Single()
            // confirms.
            Assert.Equal("Product", (string)actions[1].Descendants(Engine + "CubeDimensionID").Single());
            Assert.Equal("100", (string)actions[1].Element(Engine + "MaximumRows"));
            Assert.Equal(new[] { "reports", "Sales/Detail" }, new[] { "ReportServer", "Path" }.Select(n => (string)actions[2].Element(Engine + n)));
            // Parameters are flattened as Name=Value pairs joined by semicolons; the format
            // parameters on the next line are checked the same way.
            Assert.Equal("Product=[Product].[Product].CurrentMember.Name", string.Join(";", actions[2].Descendants(Engine + "ReportParameter").Select(p => (string)p.Element(Engine + "Name") + "=" + (string)p.Element(Engine + "Value"))));
            Assert.Equal("rs:Format=PDF", string.Join(";", actions[2].Descendants(Engine + "ReportFormatParameter").Select(p => (string)p.Element(Engine + "Name") + "=" + (string)p.Element(Engine + "Value"))));
        }

        [Fact]
        public void WritesEachKindOfMdxScriptItem()
        {
            var commands = new CubeModel().Sample.Run().Read("Sales.cube").Root.Descendants(Engine + "Command").Select(c => (string)c.Element(Engine + "Text")).ToList();

            // The first command is a CALCULATE statement placed ahead of the four script items;
            // the script node was created with Default = true.
            Assert.Equal("CALCULATE ; ", commands[0]);
            Assert.StartsWith("CREATE MEMBER CurrentCube.[Measures].[Margin] AS", commands[1]);
            // FontSize "10" becomes a FONT_SIZE property, while FONT_FLAGS, never set on Margin,
            // is left out entirely.
            Assert.Contains(", FONT_SIZE = 10 ", commands[1]);
            Assert.DoesNotContain("FONT_FLAGS", commands[1]);
            // NamedSetType.Dynamic is written into the CREATE statement of Top Products.
            Assert.StartsWith("CREATE Dynamic SET CurrentCube.[Top Products] AS", commands[2]);
            // The script command text is written unchanged.
            Assert.Equal("SCOPE([Measures].[Margin]); END SCOPE;", commands[3]);
            // The MDX file item is replaced by the text of Extra.mdx, which the constructor wrote
            // beside Sales.biml.
            Assert.Equal("CREATE SET CurrentCube.[Extra] AS {};", commands[4]);
        }

        [Fact]
        public void ReportsAnMdxScriptItemOfAnUnknownKind()
        {
            var model = new CubeModel();
            // UnknownScriptItem is a bare named node, not one of the script item types, so
            // conversion has no case for it.
            model.Script.MdxScriptItems.Add(new UnknownScriptItem(model.Script) { Name = "Odd" });

            // This kind fails with an ArgumentException whose message names the item, not with a
            // validation exception.
            var error = Assert.Throws<ArgumentException>(() => model.Sample.Run());

            Assert.Equal("The MDX script item Odd could not be converted to an MDX script command.", error.Message);
        }

        [Fact]
        public void WritesKpiGraphicsByTheirFriendlyNames()
        {
            var kpi = new CubeModel().Sample.Run().Read("Sales.cube").Root.Element(Engine + "Kpis").Element(Engine + "Kpi");

            // ReversedGauge and ReversedStatusArrow are written as display names ending in
            // "Descending".
            Assert.Equal("Gauge - Descending", (string)kpi.Element(Engine + "StatusGraphic"));
            Assert.Equal("Status Arrow - Descending", (string)kpi.Element(Engine + "TrendGraphic"));
        }

        [Fact]
        public void WritesEachKindOfCubePermission()
        {
            var model = new CubeModel();
            // The cast expects the sample principal's first permission to be its cube permission;
            // any other kind would make it throw.
            var readers = (AstCubePermissionNode)model.Sample.Principal.Permissions[0];
            readers.Access = PermissionAccessType.ReadWrite;
            readers.DrillThroughAccess = PermissionDrillThroughAccess.Basic;
            // A second principal that holds only a cell permission produces a second
            // CubePermission.
            var auditors = new AstPrincipalNode(model.Sample.Root) { Name = "Auditors", PrincipalType = PrincipalType.WindowsGroup };
            auditors.Permissions.Add(new AstCubeCellPermissionNode(auditors) { Cube = model.Sample.Cube, ReadWritePermissions = "1=1", ReadContingentPermissions = "2=2" });
            model.Sample.Root.Principals.Add(auditors);
            // This attribute permission on Ship Product joins the Ship Product dimension
            // permission from the constructor, so it adds an AllowedSet rather than a third
            // DimensionPermission.
            model.Sample.Principal.Permissions.Add(new AstCubeDimensionAttributePermissionNode(model.Sample.Principal) { CubeDimension = model.ShipProduct, Attribute = model.Sample.ProductAttribute, AllowedMemberSet = "{[Ship Product].[Product].&[1]}" });

            var permissions = model.Sample.Run().Read("Sales.cube").Root.Element(Engine + "CubePermissions").Elements().ToList();

            Assert.Equal(new[] { "Readers", "Auditors" }, permissions.Select(p => (string)p.Element(Engine + "RoleID")));
            // IDs join the role name with a number that follows output order, giving Readers1 and
            // then Auditors2.
            Assert.Equal(new[] { "Readers1", "Auditors2" }, permissions.Select(p => (string)p.Element(Engine + "ID")));
            // ReadWrite access sets both Read and Write to Allowed, and Basic drillthrough access
            // is written as ReadSourceData.
            Assert.Equal(new[] { "Allowed", "Allowed", "Basic" }, new[] { "Read", "Write", "ReadSourceData" }.Select(n => (string)permissions[0].Element(Engine + n)));
            // Auditors set no Access, so Read and Write are both written as None.
            Assert.Equal(new[] { "None", "None" }, new[] { "Read", "Write" }.Select(n => (string)permissions[1].Element(Engine + n)));
            var readerDimensions = permissions[0].Descendants(Engine + "DimensionPermission").ToList();
            // Each dimension permission is flattened as CubeDimensionID:Read:Write. Product has no
            // Write element, which leaves the field empty, while Ship Product's ReadWrite access
            // gives Allowed for both.
            Assert.Equal(new[] { "Product:Allowed:", "Ship Product:Allowed:Allowed" }, readerDimensions.Select(d => string.Join(":", new[] { "CubeDimensionID", "Read", "Write" }.Select(n => (string)d.Element(Engine + n)))));
            Assert.Equal(new[] { "{[Product].[Color].&[Red]}", "{[Ship Product].[Product].&[1]}" }, readerDimensions.Select(d => (string)d.Descendants(Engine + "AllowedSet").Single()));
            // Each non-empty cell expression gets its own CellPermission with the matching access,
            // ReadWrite first and ReadContingent second.
            Assert.Equal(
                new[] { "ReadWrite:1=1", "ReadContingent:2=2" },
                permissions[1].Descendants(Engine + "CellPermission").Select(c => (string)c.Element(Engine + "Access") + ":" + (string)c.Element(Engine + "Expression")));
        }

        /// <summary>
        /// Reads the Name child of each direct child in document order; a child without Name yields
        /// null.
        /// </summary>
        private static string[] Names(XElement collection)
        {
            return collection.Elements().Select(e => (string)e.Element(Engine + "Name")).ToArray();
        }

        /// <summary>
        /// A binding kind that no translator recognizes, used to reach the unrecognized-binding
        /// report.
        /// </summary>
        private sealed class UnknownBinding : AstCubeDimensionBindingBaseNode
        {
            public UnknownBinding(IFrameworkItem parentItem)
                : base(parentItem)
            {
            }
        }

        /// <summary>
        /// A named node placed among the MDX script items without being one of the script item
        /// types.
        /// </summary>
        private sealed class UnknownScriptItem : AstNamedNode
        {
            public UnknownScriptItem(IFrameworkItem parentItem)
                : base(parentItem)
            {
            }
        }

        /// <summary>The sample model with a cube that holds every part the cube translators handle.</summary>
        private sealed class CubeModel
        {
            /// <summary>
            /// Sample is initialized before this body runs, so each CubeModel owns its own model
            /// and temp folder. Tests may change the exposed nodes before calling Sample.Run.
            /// </summary>
            public CubeModel()
            {
                var m = Sample;
                var cube = m.Cube;
                cube.DefaultMeasure = m.Measure;
                cube.Translations.Add(new AstTranslationNode(cube) { Language = Language.Lcid1036, Caption = "Ventes" });

                // A second reference from the sales table to the product table gives Ship Product
                // its own fact column.
                var shipProductColumn = new AstTableColumnTableReferenceNode(m.SalesTable) { Name = "ShipProductKey", Table = m.ProductTable };
                m.SalesTable.Columns.Add(shipProductColumn);

                var returnsTable = m.AddTable("FactReturns");
                var returnKey = SampleModel.AddColumn(returnsTable, "ReturnKey", DbType.Int32);
                // Two columns share the reference group "Product", one per product column, and the
                // Returns binding writes both as its key.
                var returnProductColumn = new AstMultipleColumnTableReferenceNode(returnsTable) { Name = "ReturnProductKey", MultipleColumnTableReferenceGroupName = "Product", ForeignColumn = m.ProductKey };
                returnsTable.Columns.Add(returnProductColumn);
                returnsTable.Columns.Add(new AstMultipleColumnTableReferenceNode(returnsTable) { Name = "ReturnProductName", MultipleColumnTableReferenceGroupName = "Product", ForeignColumn = m.ProductName, DataType = DbType.String, Length = 50 });
                var returnAmount = SampleModel.AddColumn(returnsTable, "ReturnAmount", DbType.Decimal);
                SampleModel.AddPrimaryKey(returnsTable, returnKey);
                // Adding measure group metadata to the returns table makes it the fact for the
                // Returns cube measure group.
                var returnsFact = new AstMeasureGroupMetadataNode(returnsTable);
                returnsTable.AnalysisMetadata.Add(returnsFact);
                returnsFact.Measures.Add(new AstMeasureNode(returnsFact) { Name = "Return Amount", AggregateColumn = returnAmount, AggregateFunction = SsasAggregationFunction.Max, MeasureFormat = "#,0.00" });
                // Return Count has no AggregateColumn; it declares an integer data type and its
                // own format string.
                returnsFact.Measures.Add(new AstMeasureNode(returnsFact) { Name = "Return Count", AggregateFunction = SsasAggregationFunction.Count, SsasDataType = SsasDataType.Integer, MeasureFormat = "#,0" });

                // Reuses the sample's database dimension under a new name, exposing one attribute
                // and the sample hierarchy.
                ShipProduct = new AstCubeDimensionNode(cube) { Name = "Ship Product", Dimension = m.Dimension };
                ShipProduct.Attributes.Add(new AstCubeAttributeReferenceNode(ShipProduct) { Attribute = m.ProductAttribute, AttributeHierarchyVisible = false });
                ShipProduct.Hierarchies.Add(new AstDimensionHierarchyReferenceNode(ShipProduct) { DimensionHierarchy = m.Hierarchy });
                cube.CubeDimensions.Add(ShipProduct);

                m.MeasureGroup.CubeDimensionBindings.Add(new AstCubeDimensionBindingNode(m.MeasureGroup) { CubeDimension = ShipProduct, FactColumn = shipProductColumn });

                Returns = new AstCubeMeasureGroupNode(cube) { Name = "Returns", Fact = returnsFact };
                Returns.Translations.Add(new AstTranslationNode(Returns) { Language = Language.Lcid1036, Caption = "Retours" });
                // These four bindings fill positions two to five of the measure group dimensions
                // checked in WritesEachKindOfMeasureGroupDimension, so their order matters.
                Returns.CubeDimensionBindings.Add(new AstCubeDimensionBindingNode(Returns) { CubeDimension = m.CubeDimension, FactColumn = returnProductColumn });
                Returns.CubeDimensionBindings.Add(new AstCubeDimensionReferenceBindingNode(Returns) { CubeDimension = ShipProduct, IntermediateCubeDimension = m.CubeDimension, IntermediateAttribute = m.ColorAttribute, Materialized = false });
                Returns.CubeDimensionBindings.Add(new AstCubeDimensionManyToManyBindingNode(Returns) { CubeDimension = ShipProduct, IntermediateMeasureGroup = m.MeasureGroup });
                Returns.CubeDimensionBindings.Add(new AstCubeDimensionFactBindingNode(Returns) { CubeDimension = m.CubeDimension });
                cube.CubeMeasureGroups.Add(Returns);

                // The Status and Trend graphics use the reversed members that
                // WritesKpiGraphicsByTheirFriendlyNames reads back.
                var kpi = new AstKpiNode(cube) { Name = "Sales Status", AssociatedMeasureGroup = m.MeasureGroup, Value = "[Measures].[Sales Amount]", Goal = "1000", Status = "1", Trend = "0", StatusGraphic = KpiStatusGraphic.ReversedGauge, TrendGraphic = KpiTrendGraphic.ReversedStatusArrow };
                cube.Kpis.Add(kpi);

                Script = new AstMdxScriptNode(cube) { Name = "MdxScript", Default = true };
                Script.CalculationProperties.Add(new AstMdxScriptCalculationPropertyNode(Script) { CalculationReference = "[Measures].[Margin]", CalculationType = MdxScriptType.Member });
                // The parent is a cube dimension node named Measures that is never added to the
                // cube; it only places the member under [Measures].
                var margin = new AstCalculatedMemberNode(Script) { Name = "Margin", ParentDimension = new AstCubeDimensionNode(cube) { Name = "Measures" }, MdxScript = "[Measures].[Sales Amount] - [Measures].[Return Amount]", FormatString = "Currency", FontSize = "10" };
                Script.MdxScriptItems.Add(margin);
                var topProducts = new AstNamedSetNode(Script) { Name = "Top Products", NamedSetType = NamedSetType.Dynamic, MdxScript = "TopCount([Product].[Product].Members, 10)" };
                Script.MdxScriptItems.Add(topProducts);
                Script.MdxScriptItems.Add(new AstScriptCommandNode(Script) { Name = "Scope", MdxScript = "SCOPE([Measures].[Margin]); END SCOPE;" });
                // Each model writes Extra.mdx into its own unique temp folder and sets the Biml
                // file path there, so the file item's relative path Extra.mdx is read from beside
                // Sales.biml.
                var folder = Path.Combine(Path.GetTempPath(), "ssas-emitter-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "Extra.mdx"), "CREATE SET CurrentCube.[Extra] AS {};");
                m.Root.BimlFile.FilePath = Path.Combine(folder, "Sales.biml");
                Script.MdxScriptItems.Add(new AstMdxFileNode(Script) { Name = "Extra", FilePath = "Extra.mdx" });
                cube.MdxScripts.Add(Script);

                // By default Browse targets the attribute members at Product.Product; theory rows
                // overwrite TargetType and Target.
                Browse = new AstStandardActionNode(cube) { Name = "Browse", ActionType = ActionType.Url, Expression = "\"http://x/\" + [Product].[Product].CurrentMember.Name", TargetType = ActionTargetType.AttributeMembers, Target = "Product.Product" };
                // Details targets measure group Sales in cube Sales; its columns are a
                // cube.group.measure path and a dimension.attribute path.
                Details = new AstDrillThroughActionNode(cube) { Name = "Details", Target = "Sales.Sales", MaximumRows = 100 };
                Details.Columns.Add("Sales.Sales.Sales Amount");
                Details.Columns.Add("Product.Color");
                var report = new AstReportActionNode(cube) { Name = "Report", ReportServer = "reports", Path = "Sales/Detail", TargetType = ActionTargetType.Cube };
                report.ReportParameters.Add(new AstReportActionParameterMappingNode(report) { Name = "Product", Value = "[Product].[Product].CurrentMember.Name" });
                report.ReportFormatParameters.Add(new AstReportActionParameterMappingNode(report) { Name = "rs:Format", Value = "PDF" });
                cube.Actions.Add(Browse);
                cube.Actions.Add(Details);
                cube.Actions.Add(report);

                // The perspective references one item of each kind, and WritesTheCubeOfTheModel
                // reads each of them back.
                var view = new AstPerspectiveNode(cube) { Name = "Sales View", DefaultMeasure = m.Measure };
                var dimension = new AstPerspectiveCubeDimensionReferenceNode(view) { CubeDimension = m.CubeDimension };
                dimension.Attributes.Add(new AstPerspectiveAttributeReferenceNode(dimension) { Attribute = m.ColorAttribute });
                dimension.Hierarchies.Add(new AstDimensionHierarchyReferenceNode(dimension) { DimensionHierarchy = m.Hierarchy });
                view.Dimensions.Add(dimension);
                var group = new AstCubeMeasureGroupReferenceNode(view) { CubeMeasureGroup = m.MeasureGroup };
                group.Measures.Add(new AstMeasureReferenceNode(group) { Measure = m.Measure });
                view.MeasureGroups.Add(group);
                view.Kpis.Add(new AstKpiReferenceNode(view) { Kpi = kpi });
                view.Calculations.Add(new AstCalculationReferenceNode(view) { Calculation = topProducts });
                view.Actions.Add(new AstActionReferenceNode(view) { Action = Browse });
                cube.Perspectives.Add(view);

                var principal = m.Principal;
                // These three permissions go to the sample principal, whose role is Readers, and
                // become its cell and dimension permissions.
                principal.Permissions.Add(new AstCubeCellPermissionNode(principal) { Cube = cube, ReadPermissions = "[Measures].CurrentMember IS [Measures].[Sales Amount]" });
                principal.Permissions.Add(new AstCubeDimensionPermissionNode(principal) { CubeDimension = ShipProduct, Access = PermissionAccessType.ReadWrite });
                principal.Permissions.Add(new AstCubeDimensionAttributePermissionNode(principal) { CubeDimension = m.CubeDimension, Attribute = m.ColorAttribute, AllowedMemberSet = "{[Product].[Color].&[Red]}" });
            }

            public SampleModel Sample { get; } = new SampleModel();

            /// <summary>
            /// Nodes are exposed so that tests can change or reference them after construction and
            /// before Run.
            /// </summary>
            public AstCubeDimensionNode ShipProduct { get; }

            public AstCubeMeasureGroupNode Returns { get; }

            public AstMdxScriptNode Script { get; }

            public AstStandardActionNode Browse { get; }

            public AstDrillThroughActionNode Details { get; }
        }
    }
}
