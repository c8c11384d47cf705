/*
 * Represents one calculation property entry of an MDX script as a node in the model tree. It holds
 * a calculation reference string, a calculation type and an owned list of translations. The node
 * can be built from XML markup through ParseChild, and it can be written back out as a markup
 * fragment or as JSON. It can also be compared structurally and deep-duplicated. Both scalar
 * setters respect the node's read-only state and raise change notifications, and translation list
 * changes are routed through NotifyCollectionPropertyChanged so that each added item is tagged
 * with its owning property name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Biml.SsasEmitter.Model;

namespace Ixvatro.Biml.SsasEmitter.Model {
    public class MdxScriptCalculationProperty : AstNode {
        /// <summary>
        /// Backing field; null is the default, and a null value is left out of JSON (unless nulls
        /// are requested) and out of the markup output.
        /// </summary>
        private string                     _calculationReference;
        /// <summary>
        /// Becomes true the first time a set actually changes the value, and stays true after that;
        /// an equal value never sets it.
        /// </summary>
        private bool                       _isCalculationReferenceExplicitlySet;
        /// <summary>
        /// Counts every set that passes the read-only check, including sets with an unchanged
        /// value, so it can exceed the number of real changes.
        /// </summary>
        private int                        _countSetCalculationReference;
        /// <summary>
        /// Defaults to the enum's first value until set; CalculationTypeDefaultValue reports
        /// Member, which serialization treats as the value to omit.
        /// </summary>
        private CalculationType            _calculationType;
        private bool                       _isCalculationTypeExplicitlySet;
        private int                        _countSetCalculationType;
        /// <summary>
        /// Created once in InitializeAstNode and never replaced, so the getter is non-null for any
        /// constructed instance.
        /// </summary>
        private VulcanCollection<Translation> _translations;

        public MdxScriptCalculationProperty(IFrameworkItem parentItem) : base(parentItem) {
            // The translations collection must exist before parsing or duplication adds to it, so
            // it is created in the constructor.
            InitializeAstNode();
        }

        [AstXNameBinding("CalculationReference", PropertyRole.Attribute, SchemaType.Attribute, false)]
        public string CalculationReference {
            get { return _calculationReference; }
            set {
                // A set on a read-only node is silently ignored unless the global override flag is
                // on; nothing is counted or changed.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
                    _countSetCalculationReference++;

                    // With change infrastructure disabled, the value is stored without events, but
                    // a real change still marks the property as explicitly set.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_calculationReference != value) {
                            _isCalculationReferenceExplicitlySet = true;
                        }

                        _calculationReference = value;

                        return;
                    }

                    // Events fire only on a real change. The base change hook runs first, with the
                    // old and new values, and then the optional notification target is told.
                    if (_calculationReference != value) {
                        var oldValue = _calculationReference;
                        _calculationReference = value;
                        _isCalculationReferenceExplicitlySet = true;
                        base.VulcanOnPropertyChanged("CalculationReference", oldValue, _calculationReference);
                        if (PropertyChangeNotificationTarget != null) { PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CalculationReference")); }
                    }
                }
            }
        }
        
        [AstXNameBinding("CalculationType", PropertyRole.Attribute, SchemaType.Attribute, false)]
        public CalculationType CalculationType {
            get { return _calculationType; }
            set {
                // Same gating as CalculationReference: a read-only node ignores the set unless
                // overridden, and an ignored set is not counted.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
                    _countSetCalculationType++;

                    // Fast path with no events; the explicit-set flag still tracks real changes,
                    // e.g. setting Member over Member leaves it false.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_calculationType != value) {
                            _isCalculationTypeExplicitlySet = true;
                        }

                        _calculationType = value;

                        return;
                    }

                    // Enum values are compared directly, so only a different member triggers the
                    // base hook and the target notification.
                    if (_calculationType != value) {
                        var oldValue = _calculationType;
                        _calculationType = value;
                        _isCalculationTypeExplicitlySet = true;
                        base.VulcanOnPropertyChanged("CalculationType", oldValue, _calculationType);
                        if (PropertyChangeNotificationTarget != null) { PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CalculationType")); }
                    }
                }
            }
        }
        
        [AstXNameBinding("Translation", PropertyRole.Attribute, SchemaType.Attribute, true)]
        public VulcanCollection<Translation> Translations {
            // There is no setter; callers change the contents of the collection rather than
            // replacing it.
            get { return _translations; }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if (propertyName == "CalculationReference") { return CalculationReference; }
            if (propertyName == "CalculationType") { return CalculationType; }
            if (propertyName == "Translations") { return Translations; }

            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
            // Translation changes get local handling first and then continue to the base
            // implementation.
            if (propertyName == "Translations") { _translations_CollectionChanged(sender, e); }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Only Add and Replace carry new items; each one is re-tagged as belonging to
            // Translations so that GetSchemaLocalName and the mapping stay correct for it.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace) {
                foreach (var item in e.NewItems) {
                    ((IFrameworkItem)item).XmlMapping.PropertyName = "Translations";
                }
            }
            
            base.VulcanOnCollectionPropertyChanged("Translations", e);

            if (PropertyChangeNotificationTarget != null) { PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) { throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying."); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) { throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging."); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) { throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) { throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); }

        private void InitializeAstNode() {
            // The collection knows its parent and property name, which lets it report changes back
            // through NotifyCollectionPropertyChanged.
            _translations = new VulcanCollection<Translation>() {ParentItem = this, PropertyName = "Translations"};
        }

        /// <summary>
        /// Returns a fresh list: the base class's defined nodes first, then each translation in
        /// order, without recursing into the translations' own children here.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            var retVal = new VulcanCollection<IFrameworkItem>();
            retVal.AddRange(base.DefinedAstNodes());
            if (_translations != null) { foreach (var child in _translations) { retVal.Add(child); } }

            return retVal;
        }

        public override string GetSchemaLocalName() {
            // The element name depends on where the node sits: under CalculationProperties it is
            // written as CalculationProperty, and otherwise the base class decides.
            if (XmlMapping.PropertyName == "CalculationProperties") { return "CalculationProperty"; }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// The node's binding scope is exactly its own single scope boundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() { return new List<IScopeBoundary>() {ScopeBoundary}; }

        public override IFrameworkItem Duplicate() { return Duplicate(ParentItem); }

        [EditorBrowsable(EditorBrowsableState.Advanced)] 
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) { return Duplicate(ParentItem, duplicateMapping); }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) { return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>()); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // SymbolTable fills duplicateMapping with source-to-copy entries starting from this
            // node; duplicateMapping[this] must exist afterwards or the lookup throws.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The copy is populated only after the mapping exists, so that child lookups inside
            // DuplicateInto can find their counterparts.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Base state is copied before the type check, so a target of the wrong type has
            // already had its base part written when the exception is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !(typeof(MdxScriptCalculationProperty).IsAssignableFrom(targetItem.GetType()))) { throw new ArgumentException("Provided target node is not of the correct type."); }

            var target = (MdxScriptCalculationProperty)targetItem;

            // Goes through the public setters, so a read-only target ignores these values and a
            // changing value raises notifications on the target.
            target.CalculationReference = CalculationReference;
            target.CalculationType = CalculationType;
            foreach (var item in Translations) {
                // Each translation must already have a mapped copy; a missing entry throws
                // KeyNotFoundException. The copy is attached to the target before its own contents
                // are filled in.
                var duplicatedItem = duplicateMapping[item];
                target.Translations.Add((Translation)duplicatedItem);
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty shell under the given parent that keeps only the XML mapping names,
            // so GetSchemaLocalName gives the same element name; the properties and translations
            // are filled in later by DuplicateInto.
            return new MdxScriptCalculationProperty(parentItem) {
                XmlMapping = {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName
                }
            };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // includeLeadingComma is passed by ref through every writer, so the first field that
            // is written sets it and each later field is prefixed with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A null reference is written as a JSON null only when includeNullValues is set;
            // otherwise its value is escaped and quoted.
            if (CalculationReference != null || includeNullValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "calculationReference" : "CalculationReference",
                    CalculationReference == null ? "null" : "\"" + CalculationReference.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Member is the default and is skipped unless includeDefaultValues is set; any other
            // type is written as its enum name in quotes.
            if (CalculationType != CalculationType.Member || includeDefaultValues) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "calculationType" : "CalculationType",
                    "\"" + CalculationType.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // The translations array is emitted when it has items or when empty collections are
            // requested; the list writer receives false as its leading-comma flag, so the items
            // start without a comma.
            if (includeEmptyCollections || Translations.Count > 0) {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
                builder.AppendLine("]");
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Resolves a slash-separated parse path. For example, "Translations/Translation/Name"
            // splits at index 12 into key Translations and "Translation/Name", then at index 11
            // into Translation and "Name", which Translation resolves itself.
            int splitIndex = input.IndexOf("/", StringComparison.Ordinal);

            // A path without a slash names one of the local properties directly and resolves to
            // its PropertyInfo.
            if (splitIndex < 0) {
                if (input == "CalculationReference") { return typeof(MdxScriptCalculationProperty).GetProperty("CalculationReference"); }
                if (input == "CalculationType") { return typeof(MdxScriptCalculationProperty).GetProperty("CalculationType"); }
                if (input == "Translations") { return typeof(MdxScriptCalculationProperty).GetProperty("Translations"); }
            }
            else {
                var key = input.Substring(0, splitIndex);
                var xpath = input.Substring(splitIndex + 1);

                if (key == "Translations") {
                    int nextSplitIndex = xpath.IndexOf("/", StringComparison.Ordinal);

                    if (nextSplitIndex < 0) {
                        // "Translations/Translation" with nothing after it resolves to the
                        // Translation type itself rather than to a property.
                        if (xpath == "Translation") { return typeof(Translation); }
                    }
                    else {
                        key = xpath.Substring(0, nextSplitIndex);
                        xpath = xpath.Substring(nextSplitIndex + 1);

                        if (key == "Translation") { return Translation.GetReflectionInfoFromXmlParsePath(xpath); }
                    }
                }
            }

            // Any path not matched above, including unknown keys, falls back to the base node's
            // resolution.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)] 
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // This node is expected only under the CalculationProperties property of MdxScript.
            return new List<PropertyInfo>() { typeof(MdxScript).GetProperty("CalculationProperties") };
        }
        public override bool StructureEquals(object value) {
            // Any non-matching type, or null, compares unequal without throwing.
            var typedValue = value as MdxScriptCalculationProperty;
            return typedValue != null && StructureEquals(typedValue);
        }

        private bool StructureEquals(MdxScriptCalculationProperty value) {
            if (base.StructureEquals(value) == false) { return false; }
            if (CalculationReference != value.CalculationReference) { return false; }
            if (CalculationType != value.CalculationType) { return false; }
            // Both lists must be null together or have the same count; a count mismatch fails
            // before any element is compared.
            if (Translations == null && value.Translations != null || Translations != null && value.Translations == null || Translations != null && value.Translations != null && Translations.Count != value.Translations.Count) { return false; }
            if (Translations != null && value.Translations != null) {
                // Elements are compared in order. Identical references pass at once; otherwise a
                // null left element fails, and a non-null one must be structurally equal to the
                // element at the same index.
                for (int loopCounter = 0; loopCounter < Translations.Count; loopCounter++) { if (ReferenceEquals(Translations[loopCounter], value.Translations[loopCounter]) == false && (Translations[loopCounter] == null || Translations[loopCounter].StructureEquals(value.Translations[loopCounter]) == false)) { return false; } }
            }

            return true;
        }
        public static string FriendlyTypeNameStatic {get {return "MdxScriptCalculationProperty";}}
        [Browsable(false)]         [EditorBrowsable(EditorBrowsableState.Advanced)]         public override string FriendlyTypeName {get {return FriendlyTypeNameStatic;}}

        /// <summary>
        /// Collects references made by the base node and by every translation, in list order.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            var retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            foreach (var item in Translations) { retVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
                                                      
            return retVal;
        }
        protected override void ParseChild(XElement child, ParserContext context) {
            // Element names are matched in the language's default namespace; a matching element
            // from any other namespace falls through to the base parser.
            if (child.Name == XName.Get("CalculationReference", context.LanguageSettings.DefaultXmlNamespace)) {
                CalculationReference = child.Value;
                // The element is annotated with this node and the property name, which links the
                // XML back to the model member it set.
                child.AddAnnotation(this);
                child.AddAnnotation("CalculationReference");
            }
            else if (child.Name == XName.Get("CalculationType", context.LanguageSettings.DefaultXmlNamespace)) {
                // Parsing ignores case. If the text is not a valid member, the exception is
                // swallowed and the previous CalculationType is kept, while the element is still
                // annotated.
                try { var value = (CalculationType)Enum.Parse(typeof(CalculationType), child.Value, true); CalculationType = value; }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("CalculationType");
            }
            else if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace)) {
                int index = 0;
                // The index counts only Translation elements, so other child elements neither
                // create items nor use up index positions.
                foreach (XElement subElement in child.Elements()) {
                    // Each translation is tagged with its file, position and property name before
                    // parsing its subtree in a sub-context, and it is added to the list only after
                    // that parse has finished.
                    if (subElement.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace)) { var newItem = new Translation(this); newItem.BimlFile = context.BimlFile; newItem.XmlMapping.Index = index++; newItem.XmlMapping.PropertyName = "Translations"; newItem.XmlMapping.FlowFile = context.BimlFile; newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking; var subContext = context.CreateSubContext(subElement, newItem); newItem.ParseInto(subContext); Translations.Add(newItem); }
                }
            }
            else { base.ParseChild(child, context); }
        }
        public static string CalculationReferenceDefaultValue {get {return null;}}
        public static CalculationType CalculationTypeDefaultValue {get {return CalculationType.Member;}}
        /// <summary>
        /// Local defaults are null for the reference and Member for the type; other names are
        /// resolved by the base defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            if (propertyName == "CalculationReference") {return CalculationReferenceDefaultValue;}
            if (propertyName == "CalculationType") {return CalculationTypeDefaultValue;}
            return AstNode.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// The cast throws if T does not match the stored default's type; for a null default, T
        /// must be a reference type or a nullable type.
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName) { return (T) GetDefaultValue(propertyName); }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            var schemaLocalName = GetSchemaLocalName();
            // The attributes are written inside the opening tag before it is closed, so the
            // namespace declaration is appended after them when requested.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\""); }

            // With no child content the element is written self-closing; otherwise the children
            // are indented one level deeper and followed by a matching close tag.
            if (HasAnyBimlChildNodes() == false) { builder.AppendLine(" />"); }
            else {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            // Children are written in a fixed order: the base children, then the Translations
            // wrapper, then CalculationReference, then CalculationType.
            var hasChildren = base.GetBimlChildFragment(builder, indentCount);

            // The Translations wrapper is written only when the list has items, so an empty list
            // produces no element.
            if (Translations.Count > 0) {
                hasChildren = true;
                builder.AppendLine(indentCount, "<Translations>");
                foreach (var child in Translations) { child.GetBimlFragment(builder, indentCount + 1, false); }
                builder.AppendLine(indentCount, "</Translations>");
            }

            hasChildren = true;
            if (CalculationReference != null) {builder.AppendLine(indentCount, "<CalculationReference>{0}</CalculationReference>", CalculationReference == null ? string.Empty : CalculationReference.ToString().EscapeXmlText());}
            // Member is omitted as the default, which matches the default check in
            // HasAnyBimlChildNodes and in the JSON output.
            if (CalculationType != CalculationType.Member) {builder.AppendLine(indentCount, "<CalculationType>{0}</CalculationType>", CalculationType.ToString().EscapeXmlText());}
            return hasChildren;
        } 

        protected override bool HasAnyBimlChildNodes() {
            // Must agree with GetBimlChildFragment: any non-default local value or any base child
            // means the element has a body and is not self-closing.
            return Translations.Count > 0
            || CalculationReference != null || CalculationType != CalculationType.Member || base.HasAnyBimlChildNodes()            ;
        }
    }
}
