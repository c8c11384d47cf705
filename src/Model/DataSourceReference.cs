/*
 * Models a Source element that carries an optional DataSourceViewID child and an xsi:type
 * attribute mapped to XsiSourceBindingType. Values arrive either from ParseAttribute and
 * ParseChild while XML is read, or from the property setters. The setters record an explicit-set
 * flag and a set count, and raise change notifications unless the global switch turns them off.
 * The same two properties then flow out as XML through GetBimlFragment, as JSON through GetJson,
 * into copies through DuplicateInto, and into comparisons through StructureEquals. Copying,
 * merging and incremental emission are not supported here and throw.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class DataSourceReference : AstNode
    {
        /// <summary>
        /// Backing value for DataSourceViewID; null means no DataSourceViewID child element is
        /// written.
        /// </summary>
        private string _dataSourceViewID;
        /// <summary>
        /// Raised by the setter once a differing value is assigned; nothing in this class resets
        /// it.
        /// </summary>
        private bool _isDataSourceViewIDExplicitlySet;
        /// <summary>
        /// Incremented on every setter call that passes the read-only check, even when the assigned
        /// value equals the current one.
        /// </summary>
        private int _countSetDataSourceViewID;
        /// <summary>
        /// Starts at the enum's zero value; the constructor does not apply
        /// XsiBindingTypeDefaultValue.
        /// </summary>
        private XsiSourceBindingType _xsiBindingType;
        private bool _isXsiBindingTypeExplicitlySet;
        private int _countSetXsiBindingType;
        /// <summary>
        /// Only drives the TemplateIcon16 notification raised by IsInBrokenLiveBimlScript.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        public DataSourceReference(IFrameworkItem parentItem)
          : base(parentItem)
        {
            // Runs the per-node initialization hook, which is empty for this type.
            this.InitializeAstNode();
        }

        #region IFrameworkItem Members

        [AstXNameBinding("DataSourceViewID", PropertyRole.Attribute, SchemaType.Xsd)]
        public string DataSourceViewID
        {
            get
            {
                return this._dataSourceViewID;
            }
            set
            {
                // On a read-only node the assignment is dropped without an exception, unless the
                // global override flag allows it.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDataSourceViewID++;
                    // With the change infrastructure disabled, the value is stored without any
                    // event, and the explicit flag is raised only when the value differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._dataSourceViewID != value)
                        {
                            this._isDataSourceViewIDExplicitlySet = true;
                        }

                        this._dataSourceViewID = value;
                    }
                    else
                    {
                        // Strings compare by value, so assigning an equal string raises no event
                        // and leaves the explicit flag as it was.
                        if (this._dataSourceViewID != value)
                        {
                            // The old value is captured before the field is overwritten so the
                            // change event can carry both values.
                            string oldValue = this._dataSourceViewID;
                            this._dataSourceViewID = value;
                            this._isDataSourceViewIDExplicitlySet = true;
                            this.VulcanOnPropertyChanged("DataSourceViewID", oldValue, this._dataSourceViewID);
                            // The notification target is optional; without one only the local
                            // property-changed event fires.
                            if (this.PropertyChangeNotificationTarget != null)
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSourceViewID"));
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Binds the xsi:type attribute, written as an expanded XML name, to this property.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2001/XMLSchema-instance}type", PropertyRole.Attribute, SchemaType.Resolver)]
        public XsiSourceBindingType XsiBindingType
        {
            get
            {
                return this._xsiBindingType;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetXsiBindingType++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // As with DataSourceViewID, the quiet path stores the value but marks it
                        // explicit only on a real change.
                        if (this._xsiBindingType != value)
                        {
                            this._isXsiBindingTypeExplicitlySet = true;
                        }

                        this._xsiBindingType = value;
                    }
                    else
                    {
                        if (this._xsiBindingType != value)
                        {
                            XsiSourceBindingType oldValue = this._xsiBindingType;
                            this._xsiBindingType = value;
                            this._isXsiBindingTypeExplicitlySet = true;
                            this.VulcanOnPropertyChanged("XsiBindingType", oldValue, this._xsiBindingType);
                            if (this.PropertyChangeNotificationTarget != null)
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiBindingType"));
                            }
                        }
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names other than the two local properties fall through to the base lookup;
            // XsiBindingType comes back boxed.
            switch (propertyName)
            {
                case "DataSourceViewID":
                    return DataSourceViewID;
                case "XsiBindingType":
                    return XsiBindingType;
            }
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Copying, merging and both incremental emission entry points always throw, so a copy of
        /// this node has to come from Duplicate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion

        #region Constructors

        private void InitializeAstNode()
        {
        }

        #endregion

        #region IFrameworkItem Members

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return this._isInBrokenLiveBimlScript;
            }

            set
            {
                // Only a real change raises events, and the notification target is told that
                // TemplateIcon16 changed rather than this property.
                if (this._isInBrokenLiveBimlScript != value)
                {
                    bool oldValue = this._isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, this._isInBrokenLiveBimlScript);
                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        #endregion

        public override string GetSchemaLocalName()
        {
            // Returns Source when the node is mapped under the Source property or has no mapping
            // property name; otherwise the base class chooses the element name.
            if (this.XmlMapping.PropertyName == "Source" || XmlMapping.PropertyName == null) { return "Source"; }
            if (this.XmlMapping.PropertyName == "Source" || XmlMapping.PropertyName == null) { return "Source"; }
            if (this.XmlMapping.PropertyName == "Source" || XmlMapping.PropertyName == null) { return "Source"; }
            return base.GetSchemaLocalName();

        }

        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Name binding below this node searches a single scope, the node's own ScopeBoundary.
            return new System.Collections.Generic.List<IScopeBoundary>() { this.ScopeBoundary };
        }

        public override IFrameworkItem Duplicate()
        {
            // Each shorter Duplicate overload funnels into the four-argument form: a missing
            // parent becomes the current ParentItem and a missing mapping starts as an empty
            // dictionary.
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call has to add an entry for this node to duplicateMapping; without one the
            // indexer on the next line throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom tests the target's runtime type, so subclasses of
            // DataSourceReference are accepted as targets.
            if ((targetItem == null) || (!typeof(DataSourceReference).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            DataSourceReference typedTargetItem = (DataSourceReference)targetItem;
            // Values go through the public setters, so a read-only target ignores them and a
            // writable one raises change events.
            typedTargetItem.DataSourceViewID = this.DataSourceViewID;
            typedTargetItem.XsiBindingType = this.XsiBindingType;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates a bare node under the given parent that keeps only the XML mapping names, so
            // it resolves to the same element name; property values are not copied.
            return new DataSourceReference(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // DataSourceViewID is written when set, or as a JSON null when includeNullValues is
            // on; for example, a null value with no leading comma and camelCaseNames off appends
            // "DataSourceViewID": null.
            if (((object)this.DataSourceViewID != null) || (includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSourceViewID" : "DataSourceViewID", this.DataSourceViewID == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.DataSourceViewID.ToString()) + "\"");
                // The flag is passed by ref, so the caller's next writer also knows a comma is
                // needed once any field has been written.
                includeLeadingComma = true;
            }
            // Skipped only when the value is the enum's zero member and defaults are not
            // requested; when written it is the quoted enum name.
            if ((this.XsiBindingType != (XsiSourceBindingType)0) || (includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiBindingType" : "XsiBindingType", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.XsiBindingType.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only plain names without a slash are matched locally; any path containing a slash
            // goes to the AstNode resolver.
            if (!(input.IndexOf("/", StringComparison.Ordinal) >= 0))
            {
                if (input == "DataSourceViewID") { return typeof(DataSourceReference).GetProperty("DataSourceViewID"); }
                if (input == "{http://www.w3.org/2001/XMLSchema-instance}type") { return typeof(DataSourceReference).GetProperty("XsiBindingType"); }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns an empty list because this level declares no parent properties.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            // A null or any object that is not a DataSourceReference compares unequal.
            DataSourceReference typedValue = value as DataSourceReference;
            return typedValue != null && this.StructureEquals(typedValue);
        }

        private bool StructureEquals(DataSourceReference value)
        {
            // Base structure is compared first and then both properties, so a mismatch anywhere
            // returns false before later checks run.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (this.DataSourceViewID != value.DataSourceViewID)
            {
                return false;
            }

            if (this.XsiBindingType != value.XsiBindingType)
            {
                return false;
            }

            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return @"DataSourceReference";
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

        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if (attribute.Name == "{http://www.w3.org/2001/XMLSchema-instance}type")
            {
                try
                {
                    // Enum.Parse ignores case here, so dsvtablebinding matches DsvTableBinding and
                    // numeric text is accepted too; an unknown or empty value throws, is caught,
                    // and leaves XsiBindingType at its previous value.
                    var typedValue = (XsiSourceBindingType)Enum.Parse(typeof(XsiSourceBindingType), attribute.Value, true);

                    this.XsiBindingType = typedValue;
                }
                catch (Exception)
                {
                }

                // The attribute is annotated with this node and the property name whether or not
                // parsing succeeded, so the XML attribute can be traced back to this node and
                // property.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsiBindingType");
                return;
            }

            // Any other attribute is handed to the base parser.
            base.ParseAttribute(attribute, context);
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // The child has to be in the language's default namespace; a DataSourceViewID element
            // in another namespace falls through to the base parser.
            if (child.Name == XName.Get("DataSourceViewID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // XElement.Value concatenates all descendant text, so an empty element yields an
                // empty string rather than null, and that empty value is still written back out
                // later.
                this.DataSourceViewID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("DataSourceViewID");
                return;
            }

            base.ParseChild(child, context);
        }

        public static string DataSourceViewIDDefaultValue
        {
            get
            {
                // Matches the field's initial null, so a freshly constructed node reports its
                // default.
                return null;
            }
        }

        public static XsiSourceBindingType XsiBindingTypeDefaultValue
        {
            get
            {
                return (XsiSourceBindingType.DsvTableBinding);
            }
        }

        /// <summary>
        /// Unknown names fall through to the AstNode defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "DataSourceViewID":
                    return DataSourceViewIDDefaultValue;
                case "XsiBindingType":
                    return XsiBindingTypeDefaultValue;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // A mismatched T throws InvalidCastException, and a null default cast to a value type
            // throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so the start tag and the end tag
            // always agree.
            var elementName = this.GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            // The engine namespace declaration is added only when the caller asks for it, for
            // example on the outermost fragment.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // Without child nodes a self-closing tag is written; otherwise children go one indent
            // level deeper before the end tag.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // The xsi:type attribute is omitted when the value is the enum's zero member, and its
            // text is attribute-escaped.
            if (this.XsiBindingType != default(XsiSourceBindingType))
            {
                builder.Append(" xsi:type=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.XsiBindingType.ToString()));
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool retValue = base.GetBimlChildFragment(builder, indentCount);

            retValue = true;
            // An empty string still produces a DataSourceViewID element; only null leaves it out.
            if (this.DataSourceViewID != null)
            {
                builder.AppendLine(indentCount, "<DataSourceViewID>{0}</DataSourceViewID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DataSourceViewID == null ? string.Empty : this.DataSourceViewID.ToString()));
            }

            return retValue;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Kept in step with GetBimlChildFragment: a non-null DataSourceViewID makes
            // GetBimlFragment write the open and close form.
            return this.DataSourceViewID != null || base.HasAnyBimlChildNodes();
        }
    }
}
