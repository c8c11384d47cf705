#pragma warning disable 108
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;
    
    
    /// <summary>
    /// A data binding that names a table and a column by ID. Both values are strings marked as
    /// schema references. They are parsed from and written back as child elements rather than
    /// attributes, and both default to null.
    /// </summary>
    public class ColumnBinding : DataBinding
    {
        
        private System.String _tableID;

        /// <summary>
        /// Set only when an assignment actually changes the value, so assigning the current value
        /// again leaves it false.
        /// </summary>
        private bool _isTableIDExplicitlySet;

        /// <summary>
        /// Counts every assignment that passes the read-only check, including ones that leave the
        /// value unchanged. Two writes of the same ID give a count of 2 and raise no change event.
        /// </summary>
        private int _countSetTableID;

        private System.String _columnID;

        private bool _isColumnIDExplicitlySet;

        private int _countSetColumnID;

        /// <summary>
        /// Initializes a new instance of the ColumnBinding class.
        /// </summary>
        /// <param name="parentItem">Parent item.</param>
        public ColumnBinding(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // This type has no extra node state, so the call does nothing.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// The TableID property provides access to an instance of the System.String type.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("TableID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Reference, false)]
        public System.String TableID
        {
            get
            {
                return this._tableID;
            }
            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // dropped with no error, no count and no event.
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems==true) || (this.IsAstNodeReadOnly==false)))
                {
                    // The count rises before the equality test, so it tracks attempts rather than
                    // changes.
                    this._countSetTableID = (this._countSetTableID + 1);
                    // With the change infrastructure disabled, the value is stored directly and no
                    // event or notification is raised. The explicit-set flag still follows the
                    // same change rule.
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure==true))
                    {
                        // String inequality compares contents ordinally, so "Sales" and "sales"
                        // differ and null differs from an empty string.
                        if ((this._tableID != value))
                        {
                            this._isTableIDExplicitlySet = true;
                        }
                        this._tableID = value;
                        return;
                    }
                    if ((this._tableID != value))
                    {
                        // The old value must be read before the field is overwritten so the change
                        // event can report both.
                        System.String oldValue = this._tableID;
                        this._tableID = value;
                        this._isTableIDExplicitlySet = true;
                        // The field is updated before handlers run, so a handler reading TableID
                        // sees the new value.
                        this.VulcanOnPropertyChanged("TableID", oldValue, this._tableID);
                        // A notification target is optional; without one, only the
                        // property-changed event fires.
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TableID"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The ColumnID property provides access to an instance of the System.String type.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("ColumnID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Reference, false)]
        public System.String ColumnID
        {
            get
            {
                return this._columnID;
            }
            set
            {
                if (((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems==true) || (this.IsAstNodeReadOnly==false)))
                {
                    // Same rules as TableID: attempts are counted, and the flag and events follow
                    // only a real change.
                    this._countSetColumnID = (this._countSetColumnID + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure==true))
                    {
                        if ((this._columnID != value))
                        {
                            this._isColumnIDExplicitlySet = true;
                        }
                        this._columnID = value;
                        return;
                    }
                    if ((this._columnID != value))
                    {
                        System.String oldValue = this._columnID;
                        this._columnID = value;
                        this._isColumnIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ColumnID", oldValue, this._columnID);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ColumnID"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The GetPropertyValue method retrieves an instance of the System.Object bound to the specified property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>An instance of the System.Object type.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched exactly and case-sensitively. Anything else, including "tableID",
            // goes to the base class.
            if ((propertyName == "TableID"))
            {
                return this.TableID;
            }
            if ((propertyName == "ColumnID"))
            {
                return this.ColumnID;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// The CopyFrom method overwrites the collections on this element with the collections from the specified element.
        /// </summary>
        /// <param name="frameworkItem">Framework item.</param>
        /// <param name="unboundReferences">Unbound references.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws NotImplementedException. MergeFrom, EmitXmlForAction and
            // EmitXmlForProperty below behave the same way.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        /// <summary>
        /// The MergeFrom method merges this element with the specified element.
        /// </summary>
        /// <param name="frameworkItem">Framework item.</param>
        /// <param name="unboundReferences">Unbound references.</param>
        /// <param name="mergeBoundXObjects">Merge bound X objects.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// The EmitXmlForAction method appends XML for the specified action to an XML string builder.
        /// </summary>
        /// <param name="action">Action.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// The EmitXmlForProperty method emits the current value appended to an XML string builder.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="index">Index.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Initializes the AST node state.
        /// </summary>
        private void InitializeAstNode()
        {
        }
        
        /// <summary>
        /// References from this binding are resolved only within its own scope boundary. A new list
        /// is built on each call.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            return new System.Collections.Generic.List<IScopeBoundary>()
            {
                this.ScopeBoundary
            };
        }
        
        /// <summary>
        /// The Duplicate method creates a copy of the current item and its sub-ast.
        /// </summary>
        /// <returns>An instance of the Ixvatro.Flow.FlowFramework.Model.IFrameworkItem type.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }
        
        /// <summary>
        /// The Duplicate method creates a copy of the current item and its sub-ast.
        /// </summary>
        /// <param name="duplicateMapping">Duplicate mapping.</param>
        /// <returns>An instance of the Ixvatro.Flow.FlowFramework.Model.IFrameworkItem type.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// The Duplicate method creates a copy of the current item and its sub-ast.
        /// </summary>
        /// <param name="parentItem">Parent item.</param>
        /// <returns>An instance of the Ixvatro.Flow.FlowFramework.Model.IFrameworkItem type.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // A fresh mapping on each call means items from earlier duplications are never reused.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// The Duplicate method creates a copy of the current item and its sub-ast.
        /// </summary>
        /// <param name="parentItem">Parent item.</param>
        /// <param name="duplicateMapping">Duplicate mapping.</param>
        /// <returns>An instance of the Ixvatro.Flow.FlowFramework.Model.IFrameworkItem type.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills the mapping from source items to their duplicates. The next line reads the
            // entry for this item with the dictionary indexer, which throws KeyNotFoundException
            // if no entry was added.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// The Duplicate method creates a copy of the current item and its sub-ast into the target.
        /// </summary>
        /// <param name="targetItem">Target item.</param>
        /// <param name="duplicateMapping">Duplicate mapping.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied first and the type check follows. A null target, or one that is
            // not a ColumnBinding or a subclass of it, raises ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(ColumnBinding).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ColumnBinding copyTarget = ((ColumnBinding)(targetItem));
            // Values go through the setters, so a read-only target without the global override
            // keeps its old values. The target's explicit-set flags are raised only where the
            // values differ.
            copyTarget.TableID = this.TableID;
            copyTarget.ColumnID = this.ColumnID;
        }
        
        /// <summary>
        /// The DuplicateHusk method creates a shallow copy of the current item.
        /// </summary>
        /// <param name="parentItem">Parent item.</param>
        /// <returns>An instance of the Ixvatro.Flow.FlowFramework.Model.IFrameworkItem type.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Only the XML mapping names are carried over. TableID and ColumnID stay null until
            // DuplicateInto fills them.
            ColumnBinding node = new ColumnBinding(parentItem);
            node.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            node.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return node;
        }
        
        /// <summary>
        /// The GetJson method creates a JSON representation of an AST element.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <param name="includeLeadingComma">Include leading comma.</param>
        /// <param name="includeGuid">Include GUID.</param>
        /// <param name="includeScopedName">Include scoped name.</param>
        /// <param name="camelCaseNames">Camel case names.</param>
        /// <param name="includeObjectType">Include object type.</param>
        /// <param name="includeDefaultValues">Include default values.</param>
        /// <param name="includeNullValues">Include null values.</param>
        /// <param name="includeEmptyCollections">Include empty collections.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its members first and may set includeLeadingComma, which chains the
            // commas. With no base output and IDs "T1" and "C1", the text is "TableID":
            // "T1","ColumnID": "C1".
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null ID is left out unless includeNullValues is true, in which case it is written
            // as the JSON literal null.
            if ((((this.TableID != null) 
                        || includeNullValues) 
                        == true))
            {
                // Invariant culture keeps the output independent of the thread culture. The value
                // is escaped and quoted, and the name becomes tableID when camel case is
                // requested.
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", ((includeLeadingComma == true) ? "," : string.Empty), ((camelCaseNames == true) ? "tableID" : "TableID"), ((this.TableID == null) ? "null" : ("\"" + this.TableID.ToString().JsonEscape() + "\"")));
                includeLeadingComma = true;
            }
            if ((((this.ColumnID != null) 
                        || includeNullValues) 
                        == true))
            {
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}\"{1}\": {2}", ((includeLeadingComma == true) ? "," : string.Empty), ((camelCaseNames == true) ? "columnID" : "ColumnID"), ((this.ColumnID == null) ? "null" : ("\"" + this.ColumnID.ToString().JsonEscape() + "\"")));
                includeLeadingComma = true;
            }
        }
        
        /// <summary>
        /// The GetReflectionInfoFromXmlParsePath method retrieves the associated reflected property and related metadata from a given XML parse path.
        /// </summary>
        /// <param name="input">Input.</param>
        /// <returns>An instance of the System.Reflection.ICustomAttributeProvider type.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single path segment can name a property of this type. Paths with a slash, and
            // unknown names, go to the base class. A null input throws NullReferenceException.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0))
            {
                if ((input == "TableID"))
                {
                    return typeof(ColumnBinding).GetProperty("TableID");
                }
                if ((input == "ColumnID"))
                {
                    return typeof(ColumnBinding).GetProperty("ColumnID");
                }
            }
            return DataBinding.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// The GetPotentialParentProperties method returns a list of potential parent properties.
        /// </summary>
        /// <returns>An enumeration of System.Reflection.PropertyInfo objects.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new empty list on every call.
            return new System.Collections.Generic.List<PropertyInfo>(new PropertyInfo[0]);
        }
        
        /// <summary>
        /// The StructureEquals method compares two objects for structural equivalence.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>A value of true if the two items are structurally equivalent; otherwise, false.</returns>
        public override bool StructureEquals(object value)
        {
            // Null and objects of any other type are never structurally equal; subclasses of
            // ColumnBinding pass the cast.
            ColumnBinding target = (value as ColumnBinding);
            return ((target != null) 
                        && this.StructureEquals(target));
        }
        
        /// <summary>
        /// The StructureEquals method compares two objects for structural equivalence.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>A value of true if the two items are structurally equivalent; otherwise, false.</returns>
        private bool StructureEquals(ColumnBinding value)
        {
            // Base members are compared first. The IDs then use ordinal string equality, under
            // which two nulls are equal.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.TableID != value.TableID))
            {
                return false;
            }
            if ((this.ColumnID != value.ColumnID))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Friendly type name static.
        /// </summary>
        /// <value>An instance of the System.String type.</value>
        public static System.String FriendlyTypeNameStatic
        {
            get
            {
                // FriendlyTypeName returns this same literal for every instance.
                return "ColumnBinding";
            }
        }
        
        /// <summary>
        /// Friendly type name.
        /// </summary>
        /// <value>An instance of the System.String type.</value>
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return ColumnBinding.FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>
        /// The ParseChild method parses a child of an element.
        /// </summary>
        /// <param name="child">Child.</param>
        /// <param name="context">Context.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Only elements in the language's default XML namespace are recognised here. Value
            // joins all descendant text, so an empty element gives an empty string, not null. A
            // repeated element overwrites the earlier value.
            if ((child.Name == XName.Get("ColumnID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.ColumnID = child.Value;
                // The element is annotated with this item and the property name, linking the XML
                // back to the model value.
                child.AddAnnotation(this);
                child.AddAnnotation("ColumnID");
                return;
            }
            if ((child.Name == XName.Get("TableID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                this.TableID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("TableID");
                return;
            }
            base.ParseChild(child, context);
        }

        /// <summary>
        /// The null default matches the field's initial value, so an unset ID equals the default.
        /// </summary>
        public static System.String TableIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        public static System.String ColumnIDDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "TableID"))
            {
                return ColumnBinding.TableIDDefaultValue;
            }
            if ((propertyName == "ColumnID"))
            {
                return ColumnBinding.ColumnIDDefaultValue;
            }
            return DataBinding.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Casting a null default to a non-nullable value type throws NullReferenceException. For
        /// string and other reference types the result is null.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(ColumnBinding.GetDefaultValue(propertyName)));
        }
        
        /// <summary>
        /// Produce a Biml fragment representation of the object.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <param name="indentCount">Indent count.</param>
        /// <param name="includeDefaultNamespace">Include default namespace.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from the schema, not from FriendlyTypeName.
            string element = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {
                        element});
            this.GetBimlAttributeFragment(builder);
            if ((includeDefaultNamespace == true))
            {
                // Writes the Analysis Services engine namespace as the default namespace only when
                // requested.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // The element self-closes when there are no child nodes. This check must stay in step
            // with GetBimlChildFragment, or an element could open and close with nothing between.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the element.
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", new object[] {
                        element});
        }
        
        /// <summary>
        /// Provides a method for other items to over-ride that allows us to produce different behavior in subclasses while inheriting all of the base implementations.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <param name="indentCount">Indent count.</param>
        /// <returns>A value of true if the call was successful; otherwise, false.</returns>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool result = base.GetBimlChildFragment(builder, indentCount);
            // The base result is discarded, so this override always returns true.
            result = true;
            // A null ID is omitted, but an empty string still produces an empty TableID element.
            // The text is XML-escaped.
            if ((this.TableID != null))
            {
                builder.AppendLine(indentCount, "<TableID>{0}</TableID>", new object[] {
                            ((this.TableID == null) ? string.Empty : UnencodedXml.EscapeXmlText(this.TableID.ToString()))});
            }
            if ((this.ColumnID != null))
            {
                builder.AppendLine(indentCount, "<ColumnID>{0}</ColumnID>", new object[] {
                            ((this.ColumnID == null) ? string.Empty : UnencodedXml.EscapeXmlText(this.ColumnID.ToString()))});
            }
            return result;
        }
        
        /// <summary>
        /// Encapsulates the logic of checking whether any of the properties of the object indicates that it should be rendered as a complex object and not a scalar value.
        /// </summary>
        /// <returns>A value of true if the call was successful; otherwise, false.</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // Any non-null ID, even an empty string, forces the element to be written with
            // children instead of self-closing.
            return ((((this.TableID != null) 
                        || (this.ColumnID != null)) 
                        || base.HasAnyBimlChildNodes()) 
                        == true);
        }
    }
}
