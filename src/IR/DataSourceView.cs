/*
 * Generates an Analysis Services data source view document from table nodes. The constructor loads
 * a template from an embedded resource and fills in its metadata. It also starts an in-memory XSD
 * dataset schema. Each AddTable call adds a table element with its columns to that schema, plus
 * unique and keyref constraints. For every foreign reference it recursively adds the referenced
 * table. Save must come after all AddTable calls, because it serializes the schema into the
 * template's Schema element and writes the file at that moment.
 */
namespace Ixvatro.Biml.SsasEmitter.IR
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;

    using Ixvatro.Biml.SsasEmitter.Properties;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Utility.DataType;
    using Ixvatro.Utility.Extensions;
    using Ixvatro.Utility.Files;

    internal class DataSourceView
    {
        /// <summary>
        /// Used raw as the root ID and as the output file name in Save, and hex-encoded as the
        /// Name, schema Id and dataset element name.
        /// </summary>
        private readonly string _name = string.Empty;

        /// <summary>
        /// Template document whose root receives the metadata elements; Save later fills its Schema
        /// child.
        /// </summary>
        private readonly XDocument _dataSourceView;
        private readonly XNamespace _defaultNamespace = "http://schemas.microsoft.com/analysisservices/2003/engine";
        private readonly XmlSchema _xmlSchema;
        private readonly Context _context;
        /// <summary>
        /// Choice particle under the dataset element; AddTable appends one element per table here.
        /// </summary>
        private readonly XmlSchemaChoice _tableRootNode;
        /// <summary>
        /// Dataset element of the schema; every unique and keyref constraint is attached here
        /// rather than to the table elements.
        /// </summary>
        private readonly XmlSchemaElement _schemaRootNode;
        /// <summary>
        /// Generated keyref names across the whole view, so auto-named constraints never collide;
        /// override names are not recorded here.
        /// </summary>
        private readonly List<string> _referenceConstraintNames;
        /// <summary>
        /// Qualified names of tables already added, which stops the recursion that
        /// CreateKeyrefConstraint starts through AddTable.
        /// </summary>
        private readonly HashSet<string> _tableList;

        /// <summary>
        /// Each character in this set is replaced by an _xHHHH_ escape in element names and XPath
        /// fields.
        /// </summary>
        private const string SpecialCharacters = " \t\r\n,;\"'&/\\@!?()<>[]{}|#*^%";

        public DataSourceView(string name, string dataSourceName, Context context)
        {
            this._context = context;
            this._name = name;
            this._referenceConstraintNames = new List<string>();
            this._tableList = new HashSet<string>();

            using (XmlReader reader =
                        new XmlTextReader(
                            this.GetType().Assembly.GetManifestResourceStream("Ixvatro.Biml.SsasEmitter.Content.DataSourceView.dsv")))
            {
                this._dataSourceView = XDocument.Load(reader);
            }

            var root = this._dataSourceView.Root;

            // On a missing root the error is reported and the schema fields stay null.
            if (root == null)
            {
                this._context.RunnableContext.ValidationReporter.Report(Severity.Error, "The DataSourceView root node could not be found in the .DSV template.");
                return;
            }

            // ID keeps the raw name while Name is encoded, e.g. "Sales DSV" gives Name
            // "Sales_x0020_DSV".
            root.Add(new XElement(this._defaultNamespace + "ID", name));
            root.Add(new XElement(this._defaultNamespace + "Name", EncodeSpecialCharactersAsHex(name, SpecialCharacters)));
            root.Add(new XElement(this._defaultNamespace + "CreatedTimestamp", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)));
            root.Add(new XElement(this._defaultNamespace + "LastSchemaUpdate", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)));
            root.Add(new XElement(this._defaultNamespace + "DataSourceID", dataSourceName));
            // Left empty here; Save appends the serialized XSD into it.
            root.Add(new XElement(this._defaultNamespace + "Schema"));

            this._xmlSchema = new XmlSchema { Id = EncodeSpecialCharactersAsHex(name, SpecialCharacters) };
            // Declares the msdata and msprop prefixes used by the unhandled attributes on schema
            // elements below.
            this._xmlSchema.Namespaces.Add(string.Empty, string.Empty);
            this._xmlSchema.Namespaces.Add("msdata", "urn:schemas-microsoft-com:xml-msdata");
            this._xmlSchema.Namespaces.Add("msprop", "urn:schemas-microsoft-com:xml-msprop");

            this._schemaRootNode = new XmlSchemaElement { Name = EncodeSpecialCharactersAsHex(name, SpecialCharacters), UnhandledAttributes = new XmlAttribute[2] };
            this._schemaRootNode.UnhandledAttributes[0] = CreateAttribute("msdata", "IsDataSet", "urn:schemas-microsoft-com:xml-msdata", true);
            this._schemaRootNode.UnhandledAttributes[1] = CreateAttribute("msdata", "UseCurrentLocale", "urn:schemas-microsoft-com:xml-msdata", true);

            var schemaRootNodeType = new XmlSchemaComplexType();
            this._schemaRootNode.SchemaType = schemaRootNodeType;

            // MinOccurs 0 with unbounded MaxOccurs allows any number of table rows in any order;
            // the Items list starts empty.
            this._tableRootNode = new XmlSchemaChoice { MinOccurs = 0, MaxOccursString = "unbounded" };
            schemaRootNodeType.Particle = this._tableRootNode;
            this._xmlSchema.Items.Add(this._schemaRootNode);
        }

        public void Save(string ssasPath)
        {
            if (this._dataSourceView != null)
            {
                var schemaRootElement = this._dataSourceView.Root.Element(XName.Get("Schema", this._defaultNamespace.NamespaceName));

                var sb = new StringBuilder();
                var xmlWriter = XmlWriter.Create(sb);
                // The XmlSchema can only be written through an XmlWriter, so it goes to a string
                // and is reparsed as an XDocument before being added as a LINQ to XML node.
                this._xmlSchema.Write(xmlWriter);
                var xmlDocument = XDocument.Parse(sb.ToString());
                var xmlRoot = xmlDocument.Root;

                schemaRootElement.Add(xmlRoot);

                // For name "Sales" the file is "Sales.<extension>" under ssasPath.
                var dataSourcePath = PathManager.AddSubpath(ssasPath, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this._name, Resources.ExtensionSsasDataSourceViewFile));
                this._dataSourceView.Save(dataSourcePath);
            }
        }

        public void AddTable(AstTableNode tableNode)
        {
            // HashSet.Add returns false for a name already present, so duplicates are skipped. The
            // name is registered before any work because referenced tables are added recursively
            // during the column loop, and a self-reference or a cycle ends here.
            if(!_tableList.Add(tableNode.DataSourceViewQualifiedName))
            {
                return;
            }

            var tableElementName = tableNode.DataSourceViewQualifiedName;
            var tableElement = new XmlSchemaElement { Name = EncodeSpecialCharactersAsHex(tableElementName, SpecialCharacters) };
            var attributes = new List<XmlAttribute>();
            attributes.Add(CreateAttribute("msprop", "FriendlyName", "urn:schemas-microsoft-com:xml-msprop", tableNode.SsasName));
            attributes.Add(CreateAttribute("msprop", "DbTableName", "urn:schemas-microsoft-com:xml-msprop", tableNode.Name));
            // A logical view records its SelectSql as the query definition. Any other table or
            // view records a schema name instead.
            if (tableNode.View != null && tableNode.View.ViewType == ViewType.Logical)
            {
                attributes.Add(CreateAttribute("msprop", "QueryDefinition", "urn:schemas-microsoft-com:xml-msprop", tableNode.View.SelectSql));
                attributes.Add(CreateAttribute("msprop", "IsLogical", "urn:schemas-microsoft-com:xml-msprop", "True"));
                attributes.Add(CreateAttribute("msprop", "QueryBuilder", "urn:schemas-microsoft-com:xml-msprop", "SpecificQueryBuilder"));
            }
            else
            {
                attributes.Add(CreateAttribute("msprop", "DbSchemaName", "urn:schemas-microsoft-com:xml-msprop", tableNode.SchemaName == null ? string.Empty : tableNode.Schema.Name));
            }

            // Any non-null View, logical or not, is typed "View".
            attributes.Add(CreateAttribute("msprop", "TableType", "urn:schemas-microsoft-com:xml-msprop", tableNode.View == null ? "Table" : "View"));
            tableElement.UnhandledAttributes = attributes.ToArray();

            // The table element is added before its columns are built, so referenced tables added
            // during the loop appear after it in the choice.
            this._tableRootNode.Items.Add(tableElement);

            var tableElementType = new XmlSchemaComplexType();
            tableElement.SchemaType = tableElementType;
            var tableElementSequence = new XmlSchemaSequence();
            tableElementType.Particle = tableElementSequence;

            // Maps a reference group name to its columns, so that each group later gets one
            // composite keyref.
            var multiColumnReferencesDictionary = new Dictionary<string, List<AstMultipleColumnTableReferenceNode>>();

            foreach (AstTableColumnBaseNode column in tableNode.AllMergedColumns)
            {
                var tableReference = column as AstTableColumnTableReferenceNode;
                var multiColumnReference = column as AstMultipleColumnTableReferenceNode;

                // Single references get both a keyref and an element typed like the referenced key
                // column. Multi-column references get an element now and a keyref after the loop.
                // Any other column becomes a plain element.
                if (tableReference != null)
                {
                    this._schemaRootNode.Constraints.Add(this.CreateKeyrefConstraint(tableReference, tableElement));
                    tableElementSequence.Items.Add(this.CreateSingleColumnReferenceElement(tableReference));
                }
                else if (multiColumnReference != null)
                {
                    // Columns sharing a group name are collected together, but each still gets its
                    // own column element.
                    if (!multiColumnReferencesDictionary.ContainsKey(multiColumnReference.MultipleColumnTableReferenceGroupName))
                    {
                        multiColumnReferencesDictionary.Add(multiColumnReference.MultipleColumnTableReferenceGroupName, new List<AstMultipleColumnTableReferenceNode>());
                    }

                    multiColumnReferencesDictionary[multiColumnReference.MultipleColumnTableReferenceGroupName].Add(multiColumnReference);

                    tableElementSequence.Items.Add(CreateMultiColumnReferenceElement(multiColumnReference));
                }
                else
                {
                    tableElementSequence.Items.Add(this.CreateColumnElement(column));
                }
            }

            // One keyref per group, built only after every column has been seen, so its fields
            // cover the whole group.
            foreach (var key in multiColumnReferencesDictionary.Keys)
            {
                this._schemaRootNode.Constraints.Add(this.CreateKeyrefConstraint(multiColumnReferencesDictionary[key], tableElement));
            }

            // Skipped when the table has no key at all.
            var uniqueKey = FindUniqueKey(tableNode);
            if (uniqueKey != null)
            {
                this._schemaRootNode.Constraints.Add(CreateUniqueConstraint(uniqueKey, tableElement));
            }
        }

        /// <summary>
        /// Builds an xs:unique flagged msdata:PrimaryKey, named after the key. Its Refer name is
        /// what keyrefs to this table point at.
        /// </summary>
        private static XmlSchemaObject CreateUniqueConstraint(AstTableKeyBaseNode keyNode, XmlSchemaElement element)
        {
            var uniqueConstaint = new XmlSchemaUnique { Name = keyNode.Name, UnhandledAttributes = new XmlAttribute[1] };
            uniqueConstaint.UnhandledAttributes[0] = CreateAttribute("msdata", "PrimaryKey", "urn:schemas-microsoft-com:xml-msdata", true);

            // Selects rows of this table anywhere below the dataset element, e.g. ".//Customer".
            uniqueConstaint.Selector = new XmlSchemaXPath { XPath = ".//" + element.Name };

            // One field per key column in key order, with names encoded the same way as the column
            // elements.
            foreach (var column in keyNode.Columns)
            {
                uniqueConstaint.Fields.Add(
                    new XmlSchemaXPath { XPath = EncodeSpecialCharactersAsHex(column.Column.Name, SpecialCharacters) });
            }

            return uniqueConstaint;
        }

        /// <summary>
        /// Builds the keyref for one single-column reference and adds the referenced table to the
        /// view.
        /// </summary>
        private XmlSchemaObject CreateKeyrefConstraint(AstTableColumnTableReferenceBaseNode column, XmlSchemaElement element)
        {
            var constaint = new XmlSchemaKeyref();
            AstTableKeyBaseNode uniqueKey = null;

            uniqueKey = FindUniqueKey(column);

            // Without an override the name is generated as "{table element}_{referenced table}".
            // For example, Sales referencing Customer gives "Sales_Customer". Later collisions
            // become "Sales_Customer1", "Sales_Customer2", and so on.
            if (column.ForeignKeyNameOverride == null)
            {
                var num = 0;
                var name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", element.Name, EncodeSpecialCharactersAsHex(((AstTableNode)uniqueKey.ParentItem).Name, SpecialCharacters));
                var referenceConstraintName = name;

                while (this._referenceConstraintNames.Contains(referenceConstraintName))
                {
                    num++;
                    referenceConstraintName = name + num.ToString(CultureInfo.InvariantCulture);
                }

                // Recorded so that later generated names, including multi-column ones, skip it.
                this._referenceConstraintNames.Add(referenceConstraintName);
                constaint.Name = referenceConstraintName;
            }
            else
            {
                constaint.Name = column.ForeignKeyNameOverride;
            }

            // Points at the unique key name, which is also the name that CreateUniqueConstraint
            // gives the referenced table's constraint.
            constaint.Refer = new XmlQualifiedName(uniqueKey.Name);
            constaint.Selector = new XmlSchemaXPath { XPath = ".//" + element.Name };    
            constaint.Fields.Add(new XmlSchemaXPath { XPath = EncodeSpecialCharactersAsHex(column.Name, SpecialCharacters) });

            // Make sure the referenced table is added to the view as well.
            var parentTable = uniqueKey.ParentItem as AstTableNode;
            // The recursive AddTable returns at once if the table is already in _tableList.
            if (parentTable != null)
            {
                this.AddTable(parentTable);
            }

            return constaint;
        }

        /// <summary>
        /// Builds one composite keyref for a reference group.
        /// </summary>
        private XmlSchemaObject CreateKeyrefConstraint(List<AstMultipleColumnTableReferenceNode> columns, XmlSchemaElement element)
        {
            var constaint = new XmlSchemaKeyref();

            // The first column's ForeignTable decides the referenced key for the whole group.
            var uniqueKey = FindUniqueKey(columns[0].ForeignTable);

            string overrideName = null;
            // The last non-blank override in the list wins. For example, null, "FK_A", "FK_B"
            // gives "FK_B".
            foreach (var column in columns)
            {
                if (!StringChecker.IsNullOrWhiteSpace(column.ForeignKeyNameOverride))
                {
                    overrideName = column.ForeignKeyNameOverride;
                }
            }

            if (overrideName == null)
            {
                var num = 0;
                // For example "FK_Sales_Customer_Grp1", deduplicated with a numeric suffix like
                // the single-column case.
                var name = string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}_{2}", element.Name, EncodeSpecialCharactersAsHex(((AstTableNode)uniqueKey.ParentItem).Name, SpecialCharacters), columns[0].MultipleColumnTableReferenceGroupName);
                var referenceConstraintName = name;

                while (this._referenceConstraintNames.Contains(referenceConstraintName))
                {
                    num++;
                    referenceConstraintName = name + num.ToString(CultureInfo.InvariantCulture);
                }

                this._referenceConstraintNames.Add(referenceConstraintName);
                constaint.Name = referenceConstraintName;
            }
            else
            {
                constaint.Name = overrideName;
            }

            constaint.Refer = new XmlQualifiedName(uniqueKey.Name);
            constaint.Selector = new XmlSchemaXPath { XPath = ".//" + element.Name };
            // Fields follow the list order, which is the order of the columns in AllMergedColumns.
            foreach (var column in columns)
            {
                constaint.Fields.Add(
                    new XmlSchemaXPath { XPath = EncodeSpecialCharactersAsHex(column.Name, SpecialCharacters) });
            }

            // Make sure the referenced table is added to the view as well.
            this.AddTable(columns[0].ForeignTable);

            return constaint;
        }

        private static AstTableKeyBaseNode FindUniqueKey(AstTableColumnTableReferenceBaseNode referenceBaseNode)
        {
            return FindUniqueKey(referenceBaseNode.ForeignTable);
        }

        /// <summary>
        /// Returns PreferredKey if it is unique; otherwise it returns the first unique key in
        /// AllMergedKeys. If there is none, the preferred key is returned as is, which may be
        /// non-unique or null.
        /// </summary>
        private static AstTableKeyBaseNode FindUniqueKey(AstTableNode tableNode)
        {
            AstTableKeyBaseNode uniqueKey = tableNode.PreferredKey;

            if (uniqueKey == null || !uniqueKey.Unique)
            {
                foreach (var key in tableNode.AllMergedKeys)
                {
                    if (key.Unique)
                    {
                        uniqueKey = key;
                        break;
                    }
                }
            }

            return uniqueKey;
        }

        /// <summary>
        /// The column element takes its name from the reference column. Its type, length and
        /// nullability come from the first column of the referenced table's unique key.
        /// </summary>
        private XmlSchemaElement CreateSingleColumnReferenceElement(AstTableColumnTableReferenceBaseNode columnReference)
        {
            AstTableKeyBaseNode preferredKey = null;
            var tablereference = columnReference as AstTableColumnTableReferenceNode;
            if (tablereference != null)
            {
                preferredKey = FindUniqueKey(tablereference.Table);
            }
            
            var uniqueKeyColumn = preferredKey.Columns[0].Column;
            // The grandparent item is passed only for the error message in CreateColumnElement.
            var item = columnReference.ParentItem.ParentItem;

            return CreateColumnElement(item, columnReference.Name, uniqueKeyColumn.DataType, uniqueKeyColumn.Length, uniqueKeyColumn.IsNullable);
        }

        private XmlSchemaElement CreateMultiColumnReferenceElement(AstMultipleColumnTableReferenceNode columnReference)
        {
            // The ForeignColumn of the reference supplies type, length and nullability directly.
            var uniqueKeyColumn = columnReference.ForeignColumn;
            var item = columnReference.ParentItem.ParentItem;

            return CreateColumnElement(item, columnReference.Name, uniqueKeyColumn.DataType, uniqueKeyColumn.Length, uniqueKeyColumn.IsNullable);
        }

        private XmlSchemaElement CreateColumnElement(AstTableColumnBaseNode column)
        {
            // Only named calculations pass Computed as the expression, which switches on the
            // logical-column attributes below.
            if(column as AstTableColumnNode != null && ((AstTableColumnNode)column).IsSsasNamedCalculation )
            {
                return CreateColumnElement(column.ParentItem, column.Name, column.DataType, column.Length, column.IsNullable, column.IsIdentityColumn, column.IsAssignable, column.Computed);
            }
            else
            {
                return CreateColumnElement(column.ParentItem, column.Name, column.DataType, column.Length, column.IsNullable, column.IsIdentityColumn, column.IsAssignable);
            }
        }

        private XmlSchemaElement CreateColumnElement(IFrameworkItem parentItem, string name, DbType type, int length, bool isNullable, bool isIdentity = false, bool isAssignable = true, string namedCalculationExpression = null)
        {
            // A blank or whitespace-only expression counts as no named calculation.
            var hasSsasNamedCalculationExpression = !StringChecker.IsNullOrWhiteSpace(namedCalculationExpression);
            var element = new XmlSchemaElement { Name = EncodeSpecialCharactersAsHex(name, SpecialCharacters) };

            XmlQualifiedName typeName;

            // GetXsdColumnType throws ArgumentOutOfRangeException for an unsupported DbType. The
            // error is reported with table and column, then rethrown wrapped in
            // AlreadyReportedValidationException.
            try
            {
                typeName = new XmlQualifiedName(DataTypeConversion.GetXsdColumnType(type), "http://www.w3.org/2001/XMLSchema");
            }
            catch (ArgumentOutOfRangeException ex)
            {
                this._context.RunnableContext.ValidationReporter.Report(Severity.Error, Resources.ErrorDataTypeNotSupported, type, ((AstTableNode)parentItem).Name, name);
                throw new AlreadyReportedValidationException(ex);
            }

            // Only strings with length 0 or more get an anonymous restricted type. For example,
            // length 50 yields maxLength "50", while -1 leaves plain xs:string. Other types ignore
            // length.
            if(typeName.Name == "string" && length > -1)
            {
                var schemaType = new XmlSchemaSimpleType();
                var restriction = new XmlSchemaSimpleTypeRestriction
                                    {
                                        BaseTypeName = typeName,
                                        Facets =
                                        {
                                            new XmlSchemaMaxLengthFacet
                                            {
                                                Value = length.ToString(CultureInfo.InvariantCulture)
                                            }
                                        }
                                    };

                schemaType.Content = restriction;
                element.SchemaType = schemaType;
            }
            else
            {
                element.SchemaTypeName = typeName;
            }

            if (isNullable)
            {
                // Non-nullable columns keep the default minOccurs of 1.
                element.MinOccurs = 0;
            }

            var attributeList = new List<XmlAttribute>();
            attributeList.Add(CreateAttribute("msprop", "DbColumnName", "urn:schemas-microsoft-com:xml-msprop", name));
            // Named calculations get no FriendlyName.
            if(!hasSsasNamedCalculationExpression)
            {
                attributeList.Add(CreateAttribute("msprop", "FriendlyName", "urn:schemas-microsoft-com:xml-msprop", name));
            }

            // AutoIncrement is written only for identity columns and ReadOnly only for
            // non-assignable ones, both as "true".
            if(isIdentity)
                attributeList.Add(CreateAttribute("msdata", "AutoIncrement", "urn:schemas-microsoft-com:xml-msdata", isIdentity));

            if(!isAssignable)
                attributeList.Add(CreateAttribute("msdata", "ReadOnly", "urn:schemas-microsoft-com:xml-msdata", !isAssignable));

            if (hasSsasNamedCalculationExpression)
            {
                attributeList.Add(CreateAttribute("msprop", "ComputedColumnExpression", "urn:schemas-microsoft-com:xml-msprop", namedCalculationExpression));
                attributeList.Add(CreateAttribute("msprop", "IsLogical", "urn:schemas-microsoft-com:xml-msprop", true));
            }

            element.UnhandledAttributes = attributeList.ToArray();
            return element;
        }

        /// <summary>
        /// A throwaway XmlDocument serves only as an attribute factory. Values are converted to
        /// strings by type.
        /// </summary>
        private static XmlAttribute CreateAttribute(string prefix, string name, string namespaceUri, object value)
        {
            var xmlDocument = new XmlDocument();
            var attribute = xmlDocument.CreateAttribute(prefix, name, namespaceUri);

            var stringValue = value.ToString();
            if (value is bool)
            {
                // Booleans become lowercase, e.g. True becomes "true".
                stringValue = value.ToString().ToLower(CultureInfo.InvariantCulture);
            }
            else if (value is DateTime)
            {
                stringValue = ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
            }
            else if (value is TimeSpan)
            {
                // TimeSpan uses the xs:duration form, e.g. 90 minutes becomes "PT1H30M".
                stringValue = XmlConvert.ToString((TimeSpan)value);
            }

            attribute.Value = stringValue;

            return attribute;
        }

        /// <summary>
        /// Copies characters one by one and replaces each listed character with _x plus four
        /// uppercase hex digits and an underscore. For example, "Order Date" becomes
        /// "Order_x0020_Date" and "/" becomes "_x002F_".
        /// </summary>
        private static string EncodeSpecialCharactersAsHex(IEnumerable<char> xmlString, string specialCharacters)
        {
            string output = string.Empty;
            foreach (var ch in xmlString)
            {
                if (specialCharacters.IndexOf(ch) > -1)
                {
                    int chInt = ch;
                    output += string.Format(CultureInfo.InvariantCulture, @"_x{0:X4}_", chInt);
                }
                else
                {
                    output += ch.ToString();
                }
            }

            return output;
        }
    }
}
