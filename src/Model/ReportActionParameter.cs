/*
 * Holds a report parameter's Name and Value strings, both carried as child elements rather than
 * attributes. ParseChild fills them from elements in the language's default namespace, and their
 * setters count each accepted write and mark a property as explicitly set only when its value
 * changes. GetSchemaLocalName names the element ReportParameter or ReportFormatParameter depending
 * on which ReportAction property holds it; these are the two properties
 * GetPotentialParentProperties lists. GetBimlFragment with GetBimlChildFragment, and GetJson,
 * write both strings, leaving out null ones unless JSON nulls are requested. Duplication copies
 * both through their setters, while copying, merging and incremental emission throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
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
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class ReportActionParameter : AstNode
    {
        private string _name;
        /// <summary>
        /// Becomes true only when an assignment changes the value; nothing here resets it.
        /// </summary>
        private bool _isNameExplicitlySet;
        /// <summary>
        /// Counts accepted writes to Name, including writes of the value already held.
        /// </summary>
        private int _countSetName;
        private string _value;
        /// <summary>
        /// Same rule as the Name flag: set only when an assignment changes Value.
        /// </summary>
        private bool _isValueExplicitlySet;
        /// <summary>
        /// Counts accepted writes to Value, including unchanged ones.
        /// </summary>
        private int _countSetValue;
        public ReportActionParameter(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }
        [AstXNameBindingAttribute("Name", PropertyRole.Default, SchemaType.Xml, false)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // On a read-only node the write is dropped silently unless the global override is
                // on; neither counter nor flag changes.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly)))
                {
                    this._countSetName = (this._countSetName + 1);
                    // Fast path: the value is stored and the explicit-set flag updated, but no
                    // change events are raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._name != value))
                        {
                            this._isNameExplicitlySet = true;
                        }
                        this._name = value;
                        return;
                    }
                    // There is no first-set flag here, so assigning null to a fresh node changes
                    // nothing: no flag, no events. String inequality compares by value, ordinal
                    // and case-sensitive.
                    if ((this._name != value))
                    {
                        string oldValue = this._name;
                        this._name = value;
                        this._isNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Name", oldValue, this._name);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                            // A name change also announces ScopedName and ItemLabel, so listeners
                            // bound to those refresh together with Name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }
        [AstXNameBindingAttribute("Value", PropertyRole.Default, SchemaType.Xml, false)]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly)))
                {
                    // The count is raised before the equality check, as for Name.
                    this._countSetValue = (this._countSetValue + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._value != value))
                        {
                            this._isValueExplicitlySet = true;
                        }
                        this._value = value;
                        return;
                    }
                    // Unlike Name, a Value change announces only the Value property itself.
                    if ((this._value != value))
                    {
                        string oldValue = this._value;
                        this._value = value;
                        this._isValueExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Value", oldValue, this._value);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
                        }
                    }
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup by property name; unknown names go to the base class.
            if ((propertyName == "Name"))
            {
                return this.Name;
            }
            if ((propertyName == "Value"))
            {
                return this.Value;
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
        public override string GetSchemaLocalName()
        {
            // Inside ReportParameters each item is written as ReportParameter, matching the first
            // parent property listed in GetPotentialParentProperties.
            if ((this.XmlMapping.PropertyName == "ReportParameters"))
            {
                return "ReportParameter";
            }
            if ((this.XmlMapping.PropertyName == "ReportFormatParameters"))
            {
                // Inside ReportFormatParameters each item is written as ReportFormatParameter; any
                // other parent leaves the choice to the base class.
                return "ReportFormatParameter";
            }
            return base.GetSchemaLocalName();
        }
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The node's own scope boundary is the only one used for binding lookups.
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
            // The symbol table fills the mapping; the indexer below throws KeyNotFoundException if
            // no entry for this node was added.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base data is copied first; the type check then accepts this class or any subclass.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null)
                        || (typeof(ReportActionParameter).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ReportActionParameter targetParent = ((ReportActionParameter)(targetItem));
            // Both copies go through the setters, so the target's explicit-set flags turn true
            // only where the copied value differs from what the target already held.
            targetParent.Name = this.Name;
            targetParent.Value = this.Value;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk is a new node that carries only the XML mapping, with Name and Value left
            // null.
            return new ReportActionParameter(parentItem) {
                XmlMapping = {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = this.XmlMapping.XmlElementName}};
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null Name is skipped unless nulls are requested; then it is written as an unquoted
            // null, e.g. "name": null with camel-case names.
            if (((this.Name != null) 
                        || includeNullValues))
            {
                // Non-null text is escaped and quoted; the leading comma depends on whether an
                // earlier property was written.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "name" : "Name"), (this.Name == null) ? "null" : ("\"" + this.Name.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // Value follows the same null rule independently of Name, so either may appear alone.
            if (((this.Value != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "value" : "Value"), (this.Value == null) ? "null" : ("\"" + this.Value.ToString().JsonEscape() + "\""));
                // Later writers read this flag to know they must prefix a comma.
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(String input)
        {
            // Only slash-free paths are matched against the two child names; everything else goes
            // to AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if ((input == "Name"))
                {
                    return typeof(ReportActionParameter).GetProperty("Name");
                }
                if ((input == "Value"))
                {
                    return typeof(ReportActionParameter).GetProperty("Value");
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // These two ReportAction properties are the only places this node is expected to sit.
            return new List<PropertyInfo>(new PropertyInfo[]
                        {typeof(ReportAction).GetProperty("ReportParameters"), typeof(ReportAction).GetProperty("ReportFormatParameters")});
        }
        public override bool StructureEquals(object value)
        {
            // A null or non-ReportActionParameter argument yields false.
            ReportActionParameter reportActionParameter = (value as ReportActionParameter);
            return ((reportActionParameter != null)
                        && this.StructureEquals(reportActionParameter));
        }
        private bool StructureEquals(ReportActionParameter value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // Ordinal, case-sensitive comparison; two nulls count as equal.
            if ((this.Name != value.Name))
            {
                return false;
            }
            if ((this.Value != value.Value))
            {
                return false;
            }
            return true;
        }
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "ReportActionParameter";
            }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return ReportActionParameter.FriendlyTypeNameStatic;
            }
        }
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Children match only in the language's default namespace; an element named Name in
            // any other namespace falls through to the base parser.
            if ((child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace)))
            {
                // XElement.Value concatenates all descendant text, so nested markup inside the
                // element is flattened into one string.
                this.Name = child.Value;
                // The element is annotated with this node and the property name it filled.
                child.AddAnnotation(this);
                child.AddAnnotation("Name");
                return;
            }
            if ((child.Name == XName.Get("Value", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.Value = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Value");
                return;
            }
            base.ParseChild(child, context);
        }
        public static string NameDefaultValue
        {
            get
            {
                // Both defaults are null, which is the value the output methods treat as absent.
                return default(string);
            }
        }
        public static string ValueDefaultValue
        {
            get
            {
                // The Value default is null as well, matching the null checks in GetJson and
                // GetBimlChildFragment.
                return default(string);
            }
        }
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Name"))
            {
                return ReportActionParameter.NameDefaultValue;
            }
            if ((propertyName == "Value"))
            {
                return ReportActionParameter.ValueDefaultValue;
            }
            // Names this class does not own are delegated to AstNode.
            return AstNode.GetDefaultValue(propertyName);
        }
        public static T GetDefaultValue<T> (string propertyName)
        {
            // The boxed result is cast to T; a null default cast to a non-nullable value type
            // throws NullReferenceException.
            return ((T)(GetDefaultValue(propertyName)));
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The name depends on the parent property, so the same node writes ReportParameter or
            // ReportFormatParameter depending on where it sits.
            string xmlElementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", xmlElementName);
            this.GetBimlAttributeFragment(builder);
            if ((includeDefaultNamespace == true))
            {
                // The namespace declaration is written only when the caller asks for it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // The element self-closes only when Name and Value are both null and the base reports
            // no children.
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
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written first, then Name, then Value, each one indent level deeper
            // than the element.
            bool canEmitFragment = base.GetBimlChildFragment(builder, indentCount);
            canEmitFragment = true;
            // Only null is skipped; an empty string is still written, as <Name></Name>, with its
            // text XML-escaped.
            if ((this.Name != null))
            {
                builder.AppendLine(indentCount, "<Name>{0}</Name>", UnencodedXml.EscapeXmlText(this.Name == null ? "" : this.Name.ToString()));
            }
            // Value is written after Name under the same null rule.
            if ((this.Value != null))
            {
                builder.AppendLine(indentCount, "<Value>{0}</Value>", UnencodedXml.EscapeXmlText(this.Value == null ? "" : this.Value.ToString()));
            }
            return canEmitFragment;
        }
        protected override bool HasAnyBimlChildNodes()
        {
            // The null checks here match those in GetBimlChildFragment, so an element that has
            // child content is never written as self-closing.
            return ((this.Name != null) 
                        || ((this.Value != null) 
                        || base.HasAnyBimlChildNodes()));
        }
    }
}
