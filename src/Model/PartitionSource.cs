/*
 * Holds the kind of binding a partition source uses, taken from the xsi:type attribute in the XML
 * Schema instance namespace. CreatePartitionSource first picks the subclass from that attribute's
 * raw text. ParseAttribute then stores it in XsiBindingType, whose setter counts every accepted
 * write, and Validate reports an error when that count is still zero. Duplicate obtains the target
 * node from the symbol table's mapping and DuplicateInto copies the property onto it.
 * GetBimlFragment and GetJson write the value back out, while copying, merging and incremental XML
 * emission throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class PartitionSource : AstNode
    {
        /// <summary>
        /// Backing store for XsiBindingType; it holds the enum's zero member until a setter call
        /// stores something else, not XsiBindingTypeDefaultValue.
        /// </summary>
        private XsiSourceBindingType _xsiBindingType;
        /// <summary>
        /// Stays false until the first notifying assignment, so that first write raises change
        /// events even when it stores the value the field already holds.
        /// </summary>
        private bool __isNotFirstSet__xsiBindingType;
        /// <summary>
        /// Counts accepted writes, including repeats of the same value and writes made while change
        /// events are disabled; Validate reads it to decide whether the property was ever supplied.
        /// </summary>
        private int _countSetXsiBindingType;
        public PartitionSource(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Creates the partition source of the kind that the element's xsi:type names.
        /// </summary>
        public static PartitionSource CreatePartitionSource(IFrameworkItem parentItem, XElement element)
        {
            // A missing attribute becomes the empty string, which falls to the default case and
            // yields a plain PartitionSource.
            XAttribute type = element.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type");
            // The match here is exact and case-sensitive, unlike ParseAttribute's case-insensitive
            // Enum.Parse, so text such as "tablebinding" produces the base class here and is still
            // handed to ParseAttribute later.
            switch (type == null ? string.Empty : type.Value)
            {
                case "QueryBinding":
                    return new QueryPartitionSource(parentItem);
                case "TableBinding":
                    return new DatabaseTablePartitionSource(parentItem);
                case "DsvTableBinding":
                    return new DsvTablePartitionSource(parentItem);
                default:
                    return new PartitionSource(parentItem);
            }
        }
        [AstXNameBindingAttribute("{http://www.w3.org/2001/XMLSchema-instance}type", PropertyRole.Default, SchemaType.Attribute, false)]
        public XsiSourceBindingType XsiBindingType
        {
            get
            {
                return this._xsiBindingType;
            }
            set
            {
                // On a read-only node the write is dropped silently unless the global override is
                // on, and the counter is not raised, so Validate treats the dropped write as
                // missing.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly)))
                {
                    // The count is raised before any equality check, so assigning the value the
                    // field already holds still marks the property as supplied.
                    this._countSetXsiBindingType = (this._countSetXsiBindingType + 1);
                    // Fast path: the value is stored without events and without setting the
                    // first-set flag, so a later equal write will still notify.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._xsiBindingType = value;
                        return;
                    }
                    // Either a real change or the first notifying write passes; e.g. assigning the
                    // zero member to a fresh node still raises events because the flag is false.
                    if (((this._xsiBindingType != value) 
                                || (this.__isNotFirstSet__xsiBindingType == false)))
                    {
                        this.__isNotFirstSet__xsiBindingType = true;
                        XsiSourceBindingType oldValue = this._xsiBindingType;
                        this._xsiBindingType = value;
                        // The framework's change hook gets both old and new values before the
                        // optional target is told.
                        this.VulcanOnPropertyChanged("XsiBindingType", oldValue, this._xsiBindingType);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiBindingType"));
                        }
                    }
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup by property name; any other name goes to the base class.
            if ((propertyName == "XsiBindingType"))
            {
                return this.XsiBindingType;
            }
            return base.GetPropertyValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        private void InitializeAstNode()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // Fewer than one accepted write means the attribute was absent, failed to parse, or
            // was dropped on a read-only node.
            if ((this._countSetXsiBindingType < 1))
            {
                validationReporter.Report(this, "XsiBindingType", Severity.Error, ValidationCode.PropertyMandatory, (("Required property \'XsiBindingType\' was not supplied for \'" + this.ItemLabel) 
                                + "\'."), "Supply a value for \'XsiBindingType\'.");
            }
        }
        public override string GetSchemaLocalName()
        {
            // Inside a parent property named "Source" the element is written as "Source";
            // elsewhere the base class picks the name.
            if ((this.XmlMapping.PropertyName == "Source"))
            {
                return "Source";
            }
            return base.GetSchemaLocalName();
        }
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The node's own scope boundary is the only boundary used for binding lookups.
            return new List<IScopeBoundary>(new IScopeBoundary[] {
                        this.ScopeBoundary});
        }
        public override IFrameworkItem Duplicate()
        {
            // All Duplicate overloads funnel into the four-argument form, defaulting the parent to
            // the current parent and the mapping to a new dictionary.
            return this.Duplicate(this.ParentItem);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills the mapping from source nodes to duplicates; the indexer
            // below throws KeyNotFoundException if no entry for this node was added.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base data is copied before the type check; a subclass instance also passes because
            // IsAssignableFrom accepts derived types.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null)
                        || (typeof(PartitionSource).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            PartitionSource targetParent = ((PartitionSource)(targetItem));
            // Assigning through the setter counts as a supplied value on the target and raises its
            // events, unless the target is read-only.
            targetParent.XsiBindingType = this.XsiBindingType;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk is a new PartitionSource that carries only the XML mapping, with no property
            // values copied.
            return new PartitionSource(parentItem) {
                XmlMapping = {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = this.XmlMapping.XmlElementName}};
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The enum's zero member is left out unless default values are requested; any other
            // member is always written.
            if ((((int)(this.XsiBindingType) != 0) 
                        || includeDefaultValues))
            {
                // The value is written as the quoted, escaped enum name, e.g. ,"xsiBindingType":
                // "DsvTableBinding" when an earlier property was already written.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "xsiBindingType" : "XsiBindingType"), ("\"" + this.XsiBindingType.ToString().JsonEscape() + "\""));
                // Later writers read this flag to know they must prefix a comma.
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(String input)
        {
            // Only a slash-free path equal to the full attribute name maps to XsiBindingType; all
            // other paths go to AstNode.
            if (((input.IndexOf("/", StringComparison.Ordinal) < 0) 
                        && (input == "{http://www.w3.org/2001/XMLSchema-instance}type")))
            {
                return typeof(PartitionSource).GetProperty("XsiBindingType");
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // No parent property is listed for this type.
            return new List<PropertyInfo>();
        }
        public override bool StructureEquals(object value)
        {
            // A null or non-PartitionSource argument yields false.
            PartitionSource partitionSource = (value as PartitionSource);
            return ((partitionSource != null)
                        && this.StructureEquals(partitionSource));
        }
        private bool StructureEquals(PartitionSource value)
        {
            // Base structure must match first, then the binding type.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.XsiBindingType != value.XsiBindingType))
            {
                return false;
            }
            return true;
        }
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "PartitionSource";
            }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return PartitionSource.FriendlyTypeNameStatic;
            }
        }
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if ((attribute.Name == ((XName)("{http://www.w3.org/2001/XMLSchema-instance}type"))))
            {
                try
                {
                    // Parsing ignores case; if it throws, the exception is swallowed, the property
                    // keeps its earlier value and the counter is unchanged, so Validate later
                    // reports the property as missing.
                    XsiSourceBindingType tempValue = ((XsiSourceBindingType)(Enum.Parse(typeof(XsiSourceBindingType), attribute.Value, true)));
                    this.XsiBindingType = tempValue;
                }
                catch (Exception)
                {
                }
                // The attribute is annotated with this node and the property name whether or not
                // parsing succeeded.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsiBindingType");
                return;
            }
            base.ParseAttribute(attribute, context);
        }
        public static XsiSourceBindingType XsiBindingTypeDefaultValue
        {
            get
            {
                // Reported as the default through GetDefaultValue only; the backing field is not
                // initialised to it.
                return XsiSourceBindingType.DsvTableBinding;
            }
        }
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "XsiBindingType"))
            {
                return PartitionSource.XsiBindingTypeDefaultValue;
            }
            // Names this class does not own are delegated to AstNode.
            return AstNode.GetDefaultValue(propertyName);
        }
        public static T GetDefaultValue<T> (string propertyName)
        {
            // The boxed result is cast to T, so a mismatched type such as
            // GetDefaultValue<string>("XsiBindingType") throws InvalidCastException.
            return ((T)(GetDefaultValue(propertyName)));
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The same name is reused for the closing tag, so "Source" inside that parent property
            // is written on both tags.
            string xmlElementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", xmlElementName);
            this.GetBimlAttributeFragment(builder);
            if ((includeDefaultNamespace == true))
            {
                // The namespace declaration is written only when the caller asks for it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // With no child content the element is self-closing; otherwise children are indented
            // one level deeper and the closing tag returns to the original indent.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", xmlElementName);
            }
        }
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // The attribute is written unconditionally, even for the zero member, as the escaped
            // enum name.
            builder.Append(" xsi:type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.XsiBindingType.ToString()));
        }
    }
}
