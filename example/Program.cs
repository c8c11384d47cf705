// The compiler host's part and no more: builds a small compiled Biml model, runs the SSAS emitter phase on it and lists what it wrote.
namespace Ixvatro.Biml.SsasEmitter.Example
{
    using System;
    using System.Data;
    using System.IO;
    using Ixvatro.Flow.FlowFramework.Engine.IR;
    using Ixvatro.Flow.FlowFramework.Engine.Kernel;
    using Ixvatro.Flow.FlowFramework.Files;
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
    /// Does the compiler host's work in one pass: it builds the model in memory, runs the SSAS
    /// emitter phase on it, lists what landed on disk and turns the reporter's state into the
    /// process exit code.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Exit codes are 2 for wrong usage, 1 when the reporter saw an error and 0 otherwise, so a
        /// script can tell a usage error from a failed compile.
        /// </summary>
        public static int Main(string[] args)
        {
            // Exactly one argument, the target folder, is accepted; with none or with several,
            // usage is printed and nothing is built or written.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: dotnet run --project example -- <target folder>");
                return 2;
            }

            // The model is built completely before the IR is created, so the phase starts from a
            // finished tree.
            var ir = new AstIR { RootItem = BuildModel() };
            ir.CompilerSettings["SsasVersion"] = SsasVersion.Ssas2012;
            // A relative folder is resolved against the current directory here, so the setting
            // always holds an absolute path; for example "out" run from /work becomes /work/out.
            ir.CompilerSettings["TargetPath"] = Path.GetFullPath(args[0]);

            // The reporter prints every compiler message with its severity as it comes.
            var reporter = new ValidationReporter();
            // The context wraps the same reporter that is checked at the end, so every message
            // raised during Execute counts toward the exit code.
            new SsasEmitterPhase("Example", new RunnableContext(reporter)).Execute(ir);

            // The path is resolved the same way as the TargetPath setting, and the listing looks
            // in its SSAS subfolder.
            var ssasPath = Path.Combine(Path.GetFullPath(args[0]), "SSAS");
            // If that folder does not exist, nothing is listed; the exit code still comes from the
            // reporter alone.
            if (Directory.Exists(ssasPath))
            {
                Console.WriteLine("Written to " + ssasPath + ":");
                // GetFiles returns only files at the top level of the folder, and only their names
                // are printed.
                foreach (var file in Directory.GetFiles(ssasPath))
                {
                    Console.WriteLine("  " + Path.GetFileName(file));
                }
            }

