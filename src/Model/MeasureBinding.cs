/*
 * Extends the data binding with a MeasureID string read from a MeasureID child element. Each
 * override handles MeasureID first or last and defers to DataBinding for the rest, so reflection
 * lookups, default values, duplication and equality all cover both properties. Null means absent:
 * it is the default, JSON writes it only when null values are requested, and Biml omits the
 * element. A non-null MeasureID, even an empty one, forces the Biml output into the open-and-close
 * element form.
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
    /// MeasureBinding class
    /// </summary>
    public class MeasureBinding : DataBinding
    {
        /// <summary>
        /// Backing field for MeasureID; null until a MeasureID child is parsed or the property is
        /// set.
        /// </summary>
        private string _measureID;
        
        /// <summary>
        /// Becomes true only when a write changes the value.
        /// </summary>
        private bool _isMeasureIDExplicitlySet;
        
        /// <summary>
        /// Counts every write that passes the read-only guard, changed or not.
        /// </summary>
        private int _countSetMeasureID;
        
        public MeasureBinding(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // The DataBinding constructor has already run its own hook; this runs the subclass's
            // empty one.
            this.InitializeAstNode();
        }

        /// <summary>
        /// Binds the property to a child element rather than an attribute, which is why ParseChild
        /// handles it.
        /// </summary>
        [AstXNameBindingAttribute("MeasureID", PropertyRole.Signifier, SchemaType.Element)]
        public string MeasureID {
            get {
                return this._measureID;
            }
            set {
                // Read-only nodes ignore the write unless the global override flag is set.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) 
                            || (this.IsAstNodeReadOnly == false))) {
                    this._countSetMeasureID = (this._countSetMeasureID + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)) {
                        // String inequality compares contents, so assigning an equal but separate
                        // string instance does not count as a change.
                        if ((this._measureID != value)) {
                            this._isMeasureIDExplicitlySet = true;
                        }
                        this._measureID = value;
                    }
                    else {
                        if ((this._measureID != value)) {
                            string oldValue = this._measureID;
                            this._measureID = value;
                            this._isMeasureIDExplicitlySet = true;
                            // Raises the change event with the previous and new values, after the
                            // field and explicit-set flag are updated.
                            this.VulcanOnPropertyChanged("MeasureID", oldValue, this._measureID);
                            if ((this.PropertyChangeNotificationTarget != null)) {
                                // The second notification goes out only when a notification target
                                // is attached.
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MeasureID"));
                            }
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // MeasureID is checked here; XsiBindingType and other names are resolved by
            // DataBinding and its bases.
            if ((propertyName == "MeasureID")) {
                return this.MeasureID;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // Copying is unsupported; Duplicate is the cloning path.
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
        
        /// <summary>
        /// Empty; kept separate from DataBinding's private hook of the same name.
        /// </summary>
        private void InitializeAstNode() {
        }
        
        /// <summary>
        /// Binding lookups stay within this node's own scope boundary.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new System.Collections.Generic.List<IScopeBoundary>() {
                    this.ScopeBoundary
                };
        }
        
        /// <summary>
        /// Keeps the current parent and starts a fresh mapping dictionary.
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
            // The mapping must contain an entry for this node, or the indexer on the following
            // lines throws.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // DataBinding.DuplicateInto copies XsiBindingType and inherited state first; this then
            // checks that the target is a MeasureBinding before copying MeasureID.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || typeof(MeasureBinding).IsAssignableFrom(((IFrameworkItem)targetItem).GetType()) == false)) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((MeasureBinding)(targetItem)).MeasureID = this.MeasureID;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty MeasureBinding that carries only the XML mapping names.
            MeasureBinding item = new MeasureBinding(parentItem);
            item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return item;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Null is written as a literal null only when includeNullValues is set. For example,
            // "Sales" with camelCaseNames and no leading comma appends "measureID": "Sales".
            if (((this.MeasureID != null) 
                        || (includeNullValues != false))) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "measureID" : "MeasureID"), (this.MeasureID == null ? "null" : ("\"" + (JsonExtensions.JsonEscape(this.MeasureID.ToString()) + "\""))));
                // Ensures the next property written is preceded by a comma.
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only the exact single-segment path "MeasureID" maps here; other paths fall back to
            // DataBinding, then AstNode.
            if (((input.IndexOf("/", StringComparison.Ordinal) < 0) 
                        && (input == "MeasureID"))) {
                return typeof(MeasureBinding).GetProperty("MeasureID");
            }
            return DataBinding.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // The returned list is empty, so no parent property is listed for this type.
            return new System.Collections.Generic.List<PropertyInfo>() {
                };
        }
        
        public override bool StructureEquals(object value) {
            // Null, or any object that is not a MeasureBinding, compares unequal.
            if ((value is MeasureBinding casted)) {
                return this.StructureEquals(casted);
            }
            else {
                return false;
            }
        }
        
        private bool StructureEquals(MeasureBinding value) {
            // Compares inherited structure and XsiBindingType first, then MeasureID as an ordinal
            // string comparison.
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.MeasureID != value.MeasureID)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Static form of the name; FriendlyTypeName returns the same string.
        /// </summary>
        public static string FriendlyTypeNameStatic {
            get {
                return "MeasureBinding";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return MeasureBinding.FriendlyTypeNameStatic;
            }
        }
        
        protected override void ParseChild(XElement child, ParserContext context) {
            // The child must be in the language's default XML namespace. Value takes the element's
            // text, so an empty element gives an empty string rather than null.
            if ((child.Name == XName.Get("MeasureID", context.LanguageSettings.DefaultXmlNamespace))) {
                this.MeasureID = child.Value;
                // Annotations link the element back to this node and the property it filled.
                child.AddAnnotation(this);
                child.AddAnnotation("MeasureID");
                // Returning here keeps the base parser from treating MeasureID as an unknown
                // child.
                return;
            }
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Null default, matching the initial field value and the "absent" meaning used in the
        /// output methods.
        /// </summary>
        public static string MeasureIDDefaultValue {
            get {
                return default(string);
            }
        }
        
        /// <summary>
        /// Handles its own property name and otherwise defers to DataBinding's lookup.
        /// </summary>
        public static new object GetDefaultValue(string propertyName) {
            if ((propertyName == "MeasureID")) {
                return MeasureBinding.MeasureIDDefaultValue;
            }
            return DataBinding.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName) {
            // Unboxing cast; it throws InvalidCastException if T does not match the stored type.
            return ((T)(MeasureBinding.GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(V::CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if ((includeDefaultNamespace == true)) {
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
        
        protected override bool GetBimlChildFragment(V::CulturedStringBuilder builder, int indentCount) {
            bool base_added;
            // The base's children come first, and the base result is then overwritten, so this
            // method reports true whether or not anything was written.
            base_added = base.GetBimlChildFragment(builder, indentCount);
            base_added = true;
            // A null MeasureID writes nothing; otherwise its text is escaped for XML inside a
            // MeasureID element at the child indent.
            if ((this.MeasureID != null)) {
                builder.AppendLine(indentCount, "<MeasureID>{0}</MeasureID>", UnencodedXml.EscapeXmlText(((this.MeasureID == null) ? string.Empty : this.MeasureID.ToString())));
            }
            return base_added;
        }
        
        protected override bool HasAnyBimlChildNodes() {
            // Any non-null MeasureID counts as a child node, so GetBimlFragment opens the element
            // and calls GetBimlChildFragment instead of self-closing.
            if ((this.MeasureID != null)) {
                return true;
            }
            return base.HasAnyBimlChildNodes();
        }
    }
}
