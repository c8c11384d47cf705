/*
 * A tree node that holds one text value, the classified column name, and moves it between markup,
 * JSON and copies. ParseSelf fills the value by joining the element's child nodes, GetBimlFragment
 * writes it back out as element text, and GetSchemaLocalName switches the element name to
 * "ClassifiedColumnID" when the node sits under a ClassifiedColumns property. The property setter
 * is the one place that counts writes, marks the value as explicitly set and raises change
 * notifications, and ParseSelf and DuplicateInto both go through it. Copying, merging and
 * incremental XML emission are not supported and throw NotImplementedException.
 */
namespace Ixvatro.Biml.SsasEmitter.Model {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Reflection;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Online;
    
    
    public class DataMiningClassifiedColumn : AstNode {
        
        /// <summary>
        /// Backing value; starts null, which matches ClassifiedColumnNameDefaultValue.
        /// </summary>
        private string _classifiedColumnName;
        
        /// <summary>
        /// Becomes true only when a setter call actually changes the value, and nothing here resets
        /// it, so assigning the same string again leaves it as it was.
        /// </summary>
        private bool _isClassifiedColumnNameExplicitlySet;
        
        /// <summary>
        /// Counts every setter call that passes the read-only check, including calls that change
        /// nothing; for example, assigning "A" twice gives 2.
        /// </summary>
        private int _countSetClassifiedColumnName;
        
        public DataMiningClassifiedColumn(IFrameworkItem parentItem) : 
                base(parentItem) {
            // InitializeAstNode has an empty body, so construction does nothing beyond the base
            // constructor.
            this.InitializeAstNode();
        }

