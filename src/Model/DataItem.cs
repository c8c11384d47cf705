/*
 * Holds one data item's settings in the model tree: data type, size, MIME type, null handling,
 * trimming, invalid-XML-character handling, collation, format and an optional nested DataBinding
 * under Source. ParseChild fills these from XML child elements. The property setters guard
 * read-only state, count writes, mark explicit sets and raise change notifications. GetJson and
 * GetBimlFragment write the values back out and skip defaults unless asked not to. Duplication
 * first has SymbolTable fill a source-to-copy mapping, then DuplicateInto copies each property
 * through the setters. Each default appears in InitializeAstNode, the static DefaultValue
 * properties and the emitters' tests, so all of them must change together.
 */
using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Every scalar property below follows one pattern: a backing field, a flag that records that a
    /// real change happened, and a counter of accepted writes. Source keeps only a backing field.
    /// </summary>
    public class DataItem : AstNode
    {
        /// <summary>
        /// The base constructor attaches the node to parentItem. The defaults are applied
        /// afterwards, so a fresh node starts with the same values the emitters treat as omitted.
        /// </summary>
        public DataItem(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            // Defaults go straight into the fields rather than through the setters. A new node
            // therefore has every write counter at zero, every explicit-set flag false and no
            // change events raised.
            InitializeAstNode();
        }
        /// <summary>
        /// The triple for DataType (value, explicit flag, counter) is repeated for each scalar
        /// property that follows.
        /// </summary>
        private DataType _dataType;
        /// <summary>
        /// Becomes true only when a setter stores a value that differs from the current one, and
        /// nothing in this class sets it back to false. A value changed and then changed back to
        /// the default still counts as explicitly set.
        /// </summary>
        private bool _isDataTypeExplicitlySet;
        /// <summary>
        /// Counts every write the read-only guard lets through, including writes of the same value.
        /// Writes that the guard blocks are not counted.
        /// </summary>
        private int _countSetDataType;
        private int _dataSize;
        private bool _isDataSizeExplicitlySet;
        private int _countSetDataSize;
        private string _mimeType;
        private bool _isMimeTypeExplicitlySet;
        private int _countSetMimeType;
        private NullProcessing _nullProcessing;
        private bool _isNullProcessingExplicitlySet;
        private int _countSetNullProcessing;
        private Trimming _trimming;
        private bool _isTrimmingExplicitlySet;
        private int _countSetTrimming;
        private InvalidXmlCharacters _invalidXmlCharacters;
        private bool _isInvalidXmlCharactersExplicitlySet;
        private int _countSetInvalidXmlCharacters;
        private string _collation;
        private bool _isCollationExplicitlySet;
        private int _countSetCollation;
        private string _format;
        private bool _isFormatExplicitlySet;
        private int _countSetFormat;
        /// <summary>
        /// The element name "DataType" in this binding attribute is repeated as a literal in
        /// ParseChild, GetPropertyValue, GetReflectionInfoFromXmlParsePath, GetDefaultValue and the
        /// emitters. Renaming the property means updating every one of them.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("DataType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public DataType DataType
        {
            get
            {
                return this._dataType;
            }
            set
            {
                // When the node is read-only and the global override is off, the write is dropped
                // silently. No exception is thrown, the counter does not move and no event is
                // raised.
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    // Incremented before any comparison, so assigning Inherited to a fresh node
                    // still raises the count from 0 to 1.
                    this._countSetDataType = this._countSetDataType + 1;
                    // Fast path used when the global change infrastructure is disabled. The value
                    // is stored and the explicit flag tracks a real change, but neither
                    // VulcanOnPropertyChanged nor the notification target is called.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._dataType != value)
                        {
                            this._isDataTypeExplicitlySet = true;
                        }
                        this._dataType = value;
                        return;
                    }
                    // The equality test keeps same-value writes silent. For example, setting
                    // Inherited on a fresh node leaves the explicit flag false and raises no
                    // event.
                    if (this._dataType != value)
                    {
                        // The old value is captured before the field is overwritten, so the change
                        // event can report both old and new values.
                        DataType oldValue = this._dataType;
                        this._dataType = value;
                        this._isDataTypeExplicitlySet = true;
                        // Runs after the field and the flag are updated, so any handler that reads
                        // the property sees the new value. The notification target is told only
                        // after this call.
                        this.VulcanOnPropertyChanged("DataType", oldValue, this._dataType);
                        // The notification target is optional, and when it is null only the change
                        // event above is raised.
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DataType"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same setter pattern as DataType. The comparison is plain integer equality, and no range
        /// is enforced, so negative sizes are stored as given.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("DataSize", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public int DataSize
        {
            get
            {
                return this._dataSize;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetDataSize = this._countSetDataSize + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._dataSize != value)
                        {
                            this._isDataSizeExplicitlySet = true;
                        }
                        this._dataSize = value;
                        return;
                    }
                    if (this._dataSize != value)
                    {
                        System.Int32 oldValue = this._dataSize;
                        this._dataSize = value;
                        this._isDataSizeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DataSize", oldValue, this._dataSize);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DataSize"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same setter pattern. C# string != compares contents, so assigning an equal string is not
        /// a change, but null and the empty string are treated as different values.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("MimeType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string MimeType
        {
            get
            {
                return this._mimeType;
            }
            set
            {
                // Same read-only guard as DataType: a blocked write changes nothing and is not
                // counted.
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetMimeType = this._countSetMimeType + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._mimeType != value)
                        {
                            this._isMimeTypeExplicitlySet = true;
                        }
                        this._mimeType = value;
                        return;
                    }
                    if (this._mimeType != value)
                    {
                        System.String oldValue = this._mimeType;
                        this._mimeType = value;
                        this._isMimeTypeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MimeType", oldValue, this._mimeType);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MimeType"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same setter pattern as DataType, with Automatic as the starting value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("NullProcessing", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public NullProcessing NullProcessing
        {
            get
            {
                return this._nullProcessing;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetNullProcessing = this._countSetNullProcessing + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._nullProcessing != value)
                        {
                            this._isNullProcessingExplicitlySet = true;
                        }
                        this._nullProcessing = value;
                        return;
                    }
                    if (this._nullProcessing != value)
                    {
                        NullProcessing oldValue = this._nullProcessing;
                        this._nullProcessing = value;
                        this._isNullProcessingExplicitlySet = true;
                        this.VulcanOnPropertyChanged("NullProcessing", oldValue, this._nullProcessing);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NullProcessing"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same setter pattern as DataType, with Right as the starting value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Trimming", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public Trimming Trimming
        {
            get
            {
                return this._trimming;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetTrimming = this._countSetTrimming + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._trimming != value)
                        {
                            this._isTrimmingExplicitlySet = true;
                        }
                        this._trimming = value;
                        return;
                    }
                    if (this._trimming != value)
                    {
                        Trimming oldValue = this._trimming;
                        this._trimming = value;
                        this._isTrimmingExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Trimming", oldValue, this._trimming);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Trimming"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same setter pattern as DataType, with Preserve as the starting value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("InvalidXmlCharacters", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public InvalidXmlCharacters InvalidXmlCharacters
        {
            get
            {
                return this._invalidXmlCharacters;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetInvalidXmlCharacters = this._countSetInvalidXmlCharacters + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._invalidXmlCharacters != value)
                        {
                            this._isInvalidXmlCharactersExplicitlySet = true;
                        }
                        this._invalidXmlCharacters = value;
                        return;
                    }
                    if (this._invalidXmlCharacters != value)
                    {
                        InvalidXmlCharacters oldValue = this._invalidXmlCharacters;
                        this._invalidXmlCharacters = value;
                        this._isInvalidXmlCharactersExplicitlySet = true;
                        this.VulcanOnPropertyChanged("InvalidXmlCharacters", oldValue, this._invalidXmlCharacters);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("InvalidXmlCharacters"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// String property with the same pattern as MimeType: change is judged by contents, and
        /// null is distinct from the empty string.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Collation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string Collation
        {
            get
            {
                return this._collation;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetCollation = this._countSetCollation + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._collation != value)
                        {
                            this._isCollationExplicitlySet = true;
                        }
                        this._collation = value;
                        return;
                    }
                    if (this._collation != value)
                    {
                        System.String oldValue = this._collation;
                        this._collation = value;
                        this._isCollationExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Collation", oldValue, this._collation);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Collation"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// String property with the same pattern as MimeType. Null means unset, and the emitters
        /// then leave it out.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Format", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string Format
        {
            get
            {
                return this._format;
            }
            set
            {
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    this._countSetFormat = this._countSetFormat + 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._format != value)
                        {
                            this._isFormatExplicitlySet = true;
                        }
                        this._format = value;
                        return;
                    }
                    if (this._format != value)
                    {
                        System.String oldValue = this._format;
                        this._format = value;
                        this._isFormatExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Format", oldValue, this._format);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Format"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The nested binding has no explicit flag and no write counter, unlike the scalar
        /// settings.
        /// </summary>
        private DataBinding _source;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Source", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public DataBinding Source
        {
            get
            {
                return this._source;
            }
            set
            {
                // Same read-only guard as the scalar properties: a blocked assignment is dropped
                // silently.
                if (this.IsAstNodeReadOnly == false || Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)
                {
                    // On the fast path the binding is stored as given, and its
                    // XmlMapping.PropertyName is not stamped the way the normal path below stamps
                    // it.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._source = value;
                        return;
                    }
                    // Change is judged by reference identity. Assigning a different but
                    // structurally equal binding counts as a change and raises the event.
                    if (!object.ReferenceEquals(this._source, value))
                    {
                        Ixvatro.Biml.SsasEmitter.Model.DataBinding oldValue = this._source;
                        this._source = value;
                        // Stamps the attached binding with the role name "Source" so its mapping
                        // records which property holds it. A null assignment simply clears the
                        // field.
                        if (this._source != null)
                        {
                            this._source.XmlMapping.PropertyName = "Source";
                        }
                        this.VulcanOnPropertyChanged("Source", oldValue, this._source);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Source"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the value of the named property stored on this object.
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve from this objectess.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Exact, case-sensitive name matching, so "datatype" is not matched here and falls
            // through to the base. Enum and int values come back boxed.
            if (propertyName == "DataType")
            {
                return this.DataType;
            }
            if (propertyName == "DataSize")
            {
                return this.DataSize;
            }
            if (propertyName == "MimeType")
            {
                return this.MimeType;
            }
            if (propertyName == "NullProcessing")
            {
                return this.NullProcessing;
            }
            if (propertyName == "Trimming")
            {
                return this.Trimming;
            }
            if (propertyName == "InvalidXmlCharacters")
            {
                return this.InvalidXmlCharacters;
            }
            if (propertyName == "Collation")
            {
                return this.Collation;
            }
            if (propertyName == "Format")
            {
                return this.Format;
            }
            if (propertyName == "Source")
            {
                return this.Source;
            }
            // Names this class does not handle, including any of the base node's own properties,
            // are resolved by the base implementation.
            return base.GetPropertyValue(propertyName);
        }
        /// <summary>
        /// Object copying is not supported by the parent language.
        /// </summary>
        /// <param name="frameworkItem">Node to copy from.</param>
        /// <param name="unboundReferences">Current unbound references group.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Always throws. Copying state into another node has to go through Duplicate or
            // DuplicateInto instead.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <summary>
        /// Object merging is not supported by the parent language.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws NotImplementedException, whatever arguments are passed, including the
            // mergeBoundXObjects flag.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        /// <summary>
        /// Incremental XML emission for a precomputed action entry is not supported by the parent language.
        /// </summary>
        /// <param name="action">Action to emit XML for.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Always throws, so this node type supports no per-action XML emission.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        /// <summary>
        /// Incremental XML emission for a given property and index is not supported by the parent language.
        /// </summary>
        /// <param name="propertyName">Name of the property to emit.</param>
        /// <param name="index">Index of the property to emit, in cases where it is a collection.</param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, whatever propertyName and index are passed.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        /// <summary>
        /// Initializes the current AST node, setting all properties to their default values.
        /// </summary>
        private void InitializeAstNode()
        {
            // These values must stay equal to the static DefaultValue properties and to the
            // default tests in GetJson, GetBimlChildFragment and HasAnyBimlChildNodes. Otherwise a
            // fresh node would emit settings nobody set.
            this._dataType = Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited;
            // MimeType, Collation and Format are not assigned here and keep the null field
            // default, which the emitters treat as unset.
            this._dataSize = 0;
            this._nullProcessing = Ixvatro.Biml.SsasEmitter.Model.NullProcessing.Automatic;
            this._trimming = Ixvatro.Biml.SsasEmitter.Model.Trimming.Right;
            this._invalidXmlCharacters = Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters.Preserve;
        }
        /// <summary>
        /// Provides an enumeration of all of the AST nodes defined beneath this implicitly, via direct
        /// instantiation (not defined via containment or calling methods in a top-down fashion).
        /// </summary>
        /// <returns>A collection of defined AST nodes that this node makes reference to.</returns>
        public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
        {
            // A new collection is built on each call. The base node's defined nodes come first,
            // then this node's Source if there is one.
            Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> results = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
            results.AddRange(base.DefinedAstNodes());
            // A null Source adds nothing, so a node without a binding reports exactly what the
            // base reports.
            if (this._source != null)
            {
                results.Add(this._source);
            }
            return results;
        }
        /// <summary>
        /// Retrieves the local (unqualified) name of the element or attribute this AstNode maps to in the parent schema.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // When this node is held under the property name "CaptionColumn", its element is named
            // CaptionColumn. Any other role uses the base node's name, and GetBimlFragment relies
            // on this for its opening and closing tags.
            if (this.XmlMapping.PropertyName == "CaptionColumn")
            {
                return "CaptionColumn";
            }
            return base.GetSchemaLocalName();
        }
        /// <summary>
        /// Accessible set of scope boundaries for explicit name bindings. The parent scope boundary, if it exists, should always be listed included.
        /// </summary>
        /// <remarks>
        /// A binding scope boundary represents a "transactional" unit where items are applied atomically - specifically, names and their explicit bindings.
        /// </remarks>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new one-element list holding this node's own ScopeBoundary on each call.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { this.ScopeBoundary };
        }
        /// <summary>
        /// Duplicates the current AST node as well as any children duplicatable via methodic top-down recursion.
        /// </summary>
        /// <remarks>This duplication will attach the duplicated node to the same parent-child relationship as the source object, but will not duplicate Associations.
        /// </remarks>
        /// <returns>The resulting duplicated AST node.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // The first three Duplicate overloads fill in missing arguments (the current
            // ParentItem, a new empty mapping) and end in the two-argument overload that does the
            // work.
            return this.Duplicate(this.ParentItem);
        }
        /// <summary>
        /// Duplicates the current AST node as well as any children duplicatable via methodic top-down recursion.
        /// </summary>
        /// <remarks>This duplication will attach the duplicated node to the same parent-child relationship as the source object, but will not duplicate Associations, using the provided duplicate mapping.
        /// </remarks>
        /// <returns>The resulting duplicated AST node.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Reuses the caller's mapping, so nodes already duplicated earlier in the same
            // operation are shared rather than copied twice.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        /// <summary>
        /// Duplicates the current AST node as well as any children duplicatable via methodic top-down recursion.
        /// </summary>
        /// <remarks>This duplication will attach the duplicated node to the specified parent but will not duplicate Associations.
        /// </remarks>
        /// <returns>The resulting duplicated AST node.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // A fresh dictionary means this call starts a new duplication with no prior
            // source-to-copy pairs.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        /// <summary>
        /// Duplicates the current AST node as well as any children duplicatable via methodic top-down recursion.
        /// </summary>
        /// <remarks>This duplication will attach the duplicated node to the specified parent but will not duplicate Associations, using the provided duplicate mapping.
        /// </remarks>
        /// <returns>The resulting duplicated AST node.</returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // SymbolTable must add an entry for this node to duplicateMapping, because the next
            // two lines index it directly. A missing key would throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Only after the mapping exists is the copy filled in. Doing it in this order lets
            // DuplicateInto find duplicates for the nested Source too.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        /// <summary>
        /// Duplicates the current AST node as well as any children duplicatable via methodic top-down recursion.
        /// </summary>
        /// <param name="targetItem">Target item to duplicate into.</param>
        /// <remarks>This duplication will not attach the duplicated node as a child of the provided target item's parent (so that it may be safely used in a context-free manner).
        /// </remarks>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The base copies its own state before the type check below. An unsuitable target may
            // therefore already hold base-level changes when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            // A null target or one that is not a DataItem is rejected. IsAssignableFrom also
            // accepts subclasses of DataItem.
            if (targetItem == null || !typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            Ixvatro.Biml.SsasEmitter.Model.DataItem duplicatedObject = (Ixvatro.Biml.SsasEmitter.Model.DataItem)targetItem;
            // Copies go through the public setters. The target's read-only guard, counters,
            // explicit flags and change events all apply, and on a read-only target without the
            // override every copy is dropped silently.
            duplicatedObject.DataType = this.DataType;
            duplicatedObject.DataSize = this.DataSize;
            duplicatedObject.MimeType = this.MimeType;
            duplicatedObject.NullProcessing = this.NullProcessing;
            duplicatedObject.Trimming = this.Trimming;
            duplicatedObject.InvalidXmlCharacters = this.InvalidXmlCharacters;
            duplicatedObject.Collation = this.Collation;
            duplicatedObject.Format = this.Format;
            // A null Source is copied as null, which clears any binding the target already held.
            if (this.Source == null)
            {
                duplicatedObject.Source = null;
            }
            else
            {
                // If SymbolTable prepared a duplicate for the binding, the copy points at that
                // duplicate and it is filled recursively. Assigning before DuplicateInto means the
                // setter stamps its PropertyName first.
                if (duplicateMapping.ContainsKey(this.Source))
                {
                    duplicatedObject.Source = (DataBinding)duplicateMapping[this.Source];
                    this.Source.DuplicateInto(duplicateMapping[this.Source], duplicateMapping);
                }
                else
                {
                    // Without a mapped duplicate, the original DataBinding instance is shared
                    // between source and copy, so later changes to it are seen through both nodes.
                    duplicatedObject.Source = this.Source;
                }
            }
        }
        /// <summary>
        /// Copies only essential properties of this DataItem, used for the purposes of leveraging the fundamental identity characteristics
        /// when being used in a symbol table rather than a transactional duplication scenario.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // A husk is a new DataItem with default settings and no Source. Only the XML property
            // name and element name are carried over, which is enough for identity in a symbol
            // table.
            DataItem result = new DataItem(parentItem);
            result.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            result.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return result;
        }
        /// <summary>
        /// Appends fragment basic comma-delimited JSON describing the object to the provided builder (for instant client-side runtime deserialization).
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its members first and updates includeLeadingComma by reference, so
            // each member below knows whether a comma must precede it.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Omitted at the default unless includeDefaultValues is set. The value is written as
            // its enum name via ToString, JSON-escaped and quoted.
            if (this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "dataType" : "DataType",
                    "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.DataType.ToString()) + "\"");
                // Once any member has been written, every later member is prefixed with a comma,
                // and the caller sees the updated flag through ref.
                includeLeadingComma = true;
            }
            // Written as a bare number. With camelCaseNames true, DataSize 50 and
            // includeLeadingComma false, the output is "dataSize": 50 and the flag becomes true.
            // The invariant culture keeps digits and sign the same on every machine.
            if (this.DataSize != 0 || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "dataSize" : "DataSize",
                    this.DataSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // Nullable strings are gated by includeNullValues rather than includeDefaultValues.
            // When included and null they are written as a bare null; otherwise they are escaped
            // and quoted.
            if (this.MimeType != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "mimeType" : "MimeType",
                    this.MimeType == null
                        ? "null"
                    : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.MimeType.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Left out while NullProcessing is still Automatic, the same default InitializeAstNode
            // sets, unless defaults are requested.
            if (this.NullProcessing != Ixvatro.Biml.SsasEmitter.Model.NullProcessing.Automatic || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "nullProcessing" : "NullProcessing",
                    "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.NullProcessing.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Left out while Trimming is still Right, its starting value, unless defaults are
            // requested.
            if (this.Trimming != Ixvatro.Biml.SsasEmitter.Model.Trimming.Right || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "trimming" : "Trimming",
                    "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Trimming.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // This test checks the underlying numeric value against 0 instead of a named member,
            // and HasAnyBimlChildNodes and GetBimlChildFragment use the same test.
            if ((int)this.InvalidXmlCharacters != 0 || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "invalidXmlCharacters" : "InvalidXmlCharacters",
                    "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.InvalidXmlCharacters.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Same rule as MimeType: a null Collation appears only when includeNullValues is set,
            // as a bare null.
            if (this.Collation != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "collation" : "Collation",
                    this.Collation == null
                        ? "null"
                    : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Collation.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Same rule as MimeType: a null Format appears only when includeNullValues is set, as
            // a bare null.
            if (this.Format != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "format" : "Format",
                    this.Format == null
                        ? "null"
                    : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Format.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // A missing binding is written as "Source": null only when includeNullValues is set,
            // and then the comma flag turns on.
            if (this.Source == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null",
                        includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "source" : "Source");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // The doubled braces in the format string produce a literal opening brace, so the
                // binding's members are nested in their own JSON object.
                builder.AppendFormat("{0}\"{1}\": {{ ",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "source" : "Source");
                // Passing false means the nested object's first member gets no leading comma, so
                // the output never starts with "{ ,".
                bool isFirst = false;
                // The nested binding receives the same formatting options, so camel-casing and
                // default or null inclusion apply uniformly down the tree.
                this.Source.GetJson(builder, ref isFirst, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // AppendLine adds a line break after the closing brace. This is allowed as
                // whitespace in JSON but means the fragment is not single-line.
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }
        /// <summary>
        /// Retrieves the reflection method used to access the value when provided a full object->property name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Ordinal search for the first slash. A null input throws NullReferenceException here,
            // before any matching.
            int slashIndex = input.IndexOf("/", System.StringComparison.Ordinal);
            // A path without a slash names a property of this class directly, matched exactly and
            // case-sensitively, and the result is found by reflection on DataItem.
            if (slashIndex < 0)
            {
                if (input == "DataType")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("DataType");
                }
                if (input == "DataSize")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("DataSize");
                }
                if (input == "MimeType")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("MimeType");
                }
                if (input == "NullProcessing")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("NullProcessing");
                }
                if (input == "Trimming")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("Trimming");
                }
                if (input == "InvalidXmlCharacters")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("InvalidXmlCharacters");
                }
                if (input == "Collation")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("Collation");
                }
                if (input == "Format")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("Format");
                }
                if (input == "Source")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.DataItem).GetProperty("Source");
                }
            }
            else
            {
                // Splits at the first slash only. For "Source/A/B" the prefix is "Source" and the
                // remaining path is "A/B".
                string firstNodePrefix = input.Substring(0, slashIndex);
                string remainingPath = input.Substring(slashIndex + 1, input.Length - (slashIndex + 1));
                // Only the Source segment leads into a nested type. Any other prefix falls through
                // to the AstNode lookup with the full original path.
                if (firstNodePrefix == "Source")
                {
                    return Ixvatro.Biml.SsasEmitter.Model.DataBinding.GetReflectionInfoFromXmlParsePath(remainingPath);
                }
            }
            // Also reached for single names this class does not know, so base-level properties
            // resolve through AstNode.
            return Ixvatro.Biml.SsasEmitter.Model.AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Provides a list of shallow hierarchy containment options based on messenger-related interfaces rather than important metadata.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new empty list on each call: this type reports no potential parent
            // properties.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }
        /// <summary>
        /// Determines whether the current instance is structurally equal to another object of the same type.
        /// Specifically looks into the structure of each object and not just a memberwise comparison.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            // The as-cast yields null both for a null argument and for an unrelated type, and both
            // compare unequal. Subclasses of DataItem are accepted.
            Ixvatro.Biml.SsasEmitter.Model.DataItem comparedObject = value as Ixvatro.Biml.SsasEmitter.Model.DataItem;
            if (comparedObject == null)
            {
                return false;
            }
            else
            {
                return this.StructureEquals(comparedObject);
            }
        }
        /// <summary>
        /// Determines whether the current instance is structurally equal to another object of the same type.
        /// Specifically looks into the structure of each object and not just a memberwise comparison.
        /// </summary>
        private bool StructureEquals(Ixvatro.Biml.SsasEmitter.Model.DataItem value)
        {
            // Base structure is compared first, and the property checks below stop at the first
            // difference.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.DataType != value.DataType)
            {
                return false;
            }
            if (this.DataSize != value.DataSize)
            {
                return false;
            }
            // String == compares contents ordinally and case-sensitively, and null equals only
            // null.
            if (this.MimeType != value.MimeType)
            {
                return false;
            }
            if (this.NullProcessing != value.NullProcessing)
            {
                return false;
            }
            if (this.Trimming != value.Trimming)
            {
                return false;
            }
            if (this.InvalidXmlCharacters != value.InvalidXmlCharacters)
            {
                return false;
            }
            if (this.Collation != value.Collation)
            {
                return false;
            }
            if (this.Format != value.Format)
            {
                return false;
            }
            // Identical references, including both null, count as equal. Otherwise a null Source
            // here means unequal, and a non-null one is compared structurally through the
            // binding's own StructureEquals.
            if (!object.ReferenceEquals(this.Source, value.Source))
            {
                if (this.Source == null || !this.Source.StructureEquals(value.Source))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Gets the name of the Biml XML type name of this element (as used natively in our XSD) as a constant. 
        /// </summary>
        /// <returns>Biml XML type name of this element as a string.</returns>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // Returns a fixed string. The instance FriendlyTypeName forwards here, so the
                // static and instance names always agree.
                return "DataModel";
            }
        }
        /// <summary>
        /// Gets the name of the Biml XML type name of this element (as used natively in our XSD)
        /// </summary>
        /// <returns>Biml XML type name of this element as a string.</returns>
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.DataItem.FriendlyTypeNameStatic;
            }
        }
        /// <summary>
        /// Provides a set of all the first degree child items referenced by items defined as descendants of this object:
        /// item 1: this object
        /// item 2: the property name (including indexer information) on the property tuple that was being referenced from that descendent
        /// item 3: the referenced item
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Base results come first, then whatever the Source binding reports from its own
            // descendants. A null Source adds nothing.
            System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> results = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            results.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (this.Source != null)
            {
                results.AddRange(this.Source.GetAllItemsReferencedByDefinedSuccessors());
            }
            return results;
        }
        /// <summary>
        /// Parses a given XML node into an AST node via standard language parser extensions.
        /// </summary>
        /// <param name="child">Single XML node to parse.</param>
        /// <param name="context">Parser context to parse with.</param>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Each branch matches the element's local name in the language's default namespace. An
            // element with a recognized name but another namespace falls to the base parser.
            if (child.Name == System.Xml.Linq.XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
            {
                // XElement.Value concatenates the element's text and is never null. An empty
                // Collation element therefore yields "", which the emitters then write back as an
                // empty element.
                this.Collation = child.Value;
                // The XML element is annotated with this node and with the property name it
                // filled. Every scalar branch repeats this pair, and the annotations are added
                // even when the value could not be parsed.
                child.AddAnnotation(this);
                child.AddAnnotation("Collation");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("DataSize", context.LanguageSettings.DefaultXmlNamespace))
            {
                // TryParse accepts surrounding whitespace and a sign, so " 42 " gives 42. Text
                // such as "12a", or a number beyond the Int32 range, leaves DataSize unchanged.
                System.Int32 valueFromParsing = (System.Int32)0;
                if (System.Int32.TryParse(child.Value, out valueFromParsing))
                {
                    this.DataSize = valueFromParsing;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("DataSize");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("DataType", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // The match is case-insensitive, so "inherited" gives Inherited. Enum.Parse
                    // also accepts numeric strings, including values with no named member.
                    Ixvatro.Biml.SsasEmitter.Model.DataType valueFromParsing = (Ixvatro.Biml.SsasEmitter.Model.DataType)System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.DataType), child.Value, true);
                    this.DataType = valueFromParsing;
                }
                catch (System.Exception)
                {
                    // we don't particularly care, the only side effect at this point should just be leaving the property as it was set.
                }
                // Reached both after a successful parse and after a swallowed failure, so a bad
                // value still leaves the element annotated as DataType.
                child.AddAnnotation(this);
                child.AddAnnotation("DataType");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("Format", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Like Collation, an empty Format element stores "" rather than null.
                this.Format = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Format");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("InvalidXmlCharacters", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as DataType: case-insensitive names, with any failure
                    // leaving the current value in place.
                    Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters valueFromParsing = (Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters)System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters), child.Value, true);
                    this.InvalidXmlCharacters = valueFromParsing;
                }
                catch (System.Exception)
                {
                    // we don't particularly care, the only side effect at this point should just be leaving the property as it was set.
                }
                child.AddAnnotation(this);
                child.AddAnnotation("InvalidXmlCharacters");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("MimeType", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Stored verbatim with no validation of its form. Only null versus non-null
                // matters to the emitters.
                this.MimeType = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("MimeType");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("NullProcessing", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as DataType: case-insensitive names, with any failure
                    // leaving the current value in place.
                    Ixvatro.Biml.SsasEmitter.Model.NullProcessing valueFromParsing = (Ixvatro.Biml.SsasEmitter.Model.NullProcessing)System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.NullProcessing), child.Value, true);
                    this.NullProcessing = valueFromParsing;
                }
                catch (System.Exception)
                {
                    // we don't particularly care, the only side effect at this point should just be leaving the property as it was set.
                }
                child.AddAnnotation(this);
                child.AddAnnotation("NullProcessing");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The factory builds the binding from the child element with this node as parent.
                // Its file, role name and tracking flag are set before ParseInto so parsing of the
                // binding's own children sees them.
                Ixvatro.Biml.SsasEmitter.Model.DataBinding valueFromParsing = Ixvatro.Biml.SsasEmitter.Model.DataBinding.CreateDataBinding((Ixvatro.Flow.FlowFramework.Model.IFrameworkItem)this, child);
                valueFromParsing.BimlFile = context.BimlFile;
                valueFromParsing.XmlMapping.PropertyName = "Source";
                valueFromParsing.XmlMapping.FlowFile = context.BimlFile;
                valueFromParsing.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                // The sub-context pairs the Source element with the new binding, so the binding's
                // children are parsed against the binding rather than this node.
                Ixvatro.Flow.FlowFramework.Engine.ParserContext subContext = context.CreateSubContext(child, valueFromParsing);
                valueFromParsing.ParseInto(subContext);
                // Assigned only after parsing completes, so the Source change event reports a
                // fully populated binding. This branch adds no annotations to the XML element.
                this.Source = valueFromParsing;
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("Trimming", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as DataType: case-insensitive names, with any failure
                    // leaving the current value in place.
                    Ixvatro.Biml.SsasEmitter.Model.Trimming valueFromParsing = (Ixvatro.Biml.SsasEmitter.Model.Trimming)System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.Trimming), child.Value, true);
                    this.Trimming = valueFromParsing;
                }
                catch (System.Exception)
                {
                    // we don't particularly care, the only side effect at this point should just be leaving the property as it was set.
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Trimming");
                return;
            }
            // Elements not named above, or in another namespace, are handed to the base node's
            // parser.
            base.ParseChild(child, context);
        }
        /// <summary>
        /// The static defaults mirror InitializeAstNode and are what GetDefaultValue returns for
        /// each name.
        /// </summary>
        public static Ixvatro.Biml.SsasEmitter.Model.DataType DataTypeDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited;
            }
        }
        public static System.Int32 DataSizeDefaultValue
        {
            get
            {
                return (System.Int32)0;
            }
        }
        /// <summary>
        /// Null is the default for the three string settings, matching the emitters' rule that a
        /// null string is left out.
        /// </summary>
        public static string MimeTypeDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.NullProcessing NullProcessingDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.NullProcessing.Automatic;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.Trimming TrimmingDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.Trimming.Right;
            }
        }
        /// <summary>
        /// Must stay in step with the test in GetJson, GetBimlChildFragment and
        /// HasAnyBimlChildNodes, which checks the underlying value against 0 rather than this
        /// member.
        /// </summary>
        public static Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters InvalidXmlCharactersDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.InvalidXmlCharacters.Preserve;
            }
        }
        public static string CollationDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static string FormatDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Wraps a switch based token retrieval for known default values.  
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve.</param>
        /// <returns>The default value for the requested property.</returns>
        public static new object GetDefaultValue(string propertyName)
        {
            // The match is exact and case-sensitive. Source has no entry, so its default, like any
            // unknown name, comes from AstNode.GetDefaultValue, which this static method hides
            // with new.
            if (propertyName == "DataType")
            {
                return DataTypeDefaultValue;
            }
            if (propertyName == "DataSize")
            {
                return DataSizeDefaultValue;
            }
            if (propertyName == "MimeType")
            {
                return MimeTypeDefaultValue;
            }
            if (propertyName == "NullProcessing")
            {
                return NullProcessingDefaultValue;
            }
            if (propertyName == "Trimming")
            {
                return TrimmingDefaultValue;
            }
            if (propertyName == "InvalidXmlCharacters")
            {
                return InvalidXmlCharactersDefaultValue;
            }
            if (propertyName == "Collation")
            {
                return CollationDefaultValue;
            }
            if (propertyName == "Format")
            {
                return FormatDefaultValue;
            }
            return Ixvatro.Biml.SsasEmitter.Model.AstNode.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Wraps a switch based token retrieval for known default values, doing so in a verbose-free generic fashion.  
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve.</param>
        /// <returns>The default value for the requested property.</returns>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes the result. GetDefaultValue<int>("DataSize") returns 0, but
            // GetDefaultValue<long>("DataSize") throws InvalidCastException because a boxed int
            // cannot unbox to long.
            return (T)Ixvatro.Biml.SsasEmitter.Model.DataItem.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Appends pretty-printed and correctly formatted Biml fragment describing the object to the provided builder (useful for instant user review).
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, System.Int32 indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so a node held as CaptionColumn
            // opens and closes with that tag.
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            // The default namespace declaration is added only when the caller asks, and the nested
            // Source is always emitted with false, so it appears at most on the outer element.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // A node with nothing to write closes itself. A fresh node, for example, produces a
            // single self-closing tag line, and HasAnyBimlChildNodes must agree with what
            // GetBimlChildFragment would write.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are written one indent level deeper, and the closing tag returns to this
            // node's level.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }
        /// <summary>
        /// Appends child elements of this object, provided as pretty-printed and correctly formatted XML, to the provided builder (for certain child element display like ExpandTokens).
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, System.Int32 indentCount)
        {
            // Order of output: base children, then the Source element, then the scalar settings.
            // Changing the order changes the emitted text.
            bool hasAdditionalChildren = base.GetBimlChildFragment(builder, indentCount);
            if (this.Source != null)
            {
                hasAdditionalChildren = true;
                // The binding is written at the same indent as the scalar children and without a
                // namespace declaration.
                this.Source.GetBimlFragment(builder, indentCount, false);
            }
            // From this line the method returns true on every call, whatever the scalar checks
            // below write.
            hasAdditionalChildren = true;
            if (this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited)
            {
                // Each scalar element appears only when its value differs from the default used in
                // InitializeAstNode, and enum values are written by name.
                builder.AppendLine(indentCount, "<DataType>{0}</DataType>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DataType.ToString()));
            }
            if (this.DataSize != 0)
            {
                // The invariant culture keeps the number's text independent of the current culture
                // before it is XML-escaped.
                builder.AppendLine(indentCount, "<DataSize>{0}</DataSize>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DataSize.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (this.MimeType != null)
            {
                // Text is escaped for XML. A non-null empty string still produces an empty
                // MimeType element.
                builder.AppendLine(indentCount, "<MimeType>{0}</MimeType>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MimeType == null ? string.Empty : this.MimeType.ToString()));
            }
            if (this.NullProcessing != Ixvatro.Biml.SsasEmitter.Model.NullProcessing.Automatic)
            {
                builder.AppendLine(indentCount, "<NullProcessing>{0}</NullProcessing>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.NullProcessing.ToString()));
            }
            if (this.Trimming != Ixvatro.Biml.SsasEmitter.Model.Trimming.Right)
            {
                builder.AppendLine(indentCount, "<Trimming>{0}</Trimming>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Trimming.ToString()));
            }
            if ((int)this.InvalidXmlCharacters != 0)
            {
                builder.AppendLine(indentCount, "<InvalidXmlCharacters>{0}</InvalidXmlCharacters>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.InvalidXmlCharacters.ToString()));
            }
            if (this.Collation != null)
            {
                builder.AppendLine(indentCount, "<Collation>{0}</Collation>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Collation == null ? string.Empty : this.Collation.ToString()));
            }
            if (this.Format != null)
            {
                builder.AppendLine(indentCount, "<Format>{0}</Format>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Format == null ? string.Empty : this.Format.ToString()));
            }
            return hasAdditionalChildren;
        }
        /// <summary>
        /// Determines whether or not a call to GetBimlChildFragment would result in writing child XML elements.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // These conditions must match the tests in GetBimlChildFragment. If a new setting is
            // added to one and not the other, a node could self-close while having content, or
            // open and close with nothing inside.
            return
                this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited ||
                this.DataSize != 0 ||
                this.NullProcessing != Ixvatro.Biml.SsasEmitter.Model.NullProcessing.Automatic ||
                this.Trimming != Ixvatro.Biml.SsasEmitter.Model.Trimming.Right ||
                (int)this.InvalidXmlCharacters != 0 ||
                this.MimeType != null ||
                this.Collation != null ||
                this.Format != null ||
                this.Source != null ||
                base.HasAnyBimlChildNodes();
        }
    }
}
