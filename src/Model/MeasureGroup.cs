/*
 * Holds one measure group node of the Biml object model: its scalar settings, five child
 * collections (translations, measures, dimensions, partitions, aggregation designs) and two
 * optional child nodes, with conversion to and from XML, JSON and duplicated copies. ParseChild
 * reads child elements into these members through the public setters. Each setter counts every
 * assignment that gets past the read-only guard, raises change notifications and records whether
 * the value really changed. Validate then uses the counts to require StorageMode and
 * ProcessingMode. Collection edits go through NotifyCollectionPropertyChanged, which stamps
 * mapping names on new children and, for measures, partitions and aggregation designs, defines and
 * undefines their symbols. GetBimlFragment, GetJson, StructureEquals, DuplicateInto and
 * DefinedAstNodes each walk the same members in a fixed order.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Ixvatro.Biml;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    /// <summary>
    ///     Represents a Microsoft SQL Server Analysis Services(SSAS) measure group
    /// <para>Minimum supported Biml version: <B>2008</B>.</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for Proper Object Model.")]
    public class MeasureGroup : NamedItem
    {
        /// <summary>
        /// The child collections are created once in InitializeAstNode and exposed only through
        /// getters. Callers therefore add and remove items rather than swap the collection. Each
        /// collection carries this node as ParentItem and its own property name.
        /// </summary>
        private VulcanCollection<Translation> _translations;
        /// <summary>
        /// Most scalar properties keep three fields: the value, a flag that turns true only when a
        /// setter really changes the value, and a counter raised by every setter call that gets
        /// past the read-only guard. Assigning the value already held still raises the counter but
        /// leaves the flag alone. For example, setting EstimatedRows to 0 on a fresh node gives a
        /// count of 1 and a flag of false.
        /// </summary>
        private MeasureGroupType _measureGroupType;
        private bool _isMeasureGroupTypeExplicitlySet;
        private int _countSetMeasureGroupType;
        private VulcanCollection<Measure> _measures;
        /// <summary>
        /// StorageMode and ProcessingMode use a first-set flag in place of an explicitly-set flag.
        /// It makes the first normal-path assignment raise a change notification even when the new
        /// value equals the stored one. Their counters feed the required-property checks in
        /// Validate.
        /// </summary>
        private StorageMode _storageMode;
        private bool __isNotFirstSet__storageMode;
        private int _countSetStorageMode;
        /// <summary>
        /// The row estimate is a 64-bit count. It starts at 0, and ParseChild only stores values
        /// that Int64.TryParse accepts.
        /// </summary>
        private long _estimatedRows;
        private bool _isEstimatedRowsExplicitlySet;
        private int _countSetEstimatedRows;
        private ProcessingMode _processingMode;
        private bool __isNotFirstSet__processingMode;
        private int _countSetProcessingMode;
        private VulcanCollection<MeasureGroupDimension> _dimensions;
        private VulcanCollection<Partition> _partitions;
        private VulcanCollection<AggregationDesign> _aggregationDesigns;
        /// <summary>
        /// AggregationPrefix and StorageLocation start as null. GetJson and the Biml writer omit
        /// them while null, so null is the "not supplied" state.
        /// </summary>
        private string _aggregationPrefix;
        private bool _isAggregationPrefixExplicitlySet;
        private int _countSetAggregationPrefix;
        /// <summary>
        /// ErrorConfiguration and ProactiveCaching are single child nodes with no counter or flag.
        /// They stay null until parsed or assigned, and every consumer in this class checks them
        /// for null first.
        /// </summary>
        private ErrorConfiguration _errorConfiguration;
        private bool _ignoreUnrelatedDimensions;
        private bool _isIgnoreUnrelatedDimensionsExplicitlySet;
        private int _countSetIgnoreUnrelatedDimensions;
        private int _processingPriority;
        private bool _isProcessingPriorityExplicitlySet;
        private int _countSetProcessingPriority;
        private string _storageLocation;
        private bool _isStorageLocationExplicitlySet;
        private int _countSetStorageLocation;
        private ProactiveCaching _proactiveCaching;
        private DataAggregation _dataAggregation;
        private bool _isDataAggregationExplicitlySet;
        private int _countSetDataAggregation;
        /// <summary>
        /// Backs IsInBrokenLiveBimlScript. It starts as false and takes no part in parsing, JSON,
        /// duplication or structural comparison.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        ///     Initializes a new instance of the MeasureGroup class.
        /// </summary>
        /// <param name="parentItem">The <see cref="IFrameworkItem" /> that this object is being created within.</param> 
        public MeasureGroup(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Must run before anything reads the collections, because until then the collection
            // fields are null and the getters would hand out null.
            InitializeAstNode();
        }

        /// <summary>
        ///     Gets the collection of <see cref="Translation" /> AstNodes for this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("Translation", PropertyRole.Normal, SchemaType.ItemCollection, true)]
        public VulcanCollection<Translation> Translations
        {
            // Returns the collection object itself rather than a copy, so edits made by callers
            // change this node's contents.
            get { return _translations; }
        }

        /// <summary>
        ///     Gets or sets the property value for MeasureGroupType.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        /// <value><see cref="MeasureGroupType" /> containing the value for this property.</value>
        /// <remarks>Defaults to Regular.</remarks>
        [AstXNameBinding("Type", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public MeasureGroupType MeasureGroupType
        {
            get
            {
                return _measureGroupType;
            }
            set
            {
                // When the node is read-only and no global override is active, the assignment is
                // dropped silently. The value, the counter and the flag all stay as they were, and
                // no notification is raised.
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                // Counted before any comparison, so repeated assignments of the same value still
                // add to the count.
                _countSetMeasureGroupType++;
                
                // With change infrastructure turned off globally, the value is stored directly and
                // no event fires. The explicitly-set flag still turns true only on a real change,
                // as on the normal path.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_measureGroupType != value)
                    {
                        _isMeasureGroupTypeExplicitlySet = true;
                    }
                    
                    _measureGroupType = value;
                    return;
                }
                  
                // On the normal path, an equal value is ignored entirely. Assigning the value the
                // node already holds raises no events and leaves the flag unchanged.
                if (_measureGroupType != value)
                {
                    MeasureGroupType oldValue = _measureGroupType;
                    _measureGroupType = value;
                    
                    _isMeasureGroupTypeExplicitlySet = true;
                     
                    // Raised after the field update, so a handler that reads the property sees the
                    // new value. The old value is passed along for listeners that need both.
                    VulcanOnPropertyChanged("MeasureGroupType", oldValue, _measureGroupType);

                    // The notification target is optional. When present, it receives a standard
                    // PropertyChangedEventArgs carrying the property name.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MeasureGroupType"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets the collection of <see cref="Measure" /> AstNodes for this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("Measure", PropertyRole.Normal, SchemaType.ItemCollection, true)]
        public VulcanCollection<Measure> Measures
        {
            // Hands out the live Measures collection. Adding to it is how callers register new
            // measures.
            get { return _measures; }
        }

        /// <summary>
        ///     Gets or sets the property value for StorageMode.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        /// <value><see cref="StorageMode" /> containing the value for this property.</value>
        /// <remarks>Required but defaults to Molap.</remarks>
        [AstXNameBinding("StorageMode", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public StorageMode StorageMode
        {
            get
            {
                return _storageMode;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetStorageMode++;
                
                // Unlike the other value setters, this disabled-infrastructure path records
                // nothing but the value. The counter that Validate checks was already raised
                // above.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _storageMode = value;
                    return;
                }
                
                // The first-set flag forces the first normal-path assignment to notify. A fresh
                // node assigned its current value still raises one StorageMode change, and later
                // equal assignments are ignored.
                if (_storageMode != value || !__isNotFirstSet__storageMode)
                {
                    __isNotFirstSet__storageMode = true;
                    StorageMode oldValue = _storageMode;
                    _storageMode = value;
                    
                    VulcanOnPropertyChanged("StorageMode", oldValue, _storageMode);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageMode"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the property value for EstimatedRows.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        /// <value><Int64 /> containing the value for this property.</value>
        /// <remarks>Defaults to 0.</remarks>
        [AstXNameBinding("EstimatedRows", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public long EstimatedRows
        {
            get
            {
                return _estimatedRows;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetEstimatedRows++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_estimatedRows != value)
                    {
                        _isEstimatedRowsExplicitlySet = true;
                    }
                    
                    _estimatedRows = value;
                    return;
                }
                  
                // Values compare numerically. Setting 1000 twice raises the counter twice but
                // notifies and sets the flag only once.
                if (_estimatedRows != value)
                {
                    long oldValue = _estimatedRows;
                    _estimatedRows = value;
                    
                    _isEstimatedRowsExplicitlySet = true;
                     
                    VulcanOnPropertyChanged("EstimatedRows", oldValue, _estimatedRows);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EstimatedRows"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the property value for ProcessingMode.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        /// <value><see cref="ProcessingMode" /> containing the value for this property.</value>
        /// <remarks>Required but defaults to Regular.</remarks>
        [AstXNameBinding("ProcessingMode", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public ProcessingMode ProcessingMode
        {
            get
            {
                return _processingMode;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetProcessingMode++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _processingMode = value;
                    return;
                }
                
                // Follows the same first-set rule as StorageMode. The first normal-path assignment
                // notifies even when it equals the stored value.
                if (_processingMode != value || !__isNotFirstSet__processingMode)
                {
                    __isNotFirstSet__processingMode = true;
                    ProcessingMode oldValue = _processingMode;
                    _processingMode = value;
                    
                    VulcanOnPropertyChanged("ProcessingMode", oldValue, _processingMode);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingMode"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets the collection of <see cref="MeasureGroupDimension" /> AstNodes for this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("Dimension", PropertyRole.Normal, SchemaType.ItemCollection, true)]
        public VulcanCollection<MeasureGroupDimension> Dimensions
        {
            // Returns the live Dimensions collection. Its items are created through the
            // MeasureGroupDimension factory when parsed.
            get { return _dimensions; }
        }

        /// <summary>
        ///     Gets the collection of <see cref="Partition" /> AstNodes for this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("Partition", PropertyRole.Normal, SchemaType.ItemCollection, true)]
        public VulcanCollection<Partition> Partitions
        {
            get { return _partitions; }
        }

        /// <summary>
        ///     Gets the collection of <see cref="AggregationDesign" /> AstNodes for this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("AggregationDesign", PropertyRole.Normal, SchemaType.ItemCollection, true)]
        public VulcanCollection<AggregationDesign> AggregationDesigns
        {
            get { return _aggregationDesigns; }
        }

        /// <summary>
        ///     Gets or sets the property value for AggregationPrefix.
        /// <para>Minimum supported Biml version: <B>2012</B>.</para>
        /// </summary>
        /// <value><String /> containing the value for this property.</value>
        /// <remarks>Defaults to null.</remarks>
        [AstXNameBinding("AggregationPrefix", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public string AggregationPrefix
        {
            get
            {
                return _aggregationPrefix;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                // Counted like the other scalars, but Validate never checks this count, so the
                // prefix is optional.
                _countSetAggregationPrefix++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_aggregationPrefix != value)
                    {
                        _isAggregationPrefixExplicitlySet = true;
                    }
                    
                    _aggregationPrefix = value;
                    return;
                }
                  
                // The != operator on strings compares content, not references, so an equal string
                // built elsewhere is ignored. Null and an empty string differ, so changing null to
                // an empty string counts as a change.
                if (_aggregationPrefix != value)
                {
                    string oldValue = _aggregationPrefix;
                    _aggregationPrefix = value;
                    
                    _isAggregationPrefixExplicitlySet = true;
                     
                    VulcanOnPropertyChanged("AggregationPrefix", oldValue, _aggregationPrefix);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationPrefix"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the <see cref="ErrorConfiguration" /> AstNode associated with this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("ErrorConfiguration", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public ErrorConfiguration ErrorConfiguration
        {
            get
            {
                return _errorConfiguration;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
                
                // On the disabled-infrastructure path the node is stored without having its
                // XmlMapping property name stamped.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _errorConfiguration = value;
                    return;
                }
                    
                // Compared by reference, so assigning a different node with identical content
                // still counts as a change and notifies. This property has no counter, so Validate
                // never requires it.
                if (!Object.ReferenceEquals(_errorConfiguration, value))
                {
                    ErrorConfiguration oldNode = _errorConfiguration;
                    _errorConfiguration = value;

                    // The newly attached node is stamped with this property name so its mapping
                    // records the slot it fills. The detached old node keeps whatever mapping it
                    // had.
                    if (_errorConfiguration != null)
                    {
                        _errorConfiguration.XmlMapping.PropertyName = "ErrorConfiguration";
                    }
                    
                    VulcanOnPropertyChanged("ErrorConfiguration", oldNode, _errorConfiguration);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ErrorConfiguration"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the property value for IgnoreUnrelatedDimensions.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        /// <value><Boolean /> containing the value for this property.</value>
        /// <remarks>Defaults to true.</remarks>
        [AstXNameBinding("IgnoreUnrelatedDimensions", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public bool IgnoreUnrelatedDimensions
        {
            get
            {
                return _ignoreUnrelatedDimensions;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetIgnoreUnrelatedDimensions++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_ignoreUnrelatedDimensions != value)
                    {
                        _isIgnoreUnrelatedDimensionsExplicitlySet = true;
                    }
                    
                    _ignoreUnrelatedDimensions = value;
                    return;
                }
                  
                // The default is true. The explicitly-set flag therefore turns on only once false
                // is stored, or true is stored again after false.
                if (_ignoreUnrelatedDimensions != value)
                {
                    bool oldValue = _ignoreUnrelatedDimensions;
                    _ignoreUnrelatedDimensions = value;
                    
                    _isIgnoreUnrelatedDimensionsExplicitlySet = true;
                     
                    VulcanOnPropertyChanged("IgnoreUnrelatedDimensions", oldValue, _ignoreUnrelatedDimensions);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IgnoreUnrelatedDimensions"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the property value for ProcessingPriority.
        /// <para>Minimum supported Biml version: <B>2012</B>.</para>
        /// </summary>
        /// <value><Int32 /> containing the value for this property.</value>
        /// <remarks>Defaults to 0.</remarks>
        [AstXNameBinding("ProcessingPriority", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public int ProcessingPriority
        {
            get
            {
                return _processingPriority;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                // Any int is accepted, including negative values. Neither this setter nor Validate
                // checks a range.
                _countSetProcessingPriority++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_processingPriority != value)
                    {
                        _isProcessingPriorityExplicitlySet = true;
                    }
                    
                    _processingPriority = value;
                    return;
                }
                  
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

        /// <summary>
        ///     Gets or sets the property value for StorageLocation.
        /// <para>Minimum supported Biml version: <B>2012</B>.</para>
        /// </summary>
        /// <value><String /> containing the value for this property.</value>
        /// <remarks>Defaults to null.</remarks>
        [AstXNameBinding("StorageLocation", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public string StorageLocation
        {
            get
            {
                return _storageLocation;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetStorageLocation++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_storageLocation != value)
                    {
                        _isStorageLocationExplicitlySet = true;
                    }
                    
                    _storageLocation = value;
                    return;
                }
                  
                // Like AggregationPrefix, this compares string content. Null stays the default
                // that the JSON and Biml writers leave out.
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

        /// <summary>
        ///     Gets or sets the <see cref="ProactiveCaching" /> AstNode associated with this instance.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para>
        /// </summary>
        [AstXNameBinding("ProactiveCaching", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public ProactiveCaching ProactiveCaching
        {
            get
            {
                return _proactiveCaching;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _proactiveCaching = value;
                    return;
                }
                    
                // Compared by reference, as for ErrorConfiguration. The new node gets its mapping
                // property name before listeners are notified.
                if (!Object.ReferenceEquals(_proactiveCaching, value))
                {
                    ProactiveCaching oldNode = _proactiveCaching;
                    _proactiveCaching = value;

                    if (_proactiveCaching != null)
                    {
                        _proactiveCaching.XmlMapping.PropertyName = "ProactiveCaching";
                    }
                    
                    VulcanOnPropertyChanged("ProactiveCaching", oldNode, _proactiveCaching);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProactiveCaching"));
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the property value for DataAggregation.
        /// <para>Minimum supported Biml version: <B>2008</B>.</para> 
        /// </summary>
        /// <value><see cref="DataAggregation" /> containing the value for this property.</value> 
        /// <remarks>Defaults to DataAndCacheAggregatable.</remarks>
        [AstXNameBinding("DataAggregation", PropertyRole.Normal, SchemaType.ItemProperty, false)]
        public DataAggregation DataAggregation
        {
            get
            {
                return _dataAggregation;
            }
            set
            {
                if (!Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && (IsAstNodeReadOnly))
                {
#pragma warning disable 162
                    return;
                    #pragma warning restore 162
                }
    
                _countSetDataAggregation++;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_dataAggregation != value)
                    {
                        _isDataAggregationExplicitlySet = true;
                    }
                    
                    _dataAggregation = value;
                    return;
                }
                  
                // The default DataAndCacheAggregatable is set in InitializeAstNode. Storing that
                // value again changes nothing and leaves the flag false.
                if (_dataAggregation != value)
                {
                    Ixvatro.Biml.SsasEmitter.Model.DataAggregation oldValue = _dataAggregation;
                    _dataAggregation = value;
                    
                    _isDataAggregationExplicitlySet = true;
                     
                    VulcanOnPropertyChanged("DataAggregation", oldValue, _dataAggregation);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataAggregation"));
                    }
                }
            }
        }


        /// <summary>
        /// Looks up a property by its CLR name, not its XML element name, so it expects
        /// MeasureGroupType rather than Type. It returns the value boxed, and collections come back
        /// as the live collection objects. Any name not listed here, including base properties, is
        /// passed to the base implementation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(String propertyName)
        {
            if (propertyName == "Translations")
            {
                return Translations;
            }

            if (propertyName == "MeasureGroupType")
            {
                return MeasureGroupType;
            }

            if (propertyName == "Measures")
            {
                return Measures;
            }

            if (propertyName == "StorageMode")
            {
                return StorageMode;
            }

            if (propertyName == "EstimatedRows")
            {
                return EstimatedRows;
            }

            if (propertyName == "ProcessingMode")
            {
                return ProcessingMode;
            }

            if (propertyName == "Dimensions")
            {
                return Dimensions;
            }

            if (propertyName == "Partitions")
            {
                return Partitions;
            }

            if (propertyName == "AggregationDesigns")
            {
                return AggregationDesigns;
            }

            if (propertyName == "AggregationPrefix")
            {
                return AggregationPrefix;
            }

            if (propertyName == "ErrorConfiguration")
            {
                return ErrorConfiguration;
            }

            if (propertyName == "IgnoreUnrelatedDimensions")
            {
                return IgnoreUnrelatedDimensions;
            }

            if (propertyName == "ProcessingPriority")
            {
                return ProcessingPriority;
            }

            if (propertyName == "StorageLocation")
            {
                return StorageLocation;
            }

            if (propertyName == "ProactiveCaching")
            {
                return ProactiveCaching;
            }

            if (propertyName == "DataAggregation")
            {
                return DataAggregation;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Sends a collection change to the handler for the named collection. It then always
        /// forwards the same event to the base class, so base bookkeeping runs for these
        /// collections too. A name that matches none of the five collections reaches only the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (propertyName == "Translations")
            {
                _translations_CollectionChanged(sender, e);
            }

            if (propertyName == "Measures")
            {
                _measures_CollectionChanged(sender, e);
            }

            if (propertyName == "Dimensions")
            {
                _dimensions_CollectionChanged(sender, e);
            }

            if (propertyName == "Partitions")
            {
                _partitions_CollectionChanged(sender, e);
            }

            if (propertyName == "AggregationDesigns")
            {
                _aggregationDesigns_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Only stamps the property name on added or replacing items, because translations are not
        /// symbol-defined. Remove, Move and Reset events pass straight to the notifications below.
        /// </summary>
        private void _translations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (Translation i in e.NewItems)
                {
                    i.XmlMapping.PropertyName = "Translations";
                }
            }

            // Notifies local listeners first and the external notification target second, passing
            // the original event arguments unchanged.
            VulcanOnCollectionPropertyChanged("Translations", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
            }
        }

        /// <summary>
        /// Measures are referenceable items. Removed or replaced measures are undefined first, then
        /// incoming ones are stamped and define their symbols, so on Replace the old symbols go
        /// before the new ones appear. Move and Reset events only reach the notifications.
        /// </summary>
        private void _measures_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.OldItems)
                {
                    i.Undefine();
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.NewItems)
                {
                    i.XmlMapping.PropertyName = "Measures";
                    i.DefineSymbol();
                }
            }

            VulcanOnCollectionPropertyChanged("Measures", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Measures", e);
            }
        }

        /// <summary>
        /// Like the translation handler, this only stamps mapping names. Dimension items do not
        /// have their symbols defined or undefined here.
        /// </summary>
        private void _dimensions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (MeasureGroupDimension i in e.NewItems)
                {
                    i.XmlMapping.PropertyName = "Dimensions";
                }
            }

            VulcanOnCollectionPropertyChanged("Dimensions", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions", e);
            }
        }

        /// <summary>
        /// Follows the measures handler: outgoing partitions are undefined, then incoming ones are
        /// stamped and defined.
        /// </summary>
        private void _partitions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.OldItems)
                {
                    i.Undefine();
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.NewItems)
                {
                    i.XmlMapping.PropertyName = "Partitions";
                    i.DefineSymbol();
                }
            }

            VulcanOnCollectionPropertyChanged("Partitions", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Partitions", e);
            }
        }

        /// <summary>
        /// Aggregation designs get the same undefine-then-define treatment as measures and
        /// partitions.
        /// </summary>
        private void _aggregationDesigns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.OldItems)
                {
                    i.Undefine();
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem i in e.NewItems)
                {
                    i.XmlMapping.PropertyName = "AggregationDesigns";
                    i.DefineSymbol();
                }
            }

            VulcanOnCollectionPropertyChanged("AggregationDesigns", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AggregationDesigns", e);
            }
        }

        /// <summary>
        /// Always throws, because this language does not support copying into an existing node.
        /// Duplicate and DuplicateInto are the cloning path this class provides.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) 
        { 
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying."); 
        }
        /// <summary>
        /// Always throws, so measure groups have no merge path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, Boolean mergeBoundXObjects) 
        { 
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging."); 
        }
        /// <summary>
        /// Both incremental-emission entry points always throw. Whole-element output goes through
        /// GetBimlFragment instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action) 
        { 
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); 
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(String propertyName, int index) 
        { 
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); 
        }
        /// <summary>
        /// Creates the five collections, each with its owner and property name, and writes the
        /// scalar defaults straight into the fields. Because the setters are bypassed, no
        /// notifications fire, no counters move and no explicitly-set flags turn on. StorageMode,
        /// ProcessingMode, AggregationPrefix and StorageLocation are not assigned here, so they
        /// start at the enum zero value or null with their counters at zero.
        /// </summary>
        private void InitializeAstNode()
        {
            _translations = new VulcanCollection<Translation>();
            _translations.ParentItem = this;
            _translations.PropertyName = "Translations";
            _measureGroupType = MeasureGroupType.Regular;
            _measures = new VulcanCollection<Measure>();
            _measures.ParentItem = this;
            _measures.PropertyName = "Measures";
            _estimatedRows = 0;
            _dimensions = new VulcanCollection<MeasureGroupDimension>();
            _dimensions.ParentItem = this;
            _dimensions.PropertyName = "Dimensions";
            _partitions = new VulcanCollection<Partition>();
            _partitions.ParentItem = this;
            _partitions.PropertyName = "Partitions";
            _aggregationDesigns = new VulcanCollection<AggregationDesign>();
            _aggregationDesigns.ParentItem = this;
            _aggregationDesigns.PropertyName = "AggregationDesigns";
            _ignoreUnrelatedDimensions = true;
            _processingPriority = 0;
            _dataAggregation = DataAggregation.DataAndCacheAggregatable;
        }

        /// <summary>
        /// Hidden from property grids and not subject to the read-only guard. A real change raises
        /// VulcanOnPropertyChanged with the old and new values and then informs the notification
        /// target. An equal assignment does nothing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            set
            {
                if (_isInBrokenLiveBimlScript != value)
                {
                    Boolean oldVal = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldVal, _isInBrokenLiveBimlScript);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Runs base validation first. It then reports an error for StorageMode and for
        /// ProcessingMode when that property's setter was never reached. The counter counts
        /// assignments, not changes, so writing the value already held satisfies the check. A
        /// StorageMode element whose text Enum.Parse rejects never calls the setter, so it leaves
        /// the count at 0 and produces this error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);

            if (_countSetStorageMode < 1)
            {
                // The message includes ItemLabel so the report names the measure group concerned.
                // The final argument is the suggested remedy.
                validationReporter.Report(this, "StorageMode", Severity.Error, ValidationCode.RequiredPropertyMissing, "Required property 'StorageMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'StorageMode'.");
            }

            if (_countSetProcessingMode < 1)
            {
                validationReporter.Report(this, "ProcessingMode", Severity.Error, ValidationCode.RequiredPropertyMissing, "Required property 'ProcessingMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ProcessingMode'.");
            }
        }

        /// <summary>
        /// Builds a new collection: base nodes first, then each collection's items in declaration
        /// order, then ErrorConfiguration and ProactiveCaching when non-null. Only direct children
        /// are added, and grandchildren are not walked here. For example, a group with two measures
        /// and one partition yields the base nodes, measure one, measure two, then the partition.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            if (_translations != null)
            {
                foreach (Translation child in _translations)
                {
                    nodes.Add(child);
                }
            }

            if (_measures != null)
            {
                foreach (Measure child in _measures)
                {
                    nodes.Add(child);
                }
            }

            if (_dimensions != null)
            {
                foreach (MeasureGroupDimension child in _dimensions)
                {
                    nodes.Add(child);
                }
            }

            if (_partitions != null)
            {
                foreach (Partition child in _partitions)
                {
                    nodes.Add(child);
                }
            }

            if (_aggregationDesigns != null)
            {
                foreach (AggregationDesign child in _aggregationDesigns)
                {
                    nodes.Add(child);
                }
            }

            if (_errorConfiguration != null)
            {
                nodes.Add(_errorConfiguration);
            }

            if (_proactiveCaching != null)
            {
                nodes.Add(_proactiveCaching);
            }

            return nodes;
        }

        public override string GetSchemaLocalName()
        {
            // Uses the element name MeasureGroup when the node sits in a MeasureGroups collection
            // or has no mapping property yet, as on a freshly built node. Any other slot defers to
            // the base naming.
            if (XmlMapping.PropertyName == "MeasureGroups" || XmlMapping.PropertyName == null)
            {
                return "MeasureGroup";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a one-element list, so this node contributes only its own ScopeBoundary to name
        /// binding.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        #region Duplication

        /// <summary>
        /// The convenience Duplicate overloads all lead to the two-argument form. Without a parent,
        /// the copy gets this node's parent; without a mapping, a new empty dictionary is used.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The next line indexes duplicateMapping with this node, so the symbol-table call must
            // leave an entry for it. Otherwise the indexer throws KeyNotFoundException.
            // DuplicateInto then fills that pre-made target, which is returned.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // base.DuplicateInto runs before the type check below, so the ArgumentException for a
            // wrong or null target comes after the base copy step has run.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !(typeof(MeasureGroup).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var target = (MeasureGroup)targetItem;
            // Each child's copy is taken from duplicateMapping and added to the target collection.
            // Only then is it filled by the child's own DuplicateInto. Every child needs a mapping
            // entry already, or the indexer throws.
            foreach (Translation child in this.Translations)
            {
                IFrameworkItem itemResult = duplicateMapping[child];
                target.Translations.Add((Translation)itemResult);
                child.DuplicateInto(itemResult, duplicateMapping);
            }

            target.MeasureGroupType = this.MeasureGroupType;
            foreach (Measure child in this.Measures)
            {
                IFrameworkItem itemResult = duplicateMapping[child];
                target.Measures.Add((Measure)itemResult);
                child.DuplicateInto(itemResult, duplicateMapping);
            }

            // Scalars are copied through the target's public setters, so the target raises
            // notifications and counts the assignments. As a result, a copy's StorageMode and
            // ProcessingMode counters are at least 1, and the copy passes Validate's required
            // checks even when the source did not. A read-only target silently keeps its own
            // values.
            target.StorageMode = this.StorageMode;
            target.EstimatedRows = this.EstimatedRows;
            target.ProcessingMode = this.ProcessingMode;
            foreach (MeasureGroupDimension child in this.Dimensions)
            {
                IFrameworkItem itemResult = duplicateMapping[child];
                target.Dimensions.Add((MeasureGroupDimension)itemResult);
                child.DuplicateInto(itemResult, duplicateMapping);
            }

            foreach (Partition child in this.Partitions)
            {
                IFrameworkItem itemResult = duplicateMapping[child];
                target.Partitions.Add((Partition)itemResult);
                child.DuplicateInto(itemResult, duplicateMapping);
            }

            foreach (AggregationDesign child in this.AggregationDesigns)
            {
                IFrameworkItem itemResult = duplicateMapping[child];
                target.AggregationDesigns.Add((AggregationDesign)itemResult);
                child.DuplicateInto(itemResult, duplicateMapping);
            }

            target.AggregationPrefix = this.AggregationPrefix;
            // Three cases for a single child node: null stays null; a node with a mapping entry is
            // swapped for its copy, which is then filled recursively; a node with no entry is
            // shared by reference between source and copy.
            if (this.ErrorConfiguration == null)
            {
                target.ErrorConfiguration = null;
            }
            else if (duplicateMapping.ContainsKey(this.ErrorConfiguration))
            {
                target.ErrorConfiguration = (ErrorConfiguration)duplicateMapping[this.ErrorConfiguration];
                this.ErrorConfiguration.DuplicateInto(duplicateMapping[this.ErrorConfiguration], duplicateMapping);
            }
            else
            {
                target.ErrorConfiguration = this.ErrorConfiguration;
            }
            target.IgnoreUnrelatedDimensions = this.IgnoreUnrelatedDimensions;
            target.ProcessingPriority = this.ProcessingPriority;
            target.StorageLocation = this.StorageLocation;
            // ProactiveCaching follows the same null, mapped or shared rules as
            // ErrorConfiguration.
            if (this.ProactiveCaching == null)
            {
                target.ProactiveCaching = null;
            }
            else if (duplicateMapping.ContainsKey(this.ProactiveCaching))
            {
                target.ProactiveCaching = (ProactiveCaching)duplicateMapping[this.ProactiveCaching];
                this.ProactiveCaching.DuplicateInto(duplicateMapping[this.ProactiveCaching], duplicateMapping);
            }
            else
            {
                target.ProactiveCaching = this.ProactiveCaching;
            }
            target.DataAggregation = this.DataAggregation;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty shell whose constructor applies the usual defaults. Only the
            // XmlMapping property and element names are carried over, so GetSchemaLocalName picks
            // the same element name as for the source. No children or scalar values are copied.
            return new MeasureGroup(parentItem)
                { 
                    XmlMapping = 
                        { 
                            PropertyName = XmlMapping.PropertyName, 
                            XmlElementName = XmlMapping.XmlElementName
                        }
                };
        }
        #endregion Duplication

        /// <summary>
        /// Appends this node's fields after the base fields. includeLeadingComma is threaded
        /// through so each field gets a leading comma only when something was written before it. A
        /// field is skipped when it holds its default, null or an empty collection, unless the
        /// matching include flag is set, and names are camel-cased on request. For example, with
        /// every flag false and EstimatedRows 5000 after a base field, the text gains
        /// ,"EstimatedRows": 5000.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A collection is written as its key and an opening bracket with a newline, then its
            // items via ProcessJsonPropertyList with a fresh leading-comma flag, then a closing
            // bracket. includeEmptyCollections forces the key and brackets even when the
            // collection has no items.
            if (includeEmptyCollections || Translations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
                builder.AppendLine("]");
            }

            // Enum fields are skipped when their underlying value is zero, not when they equal the
            // documented default. The value is written as the quoted, escaped enum name.
            if ((MeasureGroupType != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureGroupType" : "MeasureGroupType", "\"" + MeasureGroupType.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }

            if (includeEmptyCollections || Measures.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measures" : "Measures");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Measures);
                builder.AppendLine("]");
            }

            // StorageMode follows the zero-value rule in JSON, even though the Biml writer always
            // emits it.
            if ((StorageMode != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageMode" : "StorageMode", "\"" + StorageMode.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }

            // Numbers are written unquoted with the invariant culture, so 1234567 stays 1234567
            // with no group separators whatever the thread culture.
            if ((EstimatedRows != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "estimatedRows" : "EstimatedRows", EstimatedRows.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
                includeLeadingComma = true;
            }

            if ((ProcessingMode != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingMode" : "ProcessingMode", "\"" + ProcessingMode.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }

            if (includeEmptyCollections || Dimensions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensions" : "Dimensions");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Dimensions);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || Partitions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitions" : "Partitions");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Partitions);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || AggregationDesigns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationDesigns" : "AggregationDesigns");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, AggregationDesigns);
                builder.AppendLine("]");
            }

            // A null string is left out unless includeNullValues is set, in which case a bare null
            // literal is written. A non-null string is quoted and escaped.
            if ((AggregationPrefix != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationPrefix" : "AggregationPrefix", (AggregationPrefix == null) ? "null" : "\"" + AggregationPrefix.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }

            // A nested node opens an object with {{, which AppendFormat turns into one literal
            // brace. It starts its own comma flag so its first field has no leading comma, then
            // closes with a brace. The outer comma flag is set afterwards whatever the child
            // wrote.
            if (ErrorConfiguration == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration");
                var localComma = false;
                ErrorConfiguration.GetJson(builder, ref localComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            // The default is true, so only false is written unless includeDefaultValues is set.
            // The boolean is lower-cased to form a JSON literal.
            if (!IgnoreUnrelatedDimensions || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ignoreUnrelatedDimensions" : "IgnoreUnrelatedDimensions", IgnoreUnrelatedDimensions.ToString().ToLowerInvariant()); 
                includeLeadingComma = true;
            }

            if ((ProcessingPriority != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingPriority" : "ProcessingPriority", ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
                includeLeadingComma = true;
            }

            if ((StorageLocation != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageLocation" : "StorageLocation", (StorageLocation == null) ? "null" : "\"" + StorageLocation.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }

            if (ProactiveCaching == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Written the same way as ErrorConfiguration: a nested object with its own comma
                // flag.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                var localComma = false;
                ProactiveCaching.GetJson(builder, ref localComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            // Compared against DataAndCacheAggregatable, the value InitializeAstNode sets, rather
            // than against zero.
            if ((DataAggregation != DataAggregation.DataAndCacheAggregatable) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataAggregation" : "DataAggregation", "\"" + DataAggregation.ToString().JsonEscape() + "\""); 
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Turns a slash-separated XML parse path into the property or child type it names. A path
        /// with no slash is matched against XML element names, so Type resolves to the
        /// MeasureGroupType property. With a slash, the first segment picks a collection or child
        /// node and the rest is resolved further. Anything unmatched goes to NamedItem's resolver.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            int index = input.IndexOf("/", StringComparison.Ordinal);

            // Is there any more path to identify where we are?
            if (index < 0)
            {
                if (input == "Translations")
                {
                    return typeof(MeasureGroup).GetProperty("Translations");
                }

                if (input == "Type")
                {
                    return typeof(MeasureGroup).GetProperty("MeasureGroupType");
                }

                if (input == "Measures")
                {
                    return typeof(MeasureGroup).GetProperty("Measures");
                }

                if (input == "StorageMode")
                {
                    return typeof(MeasureGroup).GetProperty("StorageMode");
                }

                if (input == "EstimatedRows")
                {
                    return typeof(MeasureGroup).GetProperty("EstimatedRows");
                }

                if (input == "ProcessingMode")
                {
                    return typeof(MeasureGroup).GetProperty("ProcessingMode");
                }

                if (input == "Dimensions")
                {
                    return typeof(MeasureGroup).GetProperty("Dimensions");
                }

                if (input == "Partitions")
                {
                    return typeof(MeasureGroup).GetProperty("Partitions");
                }

                if (input == "AggregationDesigns")
                {
                    return typeof(MeasureGroup).GetProperty("AggregationDesigns");
                }

                if (input == "AggregationPrefix")
                {
                    return typeof(MeasureGroup).GetProperty("AggregationPrefix");
                }

                if (input == "ErrorConfiguration")
                {
                    return typeof(MeasureGroup).GetProperty("ErrorConfiguration");
                }

                if (input == "IgnoreUnrelatedDimensions")
                {
                    return typeof(MeasureGroup).GetProperty("IgnoreUnrelatedDimensions");
                }

                if (input == "ProcessingPriority")
                {
                    return typeof(MeasureGroup).GetProperty("ProcessingPriority");
                }

                if (input == "StorageLocation")
                {
                    return typeof(MeasureGroup).GetProperty("StorageLocation");
                }

                if (input == "ProactiveCaching")
                {
                    return typeof(MeasureGroup).GetProperty("ProactiveCaching");
                }

                if (input == "DataAggregation")
                {
                    return typeof(MeasureGroup).GetProperty("DataAggregation");
                }
            }
            else
            {
                // Worked example: Measures/Measure/Name splits into head Measures and tail
                // Measure/Name. The Measures branch splits again into Measure and Name and asks
                // Measure to resolve Name. Measures/Measure on its own returns the Measure type.
                string head = input.Substring(0, index);
                string tail = input.Substring(index + 1);

                if (head == "Translations")
                {
                    // Collection paths take two levels: the wrapper name, then the item element
                    // name, with the singular item name checked exactly.
                    int secondTailIndex = tail.IndexOf("/", StringComparison.Ordinal);

                    // Is there any more path to identify where we are?
                    if (secondTailIndex < 0)
                    {
                        if (tail == "Translation")
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, secondTailIndex);
                        tail = tail.Substring(secondTailIndex + 1);

                        if (head == "Translation")
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }

                if (head == "Measures")
                {
                    int secondTailIndex = tail.IndexOf("/", StringComparison.Ordinal);

                    // Is there any more path to identify where we are?
                    if (secondTailIndex < 0)
                    {
                        if (tail == "Measure")
                        {
                            return typeof(Measure);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, secondTailIndex);
                        tail = tail.Substring(secondTailIndex + 1);

                        if (head == "Measure")
                        {
                            return Measure.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }

                if (head == "Dimensions")
                {
                    int secondTailIndex = tail.IndexOf("/", StringComparison.Ordinal);

                    // Is there any more path to identify where we are?
                    if (secondTailIndex < 0)
                    {
                        if (tail == "Dimension")
                        {
                            return typeof(MeasureGroupDimension);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, secondTailIndex);
                        tail = tail.Substring(secondTailIndex + 1);

                        if (head == "Dimension")
                        {
                            return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }

                if (head == "Partitions")
                {
                    int secondTailIndex = tail.IndexOf("/", StringComparison.Ordinal);

                    // Is there any more path to identify where we are?
                    if (secondTailIndex < 0)
                    {
                        if (tail == "Partition")
                        {
                            return typeof(Partition);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, secondTailIndex);
                        tail = tail.Substring(secondTailIndex + 1);

                        if (head == "Partition")
                        {
                            return Partition.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }

                if (head == "AggregationDesigns")
                {
                    int secondTailIndex = tail.IndexOf("/", StringComparison.Ordinal);

                    // Is there any more path to identify where we are?
                    if (secondTailIndex < 0)
                    {
                        if (tail == "AggregationDesign")
                        {
                            return typeof(AggregationDesign);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, secondTailIndex);
                        tail = tail.Substring(secondTailIndex + 1);

                        if (head == "AggregationDesign")
                        {
                            return AggregationDesign.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }

                // Single child nodes have no wrapper segment, so the whole remaining tail goes to
                // the child type. For example, ErrorConfiguration/X passes X.
                if (head == "ErrorConfiguration")
                {
                    return ErrorConfiguration.GetReflectionInfoFromXmlParsePath(tail);
                }

                if (head == "ProactiveCaching")
                {
                    return ProactiveCaching.GetReflectionInfoFromXmlParsePath(tail);
                }
            }

            // Reached for unknown names and for collection paths whose item segment does not
            // match. The original full input is passed on, not the split pieces.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Lists the properties that can hold a measure group. Only Cube.MeasureGroups is
            // listed, which matches the MeasureGroups check in GetSchemaLocalName.
            return new List<PropertyInfo> 
                { 
                    typeof(Ixvatro.Biml.SsasEmitter.Model.Cube).GetProperty("MeasureGroups"), 
                };
        }

        public override bool StructureEquals(object value)
        {
            // A value that is not a MeasureGroup, including null, is never structurally equal.
            // Otherwise the typed overload compares member by member.
            var item = value as MeasureGroup;
            return item != null && StructureEquals(item);
        }

        /// <summary>
        /// Compares base state first, then every member in declaration order, and returns false at
        /// the first difference. Collections must match in count, and item by item in the same
        /// order each pair must be the same instance or structurally equal. A null item on this
        /// side matches only the same null reference. Two groups holding equal measures in swapped
        /// order therefore compare unequal.
        /// </summary>
        private bool StructureEquals(MeasureGroup value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (Translations.Count != value.Translations.Count)
            {
                return false;
            }

            for (int translationsCounter = 0; translationsCounter < Translations.Count; translationsCounter++)
            {
                // The reference check passes identical items, or two nulls, without the deeper
                // comparison.
                if (!Object.ReferenceEquals(Translations[translationsCounter], value.Translations[translationsCounter]))
                {
                    if (Translations[translationsCounter] == null || !(Translations[translationsCounter]).StructureEquals(value.Translations[translationsCounter]))
                    {
                        return false;
                    }
                }
            }

            if (this.MeasureGroupType != value.MeasureGroupType)
            {
                return false;
            }

            if (Measures.Count != value.Measures.Count)
            {
                return false;
            }

            for (int measuresCounter = 0; measuresCounter < Measures.Count; measuresCounter++)
            {
                if (!Object.ReferenceEquals(Measures[measuresCounter], value.Measures[measuresCounter]))
                {
                    if (Measures[measuresCounter] == null || !(Measures[measuresCounter]).StructureEquals(value.Measures[measuresCounter]))
                    {
                        return false;
                    }
                }
            }

            if (this.StorageMode != value.StorageMode)
            {
                return false;
            }

            if (this.EstimatedRows != value.EstimatedRows)
            {
                return false;
            }

            if (this.ProcessingMode != value.ProcessingMode)
            {
                return false;
            }

            if (Dimensions.Count != value.Dimensions.Count)
            {
                return false;
            }

            for (int dimensionsCounter = 0; dimensionsCounter < Dimensions.Count; dimensionsCounter++)
            {
                if (!Object.ReferenceEquals(Dimensions[dimensionsCounter], value.Dimensions[dimensionsCounter]))
                {
                    if (Dimensions[dimensionsCounter] == null || !(Dimensions[dimensionsCounter]).StructureEquals(value.Dimensions[dimensionsCounter]))
                    {
                        return false;
                    }
                }
            }

            if (Partitions.Count != value.Partitions.Count)
            {
                return false;
            }

            for (int partitionsCounter = 0; partitionsCounter < Partitions.Count; partitionsCounter++)
            {
                if (!Object.ReferenceEquals(Partitions[partitionsCounter], value.Partitions[partitionsCounter]))
                {
                    if (Partitions[partitionsCounter] == null || !(Partitions[partitionsCounter]).StructureEquals(value.Partitions[partitionsCounter]))
                    {
                        return false;
                    }
                }
            }

            if (AggregationDesigns.Count != value.AggregationDesigns.Count)
            {
                return false;
            }

            for (int aggregationDesignsCounter = 0; aggregationDesignsCounter < AggregationDesigns.Count; aggregationDesignsCounter++)
            {
                if (!Object.ReferenceEquals(AggregationDesigns[aggregationDesignsCounter], value.AggregationDesigns[aggregationDesignsCounter]))
                {
                    if (AggregationDesigns[aggregationDesignsCounter] == null || !(AggregationDesigns[aggregationDesignsCounter]).StructureEquals(value.AggregationDesigns[aggregationDesignsCounter]))
                    {
                        return false;
                    }
                }
            }

            // Strings compare by content with ordinal semantics, so a difference in case counts,
            // and null equals only null.
            if (this.AggregationPrefix != value.AggregationPrefix)
            {
                return false;
            }

            // Single child nodes follow the same rule as collection items: the same reference, or
            // non-null on this side and structurally equal.
            if (!Object.ReferenceEquals(this.ErrorConfiguration, value.ErrorConfiguration))
            {
                if (this.ErrorConfiguration == null || !(this.ErrorConfiguration).StructureEquals(value.ErrorConfiguration))
                {
                    return false;
                }
            }

            if (this.IgnoreUnrelatedDimensions != value.IgnoreUnrelatedDimensions)
            {
                return false;
            }

            if (this.ProcessingPriority != value.ProcessingPriority)
            {
                return false;
            }

            if (this.StorageLocation != value.StorageLocation)
            {
                return false;
            }

            if (!Object.ReferenceEquals(this.ProactiveCaching, value.ProactiveCaching))
            {
                if (this.ProactiveCaching == null || !(this.ProactiveCaching).StructureEquals(value.ProactiveCaching))
                {
                    return false;
                }
            }

            if (this.DataAggregation != value.DataAggregation)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Friendly type name of this element
        ///     <para>Format Restrictions: forbidden for whitespace base characters (\t, \n, \r, or space) in the first 15 characters.</para>
        /// </summary>
        /// <value>System.String friendly name of the type</value> 
        /// <remarks>Displayed in various useful places</remarks>
        public static new string FriendlyTypeNameStatic { get { return "MeasureGroup"; } }
        /// <summary>
        ///     Friendly type name of this element
        ///     <para>Format Restrictions: forbidden for whitespace base characters (\t, \n, \r, or space) in the first 15 characters.</para>
        /// </summary>
        /// <value>System.String friendly name of the type</value> 
        /// <remarks>Displayed in various useful places</remarks>
        [System.ComponentModel.Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers referenced items from the base and then from every direct child, each
            // through its own implementation, in the usual member order. Null single children are
            // skipped. Nothing is de-duplicated, so an item referenced by two children appears
            // twice.
            var list = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            list.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            foreach (Translation item in Translations)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (Measure item in Measures)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (MeasureGroupDimension item in Dimensions)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (Partition item in Partitions)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (AggregationDesign item in AggregationDesigns)
            {
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            if (ErrorConfiguration != null)
            {
                list.AddRange(ErrorConfiguration.GetAllItemsReferencedByDefinedSuccessors());
            }

            if (ProactiveCaching != null)
            {
                list.AddRange(ProactiveCaching.GetAllItemsReferencedByDefinedSuccessors());
            }

            return list;
        }

        /// <summary>
        /// Handles one child element of the measure-group element per call, matching its name in
        /// the language's default XML namespace. Collection wrappers yield one item per matching
        /// inner element, and scalar elements go through the public setters so they are counted.
        /// Anything unmatched is passed to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // <AggregationDesigns>
            if (child.Name == XName.Get("AggregationDesigns", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only matching inner elements, so other siblings leave no gaps.
                // For example, AggregationDesign, Other, AggregationDesign gives indexes 0 and 1.
                var idx = 0;
                foreach (var aggregationDesignElement in child.Elements())
                {
                    if (aggregationDesignElement.Name == XName.Get("AggregationDesign", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Each child is built and given its file, index, mapping and
                        // change-tracking setting. It is then parsed from its own sub-context and
                        // added to the collection only after that parse finishes.
                        var aggregationDesign = new AggregationDesign(this);
                        aggregationDesign.BimlFile = context.BimlFile;
                        aggregationDesign.XmlMapping.Index = idx++;
                        aggregationDesign.XmlMapping.PropertyName = "AggregationDesigns";
                        aggregationDesign.XmlMapping.FlowFile = context.BimlFile;
                        aggregationDesign.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(aggregationDesignElement, aggregationDesign);
                        aggregationDesign.ParseInto(childContext);
                        this.AggregationDesigns.Add(aggregationDesign);
                    }

                    continue;
                }
            }
                // </AggregationDesigns>

            else
            {
                // <AggregationPrefix>
                if (child.Name == XName.Get("AggregationPrefix", context.LanguageSettings.DefaultXmlNamespace))
                {
                    // The text is taken verbatim, including surrounding whitespace. An empty
                    // element stores an empty string, not null.
                    AggregationPrefix = child.Value;
                    // The element is annotated with this node and the property name, which ties
                    // the XML back to the model property. The typed properties below add these
                    // annotations even when their value fails to parse.
                    child.AddAnnotation(this);
                    child.AddAnnotation("AggregationPrefix");
                }
                    // </AggregationPrefix>

                    // <DataAggregation>
                else if (child.Name == XName.Get("DataAggregation", context.LanguageSettings.DefaultXmlNamespace))
                {
                    try
                    {
                        // Enum.Parse here ignores case and also accepts numeric text and
                        // comma-separated names. Any failure skips the setter, so the previous
                        // value stays and no counter moves.
                        var itemDataAggregation = (DataAggregation)Enum.Parse(typeof(DataAggregation), child.Value, true);
                        this.DataAggregation = itemDataAggregation;
                    }
                    catch (Exception)
                    {
                        //Swallow bad value. Either it is a macro or the validator will eat it.
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("DataAggregation");
                }
                    // </DataAggregation>

                    // <Dimensions>
                else if (child.Name == XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace))
                {
                    var idx = 0;
                    foreach (var dimensionElement in child.Elements())
                    {
                        if (dimensionElement.Name == XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            // Dimensions are made through a factory that receives the context
                            // parameter and the element. The other collections construct their
                            // item type directly.
                            var dimension = MeasureGroupDimension.CreateMeasureGroupDimension(this, context.ContextParameter, dimensionElement);
                            dimension.BimlFile = context.BimlFile;
                            dimension.XmlMapping.Index = idx++;
                            dimension.XmlMapping.PropertyName = "Dimensions";
                            dimension.XmlMapping.FlowFile = context.BimlFile;
                            dimension.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            var childContext = context.CreateSubContext(dimensionElement, dimension);
                            dimension.ParseInto(childContext);
                            this.Dimensions.Add(dimension);
                        }

                        continue;
                    }
                }
                    // </Dimensions>

                    // <ErrorConfiguration>
                else if (child.Name == XName.Get("ErrorConfiguration", context.LanguageSettings.DefaultXmlNamespace))
                {
                    var errorConfiguration = new ErrorConfiguration(this);
                    errorConfiguration.BimlFile = context.BimlFile;
                    errorConfiguration.XmlMapping.PropertyName = "ErrorConfiguration";
                    errorConfiguration.XmlMapping.FlowFile = context.BimlFile;
                    errorConfiguration.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                    var childContext = context.CreateSubContext(child, errorConfiguration);
                    errorConfiguration.ParseInto(childContext);
                    // A second ErrorConfiguration element replaces the first through the setter,
                    // so only the last one stays attached.
                    this.ErrorConfiguration = errorConfiguration;
                }
                    // </ErrorConfiguration>

                    // <EstimatedRows>
                else if (child.Name == XName.Get("EstimatedRows", context.LanguageSettings.DefaultXmlNamespace))
                {
                    Int64 result;
                    // TryParse uses the current culture and rejects decimals and out-of-range
                    // text, such as 1.5 or 99999999999999999999. On failure the setter is not
                    // called and the default 0 remains.
                    if (Int64.TryParse(child.Value, out result))
                    {
                        EstimatedRows = result;
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("EstimatedRows");
                }
                    // </EstimatedRows>

                    // <IgnoreUnrelatedDimensions>
                else if (child.Name == XName.Get("IgnoreUnrelatedDimensions", context.LanguageSettings.DefaultXmlNamespace))
                {
                    Boolean result;
                    // Boolean.TryParse accepts true or false in any case, with surrounding
                    // whitespace, but not 1 or 0. Other text leaves the default true.
                    if (Boolean.TryParse(child.Value, out result))
                    {
                        IgnoreUnrelatedDimensions = result;
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("IgnoreUnrelatedDimensions");
                }
                    // </IgnoreUnrelatedDimensions>

                    // <MeasureGroupType>
                else if (child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
                {
                    // The XML element is named Type, while the annotation records the CLR name
                    // MeasureGroupType.
                    try
                    {
                        var itemMeasureGroupType = (MeasureGroupType)Enum.Parse(typeof(MeasureGroupType), child.Value, true);
                        this.MeasureGroupType = itemMeasureGroupType;
                    }
                    catch (Exception)
                    {
                        //Swallow bad value. Either it is a macro or the validator will eat it.
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("MeasureGroupType");
                }
                    // </MeasureGroupType>

                    // <Measures>
                else if (child.Name == XName.Get("Measures", context.LanguageSettings.DefaultXmlNamespace))
                {
                    // Counts the same way as the other collection indexes, over Measure elements
                    // only.
                    var localIndex = 0;
                    foreach (var measureElement in child.Elements())
                    {
                        if (measureElement.Name == XName.Get("Measure", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            var measure = new Measure(this);
                            measure.BimlFile = context.BimlFile;
                            measure.XmlMapping.Index = localIndex++;
                            measure.XmlMapping.PropertyName = "Measures";
                            measure.XmlMapping.FlowFile = context.BimlFile;
                            measure.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            var childContext = context.CreateSubContext(measureElement, measure);
                            measure.ParseInto(childContext);
                            this.Measures.Add(measure);
                        }

                        continue;
                    }
                }
                    // </Measures>

                    // <Partitions>
                else if (child.Name == XName.Get("Partitions", context.LanguageSettings.DefaultXmlNamespace))
                {
                    var idx = 0;
                    foreach (var partitionElement in child.Elements())
                    {
                        if (partitionElement.Name == XName.Get("Partition", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            var partition = new Partition(this);
                            partition.BimlFile = context.BimlFile;
                            partition.XmlMapping.Index = idx++;
                            partition.XmlMapping.PropertyName = "Partitions";
                            partition.XmlMapping.FlowFile = context.BimlFile;
                            partition.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            var childContext = context.CreateSubContext(partitionElement, partition);
                            partition.ParseInto(childContext);
                            this.Partitions.Add(partition);
                        }

                        continue;
                    }
                }
                    // </Partitions>

                    // <ProactiveCaching>
                else if (child.Name == XName.Get("ProactiveCaching", context.LanguageSettings.DefaultXmlNamespace))
                {
                    var proactiveCaching = new ProactiveCaching(this);
                    proactiveCaching.BimlFile = context.BimlFile;
                    proactiveCaching.XmlMapping.PropertyName = "ProactiveCaching";
                    proactiveCaching.XmlMapping.FlowFile = context.BimlFile;
                    proactiveCaching.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                    var childContext = context.CreateSubContext(child, proactiveCaching);
                    proactiveCaching.ParseInto(childContext);
                    // As with ErrorConfiguration, a repeated element replaces the earlier node.
                    this.ProactiveCaching = proactiveCaching;
                }
                    // </ProactiveCaching>

                    // <ProcessingMode>
                else if (child.Name == XName.Get("ProcessingMode", context.LanguageSettings.DefaultXmlNamespace))
                {
                    try
                    {
                        var itemProcessingMode = (ProcessingMode)Enum.Parse(typeof(ProcessingMode), child.Value, true);
                        this.ProcessingMode = itemProcessingMode;
                    }
                    catch (Exception)
                    {
                        //Swallow bad value. Either it is a macro or the validator will eat it.
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("ProcessingMode");
                }
                    // </ProcessingMode>

                    // <ProcessingPriority>
                else if (child.Name == XName.Get("ProcessingPriority", context.LanguageSettings.DefaultXmlNamespace))
                {
                    Int32 result;
                    // The Int32 range applies. For example, 3000000000 fails to parse and
                    // ProcessingPriority stays 0.
                    if (Int32.TryParse(child.Value, out result))
                    {
                        ProcessingPriority = result;
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("ProcessingPriority");
                }
                    // </ProcessingPriority>

                    // <StorageLocation>
                else if (child.Name == XName.Get("StorageLocation", context.LanguageSettings.DefaultXmlNamespace))
                {
                    StorageLocation = child.Value;
                    child.AddAnnotation(this);
                    child.AddAnnotation("StorageLocation");
                }
                    // </StorageLocation>

                    // <StorageMode>
                else if (child.Name == XName.Get("StorageMode", context.LanguageSettings.DefaultXmlNamespace))
                {
                    try
                    {
                        var itemStorageMode = (StorageMode)Enum.Parse(typeof(StorageMode), child.Value, true);
                        this.StorageMode = itemStorageMode;
                    }
                    catch (Exception)
                    {
                        //Swallow bad value. Either it is a macro or the validator will eat it.
                    }

                    child.AddAnnotation(this);
                    child.AddAnnotation("StorageMode");
                }
                    // </StorageMode>

                    // <Translations>
                else if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
                {
                    var idx = 0;
                    foreach (var translationElement in child.Elements())
                    {
                        if (translationElement.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            var translation = new Translation(this);
                            translation.BimlFile = context.BimlFile;
                            translation.XmlMapping.Index = idx++;
                            translation.XmlMapping.PropertyName = "Translations";
                            translation.XmlMapping.FlowFile = context.BimlFile;
                            translation.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            var childContext = context.CreateSubContext(translationElement, translation);
                            translation.ParseInto(childContext);
                            this.Translations.Add(translation);
                        }

                        continue;
                    }
                }
                    // </Translations>
                else
                {
                    // Everything not matched above is handed to the base parser, including
                    // elements in another namespace.
                    base.ParseChild(child, context);
                }
            }
        }

        /// <summary>
        /// These static defaults back GetDefaultValue. Collections and child nodes have no entry
        /// here.
        /// </summary>
        public static MeasureGroupType MeasureGroupTypeDefaultValue
        { get { return MeasureGroupType.Regular; } }
        public static StorageMode StorageModeDefaultValue
        { get { return StorageMode.Molap; } }
        public static Int64 EstimatedRowsDefaultValue
        { get { return 0; } }
        public static ProcessingMode ProcessingModeDefaultValue
        { get { return ProcessingMode.Regular; } }
        public static string AggregationPrefixDefaultValue
        { get { return null; } }
        public static Boolean IgnoreUnrelatedDimensionsDefaultValue
        { get { return true; } }
        public static Int32 ProcessingPriorityDefaultValue
        { get { return 0; } }
        public static string StorageLocationDefaultValue
        { get { return null; } }
        public static DataAggregation DataAggregationDefaultValue
        { get { return Ixvatro.Biml.SsasEmitter.Model.DataAggregation.DataAndCacheAggregatable; } }

        /// <summary>
        /// Returns the boxed default for a scalar property by its CLR name. Collection names,
        /// child-node names and unknown names go to NamedItem's version.
        /// </summary>
        new public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "MeasureGroupType")
            {
                return MeasureGroupTypeDefaultValue;
            }

            if (propertyName == "StorageMode")
            {
                return StorageModeDefaultValue;
            }

            if (propertyName == "EstimatedRows")
            {
                return EstimatedRowsDefaultValue;
            }

            if (propertyName == "ProcessingMode")
            {
                return ProcessingModeDefaultValue;
            }

            if (propertyName == "AggregationPrefix")
            {
                return AggregationPrefixDefaultValue;
            }

            if (propertyName == "IgnoreUnrelatedDimensions")
            {
                return IgnoreUnrelatedDimensionsDefaultValue;
            }

            if (propertyName == "ProcessingPriority")
            {
                return ProcessingPriorityDefaultValue;
            }

            if (propertyName == "StorageLocation")
            {
                return StorageLocationDefaultValue;
            }

            if (propertyName == "DataAggregation")
            {
                return DataAggregationDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes, so T must match the stored type exactly. GetDefaultValue<long> for
            // EstimatedRows returns 0, but GetDefaultValue<int> for it throws
            // InvalidCastException. A null default with a value-type T throws
            // NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the opening tag with the schema name and attributes, then an optional
            // namespace attribute, the children and the closing tag. Nested children are written
            // with includeDefaultNamespace false, so only the outermost call can add the
            // namespace.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);

            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                // Adds the default XML namespace attribute only when the caller asks for it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\""); 
            }

            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than this element's tags.
            GetBimlChildFragment(builder, 1+indentCount);

            // End Tag
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// Writes base children, then each non-empty collection inside its plural wrapper, then the
        /// two single child nodes at the same indent, then the scalar elements. A scalar gets its
        /// own element only when it differs from its default, but StorageMode and ProcessingMode
        /// are always written. The method always returns true.
        /// </summary>
        protected override Boolean GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, Int32 indentCount)
        {
            var hasBimlContent = base.GetBimlChildFragment(builder, indentCount);

            if (Translations.Count > 0)
            {
                hasBimlContent = true;
                builder.AppendLine(indentCount, "<Translations>");
                foreach (Translation node in Translations)
                {
                    node.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Translations>");
            }
            
            if (Measures.Count > 0)
            {
                hasBimlContent = true;
                builder.AppendLine(indentCount, "<Measures>");
                foreach (Measure node in Measures)
                {
                    node.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Measures>");
            }
            
            if (Dimensions.Count > 0)
            {
                hasBimlContent = true;
                builder.AppendLine(indentCount, "<Dimensions>");
                foreach (MeasureGroupDimension node in Dimensions)
                {
                    node.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Dimensions>");
            }
            
            if (Partitions.Count > 0)
            {
                hasBimlContent = true;
                builder.AppendLine(indentCount, "<Partitions>");
                foreach (Partition node in Partitions)
                {
                    node.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</Partitions>");
            }
            
            if (AggregationDesigns.Count > 0)
            {
                hasBimlContent = true;
                builder.AppendLine(indentCount, "<AggregationDesigns>");
                foreach (AggregationDesign node in AggregationDesigns)
                {
                    node.GetBimlFragment(builder, indentCount+1, false);
                }
                builder.AppendLine(indentCount, "</AggregationDesigns>");
            }
            
            if (ErrorConfiguration != null)
            {
                hasBimlContent = true;
                ErrorConfiguration.GetBimlFragment(builder, indentCount, false);
            }
            
            if (ProactiveCaching != null)
            {
                hasBimlContent = true;
                ProactiveCaching.GetBimlFragment(builder, indentCount, false);
            }
            
            // Set unconditionally, because StorageMode and ProcessingMode below are always
            // emitted.
            hasBimlContent = true;
            // Omitted when the enum's underlying value is zero. The element is named Type, which
            // is what ParseChild reads.
            if (MeasureGroupType != 0)
            {
                builder.AppendLine(indentCount, "<Type>{0}</Type>", MeasureGroupType.ToString().EscapeXmlText());
            }

            builder.AppendLine(indentCount, "<StorageMode>{0}</StorageMode>", StorageMode.ToString().EscapeXmlText());

            // The omission tests follow the defaults: 0 for numbers, null for strings, true for
            // IgnoreUnrelatedDimensions and DataAndCacheAggregatable for DataAggregation. Those
            // defaults are expressed by leaving the element out.
            if (EstimatedRows != 0)
            {
                builder.AppendLine(indentCount, "<EstimatedRows>{0}</EstimatedRows>", EstimatedRows.ToString(System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            }

            builder.AppendLine(indentCount, "<ProcessingMode>{0}</ProcessingMode>", ProcessingMode.ToString().EscapeXmlText());

            if (AggregationPrefix != null)
            {
                builder.AppendLine(indentCount, "<AggregationPrefix>{0}</AggregationPrefix>", (AggregationPrefix == null ? string.Empty : AggregationPrefix.ToString()).EscapeXmlText());
            }

            if (!IgnoreUnrelatedDimensions)
            {
                // Only false can reach here, so the element text is always lower-case false.
                builder.AppendLine(indentCount, "<IgnoreUnrelatedDimensions>{0}</IgnoreUnrelatedDimensions>", IgnoreUnrelatedDimensions.ToString().ToLowerInvariant());
            }

            if (ProcessingPriority != 0)
            {
                builder.AppendLine(indentCount, "<ProcessingPriority>{0}</ProcessingPriority>", ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            }

            if (StorageLocation != null)
            {
                builder.AppendLine(indentCount, "<StorageLocation>{0}</StorageLocation>", (StorageLocation == null ? string.Empty : StorageLocation.ToString()).EscapeXmlText());
            }

            if (DataAggregation != Ixvatro.Biml.SsasEmitter.Model.DataAggregation.DataAndCacheAggregatable)
            {
                builder.AppendLine(indentCount, "<DataAggregation>{0}</DataAggregation>", DataAggregation.ToString().EscapeXmlText());
            }

            return hasBimlContent;
        }

        protected override Boolean HasAnyBimlChildNodes()
        {
            // Always true, which makes GetBimlFragment write a full open and close tag rather than
            // a self-closing one.
            return true;
        }
    }
}