        [AstXNameBinding("__self", PropertyRole.Input, SchemaType.Self, false)]
        public string ClassifiedColumnName {
            get {
                return this._classifiedColumnName;
            }
            set {
                // A write is dropped when the node is read-only, unless the global override flag
                // is on; a dropped write does not increment the counter.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly) 
                            == false)) {
                    return;
                }
                this._countSetClassifiedColumnName = (this._countSetClassifiedColumnName + 1);
                // With the change infrastructure disabled, the value is stored and the explicit
                // flag is updated, but no change event or notification target is called.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                    if ((this._classifiedColumnName != value)) {
                        this._isClassifiedColumnNameExplicitlySet = true;
                    }
                    this._classifiedColumnName = value;
                    return;
                }
                // String inequality compares by value, so assigning an equal string raises no
                // notifications.
                if ((this._classifiedColumnName != value)) {
                    string oldValue = this._classifiedColumnName;
                    // The field is updated before notifying, so handlers that read the property
                    // already see the new value, while oldValue keeps the previous one.
                    this._classifiedColumnName = value;
                    this._isClassifiedColumnNameExplicitlySet = true;
                    this.VulcanOnPropertyChanged("ClassifiedColumnName", oldValue, this._classifiedColumnName);
                    // The notification target is optional and is called after
                    // VulcanOnPropertyChanged.
                    if ((this.PropertyChangeNotificationTarget != null)) {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClassifiedColumnName"));
                    }
                }
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Name-keyed read used by generic property access; any other name falls through to the
            // base lookup.
            if ((propertyName == "ClassifiedColumnName")) {
                return this.ClassifiedColumnName;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode() {
        }
        
        public override string GetSchemaLocalName() {
            // Under a ClassifiedColumns property the element is written as ClassifiedColumnID;
            // under any other property the base name is used.
            if ((this.XmlMapping.PropertyName == "ClassifiedColumns")) {
                return "ClassifiedColumnID";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// The node reports exactly one scope boundary, its own.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new System.Collections.Generic.List<IScopeBoundary>() {
                    this.ScopeBoundary};
        }
        
        public override IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            // Each top-level duplicate starts with a fresh mapping, so no source-to-copy pairs
            // leak between separate calls.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // This call is expected to add an entry for this node to duplicateMapping; if it does
            // not, the Dictionary indexer below throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The base copy runs before the type checks, and the name assignment that follows goes
            // through the target's setter, so a read-only target silently keeps its old name.
            base.DuplicateInto(targetItem, duplicateMapping);
            if ((targetItem == null)) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            // IsAssignableFrom also accepts subclasses of this type as targets.
            if ((typeof(DataMiningClassifiedColumn).IsAssignableFrom(targetItem.GetType()) == false)) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((DataMiningClassifiedColumn)(targetItem)).ClassifiedColumnName = this.ClassifiedColumnName;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // The husk carries only the mapping's property and element names; the column name is
            // left null for DuplicateInto to fill.
            DataMiningClassifiedColumn newNode = new DataMiningClassifiedColumn(parentItem);
            newNode.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            newNode.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return newNode;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The property is written when it is non-null or when null output is requested; for
            // example, a null name with includeNullValues, camelCaseNames and a leading comma
            // gives ,"classifiedColumnName": null.
            if ((((this.ClassifiedColumnName != null) 
                        || includeNullValues) 
                        == true)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "classifiedColumnName" : "ClassifiedColumnName"), ((this.ClassifiedColumnName == null) ? "null" : ("\"" + (this.ClassifiedColumnName.ToString().JsonEscape() + "\""))));
                // Set after writing so that the next property written gets a separating comma.
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only the exact path "__self", which is the binding used on ClassifiedColumnName,
            // resolves to that property; every other path is passed to AstNode.
            if (((input.IndexOf("/", System.StringComparison.Ordinal) < 0) 
                        && (input == "__self"))) {
                return typeof(DataMiningClassifiedColumn).GetProperty("ClassifiedColumnName");
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            // The only parent property listed is MiningStructureColumn.ClassifiedColumns.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>() {
                    typeof(MiningStructureColumn).GetProperty("ClassifiedColumns")};
        }
        
        public override bool StructureEquals(object value) {
            // Null or an unrelated type compares unequal; subclasses pass the cast.
            DataMiningClassifiedColumn typedValue = (value as DataMiningClassifiedColumn);
            if ((typedValue == null)) {
                return false;
            }
            return this.StructureEquals(typedValue);
        }
        
        private bool StructureEquals(DataMiningClassifiedColumn value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            // Ordinal string equality, so two nodes that both have a null name count as equal
            // here.
            if ((this.ClassifiedColumnName != value.ClassifiedColumnName)) {
                return false;
            }
            return true;
        }
        
        public static string FriendlyTypeNameStatic {
            get {
                return "DataMiningClassifiedColumn";
            }
        }
        
        [BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return FriendlyTypeNameStatic;
            }
        }
        
        protected override void ParseSelf(System.Xml.Linq.XElement selfElement, ParserContext context) {
            // Text nodes contribute their raw value and any other child node contributes its
            // markup, so <X>Col<b/>1</X> gives "Col<b />1", and an empty element gives an empty
            // string rather than null.
            string selfNode = String.Join(string.Empty, selfElement.Nodes().Select(i => i is XText ? ((XText)i).Value : i.ToString()).ToArray());
            this.ClassifiedColumnName = selfNode;
            // The annotations link the source element to this node and to the property name that
            // it filled.
            selfElement.AddAnnotation(this);
            selfElement.AddAnnotation("ClassifiedColumnName");
        }
        
        public static string ClassifiedColumnNameDefaultValue {
            get {
                return null;
            }
        }
        
        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "ClassifiedColumnName")) {
                return ClassifiedColumnNameDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }
        
        public static T GetDefaultValue<T>(string propertyName) {
            // The cast on a null default throws NullReferenceException when T is a value type, so
            // ClassifiedColumnName should be read with a reference type such as string.
            return ((T)(GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string localName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            this.GetBimlAttributeFragment(builder);
            // The default namespace attribute is only written when the caller asks for it.
            if ((includeDefaultNamespace == true)) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"", new object[0]);
            }
            // With no content the element self-closes and ends the line.
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />", new object[0]);
                return;
            }
            builder.Append(">", new object[0]);
            this.GetBimlChildFragment(builder, (indentCount + 1));
            // The closing tag follows the text on the same line, because ">" was appended without
            // a line break.
            builder.AppendLine("</{0}>", new object[] {
                        localName});
        }
        
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            base.GetBimlChildFragment(builder, indentCount);
            // Content is always reported; a null name is written as an empty string.
            bool anyContent = true;
            // The name is escaped as XML text, so characters such as < and & cannot break the
            // surrounding element.
            builder.Append(UnencodedXml.EscapeXmlText(((this.ClassifiedColumnName == null) ? string.Empty : this.ClassifiedColumnName.ToString())), new object[0]);
            return anyContent;
        }
        
        protected override bool HasAnyBimlChildNodes() {
            // An empty string is non-null and still counts as content, so it produces an open and
            // close tag pair instead of a self-closing element.
            if ((this.ClassifiedColumnName != null)) {
                return true;
            }
            return base.HasAnyBimlChildNodes();
        }
    }
}
