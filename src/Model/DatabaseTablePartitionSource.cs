/*
 * Holds three optional string settings (a data source id, a schema name and a table name) on a
 * partition source node and carries them through every path the node supports. Values arrive from
 * XML child elements in ParseChild or through the property setters. They leave through
 * GetBimlFragment and GetBimlChildFragment as XML, through GetJson as JSON, through DuplicateInto
 * when a node is duplicated, and through StructureEquals when nodes are compared. All three
 * setters share one gate: writes are dropped on read-only nodes unless a global override is on,
 * and change events fire only when the value really changes.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    #region Namespaces

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;
    #endregion
    /// <summary>
    /// Every by-name switch below (GetPropertyValue, GetReflectionInfoFromXmlParsePath,
    /// GetDefaultValue, ParseChild, GetJson, GetBimlChildFragment, HasAnyBimlChildNodes,
    /// StructureEquals, DuplicateInto) lists the same three properties, so adding a property means
    /// adding it to each of them.
    /// </summary>
    public class DatabaseTablePartitionSource : PartitionSource
    {
        #region Private fields
        /// <summary>
        /// Starts as null, matching DataSourceIDDefaultValue, which keeps the value out of the XML
        /// output until something sets it.
        /// </summary>
        private string _dataSourceID;
        /// <summary>
        /// Turns true only when a setter call actually changes the value. Assigning the current
        /// value again leaves it alone, and nothing in this class resets it.
        /// </summary>
        private bool _isDataSourceIDExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only gate, including calls that leave the
        /// value unchanged.
        /// </summary>
        private int _countSetDataSourceID;
        /// <summary>
        /// Schema name fields follow the same null-start, changed-flag and counter pattern as the
        /// DataSourceID fields.
        /// </summary>
        private string _dbSchemaName;
        private bool _isDbSchemaNameExplicitlySet;
        private int _countSetDbSchemaName;
        /// <summary>
        /// Table name fields follow the same pattern again.
        /// </summary>
        private string _dbTableName;
        private bool _isDbTableNameExplicitlySet;
        private int _countSetDbTableName;
        #endregion
        #region Constructor
        public DatabaseTablePartitionSource(IFrameworkItem parentItem) : base(parentItem)
        {
            this.InitializeAstNode();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Bound as an XML attribute of this name, while ParseChild also accepts a child element
        /// with the same name.
        /// </summary>
        [AstXNameBinding("DataSourceID", PropertyRole.Bindable, SchemaType.Attribute, false)]
        public string DataSourceID
        {
            get
            {
                return _dataSourceID;
            }

            // The setter drops the write silently when the node is read-only, unless the global
            // override flag allows it.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetDataSourceID++;
                    // With change events globally disabled, the value is stored without any event
                    // or notification-target call, but the explicitly-set flag still records a
                    // real change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_dataSourceID != value)
                        {
                            _isDataSourceIDExplicitlySet = true;
                        }

                        _dataSourceID = value;
                        return;
                    }

                    // Only a real change raises events. For example, setting "Src1" twice from
                    // null fires one VulcanOnPropertyChanged with old null and new "Src1"; the
                    // second call only bumps the counter.
                    if (this._dataSourceID != value)
                    {
                        // The old value is captured before the write so that the change event can
                        // report both values.
                        string oldValue = _dataSourceID;
                        _dataSourceID = value;
                        _isDataSourceIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DataSourceID", oldValue, this._dataSourceID);
                        // The notification target is optional and is called after the general
                        // property-changed event.
                        if(PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSourceID"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("DbSchemaName", PropertyRole.Bindable, SchemaType.Attribute, false)]
        public string DbSchemaName
        {
            get
            {
                return _dbSchemaName;
            }

            // Same gate, counter and event order as the DataSourceID setter.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetDbSchemaName++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_dbSchemaName != value)
                        {
                            _isDbSchemaNameExplicitlySet = true;
                        }

                        _dbSchemaName = value;
                        return;
                    }

                    if (this._dbSchemaName != value)
                    {
                        string oldValue = _dbSchemaName;
                        _dbSchemaName = value;
                        _isDbSchemaNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DbSchemaName", oldValue, this._dbSchemaName);
                        if(PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DbSchemaName"));
                        }
                    }
                }
            }
        }
        [AstXNameBinding("DbTableName", PropertyRole.Bindable, SchemaType.Attribute, false)]
        public string DbTableName
        {
            get
            {
                return _dbTableName;
            }

            // Same gate, counter and event order as the DataSourceID setter.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetDbTableName++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_dbTableName != value)
                        {
                            _isDbTableNameExplicitlySet = true;
                        }

                        _dbTableName = value;
                        return;
                    }

                    if (this._dbTableName != value)
                    {
                        string oldValue = _dbTableName;
                        _dbTableName = value;
                        _isDbTableNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DbTableName", oldValue, this._dbTableName);
                        if(PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DbTableName"));
                        }
                    }
                }
            }
        }
        #endregion
        #region Methods
        #region Public interface overrides
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names must match exactly, with case, and unknown names fall through to the base
            // class.
            switch (propertyName)
            {
                case "DataSourceID": return DataSourceID;
                case "DbSchemaName": return DbSchemaName;
                case "DbTableName": return DbTableName;
            }

            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying always throws; Duplicate is the path that carries these values to another
            // node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, Boolean mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Both incremental emission methods always throw, so XML for this node is produced whole
        /// by GetBimlFragment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        #endregion

        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Only this node's own ScopeBoundary is reported for binding.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// Every Duplicate overload funnels into the two-argument form. This one keeps the current
        /// parent and starts an empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(this.ParentItem);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The indexer lookups below need this call to have put an entry for this node into
            // duplicateMapping; a missing key makes Dictionary throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
        {
            // The base class copies its own state first. The type check follows, and a null or
            // unrelated target then fails with ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);

            // IsAssignableFrom accepts this type or any subclass as the target.
            if (targetItem == null || !typeof (DatabaseTablePartitionSource).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            DatabaseTablePartitionSource duplicateTarget = (DatabaseTablePartitionSource)targetItem;
            // The values are assigned through the target's setters, so the target's read-only
            // gate, counters and change events apply to the copy.
            duplicateTarget.DataSourceID = DataSourceID;
            duplicateTarget.DbSchemaName = DbSchemaName;
            duplicateTarget.DbTableName = DbTableName;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
             // Builds an empty node of the same type under the given parent, carrying over only
             // the XML mapping names; all three values stay null.
             return new DatabaseTablePartitionSource(parentItem)
             {
                 XmlMapping =
                 {
                     PropertyName = this.XmlMapping.PropertyName,
                     XmlElementName = this.XmlMapping.XmlElementName
                 }
             };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(
            StringBuilder builder,
            ref bool includeLeadingComma,
            Boolean includeGuid,
            Boolean includeScopedName,
            Boolean camelCaseNames,
            Boolean includeObjectType,
            Boolean includeDefaultValues,
            Boolean includeNullValues,
            Boolean includeEmptyCollections)
        {
            // The base writes its own pairs first and may set includeLeadingComma. The flag is
            // then threaded through here so that pairs stay comma-separated.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A null value is skipped unless includeNullValues is set, in which case the bare
            // literal null is written. For example, DataSourceID "Src" with camelCaseNames on and
            // a comma already due appends ,"dataSourceID": "Src".
            if (DataSourceID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSourceID" : "DataSourceID", DataSourceID == null ? "null" : "\"" + DataSourceID.ToString().JsonEscape() + "\"");
                // Because the flag is passed by ref, once any pair has been written, later pairs
                // here and in the caller get a leading comma.
                includeLeadingComma = true;
            }

            if (DbSchemaName != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dbSchemaName" : "DbSchemaName", DbSchemaName == null ? "null" : "\"" + DbSchemaName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (DbTableName != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dbTableName" : "DbTableName", DbTableName == null ? "null" : "\"" + DbTableName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a bare name without a slash is resolved here. For example, "DbTableName"
            // returns that PropertyInfo, while "X/DbTableName" and unknown names go to
            // PartitionSource. A null input throws on IndexOf.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch (input)
                {
                    case "DataSourceID": return typeof (DatabaseTablePartitionSource).GetProperty("DataSourceID");
                    case "DbSchemaName": return typeof (DatabaseTablePartitionSource).GetProperty("DbSchemaName");
                    case "DbTableName": return typeof (DatabaseTablePartitionSource).GetProperty("DbTableName");
                }
            }

            return PartitionSource.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new, empty list on every call.
            List<PropertyInfo> properties = new List<PropertyInfo>();

            return properties;
        }

        public override Boolean StructureEquals(object value)
        {
            // Null, or any object that is not this type or a subclass, compares as unequal.
            DatabaseTablePartitionSource other = value as DatabaseTablePartitionSource;
            
            return other != null && StructureEquals(other);
        }

        private Boolean StructureEquals(DatabaseTablePartitionSource value)
        {
            // Base structure is compared first. The three strings then use ordinal equality, so
            // values differing only in case make the nodes unequal, and two nulls count as equal.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.DataSourceID != value.DataSourceID)
            {
                return false;
            }
            if (this.DbSchemaName != value.DbSchemaName)
            {
                return false;
            }
            if (this.DbTableName != value.DbTableName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hides the base static name. The FriendlyTypeName override below returns it, so callers
        /// holding a base reference still get this type's name.
        /// </summary>
        public static new String FriendlyTypeNameStatic
        {
            get
            {
                return "DatabaseTablePartitionSource";
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override String FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Child elements are matched by name in the language's default namespace. The first
            // match stores its value and returns, and any other element goes to the base parser.
            if (child.Name == XName.Get("DataSourceID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The element text goes through the setter, so a read-only node ignores it.
                this.DataSourceID = child.Value;
                // Two annotations record on the element the node that consumed it and the property
                // it set.
                child.AddAnnotation(this);
                child.AddAnnotation("DataSourceID");
                return;
            }
            if (child.Name == XName.Get("DbSchemaName", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DbSchemaName = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("DbSchemaName");
                return;
            }
            if (child.Name == XName.Get("DbTableName", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DbTableName = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("DbTableName");
                return;
            }

            base.ParseChild(child, context);
        }

        /// <summary>
        /// All three defaults are null, the same as the initial field values, so a fresh node
        /// writes none of these elements to XML.
        /// </summary>
        public static string DataSourceIDDefaultValue => null;

        public static string DbSchemaNameDefaultValue => null;

        public static string DbTableNameDefaultValue => null;

        public static new object GetDefaultValue(string propertyName)
        {
            switch(propertyName)
            {
                case "DataSourceID": return DataSourceIDDefaultValue;
                case "DbSchemaName": return DbSchemaNameDefaultValue;
                case "DbTableName": return DbTableNameDefaultValue;
            }

            return PartitionSource.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// For these three names the result is null. The cast accepts that for reference and
        /// nullable types but throws NullReferenceException when T is a non-nullable value type.
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, Boolean includeDefaultNamespace)
        {
            // Writes the start tag and its attributes. The element closes as a self-closing tag
            // when there are no child nodes; otherwise the children are written one indent level
            // deeper, followed by a matching end tag.
            var xName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", xName);
            GetBimlAttributeFragment(builder);

            // The default namespace attribute is added only when the caller asks for it.
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

            // This check must agree with what GetBimlChildFragment writes. If it returned false
            // while a value was set, that value would be missing from the output.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", xName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount)
        {
            // Base children are written first, then these three elements in a fixed order.
            var pushDefaultNamespaceToChildren = base.GetBimlChildFragment(builder, indentCount);

            pushDefaultNamespaceToChildren = true;

            // Each non-null value becomes a child element with XML-escaped text, and a null value
            // is left out entirely.
            if (DataSourceID != null) builder.AppendLine(indentCount, "<DataSourceID>{0}</DataSourceID>", UnencodedXml.EscapeXmlText(DataSourceID == null ? string.Empty : DataSourceID.ToString()));
            if (DbSchemaName != null) builder.AppendLine(indentCount, "<DbSchemaName>{0}</DbSchemaName>", UnencodedXml.EscapeXmlText(DbSchemaName == null ? string.Empty : DbSchemaName.ToString()));
            if (DbTableName != null) builder.AppendLine(indentCount, "<DbTableName>{0}</DbTableName>", UnencodedXml.EscapeXmlText(DbTableName == null ? string.Empty : DbTableName.ToString()));

            return pushDefaultNamespaceToChildren;
        }

        protected override Boolean HasAnyBimlChildNodes()
        {
            // True when any of the three values is non-null or the base has children. An empty
            // string counts, so it produces an empty element rather than a self-closing tag.
            return
                DataSourceID != null ||
                DbSchemaName != null ||
                DbTableName != null ||
                base.HasAnyBimlChildNodes();
        }
        #endregion
    }
}
