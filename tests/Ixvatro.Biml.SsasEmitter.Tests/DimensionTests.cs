/*
 * Checks the .dim files and the .dwproj the emitter writes for dimensions. Each test starts from a
 * SampleModel, changes or extends its Product dimension, runs it, and reads the resulting XML. Two
 * private helpers serve the assertions: Attribute finds an attribute element by ID, and Bindings
 * flattens column bindings into "table/column/type" strings. The tests cover attributes and their
 * key, name, value and caption bindings, relationships, hierarchies, translations, annotations,
 * error configuration, proactive caching, and how principal permissions merge into
 * DimensionPermissions. They also cover the column type that is rejected with one reported error
 * before the .dim is written.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Project;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Task;
    using Xunit;

    public class DimensionTests
    {
        /// <summary>
        /// Namespace of the engine elements in the written dimension.
        /// </summary>
        private static readonly XNamespace Engine = SampleModel.Engine;
        /// <summary>
        /// Used to read the xsi:type attribute of the proactive caching source.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        [Fact]
        public void WritesEachDimensionOfTheProjectWithAttributesHierarchiesAndPermissions()
        {
            var model = new SampleModel();
            var product = model.Dimension;
            // Each of these columns has a different DbType, so the binding types can be checked:
            // Int16 is expected as SmallInt, Int32 as Integer and String as WChar.
            var categoryKey = SampleModel.AddColumn(model.ProductTable, "CategoryKey", DbType.Int16);
            var subcategoryKey = SampleModel.AddColumn(model.ProductTable, "SubcategoryKey", DbType.Int32);
            var subcategoryName = SampleModel.AddColumn(model.ProductTable, "SubcategoryName", DbType.String, 40);
            var weight = SampleModel.AddColumn(model.ProductTable, "Weight", DbType.Double);
            var frenchName = SampleModel.AddColumn(model.ProductTable, "FrenchName", DbType.String, 60);
            var subcategory = model.AddAttribute("Subcategory", categoryKey, subcategoryName);
            // The assertion at 175 expects the key columns as CategoryKey then SubcategoryKey. The
            // appended key column therefore follows the key that AddAttribute set.
            subcategory.KeyColumns.Add(new AstAttributeColumnNode(subcategory) { Column = subcategoryKey });
            subcategory.ValueColumn = new AstAttributeColumnNode(subcategory) { Column = subcategoryName };
            var weightAttribute = model.AddAttribute("Weight", weight, weight);
            weightAttribute.ValueColumn = new AstAttributeColumnNode(weightAttribute) { Column = weight };
            weightAttribute.OrderBy = SsasOrderBy.AttributeKey;
            // This reference to another attribute is expected to be written as OrderByAttributeID
            // "Subcategory" on the Weight attribute.
            weightAttribute.OrderByAttribute = subcategory;
            // The relationship is expected to be written under its parent attribute, Product, with
            // Rigid and One spelled out.
            product.Relationships.Add(new AstAttributeRelationshipNode(product) { Name = "Subcategory", ParentAttribute = model.ProductAttribute, ChildAttribute = subcategory, RelationshipType = RelationshipType.Rigid, Cardinality = CardinalityType.One });
            // The CaptionColumn of the translation is expected as a binding to FrenchName of type
            // WChar.
            model.ProductAttribute.Translations.Add(new AstAttributeTranslationNode(model.ProductAttribute) { Language = Language.Lcid1036, Caption = "Produit", CaptionColumn = frenchName });
            product.Translations.Add(new AstTranslationNode(product) { Language = Language.Lcid1036, Caption = "Produits" });
            // These three nodes have the item labels Product, Products and Color. So the
            // Descriptions are expected as "About Product", "About Products" and "About Color".
            foreach (var node in new AstNode[] { product, model.Hierarchy, model.Hierarchy.Levels[0] })
            {
                node.Annotations.Add(new AstAnnotationNode(node) { AnnotationType = AnnotationType.Description, Text = "About " + node.ItemLabel });
            }
            product.ErrorConfiguration = new AstErrorConfigurationNode(product) { KeyErrorLimit = 7, KeyNotFound = ErrorConfigurationKeyNotFound.IgnoreError };
            product.ProactiveCaching = new AstProactiveCachingNode(product) { SilenceInterval = TimeSpan.FromSeconds(10) };
            // A client-initiated table notification source is expected as xsi:type
            // ProactiveCachingTablesBinding, naming the DimProduct table.
            var source = new AstClientInitiatedTableNotificationProactiveCachingSourceNode(product.ProactiveCaching);
            source.TableNotifications.Add(new AstTableResourceNode(source) { Table = model.ProductTable });
            product.ProactiveCaching.Source = source;
            // Both permissions belong to the principal the sample defines, whose role is expected
            // as Readers. The attribute permission is expected nested inside the single dimension
            // permission.
            model.Principal.Permissions.Add(new AstDatabaseDimensionPermissionNode(model.Principal) { Dimension = product, Access = PermissionAccessType.Read });
            model.Principal.Permissions.Add(new AstDatabaseDimensionAttributePermissionNode(model.Principal) { Attribute = model.ColorAttribute, AllowedMemberSet = "{[Color].&[Red]}", DeniedMemberSet = "{[Color].&[Blue]}" });

            var storeTable = model.AddTable("DimStore");
            SampleModel.AddPrimaryKey(storeTable, SampleModel.AddColumn(storeTable, "StoreKey", DbType.Int32));
            // A second dimension is declared through the analysis metadata of its table, and it
            // gets its own Store.dim.
            var store = new AstDimensionMetadataNode(storeTable) { Name = "Store" };
            storeTable.AnalysisMetadata.Add(store);
            var project = new AstCubeProjectNode(model.Root) { Name = "Analysis" };
            // The cube reference also includes its dimensions. Even so, the project is expected to
            // list exactly these two .dim files, compared after sorting.
            project.Cubes.Add(new AstCubeReferenceNode(project) { Cube = model.Cube, IncludeDimensions = true });
            project.Dimensions.Add(new AstDimensionReferenceNode(project) { Dimension = product });
            project.Dimensions.Add(new AstDimensionReferenceNode(project) { Dimension = store });
            model.Root.Projects.Add(project);

            model.Run();

            Assert.Equal(new[] { "Product.dim", "Store.dim" }, model.Read("Analysis.dwproj").Root.Element("Dimensions").Elements().Select(i => (string)i.Element("Name")).OrderBy(n => n));
            var dimension = model.Read("Product.dim").Root;
            Assert.Equal("Produits", (string)dimension.Element(Engine + "Translations").Element(Engine + "Translation").Element(Engine + "Caption"));
            var productAttribute = Attribute(dimension, "Product");
            Assert.Equal("Key", (string)productAttribute.Element(Engine + "Usage"));
            Assert.Equal(new[] { "dbo_DimProduct/ProductKey/Integer" }, Bindings(productAttribute.Element(Engine + "KeyColumns").Elements()));
            Assert.Equal(new[] { "dbo_DimProduct/FrenchName/WChar" }, Bindings(productAttribute.Descendants(Engine + "CaptionColumn")));
            // Product has other relationships from the sample, so the Rigid one is selected by its
            // child attribute.
            var rigid = productAttribute.Descendants(Engine + "AttributeRelationship").Single(r => (string)r.Element(Engine + "AttributeID") == "Subcategory");
            Assert.Equal(new[] { "Rigid", "One" }, new[] { (string)rigid.Element(Engine + "RelationshipType"), (string)rigid.Element(Engine + "Cardinality") });
            var subcategoryAttribute = Attribute(dimension, "Subcategory");
            Assert.Equal(new[] { "dbo_DimProduct/CategoryKey/SmallInt", "dbo_DimProduct/SubcategoryKey/Integer" }, Bindings(subcategoryAttribute.Element(Engine + "KeyColumns").Elements()));
            Assert.Equal(new[] { "dbo_DimProduct/SubcategoryName/WChar", "dbo_DimProduct/SubcategoryName/WChar" }, Bindings(subcategoryAttribute.Elements(Engine + "NameColumn").Concat(subcategoryAttribute.Elements(Engine + "ValueColumn"))));
            Assert.Equal("Subcategory", (string)Attribute(dimension, "Weight").Element(Engine + "OrderByAttributeID"));
            // Levels are expected in hierarchy order, Color above Product.
            Assert.Equal(new[] { "Color", "Product" }, dimension.Descendants(Engine + "Level").Select(l => (string)l.Element(Engine + "SourceAttributeID")));
            Assert.Equal(new[] { "About Product", "About Products", "About Color" }, new[] { dimension, dimension.Descendants(Engine + "Hierarchy").Single(), dimension.Descendants(Engine + "Level").First() }.Select(e => (string)e.Element(Engine + "Description")));
            Assert.Equal("7", (string)dimension.Element(Engine + "ErrorConfiguration").Element(Engine + "KeyErrorLimit"));
            Assert.Equal("IgnoreError", (string)dimension.Element(Engine + "ErrorConfiguration").Element(Engine + "KeyNotFound"));
            var cachingSource = dimension.Element(Engine + "ProactiveCaching").Element(Engine + "Source");
            Assert.Equal("ProactiveCachingTablesBinding", (string)cachingSource.Attribute(Xsi + "type"));
            Assert.Equal("DimProduct", (string)cachingSource.Descendants(Engine + "DbTableName").Single());
            var permission = dimension.Element(Engine + "DimensionPermissions").Elements().Single();
            Assert.Equal("Readers", (string)permission.Element(Engine + "RoleID"));
            var attributePermission = permission.Descendants(Engine + "AttributePermission").Single();
            Assert.Equal(new[] { "Color", "{[Color].&[Red]}", "{[Color].&[Blue]}" }, new[] { "AttributeID", "AllowedSet", "DeniedSet" }.Select(n => (string)attributePermission.Element(Engine + n)));
        }

        [Fact]
        public void BindsKeyColumnsByTheirOwnOrOverriddenTypeAndNameColumnsAsStrings()
        {
            var model = new SampleModel();
            ((AstAttributeColumnNode)model.ColorAttribute.KeyColumns[0]).SsasDataType = SsasDataType.BigInt;
            // A name column binds as a string even when the source column is numeric. Here the
            // Int32 ProductKey is expected as WChar.
            model.ColorAttribute.NameColumn = new AstAttributeColumnNode(model.ColorAttribute) { Column = model.ProductKey };

            var dimension = model.Run().Read("Product.dim").Root;

            var product = Attribute(dimension, "Product");
            // The Product name column is expected to carry the source column's length, 50, as
            // DataSize.
            Assert.Equal("50", (string)product.Element(Engine + "NameColumn").Element(Engine + "DataSize"));
            var color = Attribute(dimension, "Color");
            Assert.Equal(new[] { "dbo_DimProduct/Color/BigInt" }, Bindings(color.Element(Engine + "KeyColumns").Elements()));
            Assert.Equal(new[] { "dbo_DimProduct/ProductKey/WChar" }, Bindings(color.Elements(Engine + "NameColumn")));
        }

        [Fact]
        public void ReportsAKeyColumnOfATypeAnalysisServicesCannotBind()
        {
            var model = new SampleModel();
            // VarNumeric has no Analysis Services binding type. The error text must match exactly,
            // and no .dim may be written.
            model.Color.DataType = DbType.VarNumeric;

            Assert.Throws<AlreadyReportedValidationException>(() => model.Run());

            var error = model.Reporter.Messages.Single(m => m.Severity == Severity.Error);
            Assert.Equal("The data type VarNumeric of column Color in table DimProduct is not supported in an Analysis Services data source view.", error.Message);
            Assert.DoesNotContain("Product.dim", model.Written());
        }

        [Theory]
        [InlineData(CardinalityType.Many, RelationshipType.Flexible, null, null)]
        [InlineData(CardinalityType.One, RelationshipType.Rigid, "One", "Rigid")]
        public void WritesEachRelationshipUnderItsParentAttribute(CardinalityType cardinality, RelationshipType type, string expectedCardinality, string expectedType)
        {
            var model = new SampleModel();
            // The sample dimension has exactly one relationship, from Product to Color.
            var relationship = model.Dimension.Relationships.Single();
            relationship.Cardinality = cardinality;
            relationship.RelationshipType = type;

            var dimension = model.Run().Read("Product.dim").Root;

            // The relationship must appear only under its parent attribute, never under the child.
            Assert.Empty(Attribute(dimension, "Color").Descendants(Engine + "AttributeRelationship"));
            var written = Attribute(dimension, "Product").Descendants(Engine + "AttributeRelationship").Single();
            Assert.Equal("Color", (string)written.Element(Engine + "AttributeID"));
            Assert.Equal(expectedCardinality, (string)written.Element(Engine + "Cardinality"));
            Assert.Equal(expectedType, (string)written.Element(Engine + "RelationshipType"));
        }

        [Fact]
        public void MergesDimensionAndAttributePermissionsPerPrincipal()
        {
            var model = new SampleModel();
            // Readers gets an explicit dimension permission of None plus an attribute permission.
            // Writers gets only attribute permissions and is still expected to get a dimension
            // permission with Read Allowed.
            model.Principal.Permissions.Add(new AstDatabaseDimensionPermissionNode(model.Principal) { Dimension = model.Dimension, Access = PermissionAccessType.None });
            model.Principal.Permissions.Add(new AstDatabaseDimensionAttributePermissionNode(model.Principal) { Attribute = model.ColorAttribute, DeniedMemberSet = "{[Color].&[Blue]}" });
            var writers = new AstPrincipalNode(model.Root) { Name = "Writers" };
            writers.Permissions.Add(new AstDatabaseDimensionAttributePermissionNode(writers) { Attribute = model.ColorAttribute, AllowedMemberSet = "{[Color].&[Red]}" });
            writers.Permissions.Add(new AstDatabaseDimensionAttributePermissionNode(writers) { Attribute = model.ProductAttribute, AllowedMemberSet = "{[Product].&[1]}" });
            model.Root.Principals.Add(writers);

            var permissions = model.Run().Read("Product.dim").Root.Element(Engine + "DimensionPermissions").Elements().ToList();

            // IDs are expected as the role name followed by 1 and 2 in principal order, with one
            // permission element per principal.
            Assert.Equal(new[] { "Readers1/Readers/None", "Writers2/Writers/Allowed" }, permissions.Select(p => string.Join("/", new[] { "ID", "RoleID", "Read" }.Select(n => (string)p.Element(Engine + n)))));
            Assert.Equal(new[] { "Color" }, permissions[0].Descendants(Engine + "AttributeID").Select(a => (string)a));
            // Writers lists Product before Color, although its permissions were added in the
            // opposite order.
            Assert.Equal(new[] { "Product", "Color" }, permissions[1].Descendants(Engine + "AttributeID").Select(a => (string)a));
        }

        [Theory]
        [InlineData(PermissionAccessType.None, "None", "None")]
        [InlineData(PermissionAccessType.Read, "Allowed", "None")]
        [InlineData(PermissionAccessType.ReadWrite, "Allowed", "Allowed")]
        public void GrantsTheDimensionPermissionItsAccess(PermissionAccessType access, string read, string write)
        {
            var model = new SampleModel();
            model.Principal.Permissions.Add(new AstDatabaseDimensionPermissionNode(model.Principal) { Dimension = model.Dimension, Access = access, Process = true, ReadDefinition = true });

            var permission = model.Run().Read("Product.dim").Root.Element(Engine + "DimensionPermissions").Elements().Single();

            Assert.Equal(new[] { read, write, "true", "Allowed" }, new[] { "Read", "Write", "Process", "ReadDefinition" }.Select(n => (string)permission.Element(Engine + n)));
        }

        private static XElement Attribute(XElement dimension, string id)
        {
            // Single throws when the ID is missing or repeated, so the lookup also checks that
            // attribute IDs are unique.
            return dimension.Element(Engine + "Attributes").Elements(Engine + "Attribute").Single(a => (string)a.Element(Engine + "ID") == id);
        }

        private static string[] Bindings(System.Collections.Generic.IEnumerable<XElement> columns)
        {
            // Turns each binding into "TableID/ColumnID/DataType", for example
            // "dbo_DimProduct/ProductKey/Integer". This lets one array comparison check the order,
            // source and type of every binding.
            return columns.Select(c => string.Join("/", (string)c.Element(Engine + "Source").Element(Engine + "TableID"), (string)c.Element(Engine + "Source").Element(Engine + "ColumnID"), (string)c.Element(Engine + "DataType"))).ToArray();
        }
    }
}
