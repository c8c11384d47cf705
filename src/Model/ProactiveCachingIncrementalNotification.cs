/*
 * Extends the query-notification node of proactive caching with two string values, TableID and
 * ProcessingQuery, each stored in its own child element. ParseChild claims child elements with
 * those names in the default namespace and hands any other child to the base class.
 * GetBimlChildFragment writes base content first and then each non-null value as an indented child
 * element. Both setters share one pattern: assignments honour the read-only rule, are counted, and
 * raise change notifications only when the value actually changes. Duplication, JSON output,
 * structural equality and reflection lookup each handle the two values after delegating to
 * ProactiveCachingQueryNotification or its base.
 */
namespace Ixvatro.Biml.SsasEmitter.Model {
    
    
    public class ProactiveCachingIncrementalNotification : ProactiveCachingQueryNotification {
        
        /// <summary>
        /// Backing value for TableID; null means the child element is left out of XML output, and
        /// out of JSON unless nulls are requested.
        /// </summary>
        private string _tableID;
        
        /// <summary>
        /// Set to true by an accepted assignment that changes TableID; nothing in this class resets
        /// it.
        /// </summary>
        private bool _isTableIDExplicitlySet;
        
        /// <summary>
        /// Counts accepted TableID assignments, including those that repeat the current value.
        /// </summary>
        private int _countSetTableID;
        
        /// <summary>
        /// Backing value for ProcessingQuery, written or left out by the same null rule as TableID.
        /// </summary>
        private string _processingQuery;
        
        /// <summary>
        /// Set to true by an accepted assignment that changes ProcessingQuery; nothing in this
        /// class resets it.
        /// </summary>
        private bool _isProcessingQueryExplicitlySet;
        
        /// <summary>
        /// Counts accepted ProcessingQuery assignments, repeats of the current value included.
        /// </summary>
        private int _countSetProcessingQuery;
        
        public ProactiveCachingIncrementalNotification(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem) {
            InitializeAstNode();
        }
        
