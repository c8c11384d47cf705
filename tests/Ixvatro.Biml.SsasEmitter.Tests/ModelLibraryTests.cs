/*
 * Tests the node library behind the emitted ASSL. It checks the XML each node writes and parses
 * back, StructureEquals, Duplicate, JSON output and Validate. BuildModel supplies a database and a
 * mining structure filled with settings that are hard to round-trip. ParseFragment and ParseBack
 * turn XML text back into nodes, Fragment turns nodes into XML text, and Nodes walks a tree
 * through its bound child properties. Round-trip tests emit a tree, parse it into new nodes, and
 * compare them with StructureEquals or XNode.DeepEquals.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Linq;
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Files;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.Common;
    using Xunit;

    public class ModelLibraryTests
    {
        /// <summary>
        /// Kept as a string because it is used both as a prefix mapping in ParseFragment and as the
        /// XsiNamespace of the cube.
        /// </summary>
        private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XNamespace Engine = SampleModel.Engine;

        /// <summary>The database of ModelTests with typed bindings, an attribute translation, a partition, proactive caching with and without a source and a role, and a mining structure with a column, a model with a column, an algorithm parameter and a permission, text values holding markup characters.</summary>
        private static AstNode[] BuildModel()
        {
            var database = ModelTests.BuildDatabase();
            var role = new Role(database) { ID = "Readers", Name = "Readers" };
            role.Members.Add(new RoleMember(role) { Name = "DOMAIN\\reader" });
            database.Roles.Add(role);
            database.DatabasePermissions.Add(new DatabasePermission(database) { ID = "Readers", Name = "Readers", RoleID = "Readers", Read = PermissionAllowedValue.Allowed, Process = false, Write = PermissionAllowedValue.None, ReadDefinition = PermissionAllowedValue.None });

            // Each attribute orders by itself, so every attribute has a set OrderByAttributeID
            // that has to survive the round trip.
            foreach (var each in database.Dimensions[0].Attributes)
            {
                each.OrderByAttributeID = each.ID;
            }

            var attribute = database.Dimensions[0].Attributes[0];
            var key = new ColumnSource(attribute) { DataType = SourceDataType.Integer };
            // The explicit ColumnBinding has to parse back as that same subtype, which is checked
            // at 430.
            key.Source = new ColumnBinding(key) { TableID = "dbo_Product", ColumnID = "ProductKey", XsiBindingType = XsiSourceBindingType.ColumnBinding };
            attribute.KeyColumns.Add(key);
            // The non-ASCII caption has to come back unchanged, which is checked at 431.
            attribute.Translations.Add(new AttributeTranslation(attribute) { Language = "1036", Caption = "Produit", MembersWithDataCaption = "(* données)" });

            var cube = database.Cubes[0];
            cube.XsiNamespace = Xsi;
            var measureGroup = cube.MeasureGroups[0];
            var partition = new Partition(measureGroup) { ID = "Sales", Name = "Sales", StorageMode = StorageMode.Molap, ProcessingMode = ProcessingMode.Regular, CurrentStorageMode = StorageMode.Molap };
            // The partition source and the measure group caching source are subtypes. The parse is
            // expected to rebuild them as QueryPartitionSource and
            // TableNotificationProactiveCachingSource.
            partition.Source = new QueryPartitionSource(partition) { DataSourceID = "Sales", QueryDefinition = "SELECT * FROM dbo.Sales", XsiBindingType = XsiSourceBindingType.QueryBinding };
            partition.ProactiveCaching = new ProactiveCaching(partition) { Enabled = true, OnlineMode = ProactiveCachingOnlineMode.OnCacheComplete, Latency = System.TimeSpan.FromMinutes(5) };
            measureGroup.Partitions.Add(partition);
            var caching = new ProactiveCaching(measureGroup) { Enabled = true, OnlineMode = ProactiveCachingOnlineMode.OnCacheComplete };
            caching.Source = new TableNotificationProactiveCachingSource(caching) { XsiSourceBindingType = XsiProactiveCachingBinding.ProactiveCachingTablesBinding, NotificationTechnique = NotificationTechnique.Client };
            measureGroup.ProactiveCaching = caching;

            var structure = new MiningStructure(database) { ID = "Buyers", Name = "Buyers", HoldoutMaxPercent = 30 };
            var column = new MiningStructureColumn(structure) { ID = "Customer", Name = "Customer", IsKey = true, Content = DataMiningContent.Discrete };
            // The & and < in these values must be escaped on output and restored on parse.
            column.ClassifiedColumns.Add(new DataMiningClassifiedColumn(column) { ClassifiedColumnName = "R&D <Customer>" });
            column.ModelingFlags.Add(new DataMiningModelingFlag(column) { ModelingFlagName = "R&D <NOT NULL>" });
            structure.Columns.Add(column);
            var model = new MiningModel(structure) { ID = "Clusters", Name = "Clusters", Algorithm = DataMiningAlgorithm.Microsoft_Clustering };
            model.Columns.Add(new MiningModelColumn(model) { ID = "Customer", Name = "Customer", SourceColumnID = "Customer", Usage = MiningModelColumnUsage.Key });
            var parameter = new MiningModelAlgorithmParameter(model) { Name = "CLUSTER_COUNT" };
            // The type is expected as an xsi:type attribute next to the escaped text, which is
            // checked at 417.
            parameter.Value = new MiningModelAlgorithmParameterValue(parameter) { ParameterValueType = "xsd:string", Value = "R&D <4>" };
            model.AlgorithmParameters.Add(parameter);
            model.MiningModelPermissions.Add(new DataMiningPermission(model) { ID = "Readers", Name = "Readers", RoleID = "Readers", Read = PermissionAllowedValue.Allowed, AllowDrillThrough = true });
            structure.MiningModels.Add(model);
            // The tests index 0 as the database and 1 as the mining structure.
            return new AstNode[] { database, structure };
        }

        /// <summary>Parses ASSL the way the enclosing document would: with the xsi and xsd prefixes declared.</summary>
        private static XElement ParseFragment(string xml)
        {
            // The emitted fragments use xsi and xsd prefixes without declaring them. These
            // mappings let the reader resolve them.
            var namespaces = new XmlNamespaceManager(new NameTable());
            namespaces.AddNamespace("xsi", Xsi);
            namespaces.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            // Fragment conformance accepts text without an XML declaration.
            using var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }, new XmlParserContext(null, namespaces, null, XmlSpace.None));
            // Skips leading whitespace so that XElement.Load starts on the first element.
            reader.MoveToContent();
            return XElement.Load(reader);
        }

        private static T ParseBack<T>(XElement element) where T : AstNode
        {
            // The node is created without a parent, because the parsed root stands alone.
            var node = (T)AstNode.Instantiate(typeof(T), null);
            node.ParseInto(new ParserContext(element, node, new BimlFile()));
            return node;
        }

        private static string Fragment(AstNode node)
        {
            var builder = new CulturedStringBuilder();
            node.GetBimlFragment(builder, 0, true);
            return builder.ToString();
        }

        /// <summary>The node and every node under it, through its bound child properties.</summary>
        private static IEnumerable<AstNode> Nodes(AstNode node)
        {
            yield return node;
            // Only properties marked with AstXNameBindingAttribute count as children. A single
            // node is yielded as one child, a list yields its nodes, and null or scalar values
            // yield nothing. The walk is depth first, with each parent before its children.
            foreach (var property in node.GetType().GetProperties().Where(p => p.GetCustomAttributes<AstXNameBindingAttribute>().Any()))
            {
                var value = property.GetValue(node);
                var children = value is AstNode child ? new[] { child } : value is IList list ? list.OfType<AstNode>() : Enumerable.Empty<AstNode>();
                foreach (var descendant in children.SelectMany(Nodes))
                {
                    yield return descendant;
                }
            }
        }

        [Theory]
        [InlineData("Product.dim")]
        [InlineData("Sales.cube")]
        public void ParsesTheFilesThePhaseWritesBackToTheSameAssl(string file)
        {
            var written = new SampleModel().Run().Read(file).Root;
            // The root element name picks the node type to parse into.
            var node = written.Name.LocalName == "Dimension" ? (AstNode)ParseBack<Dimension>(written) : ParseBack<Cube>(written);

            // DeepEquals compares names, attributes, text and child order. On failure the
            // re-emitted fragment is shown as the message.
            Assert.True(XNode.DeepEquals(written, XElement.Parse(Fragment(node))), Fragment(node));
        }

        [Fact]
        public void WritesChildCollectionsUnderTheirElementNames()
        {
            var model = BuildModel();
            // The names in the emitted ASSL are expected in no namespace.
            var None = XNamespace.None;
            var database = ParseFragment(model[0].EmitAllXml());
            var structure = ParseFragment(model[1].EmitAllXml());

            Assert.Equal("Readers", (string)database.Element(None + "DatabasePermissions").Element(None + "DatabasePermission").Element(None + "RoleID"));
            Assert.Equal("ProductKey", (string)database.Descendants(None + "KeyColumn").Single().Element(None + "Source").Element(None + "ColumnID"));
            Assert.Equal("Customer", (string)structure.Element(None + "Columns").Element(None + "Column").Element(None + "ID"));
            var model0 = structure.Element(None + "MiningModels").Element(None + "MiningModel");
            Assert.Equal("Customer", (string)model0.Element(None + "Columns").Element(None + "Column").Element(None + "SourceColumnID"));
            var value = model0.Element(None + "AlgorithmParameters").Element(None + "AlgorithmParameter").Element(None + "Value");
            // The parser unescapes the text, so "R&D <4>" only matches if the emitter escaped it.
            Assert.Equal(("xsd:string", "R&D <4>"), ((string)value.Attribute(XName.Get("type", Xsi)), value.Value));
            Assert.Equal("true", (string)model0.Element(None + "MiningModelPermissions").Element(None + "MiningModelPermission").Element(None + "AllowDrillThrough"));
        }

        [Fact]
        public void ParsesTheAsslOfEveryNodeKindIntoEqualNodes()
        {
            var model = BuildModel();
            var database = ParseBack<Database>(ParseFragment(Fragment(model[0])));
            var structure = ParseBack<MiningStructure>(ParseFragment(Fragment(model[1])));

            // StructureEquals compares the whole tree, so any setting lost in the round trip fails
            // here. The type checks after it cover subtypes.
            Assert.True(model[0].StructureEquals(database));
            Assert.True(model[1].StructureEquals(structure));
            Assert.IsType<ColumnBinding>(database.Dimensions[0].Attributes[0].KeyColumns[0].Source);
            Assert.Equal("(* données)", Assert.IsType<AttributeTranslation>(database.Dimensions[0].Attributes[0].Translations[0]).MembersWithDataCaption);
            Assert.IsType<QueryPartitionSource>(database.Cubes[0].MeasureGroups[0].Partitions[0].Source);
            Assert.IsType<TableNotificationProactiveCachingSource>(database.Cubes[0].MeasureGroups[0].ProactiveCaching.Source);
            Assert.Equal("xsd:string", structure.MiningModels[0].AlgorithmParameters[0].Value.ParameterValueType);
        }

        [Fact]
        public void WritesASettingThatIsTheOnlyContentOfItsNode()
        {
            // Each node carries exactly one non-default setting. A self-closed element, "/>",
            // would mean the setting was dropped.
            var nodes = new AstNode[]
            {
                new Measure(null) { AggregateFunction = AggregateFunction.Count },
                new MeasureGroupDegenerateDimension(null) { Cardinality = Cardinality.One },
                new MeasureGroupRegularDimension(null) { Cardinality = Cardinality.One },
                new DataMiningPermission(null) { AllowDrillThrough = true },
                new AggregationDesignAttribute(null) { EstimatedCount = 5 },
                new AggregationDesign(null) { EstimatedRows = 5 },
                new Role(null) { LastSchemaUpdate = new System.DateTime(2026, 12, 12) },
                new AttributePermission(null) { VisualTotals = 1 },
                new MdxScriptCalculationProperty(null) { CalculationType = CalculationType.Set },
                new DataItem(null) { DataSize = 10 },
                new CubeAttribute(null) { AttributeHierarchyVisible = false },
                new CellPermission(null) { Access = CellPermissionAccess.ReadContingent },
                new MiningStructureColumn(null) { Content = DataMiningContent.Continuous },
                new Dimension(null) { WriteEnabled = true },
                new CubeDimensionPermission(null) { Read = PermissionAllowedValue.Allowed },
                new AttributeRelationship(null) { Cardinality = Cardinality.One },
                new Hierarchy(null) { MemberNamesUnique = true },
                new CubeHierarchy(null) { Visible = false },
                new MiningStructure(null) { HoldoutSeed = 3 },
                new CubeDimension(null) { Visible = false },
            };

            Assert.All(nodes, node => Assert.DoesNotContain("/>", Fragment(node)));
        }

        [Fact]
        public void StructureEqualsSeesAChangeDeepInTheTree()
        {
            var model = BuildModel();
            var structure = ParseBack<MiningStructure>(ParseFragment(Fragment(model[1])));
            // The change is made four levels below the structure root. StructureEquals must still
            // detect it.
            structure.MiningModels[0].MiningModelPermissions[0].AllowDrillThrough = false;

            Assert.False(model[1].StructureEquals(structure));
        }

        [Fact]
        public void DuplicatesASubtreeIntoNewNodesUnderTheirNewParents()
        {
            var cube = ((Database)BuildModel()[0]).Cubes[0];
            var duplicate = (Cube)cube.Duplicate();

            Assert.True(cube.StructureEquals(duplicate));
            // The copy keeps the parent of the original cube but is not added to it.
            Assert.Same(cube.ParentItem, duplicate.ParentItem);
            duplicate.Name = "Sales Copy";
            // The rename shows that the copy has its own Name and does not share it with the
            // original.
            Assert.False(cube.StructureEquals(duplicate));
            var originals = new HashSet<AstNode>(Nodes(cube));
            var copies = Nodes(duplicate).ToList();
            Assert.Equal(originals.Count, copies.Count);
            // Equal counts and no shared instance mean every node in the subtree was copied.
            Assert.DoesNotContain(copies, originals.Contains);
            var partition = duplicate.MeasureGroups[0].Partitions[0];
            Assert.Same(duplicate.MeasureGroups[0], partition.ParentItem);
            // Parent links inside the copy must point to the copied nodes, down to the partition
            // source.
            Assert.Same(partition, partition.Source.ParentItem);
        }

        [Theory]
        [InlineData(false, false, false, "\"RoleID\": \"Readers\"", "\"AllowDrillThrough\"")]
        [InlineData(true, false, false, "\"roleID\": \"Readers\"", "\"RoleID\"")]
        [InlineData(false, true, false, "\"AllowDrillThrough\": false", "\"Description\"")]
        [InlineData(false, false, true, "\"Description\": null", "\"AllowDrillThrough\"")]
        public void WritesJsonWithItsOptions(bool camelCase, bool defaultValues, bool nullValues, string shown, string hidden)
        {
            var permission = new DataMiningPermission(null) { ID = "Readers", Name = "Readers", RoleID = "Readers", Read = PermissionAllowedValue.Allowed };

            var json = permission.GetJson(camelCase, false, defaultValues, nullValues, false);

            // The output is a member list without braces. Wrapping it in braces and parsing it
            // checks that it is valid JSON.
            System.Text.Json.JsonDocument.Parse("{" + json + "}");
            Assert.Contains(shown, json);
            Assert.DoesNotContain(hidden, json);
        }

        [Fact]
        public void ValidateReportsEachRequiredPropertyLeftUnsetWithItsNodeAndSeverity()
        {
            var model = BuildModel();
            var measureGroup = ((Database)model[0]).Cubes[0].MeasureGroups[0];
            // A translation with no Caption is expected to be reported as Critical. Every other
            // unset required property is reported as Error.
            measureGroup.Translations.Add(new Translation(measureGroup) { Language = "1036" });
            var reporter = new ValidationReporter();
            foreach (var node in model.SelectMany(Nodes))
            {
                node.Validate(reporter);
            }

            // Messages are expected in the order Nodes visits the trees, so the list checks both
            // which properties are reported and their order.
            Assert.Equal(
                new[]
                {
                    "Sales Database.LastUpdate Error", "Product Attribute.AttributeType Error", "Color Attribute.AttributeType Error",
                    "Sales MeasureGroup.StorageMode Error", "Sales MeasureGroup.ProcessingMode Error", "Sales.<Unnamed Translation> Translation.Caption Critical",
                    "Sales DataSource.ConnectionStringSecurity Error", "Sales DataSource.Timeout Error", "Sales DataSource.MaxActiveConnections Error",
                    "Sales DataSource.Isolation Error", "Sales DataSource.DataSourceType Error",
                },
                reporter.Messages.Select(m => m.Item.ItemLabel + " " + m.Item.GetType().Name + "." + m.PropertyName + " " + m.Severity));
        }
    }
}