            return reporter.HasErrors ? 1 : 0;
        }

        /// <summary>
        /// Each node gets its parent in its constructor and is then added to that parent's
        /// collection; the model follows this pairing for every node.
        /// </summary>
        private static AstRootNode BuildModel()
        {
            // The root is the only node built with a null parent.
            var root = new AstRootNode(null) { BimlFile = new BimlFile { EmitType = XmlIRDocumentType.Normal } };
            var dbo = new AstSchemaNode(root) { Name = "dbo" };
            var connection = new AstDbConnectionNode(root) { Name = "AdventureWorksDW", ConnectionString = "Provider=SQLNCLI11;Data Source=localhost;Initial Catalog=AdventureWorksDW;Integrated Security=SSPI", ConnectTimeout = 30 };

            // DimCustomer(CustomerKey, CustomerName, City) and FactInternetSales(SalesOrderNumber, CustomerKey -> DimCustomer, SalesAmount, OrderQuantity)
            var customers = new AstTableNode(root) { Name = "DimCustomer", Schema = dbo, Connection = connection };
            // This identity column is the table's primary key at 67 and the key column of the
            // dimension's key attribute at 85.
            var customerKey = new AstTableColumnNode(customers) { Name = "CustomerKey", DataType = DbType.Int32, IsIdentityColumn = true };
            var customerName = new AstTableColumnNode(customers) { Name = "CustomerName", DataType = DbType.String, Length = 100 };
            var city = new AstTableColumnNode(customers) { Name = "City", DataType = DbType.String, Length = 50, IsNullable = true };
            customers.Columns.AddRange(new AstTableColumnBaseNode[] { customerKey, customerName, city });
            var customersKey = new AstTablePrimaryKeyNode(customers) { Name = "PK_DimCustomer" };
            customersKey.Columns.Add(new AstTableKeyColumnNode(customersKey) { Column = customerKey });
            customers.Keys.Add(customersKey);

            var sales = new AstTableNode(root) { Name = "FactInternetSales", Schema = dbo, Connection = connection };
            var orderNumber = new AstTableColumnNode(sales) { Name = "SalesOrderNumber", DataType = DbType.String, Length = 20 };
            // The reference column has no DataType of its own; it points at DimCustomer and
            // becomes the fact-to-dimension join column in the binding at 112.
            var salesCustomer = new AstTableColumnTableReferenceNode(sales) { Name = "CustomerKey", Table = customers };
            var salesAmount = new AstTableColumnNode(sales) { Name = "SalesAmount", DataType = DbType.Currency };
            var orderQuantity = new AstTableColumnNode(sales) { Name = "OrderQuantity", DataType = DbType.Int16 };
            sales.Columns.AddRange(new AstTableColumnBaseNode[] { orderNumber, salesCustomer, salesAmount, orderQuantity });
            var salesKey = new AstTablePrimaryKeyNode(sales) { Name = "PK_FactInternetSales" };
            salesKey.Columns.Add(new AstTableKeyColumnNode(salesKey) { Column = orderNumber });
            sales.Keys.Add(salesKey);
            root.Tables.AddRange(new[] { customers, sales });

            // The Customer dimension: Customer (key) and City attributes, a City > Customer hierarchy.
            var dimension = new AstDimensionMetadataNode(customers) { Name = "Customer" };
            // The dimension is defined as analysis metadata of DimCustomer, so its attributes draw
            // on that table's columns.
            customers.AnalysisMetadata.Add(dimension);
            var customer = new AstAttributeNode(dimension) { Name = "Customer", AttributeUsage = SsasAttributeUsage.Key };
            customer.KeyColumns.Add(new AstAttributeColumnNode(customer) { Column = customerKey });
            // Customer is keyed by CustomerKey, while CustomerName is set as the name column that
            // holds each member's name.
            customer.NameColumn = new AstAttributeColumnNode(customer) { Column = customerName };
            var cityAttribute = new AstAttributeNode(dimension) { Name = "City" };
            cityAttribute.KeyColumns.Add(new AstAttributeColumnNode(cityAttribute) { Column = city });
            dimension.Attributes.AddRange(new[] { customer, cityAttribute });
            // Customer is the parent attribute and City the child attribute, so each customer maps
            // to exactly one city.
            dimension.Relationships.Add(new AstAttributeRelationshipNode(dimension) { Name = "City", ParentAttribute = customer, ChildAttribute = cityAttribute });
            var geography = new AstDimensionHierarchyNode(dimension) { Name = "Geography" };
            // Levels are added from the top: City first, then Customer below it.
            geography.Levels.Add(new AstDimensionHierarchyLevelNode(geography) { Name = "City", Attribute = cityAttribute });
            geography.Levels.Add(new AstDimensionHierarchyLevelNode(geography) { Name = "Customer", Attribute = customer });
            dimension.AttributeHierarchies.Add(geography);

            // The Internet Sales fact with its measures.
            var fact = new AstMeasureGroupMetadataNode(sales);
            sales.AnalysisMetadata.Add(fact);
            var amount = new AstMeasureNode(fact) { Name = "Sales Amount", AggregateColumn = salesAmount, AggregateFunction = SsasAggregationFunction.Sum, MeasureFormat = "Currency" };
            // No MeasureFormat is set here, unlike Sales Amount; this measure keeps the default
            // format.
            var quantity = new AstMeasureNode(fact) { Name = "Order Quantity", AggregateColumn = orderQuantity, AggregateFunction = SsasAggregationFunction.Sum };
            fact.Measures.AddRange(new[] { amount, quantity });

            // The cube: the Customer dimension, the Internet Sales measure group bound to it, one partition.
            var cube = new AstCubeNode(root) { Name = "Internet Sales", DefaultMeasure = amount };
            root.Cubes.Add(cube);
            var cubeCustomer = new AstCubeDimensionNode(cube) { Name = "Customer", Dimension = dimension };
            cube.CubeDimensions.Add(cubeCustomer);
            var measureGroup = new AstCubeMeasureGroupNode(cube) { Name = "Internet Sales", Fact = fact };
            measureGroup.Measures.Add(new AstMeasureReferenceNode(measureGroup) { Measure = amount });
            measureGroup.Measures.Add(new AstMeasureReferenceNode(measureGroup) { Measure = quantity });
            // The granularity is the key attribute Customer, and it is joined through the fact's
            // CustomerKey column, so sales bind at single-customer grain.
            var binding = new AstCubeDimensionRegularBindingNode(measureGroup) { CubeDimension = cubeCustomer, GranularityAttribute = customer };
            binding.MeasureGroupColumns.Add(new AstCubeDimensionBindingColumnNode(binding) { Column = salesCustomer });
            measureGroup.CubeDimensionBindings.Add(binding);
            var partition = new AstPartitionNode(measureGroup) { Name = "Internet Sales" };
            // The single partition reads the whole FactInternetSales table.
            partition.Source = new AstDsvTablePartitionSourceNode(partition) { Table = sales };
            measureGroup.Partitions.Add(partition);
            cube.CubeMeasureGroups.Add(measureGroup);

            // A role that may read the cube.
            var analysts = new AstPrincipalNode(root) { Name = "Sales Analysts", PrincipalType = PrincipalType.WindowsGroup };
            // The group gets read access to this one cube only.
            analysts.Permissions.Add(new AstCubePermissionNode(analysts) { Cube = cube, Access = PermissionAccessType.Read });
            root.Principals.Add(analysts);

            return root;
        }
    }
}
