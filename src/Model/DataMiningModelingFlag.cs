/*
 * Represents one modeling flag as a model node whose whole value is the text content of its own
 * XML element, held in ModelingFlagName. ParseSelf reads that text from the parsed element and
 * stores it through the property setter, which applies the read-only rule and raises change
 * notifications. GetBimlFragment and GetJson write the value back out, and StructureEquals and the
 * Duplicate overloads compare and clone it. The element name depends on XmlMapping.PropertyName,
 * which DuplicateHusk copies so that clones keep the same name. The node can sit in the
 * ModelingFlags collection of either of two column types.
 */
using System.Linq;

namespace Ixvatro.Biml.SsasEmitter.Model {
    
    
    public class DataMiningModelingFlag : AstNode {
        
        /// <summary>
        /// Backing value for ModelingFlagName; null means no flag text, and both the XML and JSON
        /// writers then leave it out.
        /// </summary>
        private string _modelingFlagName;
        
        /// <summary>
        /// Set to true by the setter whenever an accepted assignment changes the value; nothing in
        /// this class resets it.
        /// </summary>
        private bool _isModelingFlagNameExplicitlySet;
        
        /// <summary>
        /// Counts every assignment the setter accepts, including ones that repeat the current
        /// value, so setting "A" twice counts 2.
        /// </summary>
        private int _countSetModelingFlagName;
        
        public DataMiningModelingFlag(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem) {
            InitializeAstNode();
        }
        
