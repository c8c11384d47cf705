/*
 * Models an Analysis Services data binding element whose kind is carried by the XML Schema
 * instance type attribute. CreateDataBinding uses that attribute to choose the node subclass.
 * ParseAttribute then stores the parsed value in XsiBindingType. From there the value feeds
 * duplication, structural equality, JSON output and Biml markup output. Copying, merging and
 * incremental XML emission all throw, so Duplicate is the only way to clone a node. Every
 * Duplicate overload funnels into the one that builds source-to-duplicate mappings and then calls
 * DuplicateInto.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Biml;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using V = Ixvatro.Utility.Common;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Extensions;
    
    /// <summary>
    /// DataBinding class
    /// </summary>
    public class DataBinding : AstNode
    {
        /// <summary>
        /// Backing field for XsiBindingType. It starts at the enum's zero member, and both JSON and
        /// Biml output compare it against 0 to decide whether to write it.
        /// </summary>
        private XsiSourceBindingType _xsiBindingType;
        
        /// <summary>
        /// Set to true only when an accepted write actually changes the value; nothing shown ever
        /// resets it.
        /// </summary>
        private bool _isXsiBindingTypeExplicitlySet;
        
        /// <summary>
        /// Counts every write that passes the read-only guard, including writes of the value
        /// already held.
        /// </summary>
        private int _countSetXsiBindingType;
        
        public DataBinding(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // Runs this class's private, empty hook; each class in the hierarchy calls its own.
            this.InitializeAstNode();
        }

        /// <summary>
        /// Creates the data binding of the kind that the element's xsi:type names.
        /// </summary>
        public static DataBinding CreateDataBinding(IFrameworkItem parentItem, XElement element) {
            // The attribute is looked up by its namespace-qualified name, so a type attribute
            // without the XML Schema instance namespace is not found.
            XAttribute type = element.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type");
            // A missing attribute becomes an empty string and falls to the default branch. The
            // match is case-sensitive, so "measurebinding" yields a plain DataBinding here even
            // though ParseAttribute would still parse it.
            switch (type == null ? string.Empty : type.Value) {
                case "ColumnBinding":
                    return new ColumnBinding(parentItem);
                case "RowBinding":
                    return new RowBinding(parentItem);
                case "CubeAttributeBinding":
                    return new CubeAttributeBinding(parentItem);
                case "MeasureBinding":
                    return new MeasureBinding(parentItem);
                default:
                    return new DataBinding(parentItem);
            }
        }

        /// <summary>
        /// Binds the property to the namespace-qualified type attribute, which is also what
        /// GetReflectionInfoFromXmlParsePath resolves.
        /// </summary>
        [AstXNameBindingAttribute("{http://www.w3.org/2001/XMLSchema-instance}type", PropertyRole.Signifier, SchemaType.Attribute)]
        public XsiSourceBindingType XsiBindingType {
            get {
                return this._xsiBindingType;
            }
            set {
                // On a read-only node the write is silently dropped, and not counted, unless the
                // global override flag is on.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) 
                            || (this.IsAstNodeReadOnly == false))) {
                    this._countSetXsiBindingType = (this._countSetXsiBindingType + 1);
                    // With change infrastructure disabled, no events are raised, but the
                    // explicit-set flag still changes only when the value differs.
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)) {
                        if ((this._xsiBindingType != value)) {
                            this._isXsiBindingTypeExplicitlySet = true;
                        }
                        this._xsiBindingType = value;
                    }
                    else {
                        // Assigning the current value raises no event and leaves the explicit-set
                        // flag untouched.
                        if ((this._xsiBindingType != value)) {
                            XsiSourceBindingType oldValue = this._xsiBindingType;
                            this._xsiBindingType = value;
                            this._isXsiBindingTypeExplicitlySet = true;
                            // The old value is captured before the overwrite so the change event
                            // carries both old and new values.
                            this.VulcanOnPropertyChanged("XsiBindingType", oldValue, this._xsiBindingType);
                            if ((this.PropertyChangeNotificationTarget != null)) {
                                // The second notification goes out only when a notification target
                                // is attached.
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiBindingType"));
                            }
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Exact, case-sensitive name match; any other name goes down the base chain.
            if ((propertyName == "XsiBindingType")) {
                return this.XsiBindingType;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // Object copying is unsupported here; callers that need a copy must use Duplicate.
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
        
        /// <summary>
        /// The element name depends on which parent property holds the node: under "Columns" it
        /// becomes the singular "Column", under "Source" it stays "Source", and otherwise the base
        /// decides.
        /// </summary>
        public override string GetSchemaLocalName() {
            if ((this.XmlMapping.PropertyName == "Columns")) {
                return "Column";
            }
            if ((this.XmlMapping.PropertyName == "Source")) {
                return "Source";
            }
            if ((this.XmlMapping.PropertyName == "Source")) {
                return "Source";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Binding resolution for this node looks only inside its own scope boundary.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new System.Collections.Generic.List<IScopeBoundary>() {
                    this.ScopeBoundary
                };
        }
        
        /// <summary>
        /// With no arguments, the duplicate keeps the current parent and starts a fresh mapping
        /// dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Fills duplicateMapping with entries for this node and what it contains. The next two
            // lines expect an entry for this, and the dictionary indexer throws if none was added.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Copies property values into the already-created duplicate; the return value is the
            // mapped target, not a new object.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The base copy runs before the type check, so a target of the wrong type receives the
            // base state before the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || typeof(DataBinding).IsAssignableFrom(((IFrameworkItem)targetItem).GetType()) == false)) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((DataBinding)(targetItem)).XsiBindingType = this.XsiBindingType;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // A husk is an empty node of the same type that carries only the XML mapping names and
            // no property values.
            DataBinding item = new DataBinding(parentItem);
            item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return item;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Written when the value is nonzero or defaults are requested. With camelCaseNames and
            // a leading comma this appends ,"xsiBindingType": "<enum member name>".
            if (((this.XsiBindingType != 0) 
                        || (includeDefaultValues != false))) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "xsiBindingType" : "XsiBindingType"), ("\"" + (JsonExtensions.JsonEscape(this.XsiBindingType.ToString()) + "\"")));
                // Set so that whatever is appended next is preceded by a comma.
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only a single-segment path, one with no slash, that equals the qualified type
            // attribute name maps to XsiBindingType; everything else goes to AstNode.
            if (((input.IndexOf("/", StringComparison.Ordinal) < 0) 
                        && (input == "{http://www.w3.org/2001/XMLSchema-instance}type"))) {
                return typeof(DataBinding).GetProperty("XsiBindingType");
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // DrillthroughAction.Columns is the only property listed as a possible parent.
            return new System.Collections.Generic.List<PropertyInfo>() {
                    typeof(DrillthroughAction).GetProperty("Columns")
                };
        }
        
        public override bool StructureEquals(object value) {
            // A null value or one of another type returns false.
            if ((value is DataBinding casted)) {
                return this.StructureEquals(casted);
            }
            else {
                return false;
            }
        }
        
        private bool StructureEquals(DataBinding value) {
            // Base structure is compared first; the binding type is compared only if that passes.
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.XsiBindingType != value.XsiBindingType)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Static form of the name; FriendlyTypeName returns the same string.
        /// </summary>
        public static string FriendlyTypeNameStatic {
            get {
                return "DataBinding";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return DataBinding.FriendlyTypeNameStatic;
            }
        }
        
        protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
            // The string converts to an XName with its namespace, so only the namespace-qualified
            // type attribute matches.
            if ((attribute.Name == "{http://www.w3.org/2001/XMLSchema-instance}type")) {
                try {
                    // The parse is case-insensitive. An unknown name throws, the empty catch
                    // swallows it, and XsiBindingType keeps its previous value.
                    XsiSourceBindingType propValue = ((XsiSourceBindingType)(System.Enum.Parse(typeof(XsiSourceBindingType), attribute.Value, true)));
                    this.XsiBindingType = propValue;
                }
                catch {
                }
                // The annotations run even if parsing failed, tying the attribute back to this
                // node and its property name.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsiBindingType");
                // Returning here keeps the base parser from seeing the attribute.
                return;
            }
            base.ParseAttribute(attribute, context);
        }

        /// <summary>
        /// This default is what GetDefaultValue reports; output decisions compare the field against
        /// zero instead.
        /// </summary>
        public static XsiSourceBindingType XsiBindingTypeDefaultValue {
            get {
                return XsiSourceBindingType.DsvTableBinding;
            }
        }
        
        /// <summary>
        /// Hides the base static method: handles its own property name and otherwise defers to
        /// AstNode.
        /// </summary>
        public static new object GetDefaultValue(string propertyName) {
            if ((propertyName == "XsiBindingType")) {
                return DataBinding.XsiBindingTypeDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName) {
            // The cast unboxes, so a T that does not match the stored type throws
            // InvalidCastException.
            return ((T)(DataBinding.GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(V::CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if ((includeDefaultNamespace == true)) {
                // Adds the Analysis Services engine namespace as the default namespace only when
                // the caller asks for it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are written one indent level deeper, and the closing tag returns to the
            // original level.
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        
        protected override void GetBimlAttributeFragment(V::CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);
            // A zero-valued binding type is left out of the markup; any other value is written as
            // its escaped enum member name.
            if ((this.XsiBindingType != 0)) {
                builder.Append(" xsi:type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.XsiBindingType.ToString()));
            }
        }
    }
}
