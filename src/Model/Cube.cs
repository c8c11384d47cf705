/*
 * Models one Analysis Services cube as a Biml tree node with eight child collections, three
 * optional child objects and a set of scalar settings. Parse, ParseAttribute and ParseChild build
 * each child from XML and parse it before adding it, so the collection handlers then stamp its
 * mapping name and define its symbol. GetBimlFragment and GetJson write the tree back out. Every
 * bindable setter obeys the read-only flag and the global VulcanNotifyPropertyChanged switches,
 * counts calls, records explicit changes and notifies PropertyChangeNotificationTarget. Duplicate
 * lets SymbolTable fill a source-to-copy map before DuplicateInto walks the children, and
 * structural equality, parse-path reflection and root-collection dispatch round out the type.
 */
using System;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Collections;
using Ixvatro.Flow.FlowFramework.Model;
using System.Xml.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// A SQL Server Analysis Services (SSAS) implementation of the cube return type
    /// 
    /// </summary>
    public class Cube : NamedItem, IRootItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Cube class.
        /// </summary>
        /// <param name="parentItem">
        /// The parent AST object.
        /// </param>
        public Cube(IFrameworkItem parentItem) : base(parentItem) 
        {
            // Runs after the base constructor has taken parentItem. It must complete before any
            // property or collection is touched, because the SymbolTable and every collection
            // field stay null until it runs.
            InitializeAstNode();
        }
        #endregion
        #region Cross-AST Properties
        /// <summary>
        /// Created in InitializeAstNode with this cube as its owner. Duplicate asks it to fill the
        /// source-to-copy mapping, so replacing it would change how copies resolve their nodes. The
        /// private setter keeps replacement inside this class.
        /// </summary>
        public SymbolTable SymbolTable { get; private set; }

        public VulcanCollection<IFrameworkItem> Items { get; private set; }

        #endregion

        /// <summary>
        /// A plain auto-property. Unlike the bindable properties below, it has no read-only check,
        /// no call counting and no change notification.
        /// </summary>
        public IBuildSettings BuildSettings { get; set; }

        #region Bindable Properties
        
        /// <summary>
        /// Created once in InitializeAstNode with ParentItem and PropertyName preset. There is no
        /// setter, so callers change the content, not the instance. Its PropertyName "Translations"
        /// matches the case label in NotifyCollectionPropertyChanged that routes its changes.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Translation> _translations;


        /// <summary>
        /// Translation nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("Translation", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Translation> Translations
        {
            // Returns the live collection rather than a copy, so Add, Remove and Replace on it go
            // straight into the tree and raise the cube's collection handlers.
            get { return _translations; }
        }


        /// <summary>
        /// Holds the cube's dimension nodes. Unlike translations, items added here are defined as
        /// symbols and items removed are undefined, through _dimensions_CollectionChanged.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<CubeDimension> _dimensions;


        /// <summary>
        /// Dimension nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("Dimension", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<CubeDimension> Dimensions
        {
            // Hands out the live instance, so adding a CubeDimension here has the same effect as
            // AddRootNode with that dimension: the node gets the "Dimensions" mapping name and its
            // symbol is defined.
            get { return _dimensions; }
        }


        /// <summary>
        /// Perspective nodes, kept in document order. XmlMapping.Index is assigned from that order
        /// during parsing, starting at 0.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Perspective> _perspectives;


        /// <summary>
        /// Perspective nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("Perspective", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Perspective> Perspectives
        {
            // Live collection, with no copy and no setter. Replacing the instance is impossible,
            // which keeps the ParentItem and PropertyName set in InitializeAstNode in force for
            // its whole life.
            get { return _perspectives; }
        }

        /// <summary>
        /// A null value means the measure is not set. GetBimlChildFragment then writes no
        /// DefaultMeasure element, and GetJson skips it unless includeNullValues is true.
        /// </summary>
        private string _defaultMeasure;

        /// <summary>
        /// Becomes true the first time a setter call actually changes the value, and nothing in
        /// this class sets it back to false. InitializeAstNode writes fields directly, so a fresh
        /// cube starts with false.
        /// </summary>
        private bool _isDefaultMeasureExplicitlySet;

        /// <summary>
        /// Counts every setter call that passes the read-only gate, including calls that assign an
        /// equal value. For example, assigning "X" twice to a fresh cube leaves the count at 2 and
        /// the explicit flag true, with only one change event.
        /// </summary>
        private int _countSetDefaultMeasure;

        /// <summary>
        /// The defaultMeasure property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("DefaultMeasure", PropertyRole.Collection, SchemaType.Element, false)]
        public string DefaultMeasure
        {
            get
            {
                return _defaultMeasure;
            }
            set
            {
                // The assignment is dropped without an exception when the node is read-only,
                // unless the global override is on. A caller therefore cannot tell from the call
                // that the value was ignored.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    // The count is raised before the equality test, so no-op
                                    // assignments are counted too.
                                    _countSetDefaultMeasure++;
                                // In bulk mode the value is stored with no VulcanOnPropertyChanged
                                // event and no forwarding to the target. The explicit-set flag is
                                // still kept up to date.
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    // String != is an ordinal value comparison, so "a" and "A"
                                    // count as a change while null to null does not.
                                    if (_defaultMeasure != value)
                                    {
                                        _isDefaultMeasureExplicitlySet = true;
                                    }
                                    _defaultMeasure = value;
                                    return;
                                }
                                
                                // An equal value ends here after being counted: no event fires and
                                // the explicit flag is left as it was.
                                if (_defaultMeasure != value)
                                {
                                    // The old value is captured before the overwrite so the change
                                    // event can carry both the old and the new value.
                                    string oldValue = _defaultMeasure;
                                    _defaultMeasure = value;
                                    _isDefaultMeasureExplicitlySet = true;
                                    // Raised after both the field and the flag are updated, so a
                                    // handler reading DefaultMeasure sees the new value.
                                    VulcanOnPropertyChanged("DefaultMeasure", oldValue, _defaultMeasure);
                                    
                                    // The parent target is told only after the local event has
                                    // fired, and only when one is attached. A detached cube just
                                    // raises its own event.
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultMeasure"));
                                    }
                                }
                }
            }
        }
        

        /// <summary>
        /// Measure group nodes. Their handler defines each added group as a symbol and undefines
        /// each removed group, with undefinitions done first on Replace.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<MeasureGroup> _measureGroups;


        /// <summary>
        /// Measure group nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("MeasureGroup", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<MeasureGroup> MeasureGroups
        {
            // Live collection; MeasureGroups.Count is also what GetJson, GetBimlChildFragment and
            // HasAnyBimlChildNodes consult to decide whether to emit it.
            get { return _measureGroups; }
        }

        /// <summary>
        /// The single Source child object. Unlike the scalar properties it has no counter or
        /// explicit-set flag; null simply means no Source element.
        /// </summary>
        private DataSourceReference _source;

        /// <summary>
        /// The source of a cube
        /// </summary>
        [AstXNameBinding("Source", PropertyRole.Collection, SchemaType.Element, false)]
        public DataSourceReference Source
        {
            get
            {
                return _source;
            }
            set
            {
                // The same read-only gate as the scalar setters: on a read-only node without the
                // override, the assignment is dropped silently.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                // In bulk mode the node is stored as is. Its
                                // XmlMapping.PropertyName is not stamped, so it keeps whatever
                                // name it already carried.
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    _source = value;
                                    return;
                                }

                                // Assigning the current object again does nothing: there is no
                                // event and no re-stamping.
                                if(_source != value)
                                {
                                    var oldValue = _source;
                                    
                                    _source = value;
                // Records on the child which parent property holds it, the same name ParseChild
                // gives it. Assigning null skips this step, and the previously held node keeps its
                // old mapping name.
                if(_source != null) _source.XmlMapping.PropertyName = "Source";

                                    // The event carries the previous child object, which may be
                                    // null, as its old value.
                                    VulcanOnPropertyChanged("Source", oldValue, _source);
                                                                        
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        // Forwarded as a singleton-property change, the same path
                                        // the scalar properties use.
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Source"));
                                    }
                                }
                }
            }
        }


        /// <summary>
        /// MDX script nodes. Adding one defines it as a symbol, and removing or replacing one
        /// undefines it.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<MdxScript> _mdxScripts;


        /// <summary>
        /// MDXScript nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("MdxScript", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<MdxScript> MdxScripts
        {
            // Live collection; order is significant for StructureEquals, which compares it index
            // by index.
            get { return _mdxScripts; }
        }


        /// <summary>
        /// KPI nodes, handled by _kpis_CollectionChanged the same way as the other referenceable
        /// collections.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Kpi> _kpis;


        /// <summary>
        /// KPI nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("Kpi", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Kpi> Kpis
        {
            // Returns the live instance. GetRootCollectionName maps any Kpi instance to this
            // collection's name, "Kpis".
            get { return _kpis; }
        }


        /// <summary>
        /// Action nodes. ParseChild creates them through Action.CreateAction rather than a
        /// constructor, so the concrete subtype comes from that factory.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Action> _actions;


        /// <summary>
        /// Action nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("Action", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Action> Actions
        {
            // Live collection of Action nodes; DuplicateInto casts each duplicate to Action before
            // adding it to the copy.
            get { return _actions; }
        }

        /// <summary>
        /// Optional string; null suppresses both the Biml element and, unless includeNullValues is
        /// set, the JSON member.
        /// </summary>
        private string _aggregationPrefix;

        /// <summary>
        /// Set on the first changing assignment and never cleared within this class.
        /// </summary>
        private bool _isAggregationPrefixExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls, equal values included; calls dropped by the read-only gate
        /// are not counted.
        /// </summary>
        private int _countSetAggregationPrefix;

        /// <summary>
        /// The aggregationPrefix property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("AggregationPrefix", PropertyRole.Collection, SchemaType.Element, false)]
        public string AggregationPrefix
        {
            get
            {
                return _aggregationPrefix;
            }
            set
            {
                // The read-only gate: a silent no-op unless the node is writable or the global
                // override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetAggregationPrefix++;
                                // In bulk mode there is no event and no target call; only the
                                // field, the counter and the flag change.
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_aggregationPrefix != value)
                                    {
                                        _isAggregationPrefixExplicitlySet = true;
                                    }
                                    _aggregationPrefix = value;
                                    return;
                                }
                                
                                // Ordinal comparison. Assigning the same prefix again costs one
                                // count and nothing else.
                                if (_aggregationPrefix != value)
                                {
                                    string oldValue = _aggregationPrefix;
                                    _aggregationPrefix = value;
                                    _isAggregationPrefixExplicitlySet = true;
                                    // Fires the local change event with the old and new prefix
                                    // after the field and flag have been updated.
                                    VulcanOnPropertyChanged("AggregationPrefix", oldValue, _aggregationPrefix);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationPrefix"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Optional single child object. While it is non-null, GetBimlChildFragment renders it as
        /// its own element at the cube's child indentation.
        /// </summary>
        private ErrorConfiguration _errorConfiguration;

        /// <summary>
        /// The errorConfiguration of a cube
        /// </summary>
        [AstXNameBinding("ErrorConfiguration", PropertyRole.Collection, SchemaType.Element, false)]
        public ErrorConfiguration ErrorConfiguration
        {
            get
            {
                return _errorConfiguration;
            }
            set
            {
                // Writes to a read-only node are dropped without error unless the global override
                // is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                // In bulk mode the node is stored without stamping its mapping
                                // name or raising events.
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    _errorConfiguration = value;
                                    return;
                                }

                                if(_errorConfiguration != value)
                                {
                                    var oldValue = _errorConfiguration;
                                    
                                    _errorConfiguration = value;
                // Stamps "ErrorConfiguration" as the child's mapping name only when a non-null
                // node is assigned.
                if(_errorConfiguration != null) _errorConfiguration.XmlMapping.PropertyName = "ErrorConfiguration";

                                    // Raises the local change event with the replaced
                                    // configuration object as the old value.
                                    VulcanOnPropertyChanged("ErrorConfiguration", oldValue, _errorConfiguration);
                                                                        
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ErrorConfiguration"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Row estimate held as a 64-bit value. A value of 0 is treated as unset: neither Biml nor
        /// JSON (without includeDefaultValues) writes it.
        /// </summary>
        private long _estimatedRows;

        /// <summary>
        /// Flips to true on the first assignment that differs from the stored value, starting from
        /// the 0 set by InitializeAstNode.
        /// </summary>
        private bool _isEstimatedRowsExplicitlySet;

        /// <summary>
        /// Counts accepted assignments. Assigning 0 to a fresh cube makes the count 1 but leaves
        /// the flag false, since the value did not change.
        /// </summary>
        private int _countSetEstimatedRows;

        /// <summary>
        /// The estimatedRows property of a cube
        /// default: 0
        /// </summary>
        [AstXNameBinding("EstimatedRows", PropertyRole.Collection, SchemaType.Element, false)]
        public long EstimatedRows
        {
            get
            {
                return _estimatedRows;
            }
            set
            {
                // The setter is gated the same way as the others: read-only nodes ignore it unless
                // the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetEstimatedRows++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    // Numeric comparison; 5000 over 5000 is not a change, while
                                    // 5000 over 0 sets the flag.
                                    if (_estimatedRows != value)
                                    {
                                        _isEstimatedRowsExplicitlySet = true;
                                    }
                                    _estimatedRows = value;
                                    return;
                                }
                                
                                // Only a real change reaches the event; for example, 0 to 5000
                                // fires one event with the old value 0 and the new value 5000.
                                if (_estimatedRows != value)
                                {
                                    long oldValue = _estimatedRows;
                                    _estimatedRows = value;
                                    _isEstimatedRowsExplicitlySet = true;
                                    // The old and new values are passed as long and boxed by the
                                    // call.
                                    VulcanOnPropertyChanged("EstimatedRows", oldValue, _estimatedRows);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EstimatedRows"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Optional language string; null means it is not written in Biml, and in JSON only when
        /// includeNullValues is set.
        /// </summary>
        private string _language;

        /// <summary>
        /// True after the first assignment that differs from the stored value.
        /// </summary>
        private bool _isLanguageExplicitlySet;

        /// <summary>
        /// Incremented on every accepted assignment, whether or not the value changes.
        /// </summary>
        private int _countSetLanguage;

        /// <summary>
        /// The language property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("Language", PropertyRole.Collection, SchemaType.Element, false)]
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                // Writes are dropped silently on a read-only node unless the global override is
                // on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetLanguage++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_language != value)
                                    {
                                        _isLanguageExplicitlySet = true;
                                    }
                                    _language = value;
                                    return;
                                }
                                
                                // Ordinal comparison, so a case-only difference counts as a change
                                // and raises the event.
                                if (_language != value)
                                {
                                    string oldValue = _language;
                                    _language = value;
                                    _isLanguageExplicitlySet = true;
                                    VulcanOnPropertyChanged("Language", oldValue, _language);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Language"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Initialised to ProcessingMode.Regular by InitializeAstNode. The Biml and JSON writers
        /// instead compare it with default(ProcessingMode) to decide whether to emit it.
        /// </summary>
        private ProcessingMode _processingMode;

        /// <summary>
        /// Set on the first assignment whose enum value differs from the stored one.
        /// </summary>
        private bool _isProcessingModeExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of the processing mode, including ones that repeat the
        /// stored value.
        /// </summary>
        private int _countSetProcessingMode;

        /// <summary>
        /// The processingMode property of a cube
        /// default: Regular
        /// </summary>
        [AstXNameBinding("ProcessingMode", PropertyRole.Collection, SchemaType.Element, false)]
        public ProcessingMode ProcessingMode
        {
            get
            {
                return _processingMode;
            }
            set
            {
                // The read-only gate applies to enum properties exactly as to strings.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetProcessingMode++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_processingMode != value)
                                    {
                                        _isProcessingModeExplicitlySet = true;
                                    }
                                    _processingMode = value;
                                    return;
                                }
                                
                                // Enum values are compared by their underlying number, so only a
                                // different member counts as a change.
                                if (_processingMode != value)
                                {
                                    ProcessingMode oldValue = _processingMode;
                                    _processingMode = value;
                                    _isProcessingModeExplicitlySet = true;
                                    // The enum values are boxed into the change event with the old
                                    // value first.
                                    VulcanOnPropertyChanged("ProcessingMode", oldValue, _processingMode);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingMode"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Integer priority starting at 0. Only a non-zero value is written to Biml, and to JSON
        /// unless includeDefaultValues is set.
        /// </summary>
        private int _processingPriority;

        /// <summary>
        /// Set on the first assignment that changes the value away from what is stored.
        /// </summary>
        private bool _isProcessingPriorityExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls, so the number can exceed the count of actual changes.
        /// </summary>
        private int _countSetProcessingPriority;

        /// <summary>
        /// The processingPriority property of a cube
        /// default: 0
        /// </summary>
        [AstXNameBinding("ProcessingPriority", PropertyRole.Collection, SchemaType.Element, false)]
        public int ProcessingPriority
        {
            get
            {
                return _processingPriority;
            }
            set
            {
                // Dropped silently when the node is read-only and the override is off.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetProcessingPriority++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_processingPriority != value)
                                    {
                                        _isProcessingPriorityExplicitlySet = true;
                                    }
                                    _processingPriority = value;
                                    return;
                                }
                                
                                // For example, 0 to 3 fires one event; assigning 3 again
                                // afterwards only raises the counter.
                                if (_processingPriority != value)
                                {
                                    int oldValue = _processingPriority;
                                    _processingPriority = value;
                                    _isProcessingPriorityExplicitlySet = true;
                                    VulcanOnPropertyChanged("ProcessingPriority", oldValue, _processingPriority);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingPriority"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Initialised to true. Writers treat true as the default, so only false is emitted, as the
        /// lowercase text "false".
        /// </summary>
        private bool _visible;

        /// <summary>
        /// Becomes true on the first real change, for example the first time Visible is set to
        /// false.
        /// </summary>
        private bool _isVisibleExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of Visible; two assignments of true to a fresh cube give 2
        /// with no events.
        /// </summary>
        private int _countSetVisible;

        /// <summary>
        /// The visible property of a cube
        /// default: true
        /// </summary>
        [AstXNameBinding("Visible", PropertyRole.Collection, SchemaType.Element, false)]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                // The same silent read-only gate as every bindable property.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetVisible++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_visible != value)
                                    {
                                        _isVisibleExplicitlySet = true;
                                    }
                                    _visible = value;
                                    return;
                                }
                                
                                // The first false assignment on a fresh cube fires one event with
                                // the old value True and the new value False.
                                if (_visible != value)
                                {
                                    bool oldValue = _visible;
                                    _visible = value;
                                    _isVisibleExplicitlySet = true;
                                    VulcanOnPropertyChanged("Visible", oldValue, _visible);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Visible"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Optional storage location string; null suppresses output in both writers, except JSON
        /// with includeNullValues.
        /// </summary>
        private string _storageLocation;

        /// <summary>
        /// True once a setter call has changed the storage location.
        /// </summary>
        private bool _isStorageLocationExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls, including no-op assignments.
        /// </summary>
        private int _countSetStorageLocation;

        /// <summary>
        /// The storageLocation property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("StorageLocation", PropertyRole.Collection, SchemaType.Element, false)]
        public string StorageLocation
        {
            get
            {
                return _storageLocation;
            }
            set
            {
                // Assignments on a read-only node are dropped unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetStorageLocation++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_storageLocation != value)
                                    {
                                        _isStorageLocationExplicitlySet = true;
                                    }
                                    _storageLocation = value;
                                    return;
                                }
                                
                                // Ordinal comparison decides whether the change event fires.
                                if (_storageLocation != value)
                                {
                                    string oldValue = _storageLocation;
                                    _storageLocation = value;
                                    _isStorageLocationExplicitlySet = true;
                                    VulcanOnPropertyChanged("StorageLocation", oldValue, _storageLocation);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageLocation"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Optional collation name, emitted only when non-null.
        /// </summary>
        private string _collation;

        /// <summary>
        /// Set by the first assignment that changes the collation.
        /// </summary>
        private bool _isCollationExplicitlySet;

        /// <summary>
        /// Counts accepted collation assignments.
        /// </summary>
        private int _countSetCollation;

        /// <summary>
        /// The collation property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("Collation", PropertyRole.Collection, SchemaType.Element, false)]
        public string Collation
        {
            get
            {
                return _collation;
            }
            set
            {
                // The read-only gate: a silent no-op without the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetCollation++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_collation != value)
                                    {
                                        _isCollationExplicitlySet = true;
                                    }
                                    _collation = value;
                                    return;
                                }
                                
                                // Ordinal comparison: an equal string raises only the counter.
                                if (_collation != value)
                                {
                                    string oldValue = _collation;
                                    _collation = value;
                                    _isCollationExplicitlySet = true;
                                    VulcanOnPropertyChanged("Collation", oldValue, _collation);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Collation"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Initialised to ScriptCacheProcessingMode.Regular. The writers emit it only when it
        /// differs from the enum's zero value.
        /// </summary>
        private ScriptCacheProcessingMode _scriptCacheProcessingMode;

        /// <summary>
        /// Set on the first assignment that changes the member.
        /// </summary>
        private bool _isScriptCacheProcessingModeExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of the script cache mode.
        /// </summary>
        private int _countSetScriptCacheProcessingMode;

        /// <summary>
        /// The scriptCacheProcessingMode property of a cube
        /// default: Regular
        /// </summary>
        [AstXNameBinding("ScriptCacheProcessingMode", PropertyRole.Collection, SchemaType.Element, false)]
        public ScriptCacheProcessingMode ScriptCacheProcessingMode
        {
            get
            {
                return _scriptCacheProcessingMode;
            }
            set
            {
                // Dropped silently on a read-only node unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetScriptCacheProcessingMode++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_scriptCacheProcessingMode != value)
                                    {
                                        _isScriptCacheProcessingModeExplicitlySet = true;
                                    }
                                    _scriptCacheProcessingMode = value;
                                    return;
                                }
                                
                                // Only a different enum member reaches the change event and the
                                // target.
                                if (_scriptCacheProcessingMode != value)
                                {
                                    ScriptCacheProcessingMode oldValue = _scriptCacheProcessingMode;
                                    _scriptCacheProcessingMode = value;
                                    _isScriptCacheProcessingModeExplicitlySet = true;
                                    VulcanOnPropertyChanged("ScriptCacheProcessingMode", oldValue, _scriptCacheProcessingMode);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScriptCacheProcessingMode"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Initialised to ScriptErrorHandlingMode.IgnoreNone; the writers compare it with the
        /// enum's zero value before emitting it.
        /// </summary>
        private ScriptErrorHandlingMode _scriptErrorHandlingMode;

        /// <summary>
        /// True after the first assignment that changes the value.
        /// </summary>
        private bool _isScriptErrorHandlingModeExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls for the error handling mode.
        /// </summary>
        private int _countSetScriptErrorHandlingMode;

        /// <summary>
        /// The scriptErrorHandlingMode property of a cube
        /// default: IgnoreNone
        /// </summary>
        [AstXNameBinding("ScriptErrorHandlingMode", PropertyRole.Collection, SchemaType.Element, false)]
        public ScriptErrorHandlingMode ScriptErrorHandlingMode
        {
            get
            {
                return _scriptErrorHandlingMode;
            }
            set
            {
                // The standard read-only gate for bindable properties.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetScriptErrorHandlingMode++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_scriptErrorHandlingMode != value)
                                    {
                                        _isScriptErrorHandlingModeExplicitlySet = true;
                                    }
                                    _scriptErrorHandlingMode = value;
                                    return;
                                }
                                
                                // An equal member ends the call after counting, with no event.
                                if (_scriptErrorHandlingMode != value)
                                {
                                    ScriptErrorHandlingMode oldValue = _scriptErrorHandlingMode;
                                    _scriptErrorHandlingMode = value;
                                    _isScriptErrorHandlingModeExplicitlySet = true;
                                    VulcanOnPropertyChanged("ScriptErrorHandlingMode", oldValue, _scriptErrorHandlingMode);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScriptErrorHandlingMode"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Optional proactive caching child object, with no counter or flag; null means the element
        /// is absent.
        /// </summary>
        private ProactiveCaching _proactiveCaching;

        /// <summary>
        /// The proactiveCaching of a cube
        /// </summary>
        [AstXNameBinding("ProactiveCaching", PropertyRole.Collection, SchemaType.Element, false)]
        public ProactiveCaching ProactiveCaching
        {
            get
            {
                return _proactiveCaching;
            }
            set
            {
                // Assignments on a read-only node are ignored without error unless the override is
                // on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                // In bulk mode the object is stored without stamping its mapping
                                // name and without events.
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    _proactiveCaching = value;
                                    return;
                                }

                                if(_proactiveCaching != value)
                                {
                                    var oldValue = _proactiveCaching;
                                    
                                    _proactiveCaching = value;
                // Gives a non-null child the mapping name "ProactiveCaching", matching what
                // ParseChild sets.
                if(_proactiveCaching != null) _proactiveCaching.XmlMapping.PropertyName = "ProactiveCaching";

                                    // The event carries the replaced caching object, which may be
                                    // null.
                                    VulcanOnPropertyChanged("ProactiveCaching", oldValue, _proactiveCaching);
                                                                        
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProactiveCaching"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Initialised to StorageMode.Molap by InitializeAstNode. The writers compare it with
        /// default(StorageMode), not with Molap, before emitting.
        /// </summary>
        private StorageMode _storageMode;

        /// <summary>
        /// Becomes true on the first assignment that changes the storage mode.
        /// </summary>
        private bool _isStorageModeExplicitlySet;

        /// <summary>
        /// Counts accepted storage mode assignments.
        /// </summary>
        private int _countSetStorageMode;

        /// <summary>
        /// The storageMode property of a cube
        /// default: Molap
        /// </summary>
        [AstXNameBinding("StorageMode", PropertyRole.Collection, SchemaType.Element, false)]
        public StorageMode StorageMode
        {
            get
            {
                return _storageMode;
            }
            set
            {
                // The read-only gate: dropped silently unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetStorageMode++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_storageMode != value)
                                    {
                                        _isStorageModeExplicitlySet = true;
                                    }
                                    _storageMode = value;
                                    return;
                                }
                                
                                // Underlying-value comparison of the enum decides whether an event
                                // fires.
                                if (_storageMode != value)
                                {
                                    StorageMode oldValue = _storageMode;
                                    _storageMode = value;
                                    _isStorageModeExplicitlySet = true;
                                    VulcanOnPropertyChanged("StorageMode", oldValue, _storageMode);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageMode"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Starts at default(DateTime) because InitializeAstNode does not set it. That default
        /// value is the one the writers treat as unset.
        /// </summary>
        private DateTime _createdTimestamp;

        /// <summary>
        /// Set on the first assignment of a different instant.
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of the creation timestamp.
        /// </summary>
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// The createdTimestamp property of a cube
        /// default: 12:00:00 AM
        /// </summary>
        [AstXNameBinding("CreatedTimestamp", PropertyRole.Collection, SchemaType.Element, false)]
        public DateTime CreatedTimestamp
        {
            get
            {
                return _createdTimestamp;
            }
            set
            {
                // Ignored on a read-only node unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetCreatedTimestamp++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    // DateTime inequality compares ticks and ignores Kind, so the
                                    // same instant marked local or UTC does not count as a change.
                                    if (_createdTimestamp != value)
                                    {
                                        _isCreatedTimestampExplicitlySet = true;
                                    }
                                    _createdTimestamp = value;
                                    return;
                                }
                                
                                // Only a different tick value fires the event and notifies the
                                // target.
                                if (_createdTimestamp != value)
                                {
                                    DateTime oldValue = _createdTimestamp;
                                    _createdTimestamp = value;
                                    _isCreatedTimestampExplicitlySet = true;
                                    VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Starts at default(DateTime), which both writers treat as absent.
        /// </summary>
        private DateTime _lastSchemaUpdate;

        /// <summary>
        /// True once the schema-update time has changed through the setter.
        /// </summary>
        private bool _isLastSchemaUpdateExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls for LastSchemaUpdate.
        /// </summary>
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// The lastSchemaUpdate property of a cube
        /// default: 12:00:00 AM
        /// </summary>
        [AstXNameBinding("LastSchemaUpdate", PropertyRole.Collection, SchemaType.Element, false)]
        public DateTime LastSchemaUpdate
        {
            get
            {
                return _lastSchemaUpdate;
            }
            set
            {
                // Standard silent read-only gate.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetLastSchemaUpdate++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_lastSchemaUpdate != value)
                                    {
                                        _isLastSchemaUpdateExplicitlySet = true;
                                    }
                                    _lastSchemaUpdate = value;
                                    return;
                                }
                                
                                // Tick comparison; DateTime.Kind does not take part.
                                if (_lastSchemaUpdate != value)
                                {
                                    DateTime oldValue = _lastSchemaUpdate;
                                    _lastSchemaUpdate = value;
                                    _isLastSchemaUpdateExplicitlySet = true;
                                    VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, _lastSchemaUpdate);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastSchemaUpdate"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Starts at default(DateTime); only other values are written by GetBimlChildFragment.
        /// </summary>
        private DateTime _lastProcessed;

        /// <summary>
        /// Set when an assignment first changes the last-processed time.
        /// </summary>
        private bool _isLastProcessedExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of LastProcessed.
        /// </summary>
        private int _countSetLastProcessed;

        /// <summary>
        /// The lastProcessed property of a cube
        /// default: 12:00:00 AM
        /// </summary>
        [AstXNameBinding("LastProcessed", PropertyRole.Collection, SchemaType.Element, false)]
        public DateTime LastProcessed
        {
            get
            {
                return _lastProcessed;
            }
            set
            {
                // Ignored on a read-only node unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetLastProcessed++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_lastProcessed != value)
                                    {
                                        _isLastProcessedExplicitlySet = true;
                                    }
                                    _lastProcessed = value;
                                    return;
                                }
                                
                                // Same-instant assignments stop here after counting.
                                if (_lastProcessed != value)
                                {
                                    DateTime oldValue = _lastProcessed;
                                    _lastProcessed = value;
                                    _isLastProcessedExplicitlySet = true;
                                    VulcanOnPropertyChanged("LastProcessed", oldValue, _lastProcessed);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastProcessed"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// Not set by InitializeAstNode, so it starts at the enum's zero value, which is what the
        /// writers treat as unset.
        /// </summary>
        private CubeState _state;

        /// <summary>
        /// True after the first changing assignment of State.
        /// </summary>
        private bool _isStateExplicitlySet;

        /// <summary>
        /// Counts accepted assignments of State.
        /// </summary>
        private int _countSetState;

        /// <summary>
        /// The state property of a cube
        /// default: Unprocessed
        /// </summary>
        [AstXNameBinding("State", PropertyRole.Collection, SchemaType.Element, false)]
        public CubeState State
        {
            get
            {
                return _state;
            }
            set
            {
                // The standard read-only gate applies to State.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetState++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_state != value)
                                    {
                                        _isStateExplicitlySet = true;
                                    }
                                    _state = value;
                                    return;
                                }
                                
                                // Only a different enum member raises the change event.
                                if (_state != value)
                                {
                                    CubeState oldValue = _state;
                                    _state = value;
                                    _isStateExplicitlySet = true;
                                    VulcanOnPropertyChanged("State", oldValue, _state);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
                                    }
                                }
                }
            }
        }


        /// <summary>
        /// Cube permission nodes. They are defined as symbols when added and undefined when
        /// removed.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<CubePermission> _cubePermissions;


        /// <summary>
        /// CubePermission nodes for a cube.
        /// 
        /// </summary>
        [AstXNameBinding("CubePermission", PropertyRole.Collection, SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<CubePermission> CubePermissions
        {
            // Live collection; AddRootNode and RemoveRootNode route CubePermission items here.
            get { return _cubePermissions; }
        }

        /// <summary>
        /// The prefix value of the "xsd" namespace declaration on the cube element. ParseAttribute
        /// fills it, and GetBimlAttributeFragment writes it back as an xmlns:xsd attribute.
        /// </summary>
        private string _xsdNamespace;

        /// <summary>
        /// Set on the first assignment that changes the declared namespace.
        /// </summary>
        private bool _isXsdNamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted assignments, including the one made by ParseAttribute.
        /// </summary>
        private int _countSetXsdNamespace;

        /// <summary>
        /// The xsdNamespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}xsd", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string XsdNamespace
        {
            get
            {
                return _xsdNamespace;
            }
            set
            {
                // The read-only gate: dropped silently without the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetXsdNamespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_xsdNamespace != value)
                                    {
                                        _isXsdNamespaceExplicitlySet = true;
                                    }
                                    _xsdNamespace = value;
                                    return;
                                }
                                
                                // An ordinal string comparison guards the event.
                                if (_xsdNamespace != value)
                                {
                                    string oldValue = _xsdNamespace;
                                    _xsdNamespace = value;
                                    _isXsdNamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("XsdNamespace", oldValue, _xsdNamespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsdNamespace"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// The value of the "xsi" namespace declaration, round-tripped through ParseAttribute and
        /// GetBimlAttributeFragment.
        /// </summary>
        private string _xsiNamespace;

        /// <summary>
        /// True after the first changing assignment.
        /// </summary>
        private bool _isXsiNamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted setter calls.
        /// </summary>
        private int _countSetXsiNamespace;

        /// <summary>
        /// The xsiNamespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}xsi", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string XsiNamespace
        {
            get
            {
                return _xsiNamespace;
            }
            set
            {
                // Ignored on a read-only node unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetXsiNamespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_xsiNamespace != value)
                                    {
                                        _isXsiNamespaceExplicitlySet = true;
                                    }
                                    _xsiNamespace = value;
                                    return;
                                }
                                
                                // An equal string gives no event.
                                if (_xsiNamespace != value)
                                {
                                    string oldValue = _xsiNamespace;
                                    _xsiNamespace = value;
                                    _isXsiNamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("XsiNamespace", oldValue, _xsiNamespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiNamespace"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// The value of the "ddl2" namespace declaration on the cube element.
        /// </summary>
        private string _ddl2Namespace;

        /// <summary>
        /// Set when the declaration value first changes.
        /// </summary>
        private bool _isDdl2NamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted assignments.
        /// </summary>
        private int _countSetDdl2Namespace;

        /// <summary>
        /// The ddl2Namespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl2", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string Ddl2Namespace
        {
            get
            {
                return _ddl2Namespace;
            }
            set
            {
                // The standard silent read-only gate.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetDdl2Namespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_ddl2Namespace != value)
                                    {
                                        _isDdl2NamespaceExplicitlySet = true;
                                    }
                                    _ddl2Namespace = value;
                                    return;
                                }
                                
                                // Ordinal comparison before the event fires.
                                if (_ddl2Namespace != value)
                                {
                                    string oldValue = _ddl2Namespace;
                                    _ddl2Namespace = value;
                                    _isDdl2NamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("Ddl2Namespace", oldValue, _ddl2Namespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl2Namespace"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// The value of the "ddl2_2" namespace declaration; its prefix contains an underscore that
        /// the property name drops.
        /// </summary>
        private string _ddl22Namespace;

        /// <summary>
        /// True after the first assignment that changes the value.
        /// </summary>
        private bool _isDdl22NamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted assignments.
        /// </summary>
        private int _countSetDdl22Namespace;

        /// <summary>
        /// The ddl22Namespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl2_2", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string Ddl22Namespace
        {
            get
            {
                return _ddl22Namespace;
            }
            set
            {
                // Dropped silently on a read-only node without the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetDdl22Namespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_ddl22Namespace != value)
                                    {
                                        _isDdl22NamespaceExplicitlySet = true;
                                    }
                                    _ddl22Namespace = value;
                                    return;
                                }
                                
                                // An equal value stops here after counting.
                                if (_ddl22Namespace != value)
                                {
                                    string oldValue = _ddl22Namespace;
                                    _ddl22Namespace = value;
                                    _isDdl22NamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("Ddl22Namespace", oldValue, _ddl22Namespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl22Namespace"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// The value of the "ddl100_100" namespace declaration.
        /// </summary>
        private string _ddl100100Namespace;

        /// <summary>
        /// Set on the first changing assignment.
        /// </summary>
        private bool _isDdl100100NamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted assignments.
        /// </summary>
        private int _countSetDdl100100Namespace;

        /// <summary>
        /// The ddl100100Namespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl100_100", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string Ddl100100Namespace
        {
            get
            {
                return _ddl100100Namespace;
            }
            set
            {
                // The read-only gate, as for the other namespace properties.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetDdl100100Namespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_ddl100100Namespace != value)
                                    {
                                        _isDdl100100NamespaceExplicitlySet = true;
                                    }
                                    _ddl100100Namespace = value;
                                    return;
                                }
                                
                                // Ordinal comparison guards the change event.
                                if (_ddl100100Namespace != value)
                                {
                                    string oldValue = _ddl100100Namespace;
                                    _ddl100100Namespace = value;
                                    _isDdl100100NamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("Ddl100100Namespace", oldValue, _ddl100100Namespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl100100Namespace"));
                                    }
                                }
                }
            }
        }

        /// <summary>
        /// The value of the "dwd" namespace declaration.
        /// </summary>
        private string _dwdNamespace;

        /// <summary>
        /// True after the first changing assignment.
        /// </summary>
        private bool _isDwdNamespaceExplicitlySet;

        /// <summary>
        /// Counts accepted assignments.
        /// </summary>
        private int _countSetDwdNamespace;

        /// <summary>
        /// The dwdNamespace property of a cube
        /// default: null
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}dwd", PropertyRole.Collection, SchemaType.Attribute, false)]
        public string DwdNamespace
        {
            get
            {
                return _dwdNamespace;
            }
            set
            {
                // Ignored on a read-only node unless the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                                    _countSetDwdNamespace++;
                                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                                {
                                    if (_dwdNamespace != value)
                                    {
                                        _isDwdNamespaceExplicitlySet = true;
                                    }
                                    _dwdNamespace = value;
                                    return;
                                }
                                
                                // An equal string raises only the counter.
                                if (_dwdNamespace != value)
                                {
                                    string oldValue = _dwdNamespace;
                                    _dwdNamespace = value;
                                    _isDwdNamespaceExplicitlySet = true;
                                    VulcanOnPropertyChanged("DwdNamespace", oldValue, _dwdNamespace);
                                    
                                    if (PropertyChangeNotificationTarget != null)
                                    {
                                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DwdNamespace"));
                                    }
                                }
                }
            }
        }
        
        
        #endregion
        #region IPropertyChangeNotificationTarget (customizable)
        
        /// <summary>
        /// Maps a property name to its current value through a chain of ordinal, case-sensitive
        /// comparisons. Collections come back as live instances and value types come back boxed;
        /// for example, "EstimatedRows" yields a boxed long. Any other name, including "visible" in
        /// lower case, falls through to the base implementation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {if(propertyName == "Translations") return Translations;    if(propertyName == "Dimensions") return Dimensions;    if(propertyName == "Perspectives") return Perspectives;    if(propertyName == "DefaultMeasure") return DefaultMeasure;    if(propertyName == "MeasureGroups") return MeasureGroups;    if(propertyName == "Source") return Source;    if(propertyName == "MdxScripts") return MdxScripts;    if(propertyName == "Kpis") return Kpis;    if(propertyName == "Actions") return Actions;    if(propertyName == "AggregationPrefix") return AggregationPrefix;    if(propertyName == "ErrorConfiguration") return ErrorConfiguration;    if(propertyName == "EstimatedRows") return EstimatedRows;    if(propertyName == "Language") return Language;    if(propertyName == "ProcessingMode") return ProcessingMode;    if(propertyName == "ProcessingPriority") return ProcessingPriority;    if(propertyName == "Visible") return Visible;    if(propertyName == "StorageLocation") return StorageLocation;    if(propertyName == "Collation") return Collation;    if(propertyName == "ScriptCacheProcessingMode") return ScriptCacheProcessingMode;    if(propertyName == "ScriptErrorHandlingMode") return ScriptErrorHandlingMode;    if(propertyName == "ProactiveCaching") return ProactiveCaching;    if(propertyName == "StorageMode") return StorageMode;    if(propertyName == "CreatedTimestamp") return CreatedTimestamp;    if(propertyName == "LastSchemaUpdate") return LastSchemaUpdate;    if(propertyName == "LastProcessed") return LastProcessed;    if(propertyName == "State") return State;    if(propertyName == "CubePermissions") return CubePermissions;    if(propertyName == "XsdNamespace") return XsdNamespace;    if(propertyName == "XsiNamespace") return XsiNamespace;    if(propertyName == "Ddl2Namespace") return Ddl2Namespace;    if(propertyName == "Ddl22Namespace") return Ddl22Namespace;    if(propertyName == "Ddl100100Namespace") return Ddl100100Namespace;    if(propertyName == "DwdNamespace") return DwdNamespace;return base.GetPropertyValue(propertyName);}

        /// <summary>
        /// Dispatches a collection change to the handler for the named collection, then always
        /// calls the base implementation, even for names this class does not know.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // An unknown property name matches the default label and does nothing here, leaving
            // the base call below to handle it.
            switch (propertyName) 
            {case "Translations": _translations_CollectionChanged(sender, e); break;case "Dimensions": _dimensions_CollectionChanged(sender, e); break;case "Perspectives": _perspectives_CollectionChanged(sender, e); break;case "MeasureGroups": _measureGroups_CollectionChanged(sender, e); break;case "MdxScripts": _mdxScripts_CollectionChanged(sender, e); break;case "Kpis": _kpis_CollectionChanged(sender, e); break;case "Actions": _actions_CollectionChanged(sender, e); break;case "CubePermissions": _cubePermissions_CollectionChanged(sender, e); break;default: break;
}
            // Runs after the cube-specific handler, so symbols have already been defined or
            // undefined when the base sees the change.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
	}
	/// <summary>
	/// Unlike the other collection handlers, this one neither defines nor undefines symbols. It
	/// only stamps the mapping name on added or replacing translations and forwards the change.
	/// </summary>
	private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Add and Replace are the actions that carry new items. Remove, Move and
                		// Reset skip straight to the notifications.
                		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            // The foreach loop casts each item to IXObjectMappingProvider, so an item that
		            // does not implement it throws InvalidCastException.
		            foreach (IXObjectMappingProvider node in e.NewItems)
		            {
                    // Marks each new item as held by the Translations property.
                    node.XmlMapping.PropertyName = "Translations";
                }		        
		        }
				// The local collection event fires after the stamping, so listeners see the final
				// mapping name.
				VulcanOnCollectionPropertyChanged("Translations", e);
		// The change is forwarded to the parent's target under the collection's name, if a target
		// is attached.
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
		}
	}
	/// <summary>
	/// Keeps the symbol table in step with the Dimensions collection. Removed and replaced
	/// dimensions are undefined, and added or replacing ones are stamped and defined.
	/// </summary>
	private void _dimensions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Old items are undefined before new ones are defined, so during a Replace
                		// the outgoing and incoming nodes are never defined at the same time.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            // Each old item must implement IReferenceableItem; otherwise the foreach cast
		            // throws.
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                // Removes the dimension's symbol definition.
                node.Undefine();
                            }		        
		        }
		// Reset carries neither old nor new items, so clearing the collection defines and
		// undefines nothing here.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            // The same cast requirement applies to new items.
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "Dimensions";
                    // Defines the symbol only after the mapping name has been stamped on the node.
                    node.DefineSymbol();
                }		        
		        }
				// The notifications run after the symbol table has been updated.
				VulcanOnCollectionPropertyChanged("Dimensions", e);
		// Forwarded only when a parent target is attached.
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions", e);
		}
	}
	/// <summary>
	/// Same define and undefine flow as for dimensions, applied to Perspectives.
	/// </summary>
	private void _perspectives_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Removal and replacement undefine the outgoing perspectives first.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// Added or replacing perspectives are stamped "Perspectives" and then defined.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "Perspectives";
                    node.DefineSymbol();
                }		        
		        }
				// Local event, then forwarding to the target.
				VulcanOnCollectionPropertyChanged("Perspectives", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Perspectives", e);
		}
	}
	/// <summary>
	/// Keeps measure group symbols in step with the collection.
	/// </summary>
	private void _measureGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Undefines removed or replaced measure groups before defining new ones.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// New measure groups get the mapping name before their symbol is defined.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "MeasureGroups";
                    node.DefineSymbol();
                }		        
		        }
				// Notifies after the symbol table has been updated.
				VulcanOnCollectionPropertyChanged("MeasureGroups", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MeasureGroups", e);
		}
	}
	/// <summary>
	/// Keeps MDX script symbols in step with the collection.
	/// </summary>
	private void _mdxScripts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Outgoing scripts are undefined first.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// Incoming scripts are stamped "MdxScripts" and defined.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "MdxScripts";
                    node.DefineSymbol();
                }		        
		        }
				// Local event, then forwarding to the parent target.
				VulcanOnCollectionPropertyChanged("MdxScripts", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MdxScripts", e);
		}
	}
	/// <summary>
	/// Keeps KPI symbols in step with the collection.
	/// </summary>
	private void _kpis_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Undefines removed or replaced KPIs.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// Stamps and defines added or replacing KPIs.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "Kpis";
                    node.DefineSymbol();
                }		        
		        }
				// Raises the local event, then forwards the change.
				VulcanOnCollectionPropertyChanged("Kpis", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Kpis", e);
		}
	}
	/// <summary>
	/// Keeps action symbols in step with the collection.
	/// </summary>
	private void _actions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Undefines outgoing actions before any new ones are defined.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// Stamps "Actions" on new actions and defines them.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "Actions";
                    node.DefineSymbol();
                }		        
		        }
				// Raises the local event, then forwards the change.
				VulcanOnCollectionPropertyChanged("Actions", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Actions", e);
		}
	}
	/// <summary>
	/// Keeps cube permission symbols in step with the collection.
	/// </summary>
	private void _cubePermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
                		// Undefines removed or replaced permissions.
                		if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.OldItems)
		            {
                node.Undefine();
                            }		        
		        }
		// Stamps "CubePermissions" on new permissions and defines them.
		if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        {
		            foreach (IReferenceableItem node in e.NewItems)
		            {
                    ((IXObjectMappingProvider)node).XmlMapping.PropertyName = "CubePermissions";
                    node.DefineSymbol();
                }		        
		        }
				// Raises the local event, then forwards the change.
				VulcanOnCollectionPropertyChanged("CubePermissions", e);
		if (PropertyChangeNotificationTarget != null)
		{
			PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "CubePermissions", e);
		}
	}
        
                
        #endregion

        #region IFrameworkItem Operations

        /// <summary>
        /// Always throws NotImplementedException, whatever the source item; copies must be made
        /// through Duplicate instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Always throws NotImplementedException, regardless of its arguments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Always throws NotImplementedException; XML for this cube is produced whole by
        /// GetBimlFragment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Always throws NotImplementedException for any property name and index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        #endregion
        #region Setup
        /// <summary>
        /// Builds the owned state in a fixed order: the symbol table first, then each collection
        /// with this cube as ParentItem and its dispatch name, then the initial scalar values.
        /// </summary>
        private void InitializeAstNode()
        {
            // The symbol table is created before any child exists, so later DefineSymbol calls
            // from the collection handlers have a table to write to.
            SymbolTable = new SymbolTable(this);
            // Writes the backing fields directly rather than through the setters. As a result the
            // counters stay at 0, the explicit-set flags stay false and no change events fire
            // during construction. The PropertyName given to each collection matches the case
            // labels in NotifyCollectionPropertyChanged.
            _translations = new VulcanCollection<Translation>() {ParentItem = this, PropertyName = "Translations"};_dimensions = new VulcanCollection<CubeDimension>() {ParentItem = this, PropertyName = "Dimensions"};_perspectives = new VulcanCollection<Perspective>() {ParentItem = this, PropertyName = "Perspectives"};_measureGroups = new VulcanCollection<MeasureGroup>() {ParentItem = this, PropertyName = "MeasureGroups"};_mdxScripts = new VulcanCollection<MdxScript>() {ParentItem = this, PropertyName = "MdxScripts"};_kpis = new VulcanCollection<Kpi>() {ParentItem = this, PropertyName = "Kpis"};_actions = new VulcanCollection<Action>() {ParentItem = this, PropertyName = "Actions"};_estimatedRows = 0;_processingMode = ProcessingMode.Regular;_processingPriority = 0;_visible = true;_scriptCacheProcessingMode = ScriptCacheProcessingMode.Regular;_scriptErrorHandlingMode = ScriptErrorHandlingMode.IgnoreNone;_storageMode = StorageMode.Molap;_cubePermissions = new VulcanCollection<CubePermission>() {ParentItem = this, PropertyName = "CubePermissions"};
        }

        #endregion
        #region FlowElement interface

        /// <summary>
        /// Backing field with no counter, no explicit-set flag and no read-only gate.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// Unlike the bindable properties, this setter applies even on a read-only node and ignores
        /// the bulk-mode switch.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override bool IsInBrokenLiveBimlScript { 
            get { return _isInBrokenLiveBimlScript; }
            
            set { 
                // An equal value does nothing at all.
                if (_isInBrokenLiveBimlScript != value)
                {
                    bool oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    // The local change event carries the real property name with its old and new
                    // values.
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        // The parent target receives a singleton change under the name
                        // "TemplateIcon16", not under this property's own name.
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }
        
        #region Struct Equals
        
        /// <summary>
        /// Builds a fresh list: the base's defined nodes first, then this cube's direct children,
        /// then the non-null single child objects, in a fixed order. It does not descend into the
        /// children's own descendants.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var retVal = new VulcanCollection<IFrameworkItem>();
            // Base nodes come first, so callers that rely on order see inherited nodes ahead of
            // the cube's children.
            retVal.AddRange(base.DefinedAstNodes());
            // The null checks on the collections only matter before InitializeAstNode has run;
            // afterwards the collections are always present.
            if (_translations != null) foreach (var child in _translations)
            {
                retVal.Add(child);
            }
            if (_dimensions != null) foreach (var child in _dimensions)
            {
                retVal.Add(child);
            }
            if (_perspectives != null) foreach (var child in _perspectives)
            {
                retVal.Add(child);
            }
            if (_measureGroups != null) foreach (var child in _measureGroups)
            {
                retVal.Add(child);
            }
            // Source sits between MeasureGroups and MdxScripts in the result, matching the order
            // the properties are declared.
            if (_source != null) retVal.Add(_source);
            if (_mdxScripts != null) foreach (var child in _mdxScripts)
            {
                retVal.Add(child);
            }
            if (_kpis != null) foreach (var child in _kpis)
            {
                retVal.Add(child);
            }
            if (_actions != null) foreach (var child in _actions)
            {
                retVal.Add(child);
            }
            if (_errorConfiguration != null) retVal.Add(_errorConfiguration);
            if (_proactiveCaching != null) retVal.Add(_proactiveCaching);
            if (_cubePermissions != null) foreach (var child in _cubePermissions)
            {
                retVal.Add(child);
            }
            // A new list on each call, so changes to it do not touch the cube's own collections.
            return retVal;
        }
        /// <summary>
        /// Picks the element name used when the cube is rendered as Biml.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Returns "Cube" when the cube has no parent, when its mapping has no property name,
            // or when it sits in a "Cubes" collection.
            if (ParentItem == null || XmlMapping.PropertyName == null || XmlMapping.PropertyName == "Cubes" || XmlMapping.PropertyName == null) return "Cube";
            
           // In any other placement the base decides the name.
           return base.GetSchemaLocalName(); // Less precise name based on type
        }
        #endregion

        /// <summary>
        /// Returns a new one-element list holding the inherited ScopeBoundary on each call.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{ScopeBoundary};
        }
        #endregion
        #region IFrameworkItem Operations

        /// <summary>
        /// Copies under the current parent, starting with an empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Copies under the current parent using the caller's mapping, so several duplications can
        /// share one source-to-copy map.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Starts from a new, empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
            
        /// <summary>
        /// A two-phase copy. First SymbolTable records a copy for this cube and its descendants in
        /// duplicateMapping; then DuplicateInto fills those copies.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call must put an entry for this cube, and for each child that DuplicateInto
            // looks up, into duplicateMapping. A missing key makes the Dictionary indexer below
            // throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Fills the copy that the mapping holds for this cube, recursing through the children.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            
            // The copy is taken from the mapping, not created here.
            return duplicateMapping[this];
        }

        /// <summary>
        /// Copies this cube's content onto an existing target. Collection children are replaced by
        /// their mapped duplicates, each single child object is remapped or shared, and scalars are
        /// copied through the target's setters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base part is copied before the type check, so the base state has already been
            // written even when the check then throws.
            base.DuplicateInto(targetItem, duplicateMapping);
            // The target must be a Cube or derive from it; a null target or any other type throws
            // ArgumentException.
            if (targetItem == null || !typeof(Cube).IsAssignableFrom(targetItem.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");

            // This cast cannot fail after the check above.
            var targetNode = (Cube)targetItem;
            // Each child's duplicate is looked up in the mapping. A child without an entry makes
            // the indexer throw.
            foreach (var childNode in Translations)
            {
                // The duplicate comes from the map, so a child that is referenced from several
                // places resolves to a single copy.
                var newNode = duplicateMapping[childNode];
                                    // Adding to the target's collection runs the target's handler,
                                    // which stamps the mapping name on the duplicate. The
                                    // duplicate is added before its own content is copied.
                                    targetNode.Translations.Add((Translation)newNode);
                                
                // Recursion fills the duplicate only after it has been attached under the target
                // cube.
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            foreach (var childNode in Dimensions)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.Dimensions.Add((CubeDimension)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            foreach (var childNode in Perspectives)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.Perspectives.Add((Perspective)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            // Goes through the target's setter, so the target's counter rises and its explicit
            // flag turns true when the value differs from the target's own.
            targetNode.DefaultMeasure = DefaultMeasure;
            foreach (var childNode in MeasureGroups)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.MeasureGroups.Add((MeasureGroup)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            // A single child object is handled in one of three ways. A null source clears the
            // target's property. A source with a mapped duplicate assigns that duplicate and
            // recurses into it. An unmapped source is shared by reference with the copy.
            if (Source == null)
            {
                // Clears the target's Source through the setter, which fires an event if the
                // target previously held one.
                targetNode.Source = null;
            }
            else if (duplicateMapping.ContainsKey(Source))
            {
                
                    // Assigns the mapped duplicate; the setter stamps "Source" on it.
                    targetNode.Source = (DataSourceReference)duplicateMapping[Source];
                
                
                // Fills the duplicate's content after it has been attached to the target.
                Source.DuplicateInto(duplicateMapping[Source], duplicateMapping);
                
            }
            else
            {
                // Without a mapping entry, the same object becomes the Source of both cubes.
                targetNode.Source = Source;
            }        
            foreach (var childNode in MdxScripts)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.MdxScripts.Add((MdxScript)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            foreach (var childNode in Kpis)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.Kpis.Add((Kpi)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            foreach (var childNode in Actions)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.Actions.Add((Action)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            // Copied through the target's setter, with the usual counting and change-event rules.
            targetNode.AggregationPrefix = AggregationPrefix;
            // Same three-way choice as for Source: clear, remap and recurse, or share the object.
            if (ErrorConfiguration == null)
            {
                targetNode.ErrorConfiguration = null;
            }
            else if (duplicateMapping.ContainsKey(ErrorConfiguration))
            {
                
                    targetNode.ErrorConfiguration = (ErrorConfiguration)duplicateMapping[ErrorConfiguration];
                
                
                ErrorConfiguration.DuplicateInto(duplicateMapping[ErrorConfiguration], duplicateMapping);
                
            }
            else
            {
                targetNode.ErrorConfiguration = ErrorConfiguration;
            }        
            // Scalar values are copied one by one through the target's setters; each one honours
            // the target's read-only gate and raises events only for real changes.
            targetNode.EstimatedRows = EstimatedRows;
            targetNode.Language = Language;
            targetNode.ProcessingMode = ProcessingMode;
            targetNode.ProcessingPriority = ProcessingPriority;
            targetNode.Visible = Visible;
            targetNode.StorageLocation = StorageLocation;
            targetNode.Collation = Collation;
            targetNode.ScriptCacheProcessingMode = ScriptCacheProcessingMode;
            targetNode.ScriptErrorHandlingMode = ScriptErrorHandlingMode;
            // Same three-way choice for ProactiveCaching.
            if (ProactiveCaching == null)
            {
                targetNode.ProactiveCaching = null;
            }
            else if (duplicateMapping.ContainsKey(ProactiveCaching))
            {
                
                    targetNode.ProactiveCaching = (ProactiveCaching)duplicateMapping[ProactiveCaching];
                
                
                ProactiveCaching.DuplicateInto(duplicateMapping[ProactiveCaching], duplicateMapping);
                
            }
            else
            {
                targetNode.ProactiveCaching = ProactiveCaching;
            }        
            targetNode.StorageMode = StorageMode;
            targetNode.CreatedTimestamp = CreatedTimestamp;
            targetNode.LastSchemaUpdate = LastSchemaUpdate;
            targetNode.LastProcessed = LastProcessed;
            targetNode.State = State;
            // Cube permissions are copied last among the collections, in the same
            // map-attach-recurse order as the others.
            foreach (var childNode in CubePermissions)
            {
                var newNode = duplicateMapping[childNode];
                                    targetNode.CubePermissions.Add((CubePermission)newNode);
                                
                childNode.DuplicateInto(newNode, duplicateMapping);
            }
            
            // The namespace declarations are copied as plain strings, so the copy renders the same
            // xmlns attributes.
            targetNode.XsdNamespace = XsdNamespace;
            targetNode.XsiNamespace = XsiNamespace;
            targetNode.Ddl2Namespace = Ddl2Namespace;
            targetNode.Ddl22Namespace = Ddl22Namespace;
            targetNode.Ddl100100Namespace = Ddl100100Namespace;
            targetNode.DwdNamespace = DwdNamespace;
        }

        /// <summary>
        /// Creates an empty cube under the given parent that only carries over the mapping's
        /// property name and element name; no content, children or scalar values are copied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The nested initializer XmlMapping = { ... } sets members on the XmlMapping object
            // the new cube already has, rather than replacing that object.
            return new Cube(parentItem){ XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName} }; //Get propertyname copied
        }

        /// <summary>
        /// Appends this cube's members as JSON name-value pairs to builder, after the base members.
        /// Each member is written only when non-empty, non-null or non-default, unless the matching
        /// include flag forces it. The ref flag includeLeadingComma records whether a comma must
        /// precede the next member.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its members first and may set includeLeadingComma, so the cube's
            // first member gets a comma when needed.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            
            // An empty collection is skipped unless includeEmptyCollections is set. With the flag
            // set, an empty collection is written as an empty JSON array.
            if (includeEmptyCollections || Translations.Count > 0)
            {
                // Writes the member name and an opening bracket, choosing the camel-case or
                // original name. For example, with a comma pending and camel-case names this
                // writes ,"translations": [ followed by a new line.
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations"); builder.AppendLine(); includeLeadingComma = true;

                // Elements are written without a leading comma before the first one, since a new
                // array is starting.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);

                // The closing bracket is followed by a new line; the next member supplies its own
                // comma.
                builder.AppendLine("]");
            }

            
            if (includeEmptyCollections || Dimensions.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensions" : "Dimensions"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Dimensions);

                builder.AppendLine("]");
            }

            
            if (includeEmptyCollections || Perspectives.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "perspectives" : "Perspectives"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Perspectives);

                builder.AppendLine("]");
            }

            
            // A null measure is omitted unless includeNullValues is set, in which case it is
            // written as the JSON literal null.
            if (DefaultMeasure != null || includeNullValues)
            {
                // A non-null value is JSON-escaped and quoted; for example, "Amount" becomes
                // ,"defaultMeasure": "Amount" when a comma is pending and names are camel-cased.
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultMeasure" : "DefaultMeasure", DefaultMeasure == null ? "null" : "\"" + DefaultMeasure.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (includeEmptyCollections || MeasureGroups.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureGroups" : "MeasureGroups"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MeasureGroups);

                builder.AppendLine("]");
            }

            
            // A null Source is written as null only when includeNullValues is set; otherwise it is
            // left out.
            if (Source == null)
            {
                // The comma flag is set only when something has actually been written.
                if (includeNullValues) { builder.AppendFormat(@"{0}""{1}"": null",    includeLeadingComma        ? "," : string.Empty, camelCaseNames ? "source" : "Source"); includeLeadingComma = true;  }
            }
            else
            {
                // Opens a nested object. The doubled braces in the format string produce a single
                // literal brace.
                builder.AppendFormat(@"{0}""{1}"": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                    // A fresh flag starts the nested object, so its first member has no leading
                    // comma.
                    bool tempIncludeLeadingComma = false;
                    // The child writes its members into the same builder, inside the braces.
                    Source.GetJson(builder, ref tempIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // Closes the nested object and marks that the next member needs a comma.
                builder.AppendLine(" } "); includeLeadingComma = true;
            }

            
            if (includeEmptyCollections || MdxScripts.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "mdxScripts" : "MdxScripts"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MdxScripts);

                builder.AppendLine("]");
            }

            
            if (includeEmptyCollections || Kpis.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "kpis" : "Kpis"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Kpis);

                builder.AppendLine("]");
            }

            
            if (includeEmptyCollections || Actions.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "actions" : "Actions"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Actions);

                builder.AppendLine("]");
            }

            
            if (AggregationPrefix != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationPrefix" : "AggregationPrefix", AggregationPrefix == null ? "null" : "\"" + AggregationPrefix.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (ErrorConfiguration == null)
            {
                if (includeNullValues) { builder.AppendFormat(@"{0}""{1}"": null",    includeLeadingComma        ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration"); includeLeadingComma = true;  }
            }
            else
            {
                builder.AppendFormat(@"{0}""{1}"": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration");
                    bool tempIncludeLeadingComma = false;
                    ErrorConfiguration.GetJson(builder, ref tempIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } "); includeLeadingComma = true;
            }

            
            // A row estimate of 0 is skipped unless includeDefaultValues is set.
            if (EstimatedRows != default(long) || includeDefaultValues)
            {
                // Invariant culture keeps the number free of group separators, so 5000 is written
                // as 5000 rather than 5,000.
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "estimatedRows" : "EstimatedRows", EstimatedRows.ToString(System.Globalization.CultureInfo.InvariantCulture)); includeLeadingComma = true;
            }

            
            if (Language != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "language" : "Language", Language == null ? "null" : "\"" + Language.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            // Enum properties are compared with the zero value of their enum type. The member name
            // is written as a quoted string, for example "Molap".
            if (ProcessingMode != default(ProcessingMode) || includeDefaultValues)
            {
                // The member name comes from Enum.ToString and is escaped before quoting.
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingMode" : "ProcessingMode", "\"" + ProcessingMode.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (ProcessingPriority != default(int) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingPriority" : "ProcessingPriority", ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture)); includeLeadingComma = true;
            }

            
            // Only false is written unless includeDefaultValues is set, since true counts as the
            // default here.
            if (Visible != true || includeDefaultValues)
            {
                // Boolean.ToString gives "True" or "False", so it is lowercased to produce a JSON
                // literal.
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "visible" : "Visible", Visible.ToString().ToLowerInvariant()); includeLeadingComma = true;
            }

            
            if (StorageLocation != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageLocation" : "StorageLocation", StorageLocation == null ? "null" : "\"" + StorageLocation.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (Collation != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "collation" : "Collation", Collation == null ? "null" : "\"" + Collation.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (ScriptCacheProcessingMode != default(ScriptCacheProcessingMode) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "scriptCacheProcessingMode" : "ScriptCacheProcessingMode", "\"" + ScriptCacheProcessingMode.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (ScriptErrorHandlingMode != default(ScriptErrorHandlingMode) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "scriptErrorHandlingMode" : "ScriptErrorHandlingMode", "\"" + ScriptErrorHandlingMode.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (ProactiveCaching == null)
            {
                if (includeNullValues) { builder.AppendFormat(@"{0}""{1}"": null",    includeLeadingComma        ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching"); includeLeadingComma = true;  }
            }
            else
            {
                builder.AppendFormat(@"{0}""{1}"": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                    bool tempIncludeLeadingComma = false;
                    ProactiveCaching.GetJson(builder, ref tempIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } "); includeLeadingComma = true;
            }

            
            if (StorageMode != default(StorageMode) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageMode" : "StorageMode", "\"" + StorageMode.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            // A timestamp is written only if it differs from default(DateTime), or if
            // includeDefaultValues is set.
            if (CreatedTimestamp != default(DateTime) || includeDefaultValues)
            {
                // The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss, with no time zone
                // and no fractional seconds, and invariant culture keeps it the same on every
                // locale.
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (LastSchemaUpdate != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (LastProcessed != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastProcessed" : "LastProcessed", "\"" + LastProcessed.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (State != default(CubeState) || includeDefaultValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", "\"" + State.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            // Cube permissions follow the same empty-collection rule as the other arrays.
            if (includeEmptyCollections || CubePermissions.Count > 0)
            {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cubePermissions" : "CubePermissions"); builder.AppendLine(); includeLeadingComma = true;

                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, CubePermissions);

                builder.AppendLine("]");
            }

            
            // The namespace strings are the last members written, each skipped when null unless
            // includeNullValues is set.
            if (XsdNamespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsdNamespace" : "XsdNamespace", XsdNamespace == null ? "null" : "\"" + XsdNamespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (XsiNamespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiNamespace" : "XsiNamespace", XsiNamespace == null ? "null" : "\"" + XsiNamespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (Ddl2Namespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl2Namespace" : "Ddl2Namespace", Ddl2Namespace == null ? "null" : "\"" + Ddl2Namespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (Ddl22Namespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl22Namespace" : "Ddl22Namespace", Ddl22Namespace == null ? "null" : "\"" + Ddl22Namespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (Ddl100100Namespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl100100Namespace" : "Ddl100100Namespace", Ddl100100Namespace == null ? "null" : "\"" + Ddl100100Namespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }

            
            if (DwdNamespace != null || includeNullValues)
            {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dwdNamespace" : "DwdNamespace", DwdNamespace == null ? "null" : "\"" + DwdNamespace.ToString().JsonEscape() + "\""); includeLeadingComma = true;
            }
        }
        #endregion

        #region GetReflectionInfoFromXmlParsePath

        /// <summary>
        /// Resolves a slash-separated path under "Biml/" to the reflection object it names. It
        /// returns the Cube type, a PropertyInfo, a child element type, or the result of a child
        /// type's own resolver for deeper paths. A null input throws from StartsWith.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Paths are matched by ordinal comparison, so case matters.
            if (input.StartsWith("Biml/", StringComparison.Ordinal))
            {
                // Strips the five characters "Biml/". For example, "Biml/Kpis/Kpi" becomes
                // "Kpis/Kpi".
                input = input.Substring(5);
            }
            else
            {
                // The bare root "Biml" resolves to the Cube type. Any other path that lacks the
                // "Biml/" prefix yields null.
                if (input == "Biml") return typeof(Cube);
                return null;
            }

            // The first slash separates the current segment from the rest of the path.
            var nextSlash = input.IndexOf("/", StringComparison.Ordinal);
            // A single segment that names a property of the cube returns that property's
            // PropertyInfo. For example, "Visible" returns the Visible property, while a name that
            // matches nothing falls through to the base resolver at the end.
            if (nextSlash < 0) // One element left - if it's not a property return null (leave parent item untouched)
            {
                if (input == "Translations") return typeof(Cube).GetProperty("Translations");
                if (input == "Dimensions") return typeof(Cube).GetProperty("Dimensions");
                if (input == "Perspectives") return typeof(Cube).GetProperty("Perspectives");
                if (input == "DefaultMeasure") return typeof(Cube).GetProperty("DefaultMeasure");
                if (input == "MeasureGroups") return typeof(Cube).GetProperty("MeasureGroups");
                if (input == "Source") return typeof(Cube).GetProperty("Source");
                if (input == "MdxScripts") return typeof(Cube).GetProperty("MdxScripts");
                if (input == "Kpis") return typeof(Cube).GetProperty("Kpis");
                if (input == "Actions") return typeof(Cube).GetProperty("Actions");
                if (input == "AggregationPrefix") return typeof(Cube).GetProperty("AggregationPrefix");
                if (input == "ErrorConfiguration") return typeof(Cube).GetProperty("ErrorConfiguration");
                if (input == "EstimatedRows") return typeof(Cube).GetProperty("EstimatedRows");
                if (input == "Language") return typeof(Cube).GetProperty("Language");
                if (input == "ProcessingMode") return typeof(Cube).GetProperty("ProcessingMode");
                if (input == "ProcessingPriority") return typeof(Cube).GetProperty("ProcessingPriority");
                if (input == "Visible") return typeof(Cube).GetProperty("Visible");
                if (input == "StorageLocation") return typeof(Cube).GetProperty("StorageLocation");
                if (input == "Collation") return typeof(Cube).GetProperty("Collation");
                if (input == "ScriptCacheProcessingMode") return typeof(Cube).GetProperty("ScriptCacheProcessingMode");
                if (input == "ScriptErrorHandlingMode") return typeof(Cube).GetProperty("ScriptErrorHandlingMode");
                if (input == "ProactiveCaching") return typeof(Cube).GetProperty("ProactiveCaching");
                if (input == "StorageMode") return typeof(Cube).GetProperty("StorageMode");
                if (input == "CreatedTimestamp") return typeof(Cube).GetProperty("CreatedTimestamp");
                if (input == "LastSchemaUpdate") return typeof(Cube).GetProperty("LastSchemaUpdate");
                if (input == "LastProcessed") return typeof(Cube).GetProperty("LastProcessed");
                if (input == "State") return typeof(Cube).GetProperty("State");
                if (input == "CubePermissions") return typeof(Cube).GetProperty("CubePermissions");
                if (input == "XsdNamespace") return typeof(Cube).GetProperty("XsdNamespace");
                if (input == "XsiNamespace") return typeof(Cube).GetProperty("XsiNamespace");
                if (input == "Ddl2Namespace") return typeof(Cube).GetProperty("Ddl2Namespace");
                if (input == "Ddl22Namespace") return typeof(Cube).GetProperty("Ddl22Namespace");
                if (input == "Ddl100100Namespace") return typeof(Cube).GetProperty("Ddl100100Namespace");
                if (input == "DwdNamespace") return typeof(Cube).GetProperty("DwdNamespace");
            }
            else // More stuff left - can go down into properties
            {
                // For example, "Dimensions/Dimension/Name" gives the current segment "Dimensions"
                // and the rest "Dimension/Name".
                var currentProperty = input.Substring(0, nextSlash);
                // The rest starts just after the slash.
                var restOfPropertyString = input.Substring(nextSlash + 1);

                // Collection paths have two levels: the collection name, then the element name,
                // optionally followed by more of the path.
                if (currentProperty == "Translations") // Collection 2 Level
                {
                    // In the example above, the inner slash splits "Dimension/Name" into
                    // "Dimension" and "Name".
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        // A path that ends at the element name yields the element's type.
                        if (restOfPropertyString == "Translation") return typeof(Translation);
                    }
                    else // More stuff left - can go down into properties
                    {
                        // currentProperty is reassigned to the element name here. The remaining
                        // checks then compare against it, and when nothing matches the method
                        // falls through to the base resolver with the path as it was after
                        // stripping "Biml/".
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        // Deeper paths are handed to the element type's own resolver with the rest
                        // of the path; for "Dimension/Name" that is CubeDimension's resolver with
                        // "Name".
                        if (currentProperty == "Translation") return Translation.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                if (currentProperty == "Dimensions") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "Dimension") return typeof(CubeDimension);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "Dimension") return CubeDimension.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                if (currentProperty == "Perspectives") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "Perspective") return typeof(Perspective);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "Perspective") return Perspective.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                if (currentProperty == "MeasureGroups") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "MeasureGroup") return typeof(MeasureGroup);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "MeasureGroup") return MeasureGroup.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                // A single child object has no element level, so everything after "Source/" goes
                // straight to DataSourceReference's resolver.
                if (currentProperty == "Source")
                    return DataSourceReference.GetReflectionInfoFromXmlParsePath(restOfPropertyString);

                if (currentProperty == "MdxScripts") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "MdxScript") return typeof(MdxScript);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "MdxScript") return MdxScript.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                if (currentProperty == "Kpis") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "Kpi") return typeof(Kpi);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "Kpi") return Kpi.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                if (currentProperty == "Actions") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "Action") return typeof(Action);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "Action") return Action.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

                // The type name is fully qualified because the property of the same name would
                // otherwise be picked in this scope.
                if (currentProperty == "ErrorConfiguration")
                    return Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration.GetReflectionInfoFromXmlParsePath(restOfPropertyString);

                if (currentProperty == "ProactiveCaching")
                    return Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching.GetReflectionInfoFromXmlParsePath(restOfPropertyString);

                if (currentProperty == "CubePermissions") // Collection 2 Level
                {
                    var nextSlashInner = restOfPropertyString.IndexOf("/", StringComparison.Ordinal);
                    if (nextSlashInner < 0) // One element left - if it's not a property return null (leave parent item untouched)
                    {
                        if (restOfPropertyString == "CubePermission") return typeof(CubePermission);
                    }
                    else // More stuff left - can go down into properties
                    {
                        currentProperty = restOfPropertyString.Substring(0, nextSlashInner);
                        restOfPropertyString = restOfPropertyString.Substring(nextSlashInner + 1);
                        if (currentProperty == "CubePermission") return CubePermission.GetReflectionInfoFromXmlParsePath(restOfPropertyString);
                    }
                }

            }
            // Unmatched paths go to NamedItem's resolver without the "Biml/" prefix. For example,
            // "Biml/Kpis/Other" reaches it as "Kpis/Other".
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        #endregion

        #region GetPotentialParentProperties

        /// <summary>
        /// Lists where a cube can sit in the tree: only the Cubes property of Database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo> {typeof(Database).GetProperty("Cubes")};
        }
        #endregion

        #region StructEquals
        //Intentionally overriding the default property equality with structural equality for structural comparisons of model objects
        public override bool StructureEquals(object value)
        {
            // A value that is null or not a Cube compares unequal; anything else goes to the typed
            // overload.
            var objectToCompare = value as Cube;
            return objectToCompare != null && StructureEquals(objectToCompare);
        }

        /// <summary>
        /// Compares two cubes member by member in declaration order and stops at the first
        /// difference. Collections must match in count and then element by element at the same
        /// index.
        /// </summary>
        private bool StructureEquals(Cube value)
        {
            // The inherited members are checked first.
            if (!base.StructureEquals(value)) return false;
            
                
                // The counts are compared first, so lists of 2 and 3 elements return false before
                // any element is looked at.
                if (Translations.Count != value.Translations.Count) return false;
                for(int index = 0; index < Translations.Count; index++)
                {
                    
                        // Two elements pass when they are the same reference or both null. A null
                        // element on this side paired with a non-null one fails; otherwise the
                        // child's StructureEquals decides.
                        if (Translations[index] != value.Translations[index] && (Translations[index] == null || !Translations[index].StructureEquals(value.Translations[index]))) return false;
                    
                }
                if (Dimensions.Count != value.Dimensions.Count) return false;
                for(int index = 0; index < Dimensions.Count; index++)
                {
                    
                        if (Dimensions[index] != value.Dimensions[index] && (Dimensions[index] == null || !Dimensions[index].StructureEquals(value.Dimensions[index]))) return false;
                    
                }
                if (Perspectives.Count != value.Perspectives.Count) return false;
                for(int index = 0; index < Perspectives.Count; index++)
                {
                    
                        if (Perspectives[index] != value.Perspectives[index] && (Perspectives[index] == null || !Perspectives[index].StructureEquals(value.Perspectives[index]))) return false;
                    
                }
                // Strings are compared by value with an ordinal comparison, so a difference in
                // case makes the cubes unequal.
                if(DefaultMeasure != value.DefaultMeasure) return false;
                if (MeasureGroups.Count != value.MeasureGroups.Count) return false;
                for(int index = 0; index < MeasureGroups.Count; index++)
                {
                    
                        if (MeasureGroups[index] != value.MeasureGroups[index] && (MeasureGroups[index] == null || !MeasureGroups[index].StructureEquals(value.MeasureGroups[index]))) return false;
                    
                }
                
                    // The same reference, or both null, passes; otherwise the child objects are
                    // compared structurally.
                    if (Source != value.Source && (Source == null || !Source.StructureEquals(value.Source))) return false;
                
                if (MdxScripts.Count != value.MdxScripts.Count) return false;
                for(int index = 0; index < MdxScripts.Count; index++)
                {
                    
                        if (MdxScripts[index] != value.MdxScripts[index] && (MdxScripts[index] == null || !MdxScripts[index].StructureEquals(value.MdxScripts[index]))) return false;
                    
                }
                if (Kpis.Count != value.Kpis.Count) return false;
                for(int index = 0; index < Kpis.Count; index++)
                {
                    
                        if (Kpis[index] != value.Kpis[index] && (Kpis[index] == null || !Kpis[index].StructureEquals(value.Kpis[index]))) return false;
                    
                }
                if (Actions.Count != value.Actions.Count) return false;
                for(int index = 0; index < Actions.Count; index++)
                {
                    
                        if (Actions[index] != value.Actions[index] && (Actions[index] == null || !Actions[index].StructureEquals(value.Actions[index]))) return false;
                    
                }
                if(AggregationPrefix != value.AggregationPrefix) return false;
                
                    if (ErrorConfiguration != value.ErrorConfiguration && (ErrorConfiguration == null || !ErrorConfiguration.StructureEquals(value.ErrorConfiguration))) return false;
                
                if(EstimatedRows != value.EstimatedRows) return false;
                if(Language != value.Language) return false;
                if(ProcessingMode != value.ProcessingMode) return false;
                if(ProcessingPriority != value.ProcessingPriority) return false;
                if(Visible != value.Visible) return false;
                if(StorageLocation != value.StorageLocation) return false;
                if(Collation != value.Collation) return false;
                if(ScriptCacheProcessingMode != value.ScriptCacheProcessingMode) return false;
                if(ScriptErrorHandlingMode != value.ScriptErrorHandlingMode) return false;
                
                    if (ProactiveCaching != value.ProactiveCaching && (ProactiveCaching == null || !ProactiveCaching.StructureEquals(value.ProactiveCaching))) return false;
                
                if(StorageMode != value.StorageMode) return false;
                // DateTime equality compares ticks, so two timestamps that differ only in Kind
                // still count as equal.
                if(CreatedTimestamp != value.CreatedTimestamp) return false;
                if(LastSchemaUpdate != value.LastSchemaUpdate) return false;
                if(LastProcessed != value.LastProcessed) return false;
                if(State != value.State) return false;
                if (CubePermissions.Count != value.CubePermissions.Count) return false;
                for(int index = 0; index < CubePermissions.Count; index++)
                {
                    
                        if (CubePermissions[index] != value.CubePermissions[index] && (CubePermissions[index] == null || !CubePermissions[index].StructureEquals(value.CubePermissions[index]))) return false;
                    
                }
                if(XsdNamespace != value.XsdNamespace) return false;
                if(XsiNamespace != value.XsiNamespace) return false;
                if(Ddl2Namespace != value.Ddl2Namespace) return false;
                if(Ddl22Namespace != value.Ddl22Namespace) return false;
                if(Ddl100100Namespace != value.Ddl100100Namespace) return false;
                if(DwdNamespace != value.DwdNamespace) return false;
            
            // Reached only when every member has matched.
            return true;
        }
        #endregion

        /// <summary>
        /// The static name lets callers get "Cube" without an instance.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "Cube"; } }

        /// <summary>
        /// The instance name returns the same value as the static one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        /// Collects, into a new list, the references reported by the base and then by each child
        /// collection and non-null child object, in declaration order.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            // The base results come first in the list.
            retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            
            foreach (var child in Translations)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            foreach (var child in Dimensions)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            foreach (var child in Perspectives)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            foreach (var child in MeasureGroups)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            // Single child objects contribute only when they are present.
            if (Source != null) retVal.AddRange(Source.GetAllItemsReferencedByDefinedSuccessors());
			
            foreach (var child in MdxScripts)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            foreach (var child in Kpis)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            foreach (var child in Actions)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            if (ErrorConfiguration != null) retVal.AddRange(ErrorConfiguration.GetAllItemsReferencedByDefinedSuccessors());
			
            if (ProactiveCaching != null) retVal.AddRange(ProactiveCaching.GetAllItemsReferencedByDefinedSuccessors());
			
            foreach (var child in CubePermissions)
            {
            				retVal.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            			}
            
            // The list is built fresh on each call.
            return retVal;
        }

        #region IRootItem Members

        /// <summary>
        /// Always null for a cube.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Type TierFilteredRootItemType { get { return null; } }

        /// <summary>
        /// Adds the item to the collection that matches its runtime type, checked in a fixed order;
        /// the first match wins. An item that matches none of the types is ignored without error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AddRootNode(IFrameworkItem frameworkItem)
        {
            // Adding through the collection runs its change handler, so the dimension gets its
            // mapping name and its symbol is defined.
            var dimension = frameworkItem as CubeDimension; if (dimension != null) { Dimensions.Add(dimension); return; }
            var perspective = frameworkItem as Perspective; if (perspective != null) { Perspectives.Add(perspective); return; }
            var measureGroup = frameworkItem as MeasureGroup; if (measureGroup != null) { MeasureGroups.Add(measureGroup); return; }
            var mdxScript = frameworkItem as MdxScript; if (mdxScript != null) { MdxScripts.Add(mdxScript); return; }
            var kpi = frameworkItem as Kpi; if (kpi != null) { Kpis.Add(kpi); return; }
            var cubePermission = frameworkItem as CubePermission; if (cubePermission != null) { CubePermissions.Add(cubePermission); return; }
            var action = frameworkItem as Action; if (action != null) { Actions.Add(action); return; }
            // Translation is checked last; a framework item of any other type leaves the cube
            // unchanged.
            var translation = frameworkItem as Translation; if (translation != null) { Translations.Add(translation); return; }
        }

        /// <summary>
        /// Removes the item from the collection that matches its type and returns that collection's
        /// result. It returns false when the type matches none of the collections.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool RemoveRootNode(IFrameworkItem frameworkItem)
        {
            var dimension = frameworkItem as CubeDimension; if (dimension != null) { return Dimensions.Remove(dimension); }
            var perspective = frameworkItem as Perspective; if (perspective != null) { return Perspectives.Remove(perspective); }
            var measureGroup = frameworkItem as MeasureGroup; if (measureGroup != null) { return MeasureGroups.Remove(measureGroup); }
            var mdxScript = frameworkItem as MdxScript; if (mdxScript != null) { return MdxScripts.Remove(mdxScript); }
            var kpi = frameworkItem as Kpi; if (kpi != null) { return Kpis.Remove(kpi); }
            var cubePermission = frameworkItem as CubePermission; if (cubePermission != null) { return CubePermissions.Remove(cubePermission); }
            var action = frameworkItem as Action; if (action != null) { return Actions.Remove(action); }
            var translation = frameworkItem as Translation; if (translation != null) { return Translations.Remove(translation); }
            // Reached for types that belong in no collection of the cube.
            return false;
        }

        /// <summary>
        /// Checks by reference whether the object is one of the eight live root collections of this
        /// cube instance. A collection with the same content but another identity does not count.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollection(object collection)
        {
               return collection == Translations || collection == Dimensions || collection == Perspectives || collection == MeasureGroups || collection == MdxScripts || collection == Kpis || collection == CubePermissions || collection == Actions;
        }

        /// <summary>
        /// Uses IsAssignableFrom, so derived types count. GetRootCollectionName(Type), by contrast,
        /// compares types exactly and returns null for a derived type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsRootCollectionObjectType(Type type)
        {
            return  typeof(Translation).IsAssignableFrom(type) ||  typeof(CubeDimension).IsAssignableFrom(type) ||  typeof(Perspective).IsAssignableFrom(type) ||  typeof(MeasureGroup).IsAssignableFrom(type) ||  typeof(MdxScript).IsAssignableFrom(type) ||  typeof(Kpi).IsAssignableFrom(type) ||  typeof(CubePermission).IsAssignableFrom(type) ||  typeof(Action).IsAssignableFrom(type);
        }

        /// <summary>
        /// True exactly when GetRootCollectionName finds a collection for the item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
        {
            return GetRootCollectionName(frameworkItem) != null;
        }

        /// <summary>
        /// Matches by runtime type with is, so subclasses map to their base's collection. The
        /// checks run in a fixed order, and null maps to null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
            public string GetRootCollectionName(IFrameworkItem frameworkItem)
            {
                if (frameworkItem is CubeDimension) return "Dimensions";
                if (frameworkItem is Perspective) return "Perspectives";
                if (frameworkItem is MeasureGroup) return "MeasureGroups";
                if (frameworkItem is MdxScript) return "MdxScripts";
                if (frameworkItem is Kpi) return "Kpis";
                if (frameworkItem is CubePermission) return "CubePermissions";
                if (frameworkItem is Action) return "Actions";
                if (frameworkItem is Translation) return "Translations";
                return null;
            }

            /// <summary>
            /// Exact type equality: only the listed types themselves map to a collection name.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public string GetRootCollectionName(Type type)
            {
                if (type == typeof(CubeDimension)) return "Dimensions";
                if (type == typeof(Perspective)) return "Perspectives";
                if (type == typeof(MeasureGroup)) return "MeasureGroups";
                if (type == typeof(MdxScript)) return "MdxScripts";
                if (type == typeof(Kpi)) return "Kpis";
                if (type == typeof(CubePermission)) return "CubePermissions";
                if (type == typeof(Action)) return "Actions";
                if (type == typeof(Translation)) return "Translations";
                return null;
            }

            /// <summary>
            /// Both names must match exactly and with the same case; for example, ("Kpis", "Kpi")
            /// gives the Kpi type, while ("Kpis", "kpi") gives null.
            /// </summary>
            public Type GetRootItemType(string collectionName, string elementName)
            {
                if (collectionName == "Dimensions")
                {
                    if (elementName == "Dimension") return typeof(CubeDimension);
                }
                if (collectionName == "Perspectives")
                {
                    if (elementName == "Perspective") return typeof(Perspective);
                }
                if (collectionName == "MeasureGroups")
                {
                    if (elementName == "MeasureGroup") return typeof(MeasureGroup);
                }
                if (collectionName == "MdxScripts")
                {
                    if (elementName == "MdxScript") return typeof(MdxScript);
                }
                if (collectionName == "Kpis")
                {
                    if (elementName == "Kpi") return typeof(Kpi);
                }
                if (collectionName == "CubePermissions")
                {
                    if (elementName == "CubePermission") return typeof(CubePermission);
                }
                if (collectionName == "Actions")
                {
                    if (elementName == "Action") return typeof(Action);
                }
                if (collectionName == "Translations")
                {
                    if (elementName == "Translation") return typeof(Translation);
                }
                // Unknown collection names, or element names that do not fit their collection,
                // give null.
                return null;
            }
        #endregion

        /// <summary>
        /// A constant element name, independent of GetSchemaLocalName.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string RootItemXsdName
        {
            get { return "Cube"; }
        }

        #region Friendly type name resolution
        
        /// <summary>
        /// Looks a short name up in the shared table and returns the mapped full type name, or the
        /// input unchanged when there is no entry. A null key makes Dictionary.TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static string ResolveFriendlyTypeName(string friendlyTypeName)
        {
            string output;
            // For example, "Cube" maps to the fully qualified Cube type name, while an unknown
            // name such as "Foo" comes back as "Foo".
            return _friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out output) ? output : friendlyTypeName;
        }

        /// <summary>
        /// Returns the static dictionary itself, so changes made by a caller also change what
        /// ResolveFriendlyTypeName returns.
        /// </summary>
        public static Dictionary<string, string> GetFriendlyTypeNames()
        {
            return _friendlyTypeNameMapping;
        }

        /// <summary>
        /// One static table shared by every cube instance. Some short names map to a differently
        /// named type, for example "DataModel" maps to DataItem and "CubeMeasureSource" maps to
        /// ColumnSource.
        /// </summary>
        private static Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string> {{ "AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode" },{ "NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem" },{ "Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube" },{ "CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension" },{ "Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective" },{ "MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup" },{ "Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure" },{ "MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript" },{ "Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi" },{ "Action", "Ixvatro.Biml.SsasEmitter.Model.Action" },{ "StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction" },{ "DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction" },{ "ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction" },{ "Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension" },{ "Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute" },{ "Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy" },{ "HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel" },{ "Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition" },{ "AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign" },{ "Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation" },{ "NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission" },{ "DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission" },{ "CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission" },{ "DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission" },{ "DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission" },{ "DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource" },{ "Role", "Ixvatro.Biml.SsasEmitter.Model.Role" },{ "MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure" },{ "MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel" },{ "MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn" },{ "MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn" },{ "MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission" },{ "Database", "Ixvatro.Biml.SsasEmitter.Model.Database" },{ "DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView" },{ "Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation" },{ "AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation" },{ "CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute" },{ "CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy" },{ "PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension" },{ "PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup" },{ "PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure" },{ "PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation" },{ "PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi" },{ "PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction" },{ "DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference" },{ "CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource" },{ "DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding" },{ "MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding" },{ "CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding" },{ "ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding" },{ "RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding" },{ "CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding" },{ "MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension" },{ "MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension" },{ "MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension" },{ "MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension" },{ "MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension" },{ "MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension" },{ "MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand" },{ "MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty" },{ "ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration" },{ "AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship" },{ "ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching" },{ "ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter" },{ "PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource" },{ "QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource" },{ "DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource" },{ "DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource" },{ "AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension" },{ "AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute" },{ "AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension" },{ "AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute" },{ "AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission" },{ "CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission" },{ "ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo" },{ "RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember" },{ "ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource" },{ "TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource" },{ "QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource" },{ "IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource" },{ "ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification" },{ "ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification" },{ "ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification" },{ "DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag" },{ "DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn" },{ "MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters" },{ "MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter" },{ "MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue" },{ "MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute" },{ "MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition" },{ "CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition" },{ "PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute" },{ "PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy" },{ "DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem" },{ "CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission" } };
        #endregion


        #region ParseInto

        /// <summary>
        /// Parses only when the context is aimed at this cube; otherwise it returns without
        /// touching anything.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Parse(ParserContext context)
        {
            // Guards against filling this node from a context built for another item.
            if (context.FrameworkItem != this) return;
            // Hands the context's element to the inherited parse routine, which in turn calls the
            // overrides below for attributes and children.
            Parse(context.XElement, context);
        }

        /// <summary>
        /// Recognises the six namespace-declaration attributes by their full XName and stores each
        /// value. Every other attribute goes to the base.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // Each recognised attribute is annotated with this cube and with the property name, so
            // the attribute can later be traced back to its property.
            if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl100_100")
            {Ddl100100Namespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("Ddl100100Namespace");}else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl2_2")
            {Ddl22Namespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("Ddl22Namespace");}else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl2")
            {Ddl2Namespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("Ddl2Namespace");}else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}dwd")
            {DwdNamespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("DwdNamespace");}else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}xsd")
            {XsdNamespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("XsdNamespace");}else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}xsi")
            {XsiNamespace = attribute.Value; attribute.AddAnnotation(this); attribute.AddAnnotation("XsiNamespace");}else base.ParseAttribute(attribute, context);
        }

        /// <summary>
        /// Handles one child element of the cube. It recognises each element by its local name in
        /// the language's default namespace, fills the matching property or collection and returns;
        /// anything else goes to the base.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Names are compared as full XNames, so an element in any other namespace does not
            // match and ends up at the base.
            if (child.Name == XName.Get("Actions", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only the matching Action elements, so the first Action gets 0
                // even if other elements come before it.
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    // Inner elements with any other name are skipped silently.
                    if (xChild.Name == XName.Get("Action", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // A factory picks and creates the concrete Action from the element, with
                        // this cube as parent.
                        var node = Action.CreateAction(this, context.ContextParameter, xChild);
                        node.BimlFile = context.BimlFile;
                        // The post-increment gives the indexes 0, 1, 2 in document order.
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "Actions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        // Each child inherits the language setting that switches off incremental
                        // change tracking.
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        // A sub-context pairs the inner element with the new node.
                        var childContext = context.CreateSubContext(xChild, node);
                        // The node is parsed fully before it is added, so the collection handler
                        // defines its symbol with the parsed state already in place.
                        node.ParseInto(childContext);
                        // Adding runs _actions_CollectionChanged, which stamps the mapping name
                        // again and defines the symbol.
                        Actions.Add(node);
                    }
                }
                // Collection elements are not annotated here; only the scalar elements below are.
                return;
            }if (child.Name == XName.Get("AggregationPrefix", context.LanguageSettings.DefaultXmlNamespace))
            {
                
					// XElement.Value concatenates all descendant text, so markup nested inside the
					// element is flattened into one string.
					AggregationPrefix = child.Value;
				

                // Annotating the element with the cube and the property name ties it to its
                // source.
                child.AddAnnotation(this); child.AddAnnotation("AggregationPrefix"); return;
            }if (child.Name == XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
            {
                
					Collation = child.Value;
				

                child.AddAnnotation(this); child.AddAnnotation("Collation"); return;
            }if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                // DateTime.TryParse uses the current culture. Text that does not parse leaves the
                // previous value in place, and the element is still annotated.
                DateTime tempDateTime; if (DateTime.TryParse(child.Value, out tempDateTime)) CreatedTimestamp = tempDateTime;

                child.AddAnnotation(this); child.AddAnnotation("CreatedTimestamp"); return;
            }if (child.Name == XName.Get("CubePermissions", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("CubePermission", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new CubePermission(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "CubePermissions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        CubePermissions.Add(node);
                    }
                }
                return;
            }if (child.Name == XName.Get("DefaultMeasure", context.LanguageSettings.DefaultXmlNamespace))
            {
                
					DefaultMeasure = child.Value;
				

                child.AddAnnotation(this); child.AddAnnotation("DefaultMeasure"); return;
            }if (child.Name == XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new CubeDimension(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "Dimensions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        Dimensions.Add(node);
                    }
                }
                return;
            }if (child.Name == XName.Get("ErrorConfiguration", context.LanguageSettings.DefaultXmlNamespace))
            {
                // A single child object is created, parsed and then assigned; it gets no index
                // because only one is expected.
                var node = new ErrorConfiguration(this);
                node.BimlFile = context.BimlFile;
                node.XmlMapping.PropertyName = "ErrorConfiguration";
                node.XmlMapping.FlowFile = context.BimlFile;
                node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                var childContext = context.CreateSubContext(child, node);
                node.ParseInto(childContext);
                    // Assigning through the setter stamps the mapping name again and raises the
                    // change event. A second ErrorConfiguration element would replace the first.
                    ErrorConfiguration = node;
                return;
            }if (child.Name == XName.Get("EstimatedRows", context.LanguageSettings.DefaultXmlNamespace))
            {
                // A value that does not fit Int64, for example "abc" or a 20-digit number, is
                // ignored and leaves EstimatedRows unchanged.
                long tempInt64; if (Int64.TryParse(child.Value, out tempInt64)) EstimatedRows = tempInt64;

                child.AddAnnotation(this); child.AddAnnotation("EstimatedRows"); return;
            }if (child.Name == XName.Get("Kpis", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("Kpi", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new Kpi(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "Kpis";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        Kpis.Add(node);
                    }
                }
                return;
            }if (child.Name == XName.Get("Language", context.LanguageSettings.DefaultXmlNamespace))
            {
                
					Language = child.Value;
				

                child.AddAnnotation(this); child.AddAnnotation("Language"); return;
            }if (child.Name == XName.Get("LastProcessed", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime tempDateTime; if (DateTime.TryParse(child.Value, out tempDateTime)) LastProcessed = tempDateTime;

                child.AddAnnotation(this); child.AddAnnotation("LastProcessed"); return;
            }if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime tempDateTime; if (DateTime.TryParse(child.Value, out tempDateTime)) LastSchemaUpdate = tempDateTime;

                child.AddAnnotation(this); child.AddAnnotation("LastSchemaUpdate"); return;
            }if (child.Name == XName.Get("MdxScripts", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("MdxScript", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new MdxScript(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "MdxScripts";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        MdxScripts.Add(node);
                    }
                }
                return;
            }else if (child.Name == XName.Get("MeasureGroups", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("MeasureGroup", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new MeasureGroup(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "MeasureGroups";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        MeasureGroups.Add(node);
                    }
                }
                return;
            }else if (child.Name == XName.Get("Perspectives", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("Perspective", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new Perspective(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "Perspectives";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        Perspectives.Add(node);
                    }
                }
                return;
            }if (child.Name == XName.Get("ProactiveCaching", context.LanguageSettings.DefaultXmlNamespace))
            {
                var node = new ProactiveCaching(this);
                node.BimlFile = context.BimlFile;
                node.XmlMapping.PropertyName = "ProactiveCaching";
                node.XmlMapping.FlowFile = context.BimlFile;
                node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                var childContext = context.CreateSubContext(child, node);
                node.ParseInto(childContext);
                    ProactiveCaching = node;
                return;
            }if (child.Name == XName.Get("ProcessingMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
				{
					// Enum.Parse with ignoreCase true accepts member names in any case and also
					// numeric strings. Any failure is swallowed, so an invalid value leaves
					// ProcessingMode unchanged.
					ProcessingMode tempProcessingMode = (ProcessingMode)Enum.Parse(typeof(ProcessingMode), child.Value, true);
					ProcessingMode = tempProcessingMode;
				}
				catch (Exception)
				{
				}

                child.AddAnnotation(this); child.AddAnnotation("ProcessingMode"); return;
            }if (child.Name == XName.Get("ProcessingPriority", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Int32.TryParse rejects values outside the int range, which leaves the previous
                // priority in place.
                int tempInt32; if (Int32.TryParse(child.Value, out tempInt32)) ProcessingPriority = tempInt32;

                child.AddAnnotation(this); child.AddAnnotation("ProcessingPriority"); return;
            }if (child.Name == XName.Get("ScriptCacheProcessingMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
				{
					ScriptCacheProcessingMode tempScriptCacheProcessingMode = (ScriptCacheProcessingMode)Enum.Parse(typeof(ScriptCacheProcessingMode), child.Value, true);
					ScriptCacheProcessingMode = tempScriptCacheProcessingMode;
				}
				catch (Exception)
				{
				}

                child.AddAnnotation(this); child.AddAnnotation("ScriptCacheProcessingMode"); return;
            }if (child.Name == XName.Get("ScriptErrorHandlingMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
				{
					ScriptErrorHandlingMode tempScriptErrorHandlingMode = (ScriptErrorHandlingMode)Enum.Parse(typeof(ScriptErrorHandlingMode), child.Value, true);
					ScriptErrorHandlingMode = tempScriptErrorHandlingMode;
				}
				catch (Exception)
				{
				}

                child.AddAnnotation(this); child.AddAnnotation("ScriptErrorHandlingMode"); return;
            }if (child.Name == XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
            {
                var node = new DataSourceReference(this);
                node.BimlFile = context.BimlFile;
                node.XmlMapping.PropertyName = "Source";
                node.XmlMapping.FlowFile = context.BimlFile;
                node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                var childContext = context.CreateSubContext(child, node);
                node.ParseInto(childContext);
                    Source = node;
                return;
            }if (child.Name == XName.Get("State", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
				{
					CubeState tempCubeState = (CubeState)Enum.Parse(typeof(CubeState), child.Value, true);
					State = tempCubeState;
				}
				catch (Exception)
				{
				}

                child.AddAnnotation(this); child.AddAnnotation("State"); return;
            }if (child.Name == XName.Get("StorageLocation", context.LanguageSettings.DefaultXmlNamespace))
            {
                
					StorageLocation = child.Value;
				

                child.AddAnnotation(this); child.AddAnnotation("StorageLocation"); return;
            }if (child.Name == XName.Get("StorageMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
				{
					StorageMode tempStorageMode = (StorageMode)Enum.Parse(typeof(StorageMode), child.Value, true);
					StorageMode = tempStorageMode;
				}
				catch (Exception)
				{
				}

                child.AddAnnotation(this); child.AddAnnotation("StorageMode"); return;
            }if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
            {
                var order = 0;
                foreach (var xChild in child.Elements())
                {
                    if (xChild.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new Translation(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = order++;
                        node.XmlMapping.PropertyName = "Translations";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.
                   ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(xChild, node);
                        node.ParseInto(childContext);
                        Translations.Add(node);
                    }
                }
                return;
            }if (child.Name == XName.Get("Visible", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Boolean.TryParse accepts "true" or "false" in any case, with surrounding
                // whitespace; other text such as "1" leaves Visible unchanged.
                bool tempBoolean; if (Boolean.TryParse(child.Value, out tempBoolean)) Visible = tempBoolean;

                child.AddAnnotation(this); child.AddAnnotation("Visible"); return;
            }
            // Elements that no branch above recognises are handled by the base parser.
            base.ParseChild(child, context);
        }
        #endregion

        #region Default Values
        
        
        /// <summary>
        /// The static default-value getters return the same values that InitializeAstNode writes,
        /// or the type's default for members it does not set. GetDefaultValue looks them up by
        /// name.
        /// </summary>
        public static string DefaultMeasureDefaultValue {
            get { return null; }
        }

        
        public static string AggregationPrefixDefaultValue {
            get { return null; }
        }

        
        public static long EstimatedRowsDefaultValue {
            get { return 0; }
        }

        
        public static string LanguageDefaultValue {
            get { return null; }
        }

        
        public static ProcessingMode ProcessingModeDefaultValue {
            get { return ProcessingMode.Regular; }
        }

        
        public static int ProcessingPriorityDefaultValue {
            get { return 0; }
        }

        
        public static bool VisibleDefaultValue {
            get { return true; }
        }

        
        public static string StorageLocationDefaultValue {
            get { return null; }
        }

        
        public static string CollationDefaultValue {
            get { return null; }
        }

        
        public static ScriptCacheProcessingMode ScriptCacheProcessingModeDefaultValue {
            get { return ScriptCacheProcessingMode.Regular; }
        }

        
        public static ScriptErrorHandlingMode ScriptErrorHandlingModeDefaultValue {
            get { return ScriptErrorHandlingMode.IgnoreNone; }
        }

        
        public static StorageMode StorageModeDefaultValue {
            get { return StorageMode.Molap; }
        }

        
        public static DateTime CreatedTimestampDefaultValue {
            get { return default(DateTime); }
        }

        
        public static DateTime LastSchemaUpdateDefaultValue {
            get { return default(DateTime); }
        }

        
        public static DateTime LastProcessedDefaultValue {
            get { return default(DateTime); }
        }

        
        public static CubeState StateDefaultValue {
            get { return CubeState.Unprocessed; }
        }

        
        public static string XsdNamespaceDefaultValue {
            get { return null; }
        }

        
        public static string XsiNamespaceDefaultValue {
            get { return null; }
        }

        
        public static string Ddl2NamespaceDefaultValue {
            get { return null; }
        }

        
        public static string Ddl22NamespaceDefaultValue {
            get { return null; }
        }

        
        public static string Ddl100100NamespaceDefaultValue {
            get { return null; }
        }

        
        public static string DwdNamespaceDefaultValue {
            get { return null; }
        }

        
        /// <summary>
        /// Maps a scalar property name to its default with ordinal, case-sensitive checks.
        /// Collection and child-object names, and unknown names, go to NamedItem's lookup.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "DefaultMeasure") return DefaultMeasureDefaultValue;
            if (propertyName == "AggregationPrefix") return AggregationPrefixDefaultValue;
            if (propertyName == "EstimatedRows") return EstimatedRowsDefaultValue;
            if (propertyName == "Language") return LanguageDefaultValue;
            if (propertyName == "ProcessingMode") return ProcessingModeDefaultValue;
            if (propertyName == "ProcessingPriority") return ProcessingPriorityDefaultValue;
            if (propertyName == "Visible") return VisibleDefaultValue;
            if (propertyName == "StorageLocation") return StorageLocationDefaultValue;
            if (propertyName == "Collation") return CollationDefaultValue;
            if (propertyName == "ScriptCacheProcessingMode") return ScriptCacheProcessingModeDefaultValue;
            if (propertyName == "ScriptErrorHandlingMode") return ScriptErrorHandlingModeDefaultValue;
            if (propertyName == "StorageMode") return StorageModeDefaultValue;
            if (propertyName == "CreatedTimestamp") return CreatedTimestampDefaultValue;
            if (propertyName == "LastSchemaUpdate") return LastSchemaUpdateDefaultValue;
            if (propertyName == "LastProcessed") return LastProcessedDefaultValue;
            if (propertyName == "State") return StateDefaultValue;
            if (propertyName == "XsdNamespace") return XsdNamespaceDefaultValue;
            if (propertyName == "XsiNamespace") return XsiNamespaceDefaultValue;
            if (propertyName == "Ddl2Namespace") return Ddl2NamespaceDefaultValue;
            if (propertyName == "Ddl22Namespace") return Ddl22NamespaceDefaultValue;
            if (propertyName == "Ddl100100Namespace") return Ddl100100NamespaceDefaultValue;
            if (propertyName == "DwdNamespace") return DwdNamespaceDefaultValue;

            // Names not listed here, such as "Source" or "Dimensions", are answered by the base.
            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// A typed wrapper around the object-valued lookup.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes the value. A type mismatch, such as asking for int where a long is
            // stored, throws InvalidCastException, and a null default requested as a value type
            // throws NullReferenceException.
            return (T) GetDefaultValue(propertyName);
        }
        #endregion

        #region Biml Rendering

        /// <summary>
        /// Writes the cube as a Biml element: the opening tag with its attributes, then either a
        /// self-closing end or its children and a closing tag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so it can be something other than
            // "Cube" depending on where the cube sits in the tree.
            var schemaName = GetSchemaLocalName();

            // The indentation is taken from indentCount.
            builder.Append(indentCount, @"<{0}", schemaName);
            // The attributes, including the namespace declarations, go inside the open tag.
            GetBimlAttributeFragment(builder);
            
            
            // The default-namespace declaration is added only when the caller asks for it,
            // typically on the outermost element.
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

            // With no child content the tag closes as an empty element, for example <Cube
            // Name="..." />, and the method returns.
            if (!HasAnyBimlChildNodes()) { builder.AppendLine(" />"); return; }

            // Closes the start tag before the children are written.
            builder.AppendLine(">");
            // Children are written one indentation level deeper.
            GetBimlChildFragment(builder, (indentCount + 1));
            // The closing tag uses the same name and indentation as the opening tag.
            builder.AppendLine(indentCount, @"</{0}>", schemaName);
        }

        /// <summary>
        /// Adds the cube's namespace declarations after the base attributes; null values write
        /// nothing.
        /// </summary>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // The base attributes are written first, ahead of the xmlns declarations.
            base.GetBimlAttributeFragment(builder);

            // Values are escaped for attribute context so quotes and ampersands cannot break the
            // markup.
            if (XsdNamespace != null) builder.Append(@" xmlns:xsd=""{0}""", (XsdNamespace == null ? string.Empty : XsdNamespace.ToString()).EscapeXmlAttribute());
            if (XsiNamespace != null) builder.Append(@" xmlns:xsi=""{0}""", (XsiNamespace == null ? string.Empty : XsiNamespace.ToString()).EscapeXmlAttribute());
            if (Ddl2Namespace != null) builder.Append(@" xmlns:ddl2=""{0}""", (Ddl2Namespace == null ? string.Empty : Ddl2Namespace.ToString()).EscapeXmlAttribute());
            if (Ddl22Namespace != null) builder.Append(@" xmlns:ddl2_2=""{0}""", (Ddl22Namespace == null ? string.Empty : Ddl22Namespace.ToString()).EscapeXmlAttribute());
            if (Ddl100100Namespace != null) builder.Append(@" xmlns:ddl100_100=""{0}""", (Ddl100100Namespace == null ? string.Empty : Ddl100100Namespace.ToString()).EscapeXmlAttribute());
            if (DwdNamespace != null) builder.Append(@" xmlns:dwd=""{0}""", (DwdNamespace == null ? string.Empty : DwdNamespace.ToString()).EscapeXmlAttribute());
        }

        /// <summary>
        /// Writes the child content in a fixed order: the base's children, the eight collections
        /// wrapped in container elements, the three single child objects, and then the scalar
        /// elements. It returns whether anything counts as rendered.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The base's children come first, and its result starts the flag.
            var renderedBimlChildItem = base.GetBimlChildFragment(builder, indentCount);
            
            // Empty collections write no wrapper element at all.
            if(Translations.Count > 0)
            {
                renderedBimlChildItem = true;
                // The wrapper element is written at the current indentation.
                builder.AppendLine(indentCount, @"<Translations>");
                
                foreach (Translation frameworkItem in Translations)
                {
                    // Each item is written one level deeper, and without the default-namespace
                    // declaration.
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</Translations>");
                
            }
            
            if(Dimensions.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<Dimensions>");
                
                foreach (CubeDimension frameworkItem in Dimensions)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</Dimensions>");
                
            }
            
            if(Perspectives.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<Perspectives>");
                
                foreach (Perspective frameworkItem in Perspectives)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</Perspectives>");
                
            }
            
            if(MeasureGroups.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<MeasureGroups>");
                
                foreach (MeasureGroup frameworkItem in MeasureGroups)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</MeasureGroups>");
                
            }
            
            if(MdxScripts.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<MdxScripts>");
                
                foreach (MdxScript frameworkItem in MdxScripts)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</MdxScripts>");
                
            }
            
            if(Kpis.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<Kpis>");
                
                foreach (Kpi frameworkItem in Kpis)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</Kpis>");
                
            }
            
            if(Actions.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<Actions>");
                
                foreach (Action frameworkItem in Actions)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</Actions>");
                
            }
            
            if(CubePermissions.Count > 0)
            {
                renderedBimlChildItem = true;
                builder.AppendLine(indentCount, @"<CubePermissions>");
                
                foreach (CubePermission frameworkItem in CubePermissions)
                {
                    frameworkItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, @"</CubePermissions>");
                
            }
            
            // A single child object writes its own element directly, with no wrapper, at the same
            // indentation as the wrappers.
            if (Source != null)
            {
                renderedBimlChildItem = true;
                // The child writes itself without a namespace declaration.
                Source.GetBimlFragment(builder, indentCount, false);
            }
            
            if (ErrorConfiguration != null)
            {
                renderedBimlChildItem = true;
                ErrorConfiguration.GetBimlFragment(builder, indentCount, false);
            }
            
            if (ProactiveCaching != null)
            {
                renderedBimlChildItem = true;
                ProactiveCaching.GetBimlFragment(builder, indentCount, false);
            }
            
            // From this point the method reports that it rendered children, whether or not any of
            // the scalar elements below are written.
            renderedBimlChildItem = true;
            // Text content is escaped for element context before it is written.
            if (DefaultMeasure != null) builder.AppendLine(indentCount, @"<DefaultMeasure>{0}</DefaultMeasure>", (DefaultMeasure == null ? string.Empty : DefaultMeasure.ToString()).EscapeXmlText());
            if (AggregationPrefix != null) builder.AppendLine(indentCount, @"<AggregationPrefix>{0}</AggregationPrefix>", (AggregationPrefix == null ? string.Empty : AggregationPrefix.ToString()).EscapeXmlText());
            // Numbers use invariant culture, so the output does not depend on the machine's
            // locale.
            if (EstimatedRows != default(long)) builder.AppendLine(indentCount, @"<EstimatedRows>{0}</EstimatedRows>", EstimatedRows.ToString(System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            if (Language != null) builder.AppendLine(indentCount, @"<Language>{0}</Language>", (Language == null ? string.Empty : Language.ToString()).EscapeXmlText());
            // Enums are written by member name and only when they differ from the enum type's zero
            // value.
            if (ProcessingMode != default(ProcessingMode)) builder.AppendLine(indentCount, @"<ProcessingMode>{0}</ProcessingMode>", ProcessingMode.ToString().EscapeXmlText());
            if (ProcessingPriority != default(int)) builder.AppendLine(indentCount, @"<ProcessingPriority>{0}</ProcessingPriority>", ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            // Written only as "false"; ToString gives "False" and it is lowercased.
            if (Visible != true) builder.AppendLine(indentCount, @"<Visible>{0}</Visible>", Visible.ToString().ToLowerInvariant());
            if (StorageLocation != null) builder.AppendLine(indentCount, @"<StorageLocation>{0}</StorageLocation>", (StorageLocation == null ? string.Empty : StorageLocation.ToString()).EscapeXmlText());
            if (Collation != null) builder.AppendLine(indentCount, @"<Collation>{0}</Collation>", (Collation == null ? string.Empty : Collation.ToString()).EscapeXmlText());
            if (ScriptCacheProcessingMode != default(ScriptCacheProcessingMode)) builder.AppendLine(indentCount, @"<ScriptCacheProcessingMode>{0}</ScriptCacheProcessingMode>", ScriptCacheProcessingMode.ToString().EscapeXmlText());
            if (ScriptErrorHandlingMode != default(ScriptErrorHandlingMode)) builder.AppendLine(indentCount, @"<ScriptErrorHandlingMode>{0}</ScriptErrorHandlingMode>", ScriptErrorHandlingMode.ToString().EscapeXmlText());
            if (StorageMode != default(StorageMode)) builder.AppendLine(indentCount, @"<StorageMode>{0}</StorageMode>", StorageMode.ToString().EscapeXmlText());
            // Uses the same sortable "s" format as the JSON writer, so the two outputs agree.
            if (CreatedTimestamp != default(DateTime)) builder.AppendLine(indentCount, @"<CreatedTimestamp>{0}</CreatedTimestamp>", CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            if (LastSchemaUpdate != default(DateTime)) builder.AppendLine(indentCount, @"<LastSchemaUpdate>{0}</LastSchemaUpdate>", LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            if (LastProcessed != default(DateTime)) builder.AppendLine(indentCount, @"<LastProcessed>{0}</LastProcessed>", LastProcessed.ToString("s", System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            if (State != default(CubeState)) builder.AppendLine(indentCount, @"<State>{0}</State>", State.ToString().EscapeXmlText());
            

            // Returns the combined flag to the caller.
            return renderedBimlChildItem;
        }

        /// <summary>
        /// Decides between a self-closing and an open tag. It checks the collection counts, the
        /// string and child-object properties, and the base; the numeric, enum, Boolean and
        /// DateTime properties are not consulted.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return Translations.Count > 0 || Dimensions.Count > 0 || Perspectives.Count > 0 || MeasureGroups.Count > 0 || MdxScripts.Count > 0 || Kpis.Count > 0 || Actions.Count > 0 || CubePermissions.Count > 0 || DefaultMeasure != null || Source != null || AggregationPrefix != null || ErrorConfiguration != null || Language != null || StorageLocation != null || Collation != null || ProactiveCaching != null || base.HasAnyBimlChildNodes();
        }
        #endregion

        /// <summary>
        /// The explicit interface implementation passes the call straight to the inherited
        /// ForceNotifyPropertyChanged.
        /// </summary>
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            base.ForceNotifyPropertyChanged(propertyName);
        }
    }
}