        /// <summary>Modeling attribute flag name</summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("__self", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Raw, false)]
        public string ModelingFlagName {
            get {
                return this._modelingFlagName;
            }
            // Assignments are dropped without error when the node is read-only, unless the global
            // override is on. With the change infrastructure disabled the value is stored without
            // events. Otherwise an unchanged value raises nothing, and a changed one is stored,
            // marked explicit and reported to VulcanOnPropertyChanged with old and new values,
            // then to the notification target if one is attached. Example: setting "A" over null
            // raises one event, and setting "A" again raises none but still bumps the counter.
            set {
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly != true))) {
                    this._countSetModelingFlagName = (this._countSetModelingFlagName + 1);
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._modelingFlagName != value)) {
                            this._isModelingFlagNameExplicitlySet = true;
                        }
                        this._modelingFlagName = value;
                        return;
                    }
                    if ((this._modelingFlagName != value)) {
                        string oldValue = this._modelingFlagName;
                        this._modelingFlagName = value;
                        this._isModelingFlagNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ModelingFlagName", oldValue, this._modelingFlagName);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ModelingFlagName"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Looks up a property by its exact, case-sensitive name, answering ModelingFlagName here
        /// and passing any other name to the base.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if ((propertyName == "ModelingFlagName")) {
                return this.ModelingFlagName;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Every call throws; copying into this node is not supported, and the Duplicate overloads
        /// below are the cloning path this class provides.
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
        /// Incremental emission is not supported either; XML output for this node goes through
        /// GetBimlFragment as a whole element.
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
        /// Inside a ModelingFlags collection the element is written as ModelingFlag; any other
        /// placement uses the base naming. This is the element name GetBimlFragment opens and
        /// closes.
        /// </summary>
        public override string GetSchemaLocalName() {
            if ((this.XmlMapping.PropertyName == "ModelingFlags")) {
                return "ModelingFlag";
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
        /// All overloads funnel into the two-argument form; the parameterless and mapping-only
        /// forms reuse the current parent, and a missing mapping starts as an empty dictionary.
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
        
        /// <summary>
        /// The symbol table fills duplicateMapping with source-to-copy entries, which must include
        /// this node because the copy is looked up by it; DuplicateInto then copies values into
        /// that entry, and the same entry is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // Inherited values are copied by the base, then the target must be this type or a
            // subclass; a null or other target throws ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(DataMiningModelingFlag).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((DataMiningModelingFlag)(targetItem)).ModelingFlagName = this.ModelingFlagName;
        }
        
        /// <summary>
        /// Creates an empty node under the given parent, copying only the XML mapping so the copy
        /// resolves the same element name in GetSchemaLocalName; the flag text stays null until
        /// DuplicateInto fills it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            DataMiningModelingFlag item = new DataMiningModelingFlag(parentItem);
            item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return item;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // Base members are written first; includeLeadingComma carries across, so each later
            // member knows whether a comma is needed.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The field is written when it has a value or nulls are requested; null is written as
            // a bare null and a string as a quoted, escaped value. Example: value X,
            // camelCaseNames on and a member already written gives ,"modelingFlagName": "X".
            if ((this.ModelingFlagName != null | includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "modelingFlagName" : "ModelingFlagName"), ((this.ModelingFlagName == null) 
                                ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.ModelingFlagName.ToString()) + ("\"" + ""))))
                            + "");
                // Set after writing so that the next member is preceded by a comma.
                includeLeadingComma = true;
            }
        }
        
        /// <summary>
        /// Only the bare path __self, the binding name on ModelingFlagName, maps to that property;
        /// every other path, including any with a slash, is resolved by AstNode.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            if (((input.IndexOf("/", System.StringComparison.Ordinal) < 0) 
                        && (input == "__self"))) {
                return typeof(DataMiningModelingFlag).GetProperty("ModelingFlagName");
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// Lists the two collection properties, on mining structure columns and mining model
        /// columns, that can hold this node.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>() {
                typeof(MiningStructureColumn).GetProperty("ModelingFlags"), 
                    typeof(MiningModelColumn).GetProperty("ModelingFlags")};
        }
        
        /// <summary>
        /// Returns false for null or for any object that is not this type; otherwise compares base
        /// structure and then the flag text.
        /// </summary>
        public override bool StructureEquals(object value) {
            DataMiningModelingFlag castValue = (value as DataMiningModelingFlag);
            if ((castValue == null)) {
                return false;
            }
            return this.StructureEquals(castValue);
        }
        
        private bool StructureEquals(DataMiningModelingFlag value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            // String inequality here is ordinal and case-sensitive, and two null names count as
            // equal.
            if ((this.ModelingFlagName != value.ModelingFlagName)) {
                return false;
            }
            return true;
        }
        
        public static new string FriendlyTypeNameStatic {
            get {
                return "DataMiningModelingFlag";
            }
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return DataMiningModelingFlag.FriendlyTypeNameStatic;
            }
        }

        protected override void ParseSelf(System.Xml.Linq.XElement selfElement, Ixvatro.Flow.FlowFramework.Engine.ParserContext context) {
            // Builds the value from all child nodes: text nodes give their unescaped text and any
            // other node gives its markup, so <ModelingFlag>A<b/>C</ModelingFlag> yields A<b />C.
            // An element with no content yields an empty string, not null.
            string s = string.Join(string.Empty, selfElement.Nodes().Select(i => i is System.Xml.Linq.XText ? ((System.Xml.Linq.XText)i).Value : i.ToString()).ToArray());
            this.ModelingFlagName = s;
            // The annotations tie the XML element back to this node and to the property name it
            // filled.
            selfElement.AddAnnotation(this);
            selfElement.AddAnnotation("ModelingFlagName");
        }
        
        /// <summary>
        /// The default is null, which is also the value a new node starts with.
        /// </summary>
        public static string ModelingFlagNameDefaultValue {
            get {
                return null;
            }
        }

        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "ModelingFlagName")) {
                return DataMiningModelingFlag.ModelingFlagNameDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Unboxes the untyped default; a null default asked for as a non-nullable value type T
        /// throws instead of returning a value.
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName) {
            return ((T)(DataMiningModelingFlag.GetDefaultValue(propertyName)));
        }

        /// <summary>
        /// Writes the element at the given indent, adds attributes and optionally the default
        /// namespace, then either self-closes it when there is no content or writes the text inline
        /// followed by the closing tag. Example: ModelingFlagName Flag1 gives
        /// &lt;ModelingFlag&gt;Flag1&lt;/ModelingFlag&gt;, and null with no base children gives
        /// &lt;ModelingFlag /&gt;.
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
            builder.Append(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine("</{0}>", elementName);
        }

        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            base.GetBimlChildFragment(builder, indentCount);
            bool baseProvidesSchemaData = true;
            // A null value is written as empty text; any other value is escaped for XML content.
            builder.Append(Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText((this.ModelingFlagName == null) ? string.Empty : this.ModelingFlagName.ToString()));
            return baseProvidesSchemaData;
        }

        /// <summary>
        /// An empty string counts as content, so it produces an open and close tag pair rather than
        /// a self-closing element.
        /// </summary>
        protected override bool HasAnyBimlChildNodes() {
            return ((this.ModelingFlagName != null) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
