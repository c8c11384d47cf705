/*
 * Tests that run a SampleModel with added partitions, aggregation designs and proactive caching,
 * then read the .partitions and project files the emitter writes. A partitions file is written
 * only when the cube has partitions, and the project lists that file as a dependency of the cube.
 * AddPartition and Caching build nodes from a callback or a kind string. Theories compare the xsi
 * type and the child elements written for each partition source kind and each caching source kind.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Cube.Aggregation;
    using Ixvatro.Languages.Biml.Cube.Partition;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Task;
    using Xunit;

    public class PartitionTests
    {
        private static readonly XNamespace Engine = SampleModel.Engine;
        /// <summary>
        /// Namespace of the xsi:type attribute that distinguishes the binding kinds of sources and
        /// caching sources.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// One run that mixes three partition source kinds, two caching kinds, an aggregation
        /// design, a second measure group, a cube output label and a changed cube dimension Id.
        /// </summary>
        [Fact]
        public void WritesThePartitionsOfTheCubeAsADependencyOfIt()
        {
            var model = new SampleModel();
            // The sample's own partition comes out first, with a DsvTableBinding, ahead of the two
            // added here.
            var dsvPartition = model.MeasureGroup.Partitions[0];
            dsvPartition.Slice = "[Product].[Color].&[Red]";
            dsvPartition.EstimatedRows = 1000;
            var queryPartition = AddPartition(model, "Query", p => new AstQueryPartitionSourceNode(p) { Connection = model.Connection, QueryDefinition = "SELECT * FROM dbo.FactSales" });
            var tablePartition = AddPartition(model, "Table", p => new AstDatabaseTablePartitionSourceNode(p) { Connection = model.Connection, Table = model.SalesTable });
            queryPartition.ProactiveCaching = Caching(queryPartition, "query", model);
            tablePartition.ProactiveCaching = Caching(tablePartition, "incremental", model);

            // One design holds an estimated count for Color and two aggregations, one per
            // attribute, each listing only that attribute.
            var design = new AstAggregationDesignNode(model.MeasureGroup) { Name = "Design" };
            var designDimension = new AstAggregationDesignDimensionReferenceNode(design) { CubeDimension = model.CubeDimension };
            designDimension.Attributes.Add(new AstAggregationDesignAttributeReferenceNode(designDimension) { Attribute = model.ColorAttribute, EstimatedCount = 12 });
            design.Dimensions.Add(designDimension);
            foreach (var attribute in new[] { model.ProductAttribute, model.ColorAttribute })
            {
                var aggregation = new AstAggregationNode(design) { Name = "By " + attribute.Name };
                var dimension = new AstAggregationDimensionReferenceNode(aggregation) { CubeDimension = model.CubeDimension };
                dimension.Attributes.Add(new AstAttributeReferenceNode(dimension) { Attribute = attribute });
                aggregation.Dimensions.Add(dimension);
                design.Aggregations.Add(aggregation);
            }

            model.MeasureGroup.AggregationDesigns.Add(design);
            dsvPartition.AggregationDesign = design;
            // This added measure group has no partitions, and the partitions file still holds only
            // Sales, as Single() below shows.
            model.Cube.CubeMeasureGroups.Add(new AstCubeMeasureGroupNode(model.Cube) { Name = "Empty", Fact = model.Fact });
            // The label replaces the cube name in file names, giving Sales Cube.cube and Sales
            // Cube.partitions.
            model.Cube.OutputCubeLabel = "Sales Cube";
            // An Id that differs from the name shows that the aggregation design references are
            // written from the Id.
            model.CubeDimension.Id = "Dim Product";

            model.Run();

            var cubePartitions = model.Read("Sales Cube.partitions").Root;
            // The partitions file carries the same ID as the cube file it belongs to.
            Assert.Equal((string)model.Read("Sales Cube.cube").Root.Element(Engine + "ID"), (string)cubePartitions.Element(Engine + "ID"));
            var measureGroup = cubePartitions.Element(Engine + "MeasureGroups").Elements().Single();
            Assert.Equal("Sales", (string)measureGroup.Element(Engine + "ID"));
            var partitions = measureGroup.Element(Engine + "Partitions").Elements().ToList();
            Assert.Equal(new[] { "DsvTableBinding", "QueryBinding", "TableBinding" }, partitions.Select(p => (string)p.Element(Engine + "Source").Attribute(Xsi + "type")));
            Assert.Equal("[Product].[Color].&[Red]", (string)partitions[0].Element(Engine + "Slice"));
            Assert.Equal(1000, (long)partitions[0].Element(Engine + "EstimatedRows"));
            Assert.Equal("Design", (string)partitions[0].Element(Engine + "AggregationDesignID"));
            // The test sets no storage mode, and the first partition is written as Molap.
            Assert.Equal("Molap", (string)partitions[0].Element(Engine + "StorageMode"));
            Assert.Equal(
                new[] { "ProactiveCachingQueryBinding", "ProactiveCachingIncrementalProcessingBinding" },
                partitions.Skip(1).Select(p => (string)p.Element(Engine + "ProactiveCaching").Element(Engine + "Source").Attribute(Xsi + "type")));

            var aggregationDesign = measureGroup.Element(Engine + "AggregationDesigns").Elements().Single();
            Assert.Equal("Design", (string)aggregationDesign.Element(Engine + "ID"));
            // The first Attribute found is the design-level one, the only one that carries
            // EstimatedCount.
            var designAttribute = aggregationDesign.Descendants(Engine + "Attribute").First();
            Assert.Equal("Color", (string)designAttribute.Element(Engine + "AttributeID"));
            Assert.Equal(12, (long)designAttribute.Element(Engine + "EstimatedCount"));
            // Three references: the design dimension plus one per aggregation, all using the Id
            // "Dim Product".
            Assert.Equal(new[] { "Dim Product", "Dim Product", "Dim Product" }, aggregationDesign.Descendants(Engine + "CubeDimensionID").Select(d => (string)d));
            Assert.Equal(
                new[] { "Product", "Color" },
                aggregationDesign.Element(Engine + "Aggregations").Elements().Select(a => (string)a.Descendants(Engine + "AttributeID").Single()));

            var cube = model.Read("Analysis.dwproj").Root.Element("Cubes").Element("ProjectItem");
            // The cube's project item lists the partitions file by its labelled name.
            Assert.Equal("Sales Cube.partitions", (string)cube.Element("Dependencies").Element("ProjectItem").Element("Name"));
        }

        [Fact]
        public void ACubeWithoutPartitionsGetsNoPartitionsFileAndNoDependency()
        {
            var model = new SampleModel();
            model.MeasureGroup.Partitions.Clear();

            model.Run();

            // Written() lists the output file names, and no partitions file appears among them
            // once the only partition is removed.
            Assert.DoesNotContain("Sales.partitions", model.Written());
            Assert.Equal("Sales", (string)model.Read("Sales.cube").Root.Element(Engine + "MeasureGroups").Element(Engine + "MeasureGroup").Element(Engine + "ID"));
            var cube = model.Read("Analysis.dwproj").Root.Element("Cubes").Element("ProjectItem");
            Assert.Equal("Sales.cube", (string)cube.Element("Name"));
            // The project holds no Dependencies element at all, not an empty one.
            Assert.Null(cube.Element("Dependencies"));
        }

        /// <summary>
        /// Replaces the sample partition's source with each kind. The "none" row sets it to null
        /// and expects no Source element, so the type is compared as null and the element list as
        /// empty.
        /// </summary>
        [Theory]
        [InlineData("query", "QueryBinding", "QueryDefinition=SELECT * FROM dbo.FactSales", "DataSourceID=Sales")]
        [InlineData("table", "TableBinding", "DataSourceID=Sales", "DbSchemaName=dbo", "DbTableName=FactSales")]
        [InlineData("dsv", "DsvTableBinding", "DataSourceViewID=Sales", "TableID=dbo_FactSales")]
        [InlineData("none", null)]
        public void BindsEachPartitionSourceKind(string kind, string bindingType, params string[] elements)
        {
            var model = new SampleModel();
            var partition = model.MeasureGroup.Partitions[0];
            partition.Source = kind switch
            {
                "query" => new AstQueryPartitionSourceNode(partition) { Connection = model.Connection, QueryDefinition = "SELECT * FROM dbo.FactSales" },
                "table" => new AstDatabaseTablePartitionSourceNode(partition) { Connection = model.Connection, Table = model.SalesTable },
                "dsv" => new AstDsvTablePartitionSourceNode(partition) { Table = model.SalesTable },
                _ => null,
            };

            var source = ReadPartition(model.Run()).Element(Engine + "Source");

            // ?. keeps the "none" row from throwing when Source is absent.
            Assert.Equal(bindingType, (string)source?.Attribute(Xsi + "type"));
            // Children are compared as LocalName=Value in document order; for example, the query
            // binding writes QueryDefinition before DataSourceID.
            Assert.Equal(elements, source?.Elements().Select(e => e.Name.LocalName + "=" + e.Value) ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// The "inherited" kind matches no case in Caching, so Source stays unset. Empty
        /// notification sources are written as inherited bindings, and the SQL Server one keeps
        /// NotificationTechnique=Server. Sources that list a table become tables bindings.
        /// </summary>
        [Theory]
        [InlineData("inherited", "ProactiveCachingInheritedBinding", "")]
        [InlineData("sqlserver-empty", "ProactiveCachingInheritedBinding", "NotificationTechnique=Server")]
        [InlineData("sqlserver", "ProactiveCachingTablesBinding", "NotificationTechnique=Server|DbTableName=FactSales|DbSchemaName=dbo")]
        [InlineData("client-empty", "ProactiveCachingInheritedBinding", "")]
        [InlineData("client", "ProactiveCachingTablesBinding", "DbTableName=FactSales|DbSchemaName=dbo")]
        [InlineData("query", "ProactiveCachingQueryBinding", "Query=SELECT 1|RefreshInterval=PT1M")]
        [InlineData("incremental", "ProactiveCachingIncrementalProcessingBinding", "Query=SELECT 2|TableID=FactSales (dbo)|ProcessingQuery=SELECT 3|RefreshInterval=PT1M")]
        public void WritesEachProactiveCachingSourceKind(string kind, string bindingType, string elements)
        {
            var model = new SampleModel();
            var partition = model.MeasureGroup.Partitions[0];
            partition.ProactiveCaching = Caching(partition, kind, model);

            var source = ReadPartition(model.Run()).Element(Engine + "ProactiveCaching").Element(Engine + "Source");

            Assert.Equal(bindingType, (string)source.Attribute(Xsi + "type"));
            // Only leaf elements are joined with "|", so wrapper elements add nothing of their
            // own. The one-minute refresh appears as PT1M, the XML duration form of one minute.
            Assert.Equal(elements, string.Join("|", source.Descendants().Where(e => !e.HasElements).Select(e => e.Name.LocalName + "=" + e.Value)));
        }

        [Fact]
        public void AnUnknownProactiveCachingSourceKindIsRefused()
        {
            var model = new SampleModel();
            var partition = model.MeasureGroup.Partitions[0];
            partition.ProactiveCaching = new AstProactiveCachingNode(partition);
            // A caching source kind that no translator recognizes.
            partition.ProactiveCaching.Source = new UnknownCachingSource(partition.ProactiveCaching);

            Assert.Throws<ArgumentException>(() => model.Run());
        }

        /// <summary>
        /// Creates a named partition on the sample measure group, lets the callback build its
        /// source with the partition as parent, and appends it after the sample's own partition.
        /// </summary>
        private static AstPartitionNode AddPartition(SampleModel model, string name, Func<AstPartitionNode, AstPartitionSourceNode> source)
        {
            var partition = new AstPartitionNode(model.MeasureGroup) { Name = name };
            partition.Source = source(partition);
            model.MeasureGroup.Partitions.Add(partition);
            return partition;
        }

        /// <summary>
        /// Builds a caching node for one kind string; any unlisted kind, such as "inherited",
        /// leaves Source unset. Notification kinds use SalesTable or fixed query text, and the
        /// query and incremental kinds refresh every minute.
        /// </summary>
        private static AstProactiveCachingNode Caching(AstPartitionNode partition, string kind, SampleModel model)
        {
            var caching = new AstProactiveCachingNode(partition);
            var refresh = TimeSpan.FromMinutes(1);
            switch (kind)
            {
                case "sqlserver-empty":
                    caching.Source = new AstSqlServerTableNotificationProactiveCachingSourceNode(caching);
                    break;
                case "sqlserver":
                    var server = new AstSqlServerTableNotificationProactiveCachingSourceNode(caching);
                    server.TableNotifications.Add(new AstTableResourceNode(server) { Table = model.SalesTable });
                    caching.Source = server;
                    break;
                case "client-empty":
                    caching.Source = new AstClientInitiatedTableNotificationProactiveCachingSourceNode(caching);
                    break;
                case "client":
                    var client = new AstClientInitiatedTableNotificationProactiveCachingSourceNode(caching);
                    client.TableNotifications.Add(new AstTableResourceNode(client) { Table = model.SalesTable });
                    caching.Source = client;
                    break;
                case "query":
                    var query = new AstQueryNotificationProactiveCachingSourceNode(caching) { RefreshInterval = refresh };
                    query.QueryNotifications.Add(new AstProactiveCachingQueryNotificationNode(query) { Query = "SELECT 1" });
                    caching.Source = query;
                    break;
                case "incremental":
                    var incremental = new AstIncrementalNotificationProactiveCachingSourceNode(caching) { RefreshInterval = refresh };
                    incremental.IncrementalProcessingNotifications.Add(new AstProactiveCachingIncrementalNotificationNode(incremental) { Table = model.SalesTable, Query = "SELECT 2", ProcessingQuery = "SELECT 3" });
                    caching.Source = incremental;
                    break;
            }

            return caching;
        }

        /// <summary>
        /// Single() throws unless Sales.partitions holds exactly one Partition element.
        /// </summary>
        private static XElement ReadPartition(SampleModel model)
        {
            return model.Read("Sales.partitions").Root.Descendants(Engine + "Partition").Single();
        }

        /// <summary>
        /// Passes the parent caching node to the base constructor; matches no caching source kind.
        /// </summary>
        private sealed class UnknownCachingSource : AstProactiveCachingSourceNode
        {
            public UnknownCachingSource(AstProactiveCachingNode parent)
                : base(parent)
            {
            }
        }
    }
}
