/*
 * Models a data binding that carries a cube ID, a cube dimension ID, an attribute ID and a binding
 * Type, reads them from XML child elements, and writes them back out as a markup fragment or as
 * JSON. Every setter applies the same read-only guard, counts each accepted assignment and raises
 * change notifications, and Validate relies on the Type count to decide whether Type was supplied.
 * The Duplicate overloads all funnel into one that gets the target from SymbolTable and then
 * copies the four values through DuplicateInto. Name-based lookups for values, defaults and
 * reflection info handle these four properties and pass any other name to DataBinding. Copying,
 * merging and incremental XML emission are not supported and throw.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Reflection;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using System.Collections.Generic;
    using Ixvatro.Flow.FlowFramework.Engine;
    using System.ComponentModel;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Utility.ComponentModel;
    using System.Xml.Linq;
    using System.Text;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using System.Runtime.InteropServices;
    using Ixvatro.Biml.SsasEmitter;
    
    public class CubeAttributeBinding : DataBinding
    {
        /// <summary>
        /// InitializeAstNode has an empty body, so a new instance starts with all three IDs null
        /// and Type at its enum zero value, with every set count at 0.
        /// </summary>
        public CubeAttributeBinding(IFrameworkItem parentItem):
                base(parentItem)
        {
            this.InitializeAstNode();
        }
        
        [AstXNameBinding("CubeID", Role=PropertyRole.Value, Type=SchemaType.Attribute)]
        public string CubeID
        {
            get
            {
                return this._cubeID;
            }
            set
            {
                // An assignment is accepted only if the global override is on or this node is not
                // read-only. Otherwise it is dropped without error and the set count does not
                // move.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    // The count goes up on every accepted assignment, even when the value is
                    // unchanged. Setting "C1" twice leaves the count at 2 but raises one change
                    // notification.
                    this._countSetCubeID = (this._countSetCubeID + 1);
                    // With the change infrastructure turned off globally, the value is stored and
                    // marked explicitly set if it differs, and no notification is raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._cubeID != value))
                        {
                            this._isCubeIDExplicitlySet = true;
                        }
                        this._cubeID = value;
                        return;
                    }
                    // On the normal path only a real change is stored. The property-changed hook
                    // gets the old and new values, and then the notification target is told, if
                    // one is attached.
                    if ((this._cubeID != value))
                    {
                        string __oldValue = this._cubeID;
                        this._cubeID = value;
                        this._isCubeIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CubeID", __oldValue, this._cubeID);
                        PropertyChangedEventArgs eventArgs11 = new PropertyChangedEventArgs("CubeID");
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, eventArgs11);
                        }
                    }
                }
            }
        }
        [AstXNameBinding("CubeDimensionID", Role=PropertyRole.Value, Type=SchemaType.Attribute)]
        public string CubeDimensionID
        {
            get
            {
                return this._cubeDimensionID;
            }
            set
            {
                // Follows the same guard, counting and notification sequence as CubeID.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    this._countSetCubeDimensionID = (this._countSetCubeDimensionID + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._cubeDimensionID != value))
                        {
                            this._isCubeDimensionIDExplicitlySet = true;
                        }
                        this._cubeDimensionID = value;
                        return;
                    }
                    if ((this._cubeDimensionID != value))
                    {
                        string __oldValue = this._cubeDimensionID;
                        this._cubeDimensionID = value;
                        this._isCubeDimensionIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CubeDimensionID", __oldValue, this._cubeDimensionID);
                        PropertyChangedEventArgs eventArgs47 = new PropertyChangedEventArgs("CubeDimensionID");
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, eventArgs47);
                        }
                    }
                }
            }
        }
        [AstXNameBinding("AttributeID", Role=PropertyRole.Value, Type=SchemaType.Attribute)]
        public string AttributeID
        {
            get
            {
                return this._attributeID;
            }
            set
            {
                // Follows the same guard, counting and notification sequence as CubeID.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    this._countSetAttributeID = (this._countSetAttributeID + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._attributeID != value))
                        {
                            this._isAttributeIDExplicitlySet = true;
                        }
                        this._attributeID = value;
                        return;
                    }
                    if ((this._attributeID != value))
                    {
                        string __oldValue = this._attributeID;
                        this._attributeID = value;
                        this._isAttributeIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeID", __oldValue, this._attributeID);
                        PropertyChangedEventArgs eventArgs65 = new PropertyChangedEventArgs("AttributeID");
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, eventArgs65);
                        }
                    }
                }
            }
        }
        [AstXNameBinding("Type", Role=PropertyRole.Value, Type=SchemaType.Attribute)]
        public CubeAttributeBindingType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    // Validate reads this count, so any accepted assignment satisfies it,
                    // including one from ParseChild or DuplicateInto, and even one that sets the
                    // zero value.
                    this._countSetType = (this._countSetType + 1);
                    // On this disabled path the first-set flag stays false, so a later assignment
                    // made with events enabled still counts as the first one.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._type = value;
                        return;
                    }
                    // Type has no explicitly-set flag. Instead, the first accepted assignment
                    // always notifies, even when it equals the current zero value, and later
                    // assignments notify only on a real change.
                    if ((((this._type == value) 
                                == false) || (this.__isNotFirstSet__type == false)))
                    {
                        this.__isNotFirstSet__type = true;
                        CubeAttributeBindingType __oldValue = this._type;
                        this._type = value;
                        this.VulcanOnPropertyChanged("Type", __oldValue, this._type);
                        PropertyChangedEventArgs eventArgs81 = new PropertyChangedEventArgs("Type");
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, eventArgs81);
                        }
                    }
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched exactly and case-sensitively, and any other name is resolved by
            // the base class.
            if ((propertyName == "CubeID"))
            {
                return this.CubeID;
            }
            if ((propertyName == "CubeDimensionID"))
            {
                return this.CubeDimensionID;
            }
            if ((propertyName == "AttributeID"))
            {
                return this.AttributeID;
            }
            if ((propertyName == "Type"))
            {
                return this.Type;
            }
            return base.GetPropertyValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Copy, merge and both incremental emission overrides always throw, so callers must
            // use Duplicate to copy this item.
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support object copying.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, [Optional, DefaultParameterValue(true)] bool mergeBoundXObjects)
        {
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support object merging.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        private void InitializeAstNode()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // The check is whether Type was ever accepted by its setter, not what value it holds.
            // A Type element that fails to parse leaves the count at 0, so this reports the
            // Required error.
            if ((this._countSetType < 1))
            {
                validationReporter.Report(@this:this, "Type", Ixvatro.Flow.FlowFramework.Model.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.Required, string.Format("Required property \'{0}\' was not supplied for \'{1}\'.", "Type", this.ItemLabel), "Supply a value for \'Type\'.");
            }
        }
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The result always holds exactly one entry: this item's own ScopeBoundary.
            List<IScopeBoundary> result = new List<IScopeBoundary>();
            result.Add(this.ScopeBoundary);
            return result;
        }
        public override IFrameworkItem Duplicate()
        {
            // The parameterless and mapping-only overloads reuse the current parent, so the copy
            // is attached under the same parent as the source.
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
            // SymbolTable is expected to add an entry for this item to the mapping. If it does
            // not, the dictionary indexer on the next line throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check, so it has already been applied when a
            // wrong target type leads to the exception. Subclasses of this type are accepted as
            // targets.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(CubeAttributeBinding).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            CubeAttributeBinding target = ((CubeAttributeBinding)(targetItem));
            // Values are copied through the target's setters, so the target's read-only guard
            // applies. Its set counts rise too, which lets the copy pass Validate on Type.
            target.CubeID = this.CubeID;
            target.CubeDimensionID = this.CubeDimensionID;
            target.AttributeID = this.AttributeID;
            target.Type = this.Type;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk is a fresh instance under the given parent that carries only the XML mapping
            // names and none of the four property values.
            CubeAttributeBinding husk = new CubeAttributeBinding(parentItem);
            husk.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return husk;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, [Optional, DefaultParameterValue(false)] bool includeScopedName, [Optional, DefaultParameterValue(true)] bool camelCaseNames, [Optional, DefaultParameterValue(false)] bool includeObjectType, [Optional, DefaultParameterValue(false)] bool includeDefaultValues, [Optional, DefaultParameterValue(true)] bool includeNullValues, [Optional, DefaultParameterValue(false)] bool includeEmptyCollections)
        {
            // The base writes its members first. includeLeadingComma is passed by reference so
            // that each appended member knows whether it needs a comma before it and sets the flag
            // for the next one.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null string is skipped unless includeNullValues is set, in which case it is
            // written as a bare null. With camelCaseNames and CubeID "C1" after an earlier member,
            // this appends ,"cubeID": "C1".
            if (((this.CubeID != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "cubeID" : "CubeID"), (this.CubeID == null) ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.CubeID.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (((this.CubeDimensionID != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "cubeDimensionID" : "CubeDimensionID"), (this.CubeDimensionID == null) ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.CubeDimensionID.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (((this.AttributeID != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "attributeID" : "AttributeID"), (this.AttributeID == null) ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.AttributeID.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Type is skipped when it holds the enum's zero value unless includeDefaultValues is
            // set. It is always written as its quoted enum name, never as a number.
            if (((this.Type != 0) 
                        || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "type" : "Type"), "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Type.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Any path that contains a slash goes straight to the base lookup. Only the four exact
            // property names are resolved here.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0))
            {
                if ((input == "CubeID"))
                {
                    return typeof(CubeAttributeBinding).GetProperty("CubeID");
                }
                if ((input == "CubeDimensionID"))
                {
                    return typeof(CubeAttributeBinding).GetProperty("CubeDimensionID");
                }
                if ((input == "AttributeID"))
                {
                    return typeof(CubeAttributeBinding).GetProperty("AttributeID");
                }
                if ((input == "Type"))
                {
                    return typeof(CubeAttributeBinding).GetProperty("Type");
                }
            }
            return DataBinding.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The list is always empty, so no property of another type is offered as a parent for
            // this item.
            List<PropertyInfo> properties = new List<PropertyInfo> {  };
            return properties;
        }
        public override bool StructureEquals(object value)
        {
            // Null, or a value of an unrelated type, compares as not equal before any member is
            // looked at.
            CubeAttributeBinding typedValue = (value as CubeAttributeBinding);
            if ((typedValue == null))
            {
                return false;
            }
            return StructureEquals(typedValue);
        }
        private bool StructureEquals(CubeAttributeBinding value)
        {
            // Equality needs the base structure to match and then all four values to match, using
            // ordinary string equality for the IDs.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((value.CubeID != this.CubeID))
            {
                return false;
            }
            if ((value.CubeDimensionID != this.CubeDimensionID))
            {
                return false;
            }
            if ((value.AttributeID != this.AttributeID))
            {
                return false;
            }
            if ((value.Type != this.Type))
            {
                return false;
            }
            return true;
        }
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "CubeAttributeBinding";
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Children are matched by local name in the language's default XML namespace. Each
            // match goes through the normal setter, so the read-only guard applies, and the
            // element is annotated with this item and the property name.
            if ((child.Name == XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.AttributeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeID");
                return;
            }
            if ((child.Name == XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.CubeDimensionID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeDimensionID");
                return;
            }
            if ((child.Name == XName.Get("CubeID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.CubeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeID");
                return;
            }
            if ((child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace)))
            {
                CubeAttributeBindingType parsedEnumValue;
                try
                {
                    // Parsing ignores case, so "all" is read as All. Enum.Parse also accepts
                    // numeric text. Any parse failure is swallowed, which leaves Type unassigned
                    // and its count unchanged.
                    parsedEnumValue = ((CubeAttributeBindingType)(Enum.Parse(typeof(CubeAttributeBindingType), child.Value, true)));
                    this.Type = parsedEnumValue;
                }
                catch (Exception)
                {
                }
                // The element is annotated whether or not its value parsed, so it is still tied to
                // this item and to Type.
                child.AddAnnotation(this);
                child.AddAnnotation("Type");
                return;
            }
            // Children with any other name are handed to the base parser.
            base.ParseChild(child, context);
        }
        public static string CubeIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static string CubeDimensionIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static string AttributeIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static CubeAttributeBindingType TypeDefaultValue
        {
            get
            {
                // Unknown names given to GetDefaultValue receive nothing from here. This value is
                // what that lookup reports for Type.
                return CubeAttributeBindingType.All;
            }
        }
        /// <summary>
        /// The three IDs default to null, and a name not handled here falls through to
        /// DataBinding's defaults.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "CubeID"))
            {
                return CubeIDDefaultValue;
            }
            if ((propertyName == "CubeDimensionID"))
            {
                return CubeDimensionIDDefaultValue;
            }
            if ((propertyName == "AttributeID"))
            {
                return AttributeIDDefaultValue;
            }
            if ((propertyName == "Type"))
            {
                return TypeDefaultValue;
            }
            return DataBinding.GetDefaultValue(propertyName);
        }
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The boxed default is cast directly, so asking for Type with a type argument other
            // than CubeAttributeBindingType throws InvalidCastException.
            return ((T)(GetDefaultValue(propertyName)));
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, [Optional, DefaultParameterValue(true)] bool includeDefaultNamespace)
        {
            // The element opens with the schema local name and its attributes, followed by the
            // fixed default namespace when requested.
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {
                    schemaLocalName});
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // HasAnyBimlChildNodes always returns true here, so the self-closing branch is never
            // taken. Child elements and a closing tag are always written one indent level deeper.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", new object[] {
                    schemaLocalName});
        }
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            // Whatever the base reports is replaced with true, because the Type element below is
            // always written.
            bool result = base.GetBimlChildFragment(builder, indentCount);
            result = true;
            // ID elements are written only for non-null values, with their text escaped for XML.
            if ((this.CubeID != null))
            {
                builder.AppendLine(indentCount, "<CubeID>{0}</CubeID>", new object[] {
                        Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(((this.CubeID == null) ? string.Empty : this.CubeID.ToString()))});
            }
            if ((this.CubeDimensionID != null))
            {
                builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", new object[] {
                        Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(((this.CubeDimensionID == null) ? string.Empty : this.CubeDimensionID.ToString()))});
            }
            if ((this.AttributeID != null))
            {
                builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", new object[] {
                        Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(((this.AttributeID == null) ? string.Empty : this.AttributeID.ToString()))});
            }
            // Unlike the JSON output, Type is written unconditionally, even if it was never set
            // and still holds its zero value.
            builder.AppendLine(indentCount, "<Type>{0}</Type>", new object[] {
                    Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Type.ToString())});
            return result;
        }
        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }
        private string _cubeID;
        /// <summary>
        /// The explicitly-set flags are only ever set to true, and only by the setters when a value
        /// actually changes.
        /// </summary>
        private bool _isCubeIDExplicitlySet;
        private int _countSetCubeID;
        private string _cubeDimensionID;
        private bool _isCubeDimensionIDExplicitlySet;
        private int _countSetCubeDimensionID;
        private string _attributeID;
        private bool _isAttributeIDExplicitlySet;
        private int _countSetAttributeID;
        private CubeAttributeBindingType _type;
        /// <summary>
        /// This flag stays false until the first accepted Type assignment on the notifying path,
        /// which forces that assignment to notify.
        /// </summary>
        private bool __isNotFirstSet__type;
        /// <summary>
        /// Validate checks only this count to decide whether Type was supplied.
        /// </summary>
        private int _countSetType;
    }
}
