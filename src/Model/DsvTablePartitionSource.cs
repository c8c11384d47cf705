/*
 * Models a partition source that names a data source view and a table by two string IDs, both null
 * by default. Values come in through ParseChild from XML child elements and pass through guarded
 * setters that track explicit assignment and raise change notifications. They go out through JSON,
 * XML fragment emission, duplication and structural comparison. Each property name is matched as
 * an exact string in GetPropertyValue, GetReflectionInfoFromXmlParsePath, GetDefaultValue and
 * ParseChild, and every other name falls through to PartitionSource, so a new property must be
 * added to each of these.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using System.Xml.Linq;

namespace Ixvatro.Biml.SsasEmitter.Model {
    /// <summary>
    /// A null ID means unset: it is left out of XML fragments, and out of JSON unless
    /// includeNullValues is requested.
    /// </summary>
    public class DsvTablePartitionSource : PartitionSource {
        private string _dataSourceViewID;
        /// <summary>
        /// Becomes true on the first setter call whose value differs from the stored one, and
        /// nothing here clears it again, even if the original value is assigned back later.
        /// </summary>
        private bool _isDataSourceViewIDExplicitlySet;
        /// <summary>
        /// Incremented on every setter call that passes the read-only check, including calls that
        /// assign the value already stored.
        /// </summary>
        private int _countSetDataSourceViewID;
        private string _tableID;
        private bool _isTableIDExplicitlySet;
        private int _countSetTableID;

        public DsvTablePartitionSource(IFrameworkItem parentItem) : base(parentItem) {
            this.InitializeAstNode();
        }

        [AstXNameBinding("DataSourceViewID", PropertyRole.Value, SchemaType.String, false)]
        public string DataSourceViewID {
            get {
                return this._dataSourceViewID;
            }
            set {
                // On a read-only node the assignment is dropped silently with no exception, unless
                // the global override flag is on.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    this._countSetDataSourceViewID = (this._countSetDataSourceViewID + 1);
                    // With the change infrastructure globally disabled, the value is stored
                    // without any events, yet the explicit-set flag still records a real change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._dataSourceViewID != value)) {
                            this._isDataSourceViewIDExplicitlySet = true;
                        }
                        this._dataSourceViewID = value;
                        return;
                    }
                    // String equality is ordinal and null equals null, so assigning the current
                    // value again raises no events and leaves the explicit-set flag untouched.
                    if ((this._dataSourceViewID != value)) {
                        string oldValue = this._dataSourceViewID;
                        this._dataSourceViewID = value;
                        // Record that this value was explicitly set, it may or may not be
                        // changed at this point.
                        this._isDataSourceViewIDExplicitlySet = true;
                        // The old value is kept before the overwrite so listeners get both sides,
                        // for example null then "Dsv1".
                        this.VulcanOnPropertyChanged("DataSourceViewID", oldValue, this._dataSourceViewID);
                        // Casting to object forces a plain reference null check and bypasses any
                        // overloaded equality operator on the target's type.
                        if ((object)this.PropertyChangeNotificationTarget != null) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSourceViewID"));
                        }
                    }
                }
            }
        }
        
        [AstXNameBinding("TableID", PropertyRole.Value, SchemaType.String, false)]
        public string TableID {
            get {
                return this._tableID;
            }
            set {
                // Same guard, counter, flag and notification order as DataSourceViewID; keep the
                // two setters in step when either changes.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    this._countSetTableID = (this._countSetTableID + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._tableID != value)) {
                            this._isTableIDExplicitlySet = true;
                        }
                        this._tableID = value;
                        return;
                    }
                    if ((this._tableID != value)) {
                        string oldValue = this._tableID;
                        this._tableID = value;
                        // Record that this value was explicitly set, it may or may not be
                        // changed at this point.
                        this._isTableIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("TableID", oldValue, this._tableID);
                        if ((object)this.PropertyChangeNotificationTarget != null) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableID"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Matching is case-sensitive, so "tableId" is not found here and goes to the base
            // lookup.
            if ((propertyName == "DataSourceViewID")) {
                return this.DataSourceViewID;
            }
            if ((propertyName == "TableID")) {
                return this.TableID;
            }
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode() {
        }
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new List<IScopeBoundary>() {
                            this.ScopeBoundary};
        }

        /// <summary>
        /// All three shorter overloads funnel into the four-argument Duplicate, defaulting to the
        /// current parent and a fresh mapping.
        /// </summary>
        public override IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // After this call the mapping must hold an entry for this node, because the next two
            // lines index it directly and would throw KeyNotFoundException otherwise.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The base copies its own state before the type check runs, and a null or mismatched
            // target then raises ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(DsvTablePartitionSource).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            DsvTablePartitionSource targetTyped = ((DsvTablePartitionSource)(targetItem));
            // Values are copied through the public setters, so the target fires change events and
            // marks values explicitly set only where they differ, and a read-only target keeps its
            // old values.
            targetTyped.DataSourceViewID = this.DataSourceViewID;
            targetTyped.TableID = this.TableID;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Returns an empty node under the given parent that carries only the XML mapping
            // names; both IDs stay null.
            return new DsvTablePartitionSource(parentItem) {
                        XmlMapping = {
                            PropertyName = this.XmlMapping.PropertyName, 
                            XmlElementName = this.XmlMapping.XmlElementName}};
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Example: with DataSourceViewID "A", camelCaseNames true and includeLeadingComma
            // false, this appends "dataSourceViewID": "A" with no comma and turns
            // includeLeadingComma on.
            if (((this.DataSourceViewID != null) 
                        || includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "dataSourceViewID" : "DataSourceViewID"), (this.DataSourceViewID == null ? "null" : ("\"" + (this.DataSourceViewID.ToString().JsonEscape() + "\""))));
                // The ref flag tells TableID and the caller that output now exists, so the next
                // property is prefixed with a comma.
                includeLeadingComma = true;
            }
            if (((this.TableID != null) 
                        || includeNullValues)) {
                // A null TableID is written as the bare literal null only when includeNullValues
                // is set; otherwise it is skipped entirely.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "tableID" : "TableID"), (this.TableID == null ? "null" : ("\"" + (this.TableID.ToString().JsonEscape() + "\""))));
                includeLeadingComma = true;
            }
        }

        // Static methods to support meta-data driven operations
        //==========================================================================

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only single-segment paths are resolved here; a path containing a slash, or any other
            // name, goes to PartitionSource's lookup.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0)) {
                if ((input == "DataSourceViewID")) {
                    return typeof(DsvTablePartitionSource).GetProperty("DataSourceViewID");
                }
                if ((input == "TableID")) {
                    return typeof(DsvTablePartitionSource).GetProperty("TableID");
                }
            }
            return PartitionSource.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // Returns a new empty list on every call, so callers may modify it.
            return new List<PropertyInfo>() {
                    };
        }

        public override bool StructureEquals(object value) {
            // The as-cast yields null for null or unrelated types, which gives false without an
            // exception; subclass instances pass the cast.
            DsvTablePartitionSource valueTyped = (value as DsvTablePartitionSource);
            return ((valueTyped != null) 
                        && this.StructureEquals(valueTyped));
        }

        private bool StructureEquals(DsvTablePartitionSource value) {
            // Base fields are compared first, then both IDs by ordinal string equality with null
            // equal to null.
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.DataSourceViewID != value.DataSourceViewID)) {
                return false;
            }
            if ((this.TableID != value.TableID)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reached by type name only; PartitionSource.FriendlyTypeNameStatic still returns its own
        /// value, which is why the instance property below forwards here explicitly.
        /// </summary>
        public static new string FriendlyTypeNameStatic {
            get {
                return "DsvTablePartitionSource";
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return DsvTablePartitionSource.FriendlyTypeNameStatic;
            }
        }

        protected override void ParseChild(XElement child, ParserContext context) {
            // Elements are matched by local name within the language's default namespace; an
            // element of the same name in another namespace goes to base.ParseChild.
            if ((child.Name == XName.Get("DataSourceViewID", context.LanguageSettings.DefaultXmlNamespace))) {
                // XElement.Value concatenates all descendant text, and the setter rules still
                // apply, so a read-only node ignores the parsed value.
                this.DataSourceViewID = child.Value;
                // The two annotations link the XML element back to this node and to the property
                // it filled.
                child.AddAnnotation(this);
                child.AddAnnotation("DataSourceViewID");
                return;
            }
            if ((child.Name == XName.Get("TableID", context.LanguageSettings.DefaultXmlNamespace))) {
                this.TableID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("TableID");
                return;
            }
            base.ParseChild(child, context);
        }

        // Property Defaults
        //===============================================

        public static string DataSourceViewIDDefaultValue {
            get {
                return null;
            }
        }
        
        public static string TableIDDefaultValue {
            get {
                return null;
            }
        }

        /// <summary>
        /// Both IDs default to null; any other name is answered by PartitionSource.
        /// </summary>
        public static new object GetDefaultValue(string propertyName) {
            if ((propertyName == "DataSourceViewID")) {
                return DsvTablePartitionSource.DataSourceViewIDDefaultValue;
            }
            else if ((propertyName == "TableID")) {
                return DsvTablePartitionSource.TableIDDefaultValue;
            }
            return PartitionSource.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName) {
            // For these two names the default is null, so T must be a reference or nullable type,
            // because unboxing null to a plain value type throws.
            return ((T)(DsvTablePartitionSource.GetDefaultValue(propertyName)));
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // Attributes are written before the optional namespace attribute, and when there are
            // no child nodes the element self-closes, for example both IDs null and no base
            // children give a single "<Name ... />" line.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {
                        elementName});
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the tags, and the closing tag returns to
            // the original indent.
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", new object[] {
                        elementName});
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            bool hasContent = base.GetBimlChildFragment(builder, indentCount);
            hasContent = true;
            // Each ID becomes an element only when non-null, with its text escaped for XML.
            if ((this.DataSourceViewID != null)) {
                builder.AppendLine(indentCount, "<DataSourceViewID>{0}</DataSourceViewID>", new object[] {
                            UnencodedXml.EscapeXmlText((this.DataSourceViewID == null ? string.Empty : this.DataSourceViewID.ToString()))});
            }
            if ((this.TableID != null)) {
                builder.AppendLine(indentCount, "<TableID>{0}</TableID>", new object[] {
                            UnencodedXml.EscapeXmlText((this.TableID == null ? string.Empty : this.TableID.ToString()))});
            }
            return hasContent;
        }

        protected override bool HasAnyBimlChildNodes() {
            // Must stay consistent with GetBimlChildFragment: if this returned false while an ID
            // was set, GetBimlFragment would self-close the element and the ID would be lost.
            return ((this.DataSourceViewID != null) 
                        || ((this.TableID != null) 
                        || base.HasAnyBimlChildNodes()));
        }
    }
}
