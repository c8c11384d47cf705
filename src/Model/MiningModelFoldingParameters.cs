namespace Ixvatro.Biml.SsasEmitter.Model
{
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Model;

    /// <summary>
    /// A class that encapsulates all mining model folding-specific processing parameters.
    /// </summary>
    public class MiningModelFoldingParameters
        : Ixvatro.Biml.SsasEmitter.Model.AstNode
    {
        /// <summary>
        /// All four values default to zero or null, and those defaults are treated as unset. They
        /// are omitted from Biml and JSON, and when all are unset the element self-closes.
        /// </summary>
        private int _foldIndex;
        private bool _isFoldIndexExplicitlySet;
        private int _countSetFoldIndex;
        private int _foldCount;
        private bool _isFoldCountExplicitlySet;
        private int _countSetFoldCount;
        private int _foldMaxCases;
        private bool _isFoldMaxCasesExplicitlySet;
        private int _countSetFoldMaxCases;
        private string _foldTargetAttribute;
        private bool _isFoldTargetAttributeExplicitlySet;
        private int _countSetFoldTargetAttribute;

        /// <summary />
        public MiningModelFoldingParameters(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
            : base(parentItem)
            
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Specifies the index to be used along with <see cref="MiningModelFoldingParameters.FoldCount"/>
        /// to dynamically specify the number of child mining models to contain in a folded mining model folder.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("FoldIndex", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Item, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public int FoldIndex
        {
            get
            {
            
                return _foldIndex;
            }
            set
            {
                // Writes to a read-only node are silently ignored unless the global override flag
                // is set.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // The counter rises on every accepted assignment, even when the value is
                    // unchanged. The explicit-set flag is raised only by an actual change.
                    _countSetFoldIndex++;
                    // With change events disabled, the value is stored without notification and
                    // the setter returns early.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_foldIndex != value)
                        {
                            _isFoldIndexExplicitlySet = true;
                        }
            
                        _foldIndex = value;
                        return;
                    }
            
                    // Notification happens only on a real change. The old value is captured and
                    // the field updated before listeners are called.
                    if (_foldIndex != value)
                    {
                        int oldValue = _foldIndex;
                        _foldIndex = value;
                        _isFoldIndexExplicitlySet = true;
                        this.VulcanOnPropertyChanged("FoldIndex", oldValue, _foldIndex);
            
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FoldIndex"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the index into the model's name to be used to derive the name of the folding mining model folder.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("FoldCount", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Item, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public int FoldCount
        {
            get
            {
            
                return _foldCount;
            }
            set
            {
                // Same rules as FoldIndex: ignored on read-only nodes, the counter rises on every
                // accepted write, and notification happens only on a change.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetFoldCount++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_foldCount != value)
                        {
                            _isFoldCountExplicitlySet = true;
                        }
            
                        _foldCount = value;
                        return;
                    }
            
                    if (_foldCount != value)
                    {
                        int oldValue = _foldCount;
                        _foldCount = value;
                        _isFoldCountExplicitlySet = true;
                        this.VulcanOnPropertyChanged("FoldCount", oldValue, _foldCount);
            
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FoldCount"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the maximum number of child mining models to contain in a folded mining model folder.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("FoldMaxCases", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Item, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public int FoldMaxCases
        {
            get
            {
            
                return _foldMaxCases;
            }
            set
            {
                // Same rules as FoldIndex: ignored on read-only nodes, the counter rises on every
                // accepted write, and notification happens only on a change.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetFoldMaxCases++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_foldMaxCases != value)
                        {
                            _isFoldMaxCasesExplicitlySet = true;
                        }
            
                        _foldMaxCases = value;
                        return;
                    }
            
                    if (_foldMaxCases != value)
                    {
                        int oldValue = _foldMaxCases;
                        _foldMaxCases = value;
                        _isFoldMaxCasesExplicitlySet = true;
                        this.VulcanOnPropertyChanged("FoldMaxCases", oldValue, _foldMaxCases);
            
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FoldMaxCases"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the predictable attribute used to derive the name of the folder that will contain a predictible mining model.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("FoldTargetAttribute", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Item, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string FoldTargetAttribute
        {
            get
            {
            
                return _foldTargetAttribute;
            }
            set
            {
                // Strings are compared by value, so assigning an equal string raises no
                // notification but still increments the counter.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetFoldTargetAttribute++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_foldTargetAttribute != value)
                        {
                            _isFoldTargetAttributeExplicitlySet = true;
                        }
            
                        _foldTargetAttribute = value;
                        return;
                    }
            
                    if (_foldTargetAttribute != value)
                    {
                        string oldValue = _foldTargetAttribute;
                        _foldTargetAttribute = value;
                        _isFoldTargetAttributeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("FoldTargetAttribute", oldValue, _foldTargetAttribute);
            
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FoldTargetAttribute"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves a property value by its property name.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value should be retrieved.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "FoldIndex")
            {
                return this.FoldIndex;
            }

            if (propertyName == "FoldCount")
            {
                return this.FoldCount;
            }

            if (propertyName == "FoldMaxCases")
            {
                return this.FoldMaxCases;
            }

            if (propertyName == "FoldTargetAttribute")
            {
                return this.FoldTargetAttribute;
            }

            return base.GetPropertyValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Always throws. Duplicate and DuplicateInto are the copying path for this node.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Handles a request to incrementally emit xml in response to a change in one of the items contained in the property.
        /// </summary>
        /// <param name="action">Describes the request to modify the contents of the property.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Always throws. Markup is produced whole through GetBimlFragment.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Handles a request to incrementally emit xml in response to a change in one of the items contained in the property.
        /// </summary>
        /// <param name="propertyName">The name of the property being modified.</param>
        /// <param name="index">The index of the item being modified within the contents of the property.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// There are no child nodes to set up. All four fields start at their type defaults, which
        /// match the declared default values.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Returns the local (without namespace) schema xml name to be used when binding to xml.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Under a FoldingParameters property the element is named FoldingParameters. Elsewhere
            // the base name applies.
            if (this.XmlMapping.PropertyName == "FoldingParameters")
            {
                return "FoldingParameters";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a list of all scopes in which symbols should be resolved when binding the contents of the
        /// current item.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>()
            {
                this.ScopeBoundary,
            };
        }

        /// <summary>
        /// Creates an interactive duplicate of the current meta-data element and all nested elements.
        /// The new duplicate will have the same parent as the original item.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            return this.Duplicate(ParentItem);
        }

        /// <summary>
        /// Adds all mappings of previously duplicated items to their duplicates for the current branch of items, prior to providing them to the provided dictionary.
        /// Then creates a duplicate of all nested items and returns a duplicate of the current item. The duplicate is not associated with any parent item.
        /// </summary>
        /// <param name="duplicateMapping">The mapping of previously duplicated items to their duplicates so any fast-tracked
        /// properties can be duplicated on the current item, and so references to the mapped items can be resolved.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Creates an interactive duplicate of the current meta-data element and all nested elements.
        /// </summary>
        /// <param name="parentItem">The parent item to assign to the duplicated item.</param>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        /// <summary>
        /// Adds all mappings of previously duplicated items to their duplicates for the current branch of items, prior to providing them to the provided dictionary.
        /// Then creates a duplicate of all nested items and returns a duplicate of the current item.
        /// </summary>
        /// <param name="parentItem">The parent item to assign to the duplicated item.</param>
        /// <param name="duplicateMapping">The mapping of previously duplicated items to their duplicates so any fast-tracked
        /// properties can be duplicated on the current item, and so references to the mapped items can be resolved.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // This call must leave an entry for this node in duplicateMapping. The following
            // lookups throw KeyNotFoundException otherwise.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Copies the contents of the current item into a provided target item of the same or an assignable type.
        /// </summary>
        /// <param name="duplicateMapping">The mapping of previously duplicated items to their duplicates so any fast-tracked
        /// properties can be duplicated on the current item, and so references to the mapped items can be resolved.</param>
        /// <param name="targetItem">The target item to copy the current items contents into.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // Throws for a null target or one that is not this type or derived from it. The base
            // copy has already run at this point.
            if (targetItem is null || !typeof(MiningModelFoldingParameters).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            // Values go through the public setters. A read-only target ignores them unless the
            // override flag is set, and a changed value raises the usual notifications on the
            // target.
            var typedTargetItem = (MiningModelFoldingParameters)targetItem;
            typedTargetItem.FoldIndex = this.FoldIndex;
            typedTargetItem.FoldCount = this.FoldCount;
            typedTargetItem.FoldMaxCases = this.FoldMaxCases;
            typedTargetItem.FoldTargetAttribute = this.FoldTargetAttribute;
        }

        /// <summary>
        /// Creates an empty husk that can be used as a target for duplication.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The husk keeps the source's XML property and element names. DuplicateInto then fills
            // in the four values.
            return new MiningModelFoldingParameters(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = this.XmlMapping
                        .PropertyName, 
                    XmlElementName = this.XmlMapping.XmlElementName
                },
            };
        }

        /// <summary>
        /// Adds the contents from the current node to the provided serialization string.
        /// </summary>
        /// <param name="builder">The builder to update.</param>
        /// <param name="includeLeadingComma">True if leading commas are to be used when applicable; otherwise false.</param>
        /// <param name="includeGuid">True if the object's GUID is to be included; otherwise false.</param>
        /// <param name="includeScopedName">True if the object's scoped name is to be included; otherwise false.</param>
        /// <param name="camelCaseNames">True if all property names should be designated in camel-case; otherwise false.</param>
        /// <param name="includeDefaultValues">True if properties with default values are to be designated; otherwise false.</param>
        /// <param name="includeNullValues">True if null values are to be designated; otherwise false.</param>
        /// <param name="includeObjectType">True if object types are to be designated.</param>
        /// <param name="includeEmptyCollections">True if collections should be serialized even if they contain no items.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Zero is the default, so an explicit 0 is left out unless includeDefaultValues is
            // set. In the output it cannot be told apart from an unset value. The invariant
            // culture keeps the number format independent of the current culture.
            if (this.FoldIndex != 0 | includeDefaultValues)
            { 
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldIndex" : "FoldIndex", this.FoldIndex.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (this.FoldCount != 0 | includeDefaultValues)
            { 
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldCount" : "FoldCount", this.FoldCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (this.FoldMaxCases != 0 | includeDefaultValues)
            { 
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldMaxCases" : "FoldMaxCases", this.FoldMaxCases.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            // A null value appears as JSON null only when includeNullValues is set.
            if (this.FoldTargetAttribute != null | includeNullValues)
            { 
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldTargetAttribute" : "FoldTargetAttribute", this.FoldTargetAttribute == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.FoldTargetAttribute.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Returns the reflection-based representation of an element in the Xml Parse Path.
        /// </summary>
        /// <param name="input">The element in the Xml Parse Path for which details should be returned.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment names are resolved here. Any path containing a slash, and any
            // unknown name, goes to AstNode unchanged.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
            {
                if (input == "FoldIndex")
                {
                    return typeof(MiningModelFoldingParameters).GetProperty("FoldIndex");
                }
                else
                {
                    if (input == "FoldCount")
                    {
                        return typeof(MiningModelFoldingParameters).GetProperty("FoldCount");
                    }
                    else
                    {
                        if (input == "FoldMaxCases")
                        {
                            return typeof(MiningModelFoldingParameters).GetProperty("FoldMaxCases");
                        }
                        else
                        {
                            if (input == "FoldTargetAttribute")
                            {
                                return typeof(MiningModelFoldingParameters).GetProperty("FoldTargetAttribute");
                            }
                        }
                    }
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns a set of possible parents to the current item that could accommodate the current node within their underlying
        /// XML schema. This API does not take into account the cardinality rules of the parent property nor the existing contents
        /// of the property.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public new static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // No parent properties are reported for this type.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            var typedItem = value as MiningModelFoldingParameters;
            // A null or differently typed value gives false without comparing any fields.
            return typedItem != null && this.StructureEquals(typedItem);
        }

        private bool StructureEquals(MiningModelFoldingParameters value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            
            if (this.FoldIndex != value.FoldIndex)
            {
                return false;
            }

            if (this.FoldCount != value.FoldCount)
            {
                return false;
            }

            if (this.FoldMaxCases != value.FoldMaxCases)
            {
                return false;
            }

            // Compared by value, and null equals only null. An empty string therefore differs from
            // an unset value.
            if (this.FoldTargetAttribute != value.FoldTargetAttribute)
            {
                return false;
            }

            return true;
        }

        public new static string FriendlyTypeNameStatic
        {
            get
            {
                return "MiningModelFoldingParameters";
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Children are matched by local name in the default namespace. Each handled child
            // returns so the base parser never sees it.
            if (child.Name == System.Xml.Linq.XName.Get("FoldCount", context.LanguageSettings.DefaultXmlNamespace))
            {
                // "12" sets 12. Text such as "1.5", "abc" or a number outside the int range leaves
                // the current value unchanged without any error.
                if (int.TryParse(child.Value, out int xmlValue))
                {
                    this.FoldCount = xmlValue;
                }
                // The element is annotated even when parsing failed, so it is still recorded as
                // bound to this node and property.
                child.AddAnnotation(this);
                child.AddAnnotation("FoldCount");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get("FoldIndex", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same parsing rule as FoldCount: unparseable or out-of-range text keeps the
                // previous value.
                if (int.TryParse(child.Value, out int xmlValue))
                {
                    this.FoldIndex = xmlValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("FoldIndex");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get("FoldMaxCases", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same parsing rule as FoldCount: unparseable or out-of-range text keeps the
                // previous value.
                if (int.TryParse(child.Value, out int xmlValue))
                {
                    this.FoldMaxCases = xmlValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("FoldMaxCases");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get("FoldTargetAttribute", context.LanguageSettings.DefaultXmlNamespace))
            {
                // An empty element yields an empty string, not null. That differs from the
                // default, so it is written back out as an empty element.
                this.FoldTargetAttribute = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("FoldTargetAttribute");
                return;
            }

            base.ParseChild(child, context);
        }

        /// <summary>
        /// These defaults must agree with the zero and null checks used when writing Biml and JSON.
        /// </summary>
        public static int FoldIndexDefaultValue
        {
            get
            {
                return 0;
            }
        }

        public static int FoldCountDefaultValue
        {
            get
            {
                return 0;
            }
        }

        public static int FoldMaxCasesDefaultValue
        {
            get
            {
                return 0;
            }
        }

        public static string FoldTargetAttributeDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Names not handled here fall through to AstNode.
        /// </summary>
        public new static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "FoldIndex")
            {
                return MiningModelFoldingParameters.FoldIndexDefaultValue;
            }

            if (propertyName == "FoldCount")
            {
                return MiningModelFoldingParameters.FoldCountDefaultValue;
            }

            if (propertyName == "FoldMaxCases")
            {
                return MiningModelFoldingParameters.FoldMaxCasesDefaultValue;
            }

            if (propertyName == "FoldTargetAttribute")
            {
                return MiningModelFoldingParameters.FoldTargetAttributeDefaultValue;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // T must match the property's type. Unboxing a null default into a value type throws.
            return (T)MiningModelFoldingParameters.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Returns a Biml document fragment representing the entire structural contents of the current node and all child nodes,
        /// using Biml syntax and namespaces as appropriate.
        /// </summary>
        /// <param name="builder">The <see cref="CulturedStringBuilder"/> to which the fragment should be applied.</param>
        /// <param name="indentCount">The amount of indenting to provide when emitting the xml.</param>
        /// <param name="includeDefaultNamespace">True if the Biml namespace should be included as the default
        /// namespace in the element where the xmlns attribute is required; otherwise, false. When false, the
        /// namespace for all contained elements will be matched to the parent, and for all other corresponding
        /// attributes found, they will inherit their namespace from their parent elements.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // The self-closing form is used when nothing would be written inside the element.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// Returns a Biml document fragment representing the child contents of the current node and all child nodes,
        /// using Biml syntax, but without the enclosing parent binding element. System namespaces encountered in the
        /// current element (such as 'xmlns' and 'xsi') should not be returned in the current builder. Child elements
        /// should be emitted using the standard <see cref="GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder, int, bool)"/>
        /// method unless specific formatting is required. If overriding an API from a parent class, be sure to
        /// call the parent method to ensure parent attributes are properly rendered.
        /// </summary>
        /// <param name="builder">The <see cref="CulturedStringBuilder"/> to which the fragment should be applied.</param>
        /// <param name="indentCount">The amount of indenting to provide when emitting the xml.</param>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool mustAppendNewLines = base.GetBimlChildFragment(builder, indentCount);
            mustAppendNewLines = true;
            // The same zero-means-unset rule applies here. An explicit 0 writes no element and
            // reads back as the default.
            if (this.FoldIndex != 0)
            {
                builder.AppendLine(indentCount, "<FoldIndex>{0}</FoldIndex>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.FoldIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            if (this.FoldCount != 0)
            {
                builder.AppendLine(indentCount, "<FoldCount>{0}</FoldCount>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.FoldCount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            if (this.FoldMaxCases != 0)
            {
                builder.AppendLine(indentCount, "<FoldMaxCases>{0}</FoldMaxCases>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.FoldMaxCases.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            if (this.FoldTargetAttribute != null)
            {
                builder.AppendLine(indentCount, "<FoldTargetAttribute>{0}</FoldTargetAttribute>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.FoldTargetAttribute == null ? string.Empty : this.FoldTargetAttribute.ToString()));
            }

            return mustAppendNewLines;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // This must mirror the conditions in GetBimlChildFragment and the base, so
            // GetBimlFragment self-closes exactly when no child element would be written.
            return this.FoldIndex != 0 || this.FoldCount != 0 || this.FoldMaxCases != 0 || this.FoldTargetAttribute != null || base.HasAnyBimlChildNodes();
        }
    }
}