        /// <summary>Physical table identifier</summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("TableID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string TableID {
            get {
                return this._tableID;
            }
            set {
                // Assignments are ignored without error on a read-only node unless the global
                // override is on. With the change infrastructure disabled the value is stored
                // without events. Otherwise an equal value raises nothing, while a new one is
                // stored, marked explicit, reported with old and new values, and passed to the
                // notification target when one exists. Example: T1 over null raises one event, and
                // T1 again raises none.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly != true))) {
                    this._countSetTableID = (this._countSetTableID + 1);
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._tableID != value)) {
                            this._isTableIDExplicitlySet = true;
                        }
                        this._tableID = value;
                        return;
                    }
                    if ((this._tableID != value)) {
                        string oldValue = this._tableID;
                        this._tableID = value;
                        this._isTableIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("TableID", oldValue, this._tableID);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TableID"));
                        }
                    }
                }
            }
        }
        
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("ProcessingQuery", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string ProcessingQuery {
            get {
                return this._processingQuery;
            }
            set {
                // Same rules as the TableID setter, applied to ProcessingQuery with its own
                // counter, flag and event name.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly != true))) {
                    this._countSetProcessingQuery = (this._countSetProcessingQuery + 1);
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._processingQuery != value)) {
                            this._isProcessingQueryExplicitlySet = true;
                        }
                        this._processingQuery = value;
                        return;
                    }
                    if ((this._processingQuery != value)) {
                        string oldValue = this._processingQuery;
                        this._processingQuery = value;
                        this._isProcessingQueryExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ProcessingQuery", oldValue, this._processingQuery);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ProcessingQuery"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Answers the two properties of this type by exact name and passes any other name to the
        /// base chain.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if ((propertyName == "TableID")) {
                return this.TableID;
            }
            if ((propertyName == "ProcessingQuery")) {
                return this.ProcessingQuery;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Every call throws; this node supports cloning only through the Duplicate overloads.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support object copying.");
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// Incremental emission is not supported; the node is written whole by GetBimlFragment.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action) {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            throw new System.NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode() {
        }
        
        /// <summary>
        /// Inside an IncrementalProcessingNotifications collection the element is named
        /// IncrementalProcessingNotification; otherwise the base class chooses the name.
        /// </summary>
        public override string GetSchemaLocalName() {
            if ((this.XmlMapping.PropertyName == "IncrementalProcessingNotifications")) {
                return "IncrementalProcessingNotification";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// The node's only binding scope is its own ScopeBoundary.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries() {
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() {
                this.ScopeBoundary};
        }
        
        /// <summary>
        /// All overloads end in the two-argument form; overloads without a parent reuse the current
        /// one, and a missing mapping starts empty.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // The symbol table records source-to-copy entries in duplicateMapping, which must then
            // contain this node, since the copy is fetched by it, filled by DuplicateInto and
            // returned.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // Inherited values are copied by the base first, then the target must be this type or
            // a subclass; a null or other target throws ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(ProactiveCachingIncrementalNotification).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            // Both values are assigned through the setters, so the target's read-only rule and
            // notifications apply to the copy.
            ProactiveCachingIncrementalNotification typedTarget = ((ProactiveCachingIncrementalNotification)(targetItem));
            typedTarget.TableID = this.TableID;
            typedTarget.ProcessingQuery = this.ProcessingQuery;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            // Creates an empty node under the given parent, copying only the XML mapping so the
            // copy resolves the same element name; both values stay null until DuplicateInto fills
            // them.
            ProactiveCachingIncrementalNotification item = new ProactiveCachingIncrementalNotification(parentItem);
            item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return item;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // Base members are written first, and includeLeadingComma carries across so that each
            // later member knows whether it needs a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Each value is written when non-null or when nulls are requested, and the flag is set
            // after each write. Example: TableID T1, ProcessingQuery null, nothing written yet and
            // includeNullValues on gives "TableID": "T1","ProcessingQuery": null; with
            // includeNullValues off only "TableID": "T1" is written.
            if ((this.TableID != null | includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "tableID" : "TableID"), ((this.TableID == null) 
                                ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.TableID.ToString()) + ("\"" + ""))))
                            + "");
                includeLeadingComma = true;
            }
            if ((this.ProcessingQuery != null | includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "processingQuery" : "ProcessingQuery"), ((this.ProcessingQuery == null) 
                                ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.ProcessingQuery.ToString()) + ("\"" + ""))))
                            + "");
                includeLeadingComma = true;
            }
        }
        
        /// <summary>
        /// Only bare names without a slash are matched against the two element bindings here;
        /// anything else, including slash paths, goes to ProactiveCachingQueryNotification.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0)) {
                if ((input == "TableID")) {
                    return typeof(ProactiveCachingIncrementalNotification).GetProperty("TableID");
                }
                if ((input == "ProcessingQuery")) {
                    return typeof(ProactiveCachingIncrementalNotification).GetProperty("ProcessingQuery");
                }
            }
            return ProactiveCachingQueryNotification.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// The only collection that can hold this node is IncrementalProcessingNotifications on the
        /// incremental-notification source.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>() {
                typeof(IncrementalNotificationProactiveCachingSource).GetProperty("IncrementalProcessingNotifications")};
        }
        
        /// <summary>
        /// Returns false for null or for any object that is not this type; otherwise compares the
        /// base structure, then TableID, then ProcessingQuery.
        /// </summary>
        public override bool StructureEquals(object value) {
            ProactiveCachingIncrementalNotification castValue = (value as ProactiveCachingIncrementalNotification);
            if ((castValue == null)) {
                return false;
            }
            return this.StructureEquals(castValue);
        }
        
        private bool StructureEquals(ProactiveCachingIncrementalNotification value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            // Ordinal, case-sensitive comparison; two nulls count as equal.
            if ((this.TableID != value.TableID)) {
                return false;
            }
            if ((this.ProcessingQuery != value.ProcessingQuery)) {
                return false;
            }
            return true;
        }
        
        public static new string FriendlyTypeNameStatic {
            get {
                return "ProactiveCachingIncrementalNotification";
            }
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return ProactiveCachingIncrementalNotification.FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Child names must match in the default namespace from the parser context, so an element
        /// with the same local name in another namespace falls through to the base. XElement.Value
        /// joins all descendant text, so any markup inside the child is dropped, and
        /// &lt;TableID&gt;T1&lt;/TableID&gt; sets TableID to T1.
        /// </summary>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context) {
            if ((child.Name == System.Xml.Linq.XName.Get("ProcessingQuery", context.LanguageSettings.DefaultXmlNamespace))) {
                this.ProcessingQuery = child.Value;
                // The annotations tie the child element back to this node and to the property it
                // filled.
                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingQuery");
                return;
            }
            if ((child.Name == System.Xml.Linq.XName.Get("TableID", context.LanguageSettings.DefaultXmlNamespace))) {
                this.TableID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("TableID");
                return;
            }
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Both defaults are null, matching the value a new node starts with.
        /// </summary>
        public static string TableIDDefaultValue {
            get {
                return null;
            }
        }

        public static string ProcessingQueryDefaultValue {
            get {
                return null;
            }
        }

        /// <summary>
        /// Answers the two properties of this type and defers any other name to
        /// ProactiveCachingQueryNotification.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "TableID")) {
                return ProactiveCachingIncrementalNotification.TableIDDefaultValue;
            }
            if ((propertyName == "ProcessingQuery")) {
                return ProactiveCachingIncrementalNotification.ProcessingQueryDefaultValue;
            }
            return ProactiveCachingQueryNotification.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Unboxes the untyped default; a null default requested as a non-nullable value type T
        /// throws.
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName) {
            return ((T)(ProactiveCachingIncrementalNotification.GetDefaultValue(propertyName)));
        }

        /// <summary>
        /// Unlike a text-only node, content is written on separate lines: the opening tag, then
        /// children one indent deeper, then the closing tag back at the original indent. With no
        /// content the element self-closes. Example: only TableID T1 gives the opening tag, an
        /// indented &lt;TableID&gt;T1&lt;/TableID&gt;, and the closing tag.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            // Base child content is written before this type's elements, and the method reports
            // true whatever the base returned.
            bool baseProvidesSchemaData = base.GetBimlChildFragment(builder, indentCount);
            baseProvidesSchemaData = true;
            // Each value is written only when non-null, TableID before ProcessingQuery whatever
            // their order in the source; an empty string still produces an empty element.
            if ((this.TableID != null)) {
                builder.AppendLine(indentCount, "<TableID>{0}</TableID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText((this.TableID == null) ? string.Empty : this.TableID.ToString()));
            }
            if ((this.ProcessingQuery != null)) {
                builder.AppendLine(indentCount, "<ProcessingQuery>{0}</ProcessingQuery>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText((this.ProcessingQuery == null) ? string.Empty : this.ProcessingQuery.ToString()));
            }
            return baseProvidesSchemaData;
        }

        /// <summary>
        /// An empty string counts as content here too, so the element is written with open and
        /// close tags rather than self-closed.
        /// </summary>
        protected override bool HasAnyBimlChildNodes() {
            return ((this.TableID != null) 
                        || ((this.ProcessingQuery != null) 
                        || base.HasAnyBimlChildNodes()));
        }
    }
}
