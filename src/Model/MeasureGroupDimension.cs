/*
 * Represents one dimension entry of a measure group in an abstract syntax tree, carrying an
 * xsi:type kind and an optional CubeDimensionID reference. CreateMeasureGroupDimension reads the
 * element's xsi:type to pick the concrete subclass, and ParseAttribute and ParseChild then fill
 * the two properties from the markup. Both property setters share one pattern: a read-only guard,
 * a set counter, and change notifications unless the global switch turns them off. Validate reads
 * the counter to require the type, while GetBimlFragment, GetJson, StructureEquals and
 * DuplicateInto read the stored values back. Copying, merging, incremental emission and every
 * Duplicate overload throw, so concrete subclasses must provide duplication.
 */
#pragma warning disable 162, 219, 414
namespace Ixvatro.Biml.SsasEmitter.Model {
    using Ixvatro.Biml.SsasEmitter.IR;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.ComponentModel;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Timers;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;    using Ixvatro.Biml.SsasEmitter;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    public abstract class MeasureGroupDimension : AstNode {
        /// <summary>
        /// Backing store for the kind; the companion flag below makes the first accepted assignment
        /// raise change notifications even when it equals the field's initial value.
        /// </summary>
        private XsiMeasureGroupDimensionType _xsiMeasureGroupDimensionType;
        private bool __isNotFirstSet__xsiMeasureGroupDimensionType;
        /// <summary>
        /// Counts setter calls that pass the read-only guard, whether or not the value changed;
        /// Validate treats zero as "never supplied".
        /// </summary>
        private int _countSetXsiMeasureGroupDimensionType;
        private string _cubeDimensionID;
        /// <summary>
        /// Set to true only when an assignment changes the stored CubeDimensionID.
        /// </summary>
        private bool _isCubeDimensionIDExplicitlySet;
        private int _countSetCubeDimensionID;
        
        /// <summary>
        /// InitializeAstNode is empty, so construction only wires the parent through the base
        /// constructor.
        /// </summary>
        protected MeasureGroupDimension(IFrameworkItem parentItem) : 
                base(parentItem) {
            this.InitializeAstNode();
        }
        
        [AstXNameBindingAttribute("{http://www.w3.org/2001/XMLSchema-instance}type", PropertyRole.Property, SchemaType.Xml, false)]
        public XsiMeasureGroupDimensionType XsiMeasureGroupDimensionType {
            get {
                return this._xsiMeasureGroupDimensionType;
            }
            set {
                // When the node is read-only and the override switch is off, the assignment is
                // dropped without an exception.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    // Counted before the equality check, so assigning the same value again still
                    // counts. For example, setting RegularMeasureGroupDimension on a fresh node
                    // raises the count to 1 and satisfies Validate.
                    this._countSetXsiMeasureGroupDimensionType += 1;
                    // With the change infrastructure disabled, the value is stored directly: no
                    // notifications, and the first-set flag is left untouched.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        this._xsiMeasureGroupDimensionType = value;
                        return;
                    }
                    // Notifies on a real change or on the first accepted assignment, so listeners
                    // always hear about the initial value once.
                    if (((this._xsiMeasureGroupDimensionType != value) 
                                || (this.__isNotFirstSet__xsiMeasureGroupDimensionType == false))) {
                        this.__isNotFirstSet__xsiMeasureGroupDimensionType = true;
                        XsiMeasureGroupDimensionType oldValue = this._xsiMeasureGroupDimensionType;
                        this._xsiMeasureGroupDimensionType = value;
                        this.VulcanOnPropertyChanged("XsiMeasureGroupDimensionType", oldValue, this._xsiMeasureGroupDimensionType);
                        // The notification target is optional and is informed after
                        // VulcanOnPropertyChanged.
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiMeasureGroupDimensionType"));
                        }
                    }
                }
            }
        }
        
        [AstXNameBindingAttribute("CubeDimensionID", PropertyRole.Property, SchemaType.Element, false)]
        public string CubeDimensionID {
            get {
                return this._cubeDimensionID;
            }
            set {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    this._countSetCubeDimensionID += 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // There is no first-set flag for this property, so assigning null to a
                        // fresh node changes nothing and raises nothing, although the counter
                        // still increments.
                        if ((this._cubeDimensionID != value)) {
                            this._isCubeDimensionIDExplicitlySet = true;
                        }
                        this._cubeDimensionID = value;
                        return;
                    }
                    if ((this._cubeDimensionID != value)) {
                        string oldValue = this._cubeDimensionID;
                        this._cubeDimensionID = value;
                        this._isCubeDimensionIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CubeDimensionID", oldValue, this._cubeDimensionID);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CubeDimensionID"));
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Names are matched exactly and case-sensitively; any other name is passed to the base
            // lookup.
            if ((propertyName == "XsiMeasureGroupDimensionType")) {
                return this.XsiMeasureGroupDimensionType;
            }
            if ((propertyName == "CubeDimensionID")) {
                return this.CubeDimensionID;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // Copying, merging and incremental XML emission are unsupported at this level and
            // always throw NotImplementedException.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter) {
            base.Validate(validationReporter);
            // Only the kind is required; CubeDimensionID may stay null. An xsi:type attribute
            // whose value fails to parse never reaches the setter, so that node is reported here
            // as missing the property.
            if ((this._countSetXsiMeasureGroupDimensionType < 1)) {
                validationReporter.Report(this, "XsiMeasureGroupDimensionType", Severity.Error, ValidationCode.AstPropertyRequired, ("Required property \'XsiMeasureGroupDimensionType\' was not supplied for \'" 
                                + (this.ItemLabel + "\'.")), "Supply a value for \'XsiMeasureGroupDimensionType\'.");
            }
        }
        
        public override string GetSchemaLocalName() {
            // Under the parent's Dimensions property the element is written as "Dimension"; in any
            // other mapping the base name applies.
            if ((this.XmlMapping.PropertyName == "Dimensions")) {
                return "Dimension";
            }
            return base.GetSchemaLocalName();
        }
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // The node exposes exactly one scope boundary, its own.
            List<IScopeBoundary> boundaries = new List<IScopeBoundary>();
            boundaries.Add(this.ScopeBoundary);
            return boundaries;
        }
        
        public override IFrameworkItem Duplicate() {
            // Each Duplicate overload and DuplicateHusk throw here, so a concrete subclass that
            // lacks its own override fails at runtime rather than at compile time.
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The base state is copied before the type check, then both properties are assigned
            // through their setters, so a read-only target drops them silently and a writable one
            // raises notifications.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(MeasureGroupDimension).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            MeasureGroupDimension typedTargetItem = ((MeasureGroupDimension)(targetItem));
            typedTargetItem.XsiMeasureGroupDimensionType = this.XsiMeasureGroupDimensionType;
            typedTargetItem.CubeDimensionID = this.CubeDimensionID;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The enum is omitted when its integer value is 0 unless default values are requested.
            // Each written pair sets includeLeadingComma, so the next pair, here or in a subclass,
            // starts with a comma.
            if (((((int)(this.XsiMeasureGroupDimensionType)) != 0) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "xsiMeasureGroupDimensionType" : "XsiMeasureGroupDimensionType"), ("\"" + (JsonExtensions.JsonEscape(this.XsiMeasureGroupDimensionType.ToString()) + "\"")));
                includeLeadingComma = true;
            }
            if (((this.CubeDimensionID != null) 
                        || includeNullValues)) {
                // A null CubeDimensionID is written as a bare JSON null only when
                // includeNullValues is set; otherwise it is escaped and quoted.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "cubeDimensionID" : "CubeDimensionID"), (this.CubeDimensionID == null ? "null" : ("\"" + (JsonExtensions.JsonEscape(this.CubeDimensionID.ToString()) + "\""))));
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only single-segment paths, those without '/', are resolved here; nested paths and
            // any other name fall through to the base resolver.
            if ((input.IndexOf("/", StringComparison.Ordinal) < 0)) {
                if ((input == "{http://www.w3.org/2001/XMLSchema-instance}type")) {
                    return typeof(MeasureGroupDimension).GetProperty("XsiMeasureGroupDimensionType");
                }
                if ((input == "CubeDimensionID")) {
                    return typeof(MeasureGroupDimension).GetProperty("CubeDimensionID");
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            List<PropertyInfo> list = new List<PropertyInfo>();
            // MeasureGroup.Dimensions is the only property that can hold these nodes.
            list.Add(typeof(MeasureGroup).GetProperty("Dimensions"));
            return list;
        }
        
        public override bool StructureEquals(object value) {
            MeasureGroupDimension typedValue = value as MeasureGroupDimension;
            // Null or any other type compares unequal instead of throwing.
            return ((typedValue != null) 
                        && this.StructureEquals(typedValue));
        }
        
        /// <summary>
        /// Compares base structure first, then the kind, then CubeDimensionID using ordinal string
        /// equality, where two nulls are equal.
        /// </summary>
        private bool StructureEquals(MeasureGroupDimension value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.XsiMeasureGroupDimensionType != value.XsiMeasureGroupDimensionType)) {
                return false;
            }
            if ((this.CubeDimensionID != value.CubeDimensionID)) {
                return false;
            }
            return true;
        }
        
        public static string FriendlyTypeNameStatic {
            get {
                return "MeasureGroupDimension";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return MeasureGroupDimension.FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>
        /// Creates the measure group dimension of the kind that the element's xsi:type names.
        /// </summary>
        public static MeasureGroupDimension CreateMeasureGroupDimension(IFrameworkItem parentItem, object contextParameter, XElement element) {
            // A missing attribute means the regular kind. The value is parsed case-insensitively,
            // so "degeneratemeasuregroupdimension" selects the degenerate class. An unrecognised
            // name makes Enum.Parse throw from here, unlike ParseAttribute, which swallows the
            // error.
            XAttribute type = element.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type");
            // A numeric string also parses; a number that matches none of the listed cases, like
            // the regular kind itself, falls to the default branch.
            switch ((type == null ? XsiMeasureGroupDimensionType.RegularMeasureGroupDimension : ((XsiMeasureGroupDimensionType)(System.Enum.Parse(typeof(XsiMeasureGroupDimensionType), type.Value, true))))) {
                case XsiMeasureGroupDimensionType.DegenerateMeasureGroupDimension:
                    return new MeasureGroupDegenerateDimension(parentItem);
                case XsiMeasureGroupDimensionType.ReferenceMeasureGroupDimension:
                    return new MeasureGroupReferencedDimension(parentItem);
                case XsiMeasureGroupDimensionType.ManyToManyMeasureGroupDimension:
                    return new MeasureGroupManyToManyDimension(parentItem);
                case XsiMeasureGroupDimensionType.DataMiningMeasureGroupDimension:
                    return new MeasureGroupDataMiningDimension(parentItem);
                default:
                    return new MeasureGroupRegularDimension(parentItem);
            }
        }
        
        protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
            // A value that fails to parse is swallowed and leaves the property unset, so the set
            // count stays 0 and Validate reports it.
            if ((attribute.Name == "{http://www.w3.org/2001/XMLSchema-instance}type")) {
                try {
                    XsiMeasureGroupDimensionType bimlValue = ((XsiMeasureGroupDimensionType)(System.Enum.Parse(typeof(XsiMeasureGroupDimensionType), attribute.Value, true)));
                    this.XsiMeasureGroupDimensionType = bimlValue;
                }
                catch (Exception ) {
                }
                // The node and the property name are attached to the attribute even when parsing
                // failed, which links the markup back to this property.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsiMeasureGroupDimensionType");
                return;
            }
            base.ParseAttribute(attribute, context);
        }
        
        protected override void ParseChild(XElement child, ParserContext context) {
            // The child must be in the parser's default XML namespace. Its Value joins all of the
            // descendant text, and an empty element yields "" rather than null.
            if ((child.Name == XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))) {
                this.CubeDimensionID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeDimensionID");
                return;
            }
            base.ParseChild(child, context);
        }
        
        public static XsiMeasureGroupDimensionType XsiMeasureGroupDimensionTypeDefaultValue {
            get {
                return XsiMeasureGroupDimensionType.RegularMeasureGroupDimension;
            }
        }
        
        public static string CubeDimensionIDDefaultValue {
            get {
                return null;
            }
        }
        
        /// <summary>
        /// Static counterpart of GetPropertyValue that returns schema defaults rather than instance
        /// values, with the same exact-name matching.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "XsiMeasureGroupDimensionType")) {
                return MeasureGroupDimension.XsiMeasureGroupDimensionTypeDefaultValue;
            }
            if ((propertyName == "CubeDimensionID")) {
                return MeasureGroupDimension.CubeDimensionIDDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }
        
        public static T GetDefaultValue<T>(string propertyName) {
            // The cast throws when T does not match; for CubeDimensionID, whose default is null, T
            // must be a reference or nullable type.
            return ((T)(MeasureGroupDimension.GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string localName = this.GetSchemaLocalName();
            // With a regular kind, CubeDimensionID "D1" and indentCount 0, this writes the opening
            // tag with xsi:type="RegularMeasureGroupDimension", any base attributes, then the
            // child line at indent 1, then the closing tag.
            builder.Append(indentCount, "<{0}", localName);
            this.GetBimlAttributeFragment(builder);
            // The default namespace is written only when the caller asks for it.
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"{0}\"", "http://schemas.microsoft.com/analysisservices/2003/engine");
            }
            // With no child nodes the element closes itself, so HasAnyBimlChildNodes must agree
            // with what GetBimlChildFragment writes.
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", localName);
        }
        
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);
            // xsi:type is always written, even for the default kind, whereas GetJson skips an enum
            // whose integer value is 0.
            builder.Append(" xsi:type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.XsiMeasureGroupDimensionType.ToString()));
        }
        
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            bool attributesOnly = base.GetBimlChildFragment(builder, indentCount);
            // The base result is overwritten, so this method returns true after the base children
            // have been written.
            attributesOnly = true;
            // Null is skipped, but an empty string is still written as an empty CubeDimensionID
            // element with escaped text.
            if ((this.CubeDimensionID != null)) {
                builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", UnencodedXml.EscapeXmlText((this.CubeDimensionID == null ? string.Empty : this.CubeDimensionID.ToString())));
            }
            return attributesOnly;
        }
        
        protected override bool HasAnyBimlChildNodes() {
            // A non-null CubeDimensionID alone is enough to stop GetBimlFragment from writing a
            // self-closing tag.
            if ((this.CubeDimensionID != null)) {
                return true;
            }
            return base.HasAnyBimlChildNodes();
        }
    }
}
#pragma warning restore 162, 219, 414
