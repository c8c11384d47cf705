/*
 * Builds a small compiled Biml tree in its constructor and runs the SSAS emitter phase on it for
 * the tests. The constructor sets up tables, columns and keys, then a product dimension with two
 * attributes, a relationship and a hierarchy, and a sales fact with one measure. It then adds a
 * cube that binds both through the ProductKey reference column and has one DSV partition, plus a
 * reader principal with read permission on the cube. Tests may change these nodes before calling
 * Run, which writes to a fresh temporary folder; Read and Written then inspect the files produced.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine.IR;
    using Ixvatro.Flow.FlowFramework.Engine.Kernel;
    using Ixvatro.Flow.FlowFramework.Files;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Cube.Partition;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Fact;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Platform;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Table;

    /// <summary>
    /// A small compiled Biml model (a product dimension, a sales fact, a cube over both and a reader role) and a run of the phase on it.
    /// </summary>
    internal sealed class SampleModel
    {
        /// <summary>
        /// The namespace of the engine elements in the written files; the other test classes copy
        /// it so that their lookups match.
        /// </summary>
        public static readonly XNamespace Engine = "http://schemas.microsoft.com/analysisservices/2003/engine";

        public SampleModel()
        {
            // The root's file uses the Normal emit type; project tests set ChangesOnly on a cube's
            // own file to have that cube left out.
            Root = new AstRootNode(null) { BimlFile = new BimlFile { EmitType = XmlIRDocumentType.Normal } };
            Schema = new AstSchemaNode(Root) { Name = "dbo" };
            Connection = new AstDbConnectionNode(Root) { Name = "Sales", ConnectionString = "Provider=SQLNCLI11;Data Source=localhost;Initial Catalog=Sales", ConnectTimeout = 30 };

            ProductTable = AddTable("DimProduct");
            ProductKey = AddColumn(ProductTable, "ProductKey", DbType.Int32);
            ProductKey.IsIdentityColumn = true;
            ProductName = AddColumn(ProductTable, "ProductName", DbType.String, 50);
            Color = AddColumn(ProductTable, "Color", DbType.String, 20);
            Color.IsNullable = true;
            AddPrimaryKey(ProductTable, ProductKey);

            SalesTable = AddTable("FactSales");
            var salesKey = AddColumn(SalesTable, "SalesKey", DbType.Int32);
            // The fact's product column is a reference to DimProduct rather than a plain column,
            // and the measure group's dimension binding below uses it as the join column.
            SalesProduct = new AstTableColumnTableReferenceNode(SalesTable) { Name = "ProductKey", Table = ProductTable };
            SalesTable.Columns.Add(SalesProduct);
            Amount = AddColumn(SalesTable, "Amount", DbType.Decimal);
            AddPrimaryKey(SalesTable, salesKey);

            Dimension = new AstDimensionMetadataNode(ProductTable) { Name = "Product" };
            ProductTable.AnalysisMetadata.Add(Dimension);
            ProductAttribute = AddAttribute("Product", ProductKey, ProductName);
            // Product is made the key attribute after AddAttribute runs, because AddAttribute sets
            // only the name, the key column and the optional name column.
            ProductAttribute.AttributeUsage = SsasAttributeUsage.Key;
            // Color has no separate name column, so null is passed and NameColumn stays unset.
            ColorAttribute = AddAttribute("Color", Color, null);
            Dimension.Relationships.Add(new AstAttributeRelationshipNode(Dimension) { Name = "Color", ParentAttribute = ProductAttribute, ChildAttribute = ColorAttribute });
            Hierarchy = new AstDimensionHierarchyNode(Dimension) { Name = "Products" };
            Hierarchy.Levels.Add(new AstDimensionHierarchyLevelNode(Hierarchy) { Name = "Color", Attribute = ColorAttribute });
            Hierarchy.Levels.Add(new AstDimensionHierarchyLevelNode(Hierarchy) { Name = "Product", Attribute = ProductAttribute });
            Dimension.AttributeHierarchies.Add(Hierarchy);

            Fact = new AstMeasureGroupMetadataNode(SalesTable);
            SalesTable.AnalysisMetadata.Add(Fact);
            Measure = new AstMeasureNode(Fact) { Name = "Sales Amount", AggregateColumn = Amount, AggregateFunction = SsasAggregationFunction.Sum, MeasureFormat = "Currency" };
            Fact.Measures.Add(Measure);

            Cube = new AstCubeNode(Root) { Name = "Sales" };
            Root.Cubes.Add(Cube);
            CubeDimension = new AstCubeDimensionNode(Cube) { Name = "Product", Dimension = Dimension };
            Cube.CubeDimensions.Add(CubeDimension);
            MeasureGroup = new AstCubeMeasureGroupNode(Cube) { Name = "Sales", Fact = Fact };
            Cube.CubeMeasureGroups.Add(MeasureGroup);
            MeasureGroup.Measures.Add(new AstMeasureReferenceNode(MeasureGroup) { Measure = Measure });
            // The binding ties the cube dimension to the measure group at Product granularity
            // through the SalesProduct column.
            var binding = new AstCubeDimensionRegularBindingNode(MeasureGroup) { CubeDimension = CubeDimension, GranularityAttribute = ProductAttribute };
            binding.MeasureGroupColumns.Add(new AstCubeDimensionBindingColumnNode(binding) { Column = SalesProduct });
            MeasureGroup.CubeDimensionBindings.Add(binding);
            // This starting partition binds to the DSV table; tests that read Partitions[0] change
            // this node.
            var partition = new AstPartitionNode(MeasureGroup) { Name = "Sales" };
            partition.Source = new AstDsvTablePartitionSourceNode(partition) { Table = SalesTable };
            MeasureGroup.Partitions.Add(partition);

            Principal = new AstPrincipalNode(Root) { Name = "Readers", PrincipalType = PrincipalType.WindowsGroup };
            // The reader principal gets read access on the Sales cube.
            Principal.Permissions.Add(new AstCubePermissionNode(Principal) { Cube = Cube, Access = PermissionAccessType.Read });
            Root.Principals.Add(Principal);
        }

        public AstRootNode Root { get; }

        public AstSchemaNode Schema { get; }

        public AstDbConnectionNode Connection { get; }

        public AstTableNode ProductTable { get; }

        public AstTableColumnNode ProductKey { get; }

        public AstTableColumnNode ProductName { get; }

        public AstTableColumnNode Color { get; }

        public AstTableNode SalesTable { get; }

        public AstTableColumnTableReferenceNode SalesProduct { get; }

        public AstTableColumnNode Amount { get; }

        public AstDimensionMetadataNode Dimension { get; }

        public AstAttributeNode ProductAttribute { get; }

        public AstAttributeNode ColorAttribute { get; }

        public AstDimensionHierarchyNode Hierarchy { get; }

        public AstMeasureGroupMetadataNode Fact { get; }

        public AstMeasureNode Measure { get; }

        public AstCubeNode Cube { get; }

        public AstCubeDimensionNode CubeDimension { get; }

        public AstCubeMeasureGroupNode MeasureGroup { get; }

        public AstPrincipalNode Principal { get; }

        /// <summary>
        /// Collects the phase's messages; tests look here for fatal and warning entries after Run.
        /// </summary>
        public ValidationReporter Reporter { get; } = new ValidationReporter();

        /// <summary>The folder the phase writes to; null until the phase has run.</summary>
        public string TargetPath { get; private set; }

        /// <summary>
        /// Default output, including the Analysis project, goes under an SSAS subfolder; cube
        /// projects with a ProjectSubpath write beside it in TargetPath.
        /// </summary>
        public string SsasPath => Path.Combine(TargetPath, "SSAS");

        /// <summary>Runs the phase as the compiler host does, with the given settings left out.</summary>
        public SampleModel Run(params string[] missingSettings)
        {
            // Each run gets a new folder under the system temp path, named by a GUID without
            // dashes, so separate runs write to separate folders. Run does not create the folder,
            // which lets tests check that the phase itself wrote nothing.
            TargetPath = Path.Combine(Path.GetTempPath(), "ssas-emitter-tests", Guid.NewGuid().ToString("N"));
            var ir = new AstIR { RootItem = Root };
            // Both settings are set before the removals, so any name passed in missingSettings is
            // absent when the phase executes.
            ir.CompilerSettings["SsasVersion"] = SsasVersion.Ssas2012;
            ir.CompilerSettings["TargetPath"] = TargetPath;
            foreach (var setting in missingSettings)
            {
                ir.CompilerSettings.Remove(setting);
            }

            // Returns this so that a test can chain Run with Read or Written.
            new SsasEmitterPhase("Tests", new RunnableContext(Reporter)).Execute(ir);
            return this;
        }

        public XDocument Read(string fileName)
        {
            // Reads only from the SSAS folder; files in a project subfolder must be loaded by
            // their full path.
            return XDocument.Load(Path.Combine(SsasPath, fileName));
        }

        public IEnumerable<string> Written(string folder = null)
        {
            var path = folder ?? SsasPath;
            // A folder that doesn't exist yields an empty list instead of an error, so tests can
            // compare against no output after a failed run. Names are sorted so that comparisons
            // do not depend on the file system's listing order.
            return Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).OrderBy(f => f) : Enumerable.Empty<string>();
        }

        public AstTableNode AddTable(string name)
        {
            // Every table gets the dbo schema and the Sales connection; callers override
            // Connection where needed, as AddDimension does.
            var table = new AstTableNode(Root) { Name = name, Schema = Schema, Connection = Connection };
            Root.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// Length defaults to -1 when no length is given, as for the Int32 and Decimal columns.
        /// </summary>
        public static AstTableColumnNode AddColumn(AstTableNode table, string name, DbType type, int length = -1)
        {
            var column = new AstTableColumnNode(table) { Name = name, DataType = type, Length = length };
            table.Columns.Add(column);
            return column;
        }

        public static void AddPrimaryKey(AstTableNode table, params AstTableColumnBaseNode[] columns)
        {
            // The key is named "PK_" plus the table name, for example "PK_DimProduct", and its
            // columns are added in argument order.
            var key = new AstTablePrimaryKeyNode(table) { Name = "PK_" + table.Name };
            foreach (var column in columns)
            {
                key.Columns.Add(new AstTableKeyColumnNode(key) { Column = column });
            }

            table.Keys.Add(key);
        }

        /// <summary>
        /// Adds the attribute to Dimension, so it must be called only after the constructor has
        /// assigned Dimension. The key column is always added, and the name column only when it is
        /// not null.
        /// </summary>
        public AstAttributeNode AddAttribute(string name, AstTableColumnBaseNode key, AstTableColumnBaseNode nameColumn)
        {
            var attribute = new AstAttributeNode(Dimension) { Name = name };
            attribute.KeyColumns.Add(new AstAttributeColumnNode(attribute) { Column = key });
            if (nameColumn != null)
            {
                attribute.NameColumn = new AstAttributeColumnNode(attribute) { Column = nameColumn };
            }

            Dimension.Attributes.Add(attribute);
            return attribute;
        }
    }
}
