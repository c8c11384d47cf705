namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;

    /// <summary>
    /// The Name and value pair of the mining parameter
    /// </summary>
    public class MiningModelAlgorithmParameter : AstNode
    {

        /// <summary>
        ///  Name
        /// </summary>
        private string _name;

        /// <summary>
        ///  Name IsNameExplicitlySet
        /// </summary>
        private bool _isNameExplicitlySet;

        /// <summary>
        ///  Name places where set has been called
        /// </summary>
        private int _countSetName;

        /// <summary>
        /// Function Parameter Value
        /// </summary>
        private MiningModelAlgorithmParameterValue _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="MiningModelAlgorithmParameter"/> class.
        /// </summary>
        /// <param name="parentItem">The parent of this object.</param>
        public MiningModelAlgorithmParameter(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Gets or sets the Name of the member. The pair of name and value are derived from the target items metadata.
        /// </summary>
        [AstXNameBinding("Name", PropertyRole.Input, SchemaType.Element)]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // If already locked, don't allow any further modifications.  See [BIDSFW:4874]
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems &&
                    IsAstNodeReadOnly)
                {
                    return;
                }

                // The count goes up on every assignment that gets past the read-only check, even
                // when the value is unchanged, so it counts setter calls rather than changes.
                _countSetName++;

                // Disable all eventing if the mode is enabled.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // In this mode Name is stored without raising any event, but it is still
                    // marked as explicitly set only when the value actually differs.
                    if (_name != value)
                    {
                        _isNameExplicitlySet = true;
                    }

                    _name = value;
                    return;
                }

                if (_name != value)
                {
                    var oldValue = _name;
                    _name = value;
                    _isNameExplicitlySet = true;
                    this.VulcanOnPropertyChanged("Name", oldValue, _name);
                    // ScopedName and ItemLabel notifications are raised together with Name, so
                    // listeners on those labels refresh after a rename.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                    }
                }
            }

        }

        /// <summary>
        /// Gets or sets the Value of the member. The pair of name and value are derived from the target items metadata.
        /// </summary>
        [AstXNameBinding("Value", PropertyRole.Input, SchemaType.Element)]
        public MiningModelAlgorithmParameterValue Value
        {
            get
            {
                return _value;
            }

            set
            {
                // If already locked, don't allow any further modifications.  See [BIDSFW:4874]
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems &&
                    IsAstNodeReadOnly)
                {
                    return;
                }

                // Disable all eventing if the mode is enabled.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        // In this mode the new value is stored without having its
                        // XmlMapping.PropertyName set to "Value", unlike the evented path below.
                        _value = value;
                        return;
                }

                if (_value != value)
                {
                    var oldValue = _value;
                    _value = value;
                    // Null is a legal value, so the mapping is only stamped on a non-null node.
                    // The stamp makes the child map back to the Value property.
                    if (_value != null)
                    {
                        _value.XmlMapping.PropertyName = "Value";
                    }

                    this.VulcanOnPropertyChanged("Value", oldValue, _value);
                    if (PropertyChangeNotificationTarget != null)
                    {
                           PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of from a provided property on this AST node.
        /// </summary>
        /// <param name="propertyName">The name of the property to access.</param>
        /// <returns>The value of that property</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Name")
            {
                return this.Name;
            }

            if (propertyName == "Value")
            {
                return this.Value;
            }

            // Only Name and Value are resolved here. Any other property name is answered by the
            // base class.
            return base.GetPropertyValue(propertyName);
        }

        #region Disable AST Node Methods To Improve Load Performance

        /// <summary>
        /// Copies framework item fields into this framework item if types are compatible.  Only
        /// valid for interactive languages.  No other language can manipulate framework items in
        /// this way so if this method is called the language doesn't support it.  This is called
        /// after source to target graph mapping so that any framework item references can be copied
        /// without the original framework item.
        /// </summary>
        /// <param name="frameworkItem">The framework item we are copying from.</param>
        /// <param name="unboundReferences">The list of unbound references to append to.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // This always throws, so callers must not attempt copying for this language.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merge framework item fields into this framework item if types are compatible.  Only
        /// valid for interactive languages.  No other language can manipulate framework items in
        /// this way so if this method is called the language doesn't support it.  This is called
        /// after source to target graph mapping so that any framework item references can be copied
        /// without the original framework item.
        /// </summary>
        /// <param name="frameworkItem">The framework item we are merging from.</param>
        /// <param name="unboundReferences">The list of unbound references to append to.</param>
        /// <param name="mergeBoundXObjects">
        /// Whether or not to merge references to existing XObject nodes or to always assign them
        /// to the input node references.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // This always throws, so callers must not attempt merging for this language.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Notification for auto-generated assemblies.  Always throws NotImplementedException for interactive.
        /// </summary>
        /// <param name="action">The action to base the event upon.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // This always throws, so incremental XML emission cannot be driven through this node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Notification for auto-generated assemblies.  Always throws NotImplementedException for interactive.
        /// </summary>
        /// <param name="propertyName">The name of the property the event applies to.</param>
        /// <param name="index">The index in the collection to iterate for changes.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // This always throws for the same reason as EmitXmlForAction.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion

        /// <summary>
        /// Performs initialization of the AstNode.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Get all AstNode objects defined directly by this item.
        /// </summary>
        /// <returns>A collection of framework items defined by the item.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            // Only Value is a child node here, since Name is a plain string. Base nodes come first
            // in the collection.
            if (_value != null) { nodes.Add(_value); }
            return nodes;
        }

        /// <summary>
        /// Gets the local name of the corresponding Analysis Services Markup Language (XMLA) Schema element.
        /// </summary>
        /// <returns>The local name of the corresponding XMLA element.</returns>
        public override string GetSchemaLocalName()
        {
            // Inside the AlgorithmParameters collection the element is written as the singular
            // "AlgorithmParameter". Any other placement uses the base name.
            if (this.XmlMapping.PropertyName == "AlgorithmParameters")
            {
                return "AlgorithmParameter";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a collection of all scope boundary frameworkItems that this element may be bound to.
        /// </summary>
        /// <returns>List of scope frame work items.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The only boundary offered for binding is this node's own ScopeBoundary.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        /// <summary>
        /// Create a duplicate of the current node with a new parent item.  The duplicate will also
        /// have a copy of the user notes and a reference to the original node's definition.
        /// </summary>
        /// <returns>An exact but deep copy of the current node.</returns>
        public override IFrameworkItem Duplicate()
        {
            // This keeps the current parent and starts with an empty duplicate mapping through the
            // overload chain.
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Create a duplicate of the current node with a new parent item.  The duplicate will also
        /// have a copy of the user notes and a reference to the original node's definition.  During
        /// the duplication each child creates an entry in the provided dictionary tying the source
        /// object to the duplicate so that reference mappings can be updated appropriately.
        /// </summary>
        /// <param name="duplicateMapping">A dictionary to store the source to target mapping in.</param>
        /// <returns>An exact but deep copy of the current node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Create a duplicate of the current node with a new parent item.  The duplicate will also
        /// have a copy of the user notes and a reference to the original node's definition.  If no
        /// parent is provided then there will not be a user notes linkage.
        /// </summary>
        /// <param name="parentItem">The new parent item to assign to this item.</param>
        /// <returns>An exact but deep copy of the current node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping is created here, so references are only remapped within this
            // duplication.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Create a duplicate of the current node with a new parent item.  The duplicate will also
        /// have a copy of the user notes and a reference to the original node's definition.  If no
        /// parent is provided then there will not be a user notes linkage.  During the duplication
        /// each child creates an entry in the provided dictionary tying the source object to the
        /// duplicate so that reference mappings can be updated appropriately.
        /// </summary>
        /// <param name="parentItem">The new parent item to assign to this item.</param>
        /// <param name="duplicateMapping">A dictionary to store the source to target mapping in.</param>
        /// <returns>An exact but deep copy of the current node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call must add an entry for this node to duplicateMapping. If it does not, the
            // indexer below throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Create a duplicate of the current node into a target node.
        /// </summary>
        /// <param name="targetItem">The target node to create the duplicate in.</param>
        /// <param name="duplicateMapping">The duplicate mappings to fix during the process.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // Subclasses pass this check because IsAssignableFrom is used. A null target or any
            // other type is rejected only after the base copy has already run on it.
            if (targetItem == null || !typeof(MiningModelAlgorithmParameter).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            MiningModelAlgorithmParameter actualTargetItem = (MiningModelAlgorithmParameter)targetItem;
            // This goes through the Name setter, so a read-only target silently keeps its old Name
            // unless read-only overriding is enabled.
            actualTargetItem.Name = this.Name;
            if (this.Value == null)
            {
                actualTargetItem.Value = null;
            }
            else
if (duplicateMapping.ContainsKey(Value))
            {
                // The target is pointed at the duplicate before the duplicate is filled in. Nested
                // duplication can therefore already see the parent link through the mapping.
                actualTargetItem.Value = (MiningModelAlgorithmParameterValue) duplicateMapping[this.Value];
                this.Value.DuplicateInto(duplicateMapping[this.Value], duplicateMapping);
            }
            else
            {
                actualTargetItem.Value = this.Value;
            }

        }

        /// <summary>
        /// Create a duplicate of the current node into the provided parent item.  Not to be confused
        /// with a duplicate of the node.  The duplicate will be an empty node aside from a few
        /// properties transferred from the current item, such as XML name, but useful for establishing
        /// hierarchy of objects first and then injecting properties later.
        /// </summary>
        /// <param name="parentItem">The parent item to create the shell duplicate in.</param>
        /// <returns>A shell copy of the current node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML property and element names are carried over. Name and Value stay unset
            // until DuplicateInto fills the husk.
            MiningModelAlgorithmParameter duplicateNode = new MiningModelAlgorithmParameter(parentItem);
            duplicateNode.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            duplicateNode.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return duplicateNode;
        }

        /// <summary>
        /// Gets the JSON represenation of this object.
        /// </summary>
        /// <param name="builder">The ref string building to modify.</param>
        /// <param name="includeLeadingComma">Whether to include a comma at the beginning or not.</param>
        /// <param name="includeGuid">Whether to include the GUID or not.</param>
        /// <param name="includeScopedName">Whether to include the ScopedName or not.</param>
        /// <param name="camelCaseNames">Whether to format the names using camelCase.</param>
        /// <param name="includeObjectType">Whether or not to include the object type elements.</param>
        /// <param name="includeDefaultValues">Whether to include default values or not.</param>
        /// <param name="includeNullValues">Whether to include null values or not.</param>
        /// <param name="includeEmptyCollections">Whether to include empty collections or not.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder,  ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
if (this.Name != null || includeNullValues)
            {
                // A null Name is written only when includeNullValues is set, and then as the bare
                // literal null. Any other Name is quoted and JSON-escaped.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", (this.Name == null) ? "null" : "\"" + this.Name.ToString().JsonEscape() + "\"");
                // includeLeadingComma is passed by reference and set after each member is written,
                // so the next member is prefixed with a comma. For example, Name "A" writes
                // "Name": "A", and Value then starts with ,"Value": {.
                includeLeadingComma = true;
            }            
            if (this.Value == null)
            {
                // we have a NULLABLE NULL VALUE
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value");
                // The nested object starts its own comma chain at false because its first member
                // follows the opening brace. For the same reason, the outer flag is not passed
                // down.
                bool childCommaTemp = false;
                this.Value.GetJson(builder,  ref childCommaTemp, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // AppendLine ends the value object with a line break. The outer flag is then set
                // so any later member gets a comma.
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Gets the reflection information from an XML parse path.
        /// </summary>
        /// <param name="input">The XML Parse path to operate on.</param>
        /// <returns>The reflection information for an object of the specified types.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path is split at the first slash only. For "Value/Foo/Bar", head is "Value" and
            // the value type resolves "Foo/Bar". A null input throws here.
            int slashIndex = input.IndexOf("/", StringComparison.Ordinal);
            if (slashIndex < 0)
            {
                if (input == "Name")
                {
                    return typeof(MiningModelAlgorithmParameter).GetProperty("Name");
                }

                if (input == "Value")
                {
                    return typeof(MiningModelAlgorithmParameter).GetProperty("Value");
                }
            }
            else
            {
                string head = input.Substring(0, slashIndex);
                string tail = input.Substring(slashIndex + 1);

                if (head == "Value")
                {
                    return MiningModelAlgorithmParameterValue.GetReflectionInfoFromXmlParsePath(tail);
                }

            }

            // Any name or head not handled above, including a bare "Value/" with an empty tail
            // passed on, reaches the value type or AstNode as shown.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets the potential parent properties.
        /// </summary>
        /// <returns>The list of potential properties.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // MiningModel.AlgorithmParameters is the only property listed as able to hold this
            // node.
            return new List<PropertyInfo>() { typeof(MiningModel).GetProperty("AlgorithmParameters"), };
        }

        /// <summary>
        /// Checks if this AST node structurally equals the provided AST node.
        /// </summary>
        /// <param name="value">The value to check equality with.</param>
        /// <returns>True if they are structurally equal, false otherwise.</returns>
        public override bool StructureEquals(object value)
        {
            MiningModelAlgorithmParameter visibleValue = value as MiningModelAlgorithmParameter;
            // Null or any other type is unequal without reaching the typed comparison.
            return visibleValue != null && this.StructureEquals(visibleValue);
        }

        /// <summary>
        /// Checks if this AST node structurally equals the provided AST node.
        /// </summary>
        /// <param name="value">The value to check equality with.</param>
        /// <returns>True if they are structurally equal, false otherwise.</returns>
        private bool StructureEquals(MiningModelAlgorithmParameter value)
        {
            // Base state is checked first, so a base mismatch returns false before Name or Value
            // are looked at.
            if (!base.StructureEquals(value)) { return false; }
// Name is compared with string ==, which is ordinal and case-sensitive, and two null names are
// equal.
if (this.Name != value.Name) { return false; }
// Two different Value references are compared structurally. The same instance, including both
// being null, counts as equal. A null Value on this side against a non-null one is unequal.
if (this.Value != value.Value) { if (this.Value == null || !this.Value.StructureEquals(value.Value)) { return false; } }
            
            
            return true;
        }

        /// <summary>
        /// Gets the friendly type name statically for this type.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "MiningModelAlgorithmParameter"; } }

        /// <summary>
        /// Gets the friendly type name for this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        /// Exhaustively enumerates all of the items this framework item references, extracting any explicit and/or implied unbound references in the process.
        /// </summary>
        /// <returns>A list of all definition references associated with the references in this definition and its children. Defaults to only returning this definition's (non-child) definition references.</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // References held by the Value subtree are reported along with the base references. A
            // null Value adds nothing.
            if (this.Value != null) { items.AddRange(this.Value.GetAllItemsReferencedByDefinedSuccessors()); }
            return items;
        }

        /// <summary>
        /// Parses a child XML element into the current item.
        /// </summary>
        /// <param name="child">The child XML element to parse into the item.</param>
        /// <param name="context">The current parser context.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Only elements in the language's default namespace match. An element with the same
            // local name in another namespace falls through to the base parser.
            if (child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.Name = child.Value;
                // The XML element is annotated with this node and the property name, which ties
                // the source element back to the Name property.
                child.AddAnnotation(this);
                child.AddAnnotation("Name");
                return;
            }
            if (child.Name == XName.Get("Value", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The child is given its parent, file and property mapping before ParseInto runs,
                // so the nested parse sees them. It is assigned to Value only after parsing, so
                // the setter fires once with a fully parsed node.
                MiningModelAlgorithmParameterValue v = new MiningModelAlgorithmParameterValue(this);
                v.BimlFile = context.BimlFile;
                v.XmlMapping.PropertyName = "Value";
                v.XmlMapping.FlowFile = context.BimlFile;
                v.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext v_context = context.CreateSubContext(child, v);
                v.ParseInto(v_context);
                this.Value = v;
                return;
            }
            // Elements that are neither Name nor Value are left to the base class, which may
            // accept or reject them.
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Gets the default value for the Name property.
        /// </summary>
        public static string NameDefaultValue { get { return null; } }

        /// <summary>
        /// Gets the default value for a given property name.
        /// </summary>
        /// <param name="propertyName">Name of the property to get the default value for.</param>
        /// <returns>The default value for the property.</returns>
        public static new object GetDefaultValue(string propertyName)
        {
            if(propertyName == "Name")
            {
                return NameDefaultValue;
            }

            // Properties other than Name, including Value, take AstNode's defaults.
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value for a given property name.
        /// </summary>
        /// <typeparam name="T">Value type of the expected default value.</typeparam>
        /// <param name="propertyName">Name of the property to get the default value for.</param>
        /// <returns>The default value for the property.</returns>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // Name defaults to null, so T must be a reference or nullable type for Name. A
            // mismatched T throws on the cast.
            return (T)MiningModelAlgorithmParameter.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Generates the fragment of source for this particular item.
        /// </summary>
        /// <param name="builder">The string builder that contains the fragment.</param>
        /// <param name="indentCount">Whether to indent the fragment by a certain amount.</param>
        /// <param name="includeDefaultNamespace">Whether or not to include the default namespace.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);

            // The namespace attribute is written only when the caller asks for it. The Value child
            // below is always written with false, so it inherits the namespace instead of
            // repeating it.
            if(includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // HasAnyBimlChildNodes decides between the self-closing form and an open and close
            // pair, so it must be true whenever GetBimlChildFragment would write something.
            if(!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// Generates the source fragment for class's child items contributed by the AST node instance.
        /// </summary>
        /// <param name="builder">The string builder that contains the fragment.</param>
        /// <param name="indentCount">Whether to indent the fragment by a certain amount.</param>
        /// <returns>True if the child element is written out, false otherwise.</returns>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool hasChildElements = base.GetBimlChildFragment(builder, indentCount);
            // Value is written before Name, so the child element order in the output is Value then
            // Name.
            if(this.Value != null)
            {
                hasChildElements = true;
                this.Value.GetBimlFragment(builder, indentCount, false);
            }
            
            hasChildElements = true;
            if(this.Name != null)
            {
                // Name is XML-escaped so that markup characters in it cannot break the surrounding
                // element.
                builder.AppendLine(indentCount, "<Name>{0}</Name>", UnencodedXml.EscapeXmlText(this.Name == null ? string.Empty : this.Name.ToString()));
            
            }
            
            return hasChildElements;
        }
        /// <summary>
        /// Checks to see if the current node has children.
        /// </summary>
        /// <returns>A boolean specifying whether the current node has child nodes, or not.</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // This must stay in step with GetBimlChildFragment. A non-null Name or Value, or any
            // base child, means a closing tag is needed.
            return this.Name != null || this.Value != null || base.HasAnyBimlChildNodes();
        }
    } // end class
}
