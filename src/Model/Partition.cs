/*
 * Holds one partition node's settings and moves them between XML, JSON and in-memory form. It
 * keeps scalar values (identifiers, a prefix, a priority, storage and processing modes, timestamps
 * and a state) and up to three owned child nodes: ErrorConfiguration, Source and ProactiveCaching.
 * ParseChild fills the properties from child elements through the public setters. Those setters
 * count accepted writes, record explicit changes and raise change notifications, and Validate
 * later reads the write counters to report required settings that were never supplied.
 * GetBimlFragment, GetJson, DuplicateInto, StructureEquals and the reflection and default-value
 * lookups all walk the same property list. The XML element Type maps to the PartitionType
 * property, while GetPropertyValue, GetDefaultValue and the parse annotation use the property
 * name.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsasEmitter.Validation;
using Ixvatro.Utility;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Tuples = Ixvatro.Utility.Tuples;
 
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Instances are attached to the parent item given at construction, and the three owned child
    /// nodes are reported by DefinedAstNodes in a fixed order. Duplication, equality, JSON and BIML
    /// output visit those children in that same order.
    /// </summary>
    public class Partition : NamedItem
    {
        /// <summary>
        /// The parent goes to the base class first. InitializeAstNode then writes starting values
        /// straight into fields, so those defaults never pass through the setters and do not count
        /// as supplied values when Validate runs.
        /// </summary>
        public Partition(IFrameworkItem parentItem) 
            : base(parentItem)
        {
            InitializeAstNode();
        }
        
        /// <summary>
        /// The property is bound to an XML element of the same name. Its setter pattern is shared
        /// by the other string, number, date and State properties. A write is dropped when the node
        /// is read-only unless the global override flag is on. Each accepted write bumps the set
        /// counter, and then either the quiet path or the notifying path runs.
        /// </summary>
        [AstXNameBinding("AggregationDesignID", PropertyRole.Regular, SchemaType.Element, false)]
        public string AggregationDesignID
        {
            get
            {
                return _aggregationDesignID;
            }
            set
            {
                // A read-only node ignores the write without throwing, so the caller gets no sign
                // that the value was kept as before.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    // The counter moves before any comparison, so writing the same value twice
                    // leaves a count of two even though nothing changed.
                    _countSetAggregationDesignID++;
                    
                    // The quiet path runs when change infrastructure is globally off. It stores
                    // the value and raises the explicit-set flag only if the value differed, and
                    // it fires no change events.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_aggregationDesignID != value)
                    {
                        _isAggregationDesignIDExplicitlySet = true;
                    }
                        _aggregationDesignID = value;
                        return;
                }

                // On the notifying path an equal value does nothing beyond the counter. Assigning
                // the current value raises no events and leaves the explicit-set flag as it was.
                if (_aggregationDesignID != value)
                {
                    // The old value is captured before the overwrite so that
                    // VulcanOnPropertyChanged receives both old and new values. If the two steps
                    // were swapped, both arguments would be the new value.
                    string before = _aggregationDesignID;
                    _aggregationDesignID = value;
                    _isAggregationDesignIDExplicitlySet = true;
                    VulcanOnPropertyChanged("AggregationDesignID", before, _aggregationDesignID);

                    // Attaching a notification target is optional. Without one, only
                    // VulcanOnPropertyChanged sees the change.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationDesignID"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// Uses the same write rules as AggregationDesignID: the read-only gate, a counter on each
        /// accepted write, a quiet path without events, and otherwise compare, store and notify.
        /// </summary>
        [AstXNameBinding("AggregationPrefix", PropertyRole.Regular, SchemaType.Element, false)]
        public string AggregationPrefix
        {
            get
            {
                return _aggregationPrefix;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetAggregationPrefix++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_aggregationPrefix != value)
                    {
                        _isAggregationPrefixExplicitlySet = true;
                    }
                        _aggregationPrefix = value;
                        return;
                }

                if (_aggregationPrefix != value)
                {
                    string before = _aggregationPrefix;
                    _aggregationPrefix = value;
                    _isAggregationPrefixExplicitlySet = true;
                    VulcanOnPropertyChanged("AggregationPrefix", before, _aggregationPrefix);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationPrefix"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// Backing state for the two string properties above. Each has the value itself, a flag
        /// raised when a write changes the value, and a count of accepted writes that includes
        /// repeats of the same value.
        /// </summary>
        private string _aggregationDesignID;
        private bool _isAggregationDesignIDExplicitlySet;
        private int _countSetAggregationDesignID;
        private string _aggregationPrefix;
        private bool _isAggregationPrefixExplicitlySet;
        private int _countSetAggregationPrefix;
        
        /// <summary>
        /// Owned child node. Unlike the scalar properties, its setter keeps no write counter or
        /// explicit-set flag. On the notifying path it stamps XmlMapping.PropertyName on the new
        /// child, so the child records which slot of this node holds it.
        /// </summary>
        [AstXNameBinding("ErrorConfiguration", PropertyRole.Regular, SchemaType.Element, false)]
        public ErrorConfiguration ErrorConfiguration
        {
            get
            {
                return _errorConfiguration;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {            
                    
                    // The quiet path stores the reference without touching
                    // XmlMapping.PropertyName, so a child assigned this way keeps whatever mapping
                    // name it already had.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _errorConfiguration = value;
                        return;
                }
                
                if (_errorConfiguration != value)
                {
                    var before = _errorConfiguration;
                    _errorConfiguration = value;
                    // Clearing the child to null skips the mapping stamp but still raises both
                    // notifications, with the old child as the before value.
                    if (_errorConfiguration != null)
                    {
                        _errorConfiguration.XmlMapping.PropertyName = "ErrorConfiguration";
                    }
                    
                    VulcanOnPropertyChanged("ErrorConfiguration", before, _errorConfiguration);
                    
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ErrorConfiguration"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// This field is also read directly by DefinedAstNodes, so a non-null value here is what
        /// makes the child count as defined.
        /// </summary>
        private ErrorConfiguration _errorConfiguration;
        
        /// <summary>
        /// Required enum property checked by Validate. Instead of an explicit-set flag it keeps a
        /// first-set flag, so on the notifying path the very first accepted write raises change
        /// events even when the value equals the field's current one.
        /// </summary>
        [AstXNameBinding("ProcessingMode", PropertyRole.Regular, SchemaType.Element, false)]
        public ProcessingMode ProcessingMode
        {
            get
            {
                return _processingMode;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetProcessingMode++;
                    
                    // The quiet path neither raises events nor sets the first-set flag. A later
                    // notifying write of the same value is therefore still treated as a first set.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _processingMode = value;
                        return;
                }

                // Example: a fresh node holds default(ProcessingMode). Writing that same value
                // once still enters this block because the first-set flag is false, but a second
                // identical write does not.
                if (_processingMode != value || !__isNotFirstSet__processingMode)
                {
                    __isNotFirstSet__processingMode = true;
                    var before = _processingMode;
                    _processingMode = value;
                    
                    VulcanOnPropertyChanged("ProcessingMode", before, _processingMode);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingMode"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// Validate reads _countSetProcessingMode, and a count of zero produces the PropertyUnset
        /// error. The first-set flag starts false, so the first notifying write always fires
        /// events.
        /// </summary>
        private ProcessingMode _processingMode;
        private bool __isNotFirstSet__processingMode = false;
        private int _countSetProcessingMode = 0;
        
        /// <summary>
        /// Integer priority. InitializeAstNode starts it at zero, and GetJson and
        /// GetBimlChildFragment leave it out while it is zero.
        /// </summary>
        [AstXNameBinding("ProcessingPriority", PropertyRole.Regular, SchemaType.Element, false)]
        public int ProcessingPriority
        {
            get
            {
                return _processingPriority;
            }
            set
            {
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

                if (_processingPriority != value)
                {
                    int before = _processingPriority;
                    _processingPriority = value;
                    _isProcessingPriorityExplicitlySet = true;
                    VulcanOnPropertyChanged("ProcessingPriority", before, _processingPriority);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingPriority"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// The initializer and InitializeAstNode both give zero, which matches
        /// ProcessingPriorityDefaultValue.
        /// </summary>
        private int _processingPriority = 0;
        private bool _isProcessingPriorityExplicitlySet;
        private int _countSetProcessingPriority;
        
        /// <summary>
        /// Free-text identifier copied verbatim from the element text by ParseChild. Null means
        /// absent and suppresses both the BIML element and, unless nulls are requested, the JSON
        /// member.
        /// </summary>
        [AstXNameBinding("RemoteDataSourceID", PropertyRole.Regular, SchemaType.Element, false)]
        public string RemoteDataSourceID
        {
            get
            {
                return _remoteDataSourceID;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetRemoteDataSourceID++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_remoteDataSourceID != value)
                    {
                        _isRemoteDataSourceIDExplicitlySet = true;
                    }
                        _remoteDataSourceID = value;
                        return;
                }

                if (_remoteDataSourceID != value)
                {
                    string before = _remoteDataSourceID;
                    _remoteDataSourceID = value;
                    _isRemoteDataSourceIDExplicitlySet = true;
                    VulcanOnPropertyChanged("RemoteDataSourceID", before, _remoteDataSourceID);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RemoteDataSourceID"));
                    }
                }
                }
            }
        }
        
        private string _remoteDataSourceID;
        private bool _isRemoteDataSourceIDExplicitlySet;
        private int _countSetRemoteDataSourceID;
        
        /// <summary>
        /// Slice text is stored exactly as given. Nothing in this class parses or checks its
        /// contents.
        /// </summary>
        [AstXNameBinding("Slice", PropertyRole.Regular, SchemaType.Element, false)]
        public string Slice
        {
            get
            {
                return _slice;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetSlice++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_slice != value)
                    {
                        _isSliceExplicitlySet = true;
                    }
                        _slice = value;
                        return;
                }

                if (_slice != value)
                {
                    string before = _slice;
                    _slice = value;
                    _isSliceExplicitlySet = true;
                    VulcanOnPropertyChanged("Slice", before, _slice);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Slice"));
                    }
                }
                }
            }
        }
        
        private string _slice;
        private bool _isSliceExplicitlySet;
        private int _countSetSlice;
        
        /// <summary>
        /// The C# name differs from the bound XML name. The element is read and written as Type,
        /// while change notifications, GetPropertyValue, GetDefaultValue and the parse annotation
        /// all use PartitionType.
        /// </summary>
        [AstXNameBinding("Type", PropertyRole.Regular, SchemaType.Element, false)]
        public PartitionType PartitionType
        {
            get
            {
                return _partitionType;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetPartitionType++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_partitionType != value)
                    {
                        _isPartitionTypeExplicitlySet = true;
                    }
                        _partitionType = value;
                        return;
                }

                if (_partitionType != value)
                {
                    PartitionType before = _partitionType;
                    _partitionType = value;
                    _isPartitionTypeExplicitlySet = true;
                    VulcanOnPropertyChanged("PartitionType", before, _partitionType);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PartitionType"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// InitializeAstNode sets this field to PartitionType.Data, so a fresh node matches
        /// PartitionTypeDefaultValue and omits the Type element.
        /// </summary>
        private PartitionType _partitionType;
        private bool _isPartitionTypeExplicitlySet;
        private int _countSetPartitionType;
        
        /// <summary>
        /// Row estimate stored as a long. ParseChild assigns it only when long.TryParse succeeds,
        /// so text such as 12x leaves the previous value in place.
        /// </summary>
        [AstXNameBinding("EstimatedRows", PropertyRole.Regular, SchemaType.Element, false)]
        public long EstimatedRows
        {
            get
            {
                return _estimatedRows;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetEstimatedRows++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_estimatedRows != value)
                    {
                        _isEstimatedRowsExplicitlySet = true;
                    }
                        _estimatedRows = value;
                        return;
                }

                if (_estimatedRows != value)
                {
                    long before = _estimatedRows;
                    _estimatedRows = value;
                    _isEstimatedRowsExplicitlySet = true;
                    VulcanOnPropertyChanged("EstimatedRows", before, _estimatedRows);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EstimatedRows"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// Starts at 0L here and again in InitializeAstNode. Zero is the value the output code
        /// treats as absent.
        /// </summary>
        private long _estimatedRows = 0L;
        private bool _isEstimatedRowsExplicitlySet;
        private int _countSetEstimatedRows;
        
        /// <summary>
        /// Follows the same string-property write rules. A null value leaves out the
        /// StorageLocation element, and leaves out the JSON member unless nulls are requested.
        /// </summary>
        [AstXNameBinding("StorageLocation", PropertyRole.Regular, SchemaType.Element, false)]
        public string StorageLocation
        {
            get
            {
                return _storageLocation;
            }
            set
            {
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

                if (_storageLocation != value)
                {
                    string before = _storageLocation;
                    _storageLocation = value;
                    _isStorageLocationExplicitlySet = true;
                    VulcanOnPropertyChanged("StorageLocation", before, _storageLocation);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageLocation"));
                    }
                }
                }
            }
        }
        
        private string _storageLocation;
        private bool _isStorageLocationExplicitlySet;
        private int _countSetStorageLocation;
        
        /// <summary>
        /// Required enum with the first-set flag pattern. BIML output always writes it, even at its
        /// default, while JSON skips it at StorageMode.Molap unless defaults are requested.
        /// </summary>
        [AstXNameBinding("CurrentStorageMode", PropertyRole.Regular, SchemaType.Element, false)]
        public StorageMode CurrentStorageMode
        {
            get
            {
                return _currentStorageMode;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetCurrentStorageMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _currentStorageMode = value;
                        return;
                }

                if (_currentStorageMode != value || !__isNotFirstSet__currentStorageMode)
                {
                    __isNotFirstSet__currentStorageMode = true;
                    var before = _currentStorageMode;
                    _currentStorageMode = value;
                    
                    VulcanOnPropertyChanged("CurrentStorageMode", before, _currentStorageMode);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CurrentStorageMode"));
                    }
                }
                }
            }
        }
        
        /// <summary>
        /// Validate reads _countSetCurrentStorageMode, which counts every accepted write on both
        /// the quiet and notifying paths.
        /// </summary>
        private StorageMode _currentStorageMode;
        private bool __isNotFirstSet__currentStorageMode = false;
        private int _countSetCurrentStorageMode = 0;
        
        /// <summary>
        /// Owned child holding the partition source. ParseChild obtains it from
        /// PartitionSource.CreatePartitionSource rather than a constructor. The setter stamps its
        /// XmlMapping.PropertyName as Source on the notifying path.
        /// </summary>
        [AstXNameBinding("Source", PropertyRole.Regular, SchemaType.Element, false)]
        public PartitionSource Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {            
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _source = value;
                        return;
                }
                
                if (_source != value)
                {
                    var before = _source;
                    _source = value;
                    if (_source != null)
                    {
                        _source.XmlMapping.PropertyName = "Source";
                    }
                    
                    VulcanOnPropertyChanged("Source", before, _source);
                    
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Source"));
                    }
                }
                }
            }
        }
        
        private PartitionSource _source;
        
        /// <summary>
        /// Owned child with the same setter rules as ErrorConfiguration: no counter and no
        /// explicit-set flag, with the mapping name stamped only on the notifying path.
        /// </summary>
        [AstXNameBinding("ProactiveCaching", PropertyRole.Regular, SchemaType.Element, false)]
        public ProactiveCaching ProactiveCaching
        {
            get
            {
                return _proactiveCaching;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {            
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _proactiveCaching = value;
                        return;
                }
                
                if (_proactiveCaching != value)
                {
                    var before = _proactiveCaching;
                    _proactiveCaching = value;
                    if (_proactiveCaching != null)
                    {
                        _proactiveCaching.XmlMapping.PropertyName = "ProactiveCaching";
                    }
                    
                    VulcanOnPropertyChanged("ProactiveCaching", before, _proactiveCaching);
                    
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProactiveCaching"));
                    }
                }
                }
            }
        }
        
        private ProactiveCaching _proactiveCaching;
        
        /// <summary>
        /// Third required enum. It shares the StorageMode type with CurrentStorageMode but keeps
        /// its own counter and first-set flag, so supplying one does not satisfy Validate for the
        /// other.
        /// </summary>
        [AstXNameBinding("StorageMode", PropertyRole.Regular, SchemaType.Element, false)]
        public StorageMode StorageMode
        {
            get
            {
                return _storageMode;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetStorageMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                        _storageMode = value;
                        return;
                }

                if (_storageMode != value || !__isNotFirstSet__storageMode)
                {
                    __isNotFirstSet__storageMode = true;
                    var before = _storageMode;
                    _storageMode = value;
                    
                    VulcanOnPropertyChanged("StorageMode", before, _storageMode);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageMode"));
                    }
                }
                }
            }
        }
        
        private StorageMode _storageMode;
        private bool __isNotFirstSet__storageMode = false;
        private int _countSetStorageMode = 0;
        
        /// <summary>
        /// The DateTime properties treat new DateTime(), the same value as DateTime.MinValue, as
        /// unset. Output code skips them at that value, and ParseChild assigns them only when
        /// DateTime.TryParse accepts the text.
        /// </summary>
        [AstXNameBinding("CreatedTimestamp", PropertyRole.Regular, SchemaType.Element, false)]
        public DateTime CreatedTimestamp
        {
            get
            {
                return _createdTimestamp;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {     
                    _countSetCreatedTimestamp++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_createdTimestamp != value)
                    {
                        _isCreatedTimestampExplicitlySet = true;
                    }
                        _createdTimestamp = value;
                        return;
                }

                if (_createdTimestamp != value)
                {
                    DateTime before = _createdTimestamp;
                    _createdTimestamp = value;
                    _isCreatedTimestampExplicitlySet = true;
                    VulcanOnPropertyChanged("CreatedTimestamp", before, _createdTimestamp);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                    }
                }
                }
            }
        }
        
        private DateTime _createdTimestamp;
        private bool _isCreatedTimestampExplicitlySet;
        private int _countSetCreatedTimestamp;
        
        /// <summary>
        /// Same rules as CreatedTimestamp, including the explicit-set flag being raised only by a
        /// write that changes the value.
        /// </summary>
        [AstXNameBinding("LastSchemaUpdate", PropertyRole.Regular, SchemaType.Element, false)]
        public DateTime LastSchemaUpdate
        {
            get
            {
                return _lastSchemaUpdate;
            }
            set
            {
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

                if (_lastSchemaUpdate != value)
                {
                    DateTime before = _lastSchemaUpdate;
                    _lastSchemaUpdate = value;
                    _isLastSchemaUpdateExplicitlySet = true;
                    VulcanOnPropertyChanged("LastSchemaUpdate", before, _lastSchemaUpdate);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastSchemaUpdate"));
                    }
                }
                }
            }
        }
        
        private DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;
        
        /// <summary>
        /// Same rules as CreatedTimestamp. JSON and BIML output omit it while it equals new
        /// DateTime().
        /// </summary>
        [AstXNameBinding("LastProcessed", PropertyRole.Regular, SchemaType.Element, false)]
        public DateTime LastProcessed
        {
            get
            {
                return _lastProcessed;
            }
            set
            {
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

                if (_lastProcessed != value)
                {
                    DateTime before = _lastProcessed;
                    _lastProcessed = value;
                    _isLastProcessedExplicitlySet = true;
                    VulcanOnPropertyChanged("LastProcessed", before, _lastProcessed);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastProcessed"));
                    }
                }
                }
            }
        }
        
        private DateTime _lastProcessed;
        private bool _isLastProcessedExplicitlySet;
        private int _countSetLastProcessed;
        
        /// <summary>
        /// State typed as CubeState. Output treats CubeState.Unprocessed as the default and omits
        /// the element and the JSON member at that value.
        /// </summary>
        [AstXNameBinding("State", PropertyRole.Regular, SchemaType.Element, false)]
        public CubeState State
        {
            get
            {
                return _state;
            }
            set
            {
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

                if (_state != value)
                {
                    CubeState before = _state;
                    _state = value;
                    _isStateExplicitlySet = true;
                    VulcanOnPropertyChanged("State", before, _state);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
                    }
                }
                }
            }
        }
        
        private CubeState _state;
        private bool _isStateExplicitlySet;
        private int _countSetState;
        /// <summary>
        /// Looks up a property by its C# name and returns value types boxed. Asking for Type does
        /// not match here and falls through to the base class lookup; the child nodes are returned
        /// as the instances themselves.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "AggregationDesignID":
                    return AggregationDesignID;
                case "AggregationPrefix":
                    return AggregationPrefix;
                case "ErrorConfiguration":
                    return ErrorConfiguration;
                case "ProcessingMode":
                    return ProcessingMode;
                case "ProcessingPriority":
                    return ProcessingPriority;
                case "RemoteDataSourceID":
                    return RemoteDataSourceID;
                case "Slice":
                    return Slice;
                case "PartitionType":
                    return PartitionType;
                case "EstimatedRows":
                    return EstimatedRows;
                case "StorageLocation":
                    return StorageLocation;
                case "CurrentStorageMode":
                    return CurrentStorageMode;
                case "Source":
                    return Source;
                case "ProactiveCaching":
                    return ProactiveCaching;
                case "StorageMode":
                    return StorageMode;
                case "CreatedTimestamp":
                    return CreatedTimestamp;
                case "LastSchemaUpdate":
                    return LastSchemaUpdate;
                case "LastProcessed":
                    return LastProcessed;
                case "State":
                    return State;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Every call throws NotImplementedException. Duplicate and DuplicateInto are the members
        /// of this type that produce a copy.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Every call throws NotImplementedException, whatever the arguments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Every call throws. Whole-node output goes through GetBimlFragment and GetJson instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Every call throws, whatever the property name or index passed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Writes fields directly rather than through setters. No events fire, no counters move,
        /// and the explicit-set flags stay false during construction.
        /// </summary>
        private void InitializeAstNode()
        {
            _processingPriority = 0;
            _partitionType = PartitionType.Data;
            _estimatedRows = 0L;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // Base checks run first, so their reports come before this node's own.
            base.Validate(validationReporter);

            // Worked case: for an element with text Bogus, Enum.Parse throws inside ParseChild and
            // the exception is swallowed. The setter never runs and this counter stays zero, so
            // the missing value is reported here rather than at parse time.
            if (_countSetProcessingMode < 1)
            {
                validationReporter.Report(this, "ProcessingMode", Severity.Error, SsasEmitterValidationCode.PropertyUnset, "Required property 'ProcessingMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ProcessingMode'.");
            }

            // Checked independently of the other two, so a node lacking all three gets three
            // separate errors.
            if (_countSetCurrentStorageMode < 1)
            {
                validationReporter.Report(this, "CurrentStorageMode", Severity.Error, SsasEmitterValidationCode.PropertyUnset, "Required property 'CurrentStorageMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'CurrentStorageMode'.");
            }

            if (_countSetStorageMode < 1)
            {
                validationReporter.Report(this, "StorageMode", Severity.Error, SsasEmitterValidationCode.PropertyUnset, "Required property 'StorageMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'StorageMode'.");
            }
        }

        /// <summary>
        /// Builds a new collection on each call: base nodes first, then whichever of the three
        /// owned children are non-null, in a fixed order.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> definedAstNodes = new VulcanCollection<IFrameworkItem>();
            definedAstNodes.AddRange(base.DefinedAstNodes());

            if (_errorConfiguration != null)
            {
                definedAstNodes.Add(_errorConfiguration);
            }

            if (_source != null)
            {
                definedAstNodes.Add(_source);
            }

            if (_proactiveCaching != null)
            {
                definedAstNodes.Add(_proactiveCaching);
            }

            return definedAstNodes;
        }

        /// <summary>
        /// When the node sits in a property named Partitions the element name is Partition. Any
        /// other holder falls back to the base name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (XmlMapping.PropertyName == "Partitions")
            {
                return "Partition";
            }

            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Returns a one-element list holding the inherited ScopeBoundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// The overloads funnel into the two-argument form. With no parent given, the copy is
        /// attached to this node's current parent; with no mapping, a new empty dictionary is used.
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
            // This node's duplicate is read from the mapping after
            // SymbolTable.GetSourceToDuplicateDefinitionMappings runs. If no entry for this node
            // exists at that point, the Dictionary indexer throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied first, and the type check runs only after base.DuplicateInto
            // returns.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || typeof(Partition).IsAssignableFrom(targetItem.GetType()) == false)
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            // Scalars are copied through the target's setters. The target's counters, explicit-set
            // flags and change notifications behave as for any other write, and a read-only target
            // without the override ignores them.
            Partition duplicateDefinition = (Partition)targetItem;
            duplicateDefinition.AggregationDesignID = AggregationDesignID;
            duplicateDefinition.AggregationPrefix = AggregationPrefix;
            
            // Each owned child is handled in one of three ways. A null child copies null. A child
            // with an entry in the mapping is replaced by its mapped duplicate, which the child's
            // own DuplicateInto then fills. A child without an entry is shared, so both partitions
            // refer to the same instance.
            if (ErrorConfiguration == null)
            {
                duplicateDefinition.ErrorConfiguration = null;
            }
            else if (duplicateMapping.ContainsKey(ErrorConfiguration))
            {
                duplicateDefinition.ErrorConfiguration = (ErrorConfiguration)duplicateMapping[ErrorConfiguration];
                ErrorConfiguration.DuplicateInto(duplicateMapping[ErrorConfiguration], duplicateMapping);
            }
            else
            {
                // Both partitions now hold the same ErrorConfiguration object, so a later change
                // to it shows through either one.
                duplicateDefinition.ErrorConfiguration = ErrorConfiguration;
            }
            // The three required enums are assigned through setters here, so a writable duplicate
            // ends up with non-zero counters and passes those Validate checks.
            duplicateDefinition.ProcessingMode = ProcessingMode;
            duplicateDefinition.ProcessingPriority = ProcessingPriority;
            duplicateDefinition.RemoteDataSourceID = RemoteDataSourceID;
            duplicateDefinition.Slice = Slice;
            duplicateDefinition.PartitionType = PartitionType;
            duplicateDefinition.EstimatedRows = EstimatedRows;
            duplicateDefinition.StorageLocation = StorageLocation;
            duplicateDefinition.CurrentStorageMode = CurrentStorageMode;
            
            if (Source == null)
            {
                duplicateDefinition.Source = null;
            }
            else if (duplicateMapping.ContainsKey(Source))
            {
                // The mapped object is cast to PartitionSource. A mapping entry of another type
                // would throw InvalidCastException here.
                duplicateDefinition.Source = (PartitionSource)duplicateMapping[Source];
                Source.DuplicateInto(duplicateMapping[Source], duplicateMapping);
            }
            else
            {
                duplicateDefinition.Source = Source;
            }
            
            if (ProactiveCaching == null)
            {
                duplicateDefinition.ProactiveCaching = null;
            }
            else if (duplicateMapping.ContainsKey(ProactiveCaching))
            {
                duplicateDefinition.ProactiveCaching = (ProactiveCaching)duplicateMapping[ProactiveCaching];
                ProactiveCaching.DuplicateInto(duplicateMapping[ProactiveCaching], duplicateMapping);
            }
            else
            {
                duplicateDefinition.ProactiveCaching = ProactiveCaching;
            }
            // StorageMode is copied after the children, while CurrentStorageMode comes before
            // them. Both go through their own setters and first-set flags.
            duplicateDefinition.StorageMode = StorageMode;
            duplicateDefinition.CreatedTimestamp = CreatedTimestamp;
            duplicateDefinition.LastSchemaUpdate = LastSchemaUpdate;
            duplicateDefinition.LastProcessed = LastProcessed;
            duplicateDefinition.State = State;
        }

        /// <summary>
        /// Creates an empty Partition under the given parent that carries only the XmlMapping
        /// names. The constructor's InitializeAstNode supplies the starting values, and no other
        /// property or child is copied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new Partition(parentItem)
                       {
                           XmlMapping =
                               {
                                   PropertyName = XmlMapping.PropertyName, 
                                   XmlElementName = XmlMapping.XmlElementName
                               }
                       };
        }

        /// <summary>
        /// Appends this node's members to a JSON object body that the caller has already opened.
        /// includeLeadingComma is shared by reference with base.GetJson, so the first member
        /// written by either side gets no comma and every later one does.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Strings are skipped when null unless includeNullValues is set, in which case a bare
            // null is written. Example: with AggregationDesignID null, includeNullValues true and
            // the flag false, the output is "AggregationDesignID": null and the flag becomes true.
            if (AggregationDesignID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationDesignID" : "AggregationDesignID", AggregationDesignID == null ? "null" : "\"" + AggregationDesignID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (AggregationPrefix != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationPrefix" : "AggregationPrefix", AggregationPrefix == null ? "null" : "\"" + AggregationPrefix.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // For child objects, a null child is written as null only when nulls are requested.
            // Otherwise a nested object is opened, the child writes its members using its own
            // fresh comma flag, and a closing brace and newline follow.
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
                bool innerIncludeLeadingComma = false;
                ErrorConfiguration.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            // Value types are compared with their defaults, so ProcessingMode is skipped at
            // Regular unless includeDefaultValues is set. Enums are written as quoted member
            // names, for example "ProcessingMode": "Regular".
            if (ProcessingMode != ProcessingMode.Regular || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingMode" : "ProcessingMode", "\"" + ProcessingMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (ProcessingPriority != 0 || includeDefaultValues)
            {
                // Numbers are written without quotes using the invariant culture, so a priority of
                // -3 appears as -3 whatever the current culture's negative sign is.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingPriority" : "ProcessingPriority", ProcessingPriority.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (RemoteDataSourceID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "remoteDataSourceID" : "RemoteDataSourceID", RemoteDataSourceID == null ? "null" : "\"" + RemoteDataSourceID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (Slice != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "slice" : "Slice", Slice == null ? "null" : "\"" + Slice.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (PartitionType != PartitionType.Data || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitionType" : "PartitionType", "\"" + PartitionType.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (EstimatedRows != 0L || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "estimatedRows" : "EstimatedRows", EstimatedRows.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (StorageLocation != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageLocation" : "StorageLocation", StorageLocation == null ? "null" : "\"" + StorageLocation.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // CurrentStorageMode is compared against StorageMode.Molap, the same value that
            // CurrentStorageModeDefaultValue reports.
            if (CurrentStorageMode != StorageMode.Molap || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "currentStorageMode" : "CurrentStorageMode", "\"" + CurrentStorageMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (Source == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                bool innerIncludeLeadingComma = false;
                Source.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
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
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                bool innerIncludeLeadingComma = false;
                ProactiveCaching.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            if (StorageMode != StorageMode.Molap || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageMode" : "StorageMode", "\"" + StorageMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // Dates equal to new DateTime() are skipped. Others use the invariant sortable "s"
            // pattern inside quotes, which puts T between date and time and carries no time zone.
            if (CreatedTimestamp != new DateTime() || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (LastSchemaUpdate != new DateTime() || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (LastProcessed != new DateTime() || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastProcessed" : "LastProcessed", "\"" + LastProcessed.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // State is omitted at CubeState.Unprocessed unless defaults are requested. No trailing
            // comma is written; the caller closes the object.
            if (State != CubeState.Unprocessed || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", "\"" + State.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Maps a slash-separated XML path to the matching PropertyInfo. A path without a slash is
        /// matched against this type's element names. A path with a slash is split at the first
        /// slash and the rest is handed to the child type named by the head.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // input must not be null, because IndexOf is called on it before any other check.
            int pos = input.IndexOf("/", StringComparison.Ordinal);

            if (pos < 0)
            {
                // These keys are XML element names, which is why Type appears further down rather
                // than PartitionType.
                if (input == "AggregationDesignID")
                {
                    return typeof(Partition).GetProperty("AggregationDesignID");
                }
                if (input == "AggregationPrefix")
                {
                    return typeof(Partition).GetProperty("AggregationPrefix");
                }
                if (input == "ErrorConfiguration")
                {
                    return typeof(Partition).GetProperty("ErrorConfiguration");
                }
                if (input == "ProcessingMode")
                {
                    return typeof(Partition).GetProperty("ProcessingMode");
                }
                if (input == "ProcessingPriority")
                {
                    return typeof(Partition).GetProperty("ProcessingPriority");
                }
                if (input == "RemoteDataSourceID")
                {
                    return typeof(Partition).GetProperty("RemoteDataSourceID");
                }
                if (input == "Slice")
                {
                    return typeof(Partition).GetProperty("Slice");
                }
                // Example: input Type has no slash, matches here, and returns the PartitionType
                // property.
                if (input == "Type")
                {
                    return typeof(Partition).GetProperty("PartitionType");
                }
                if (input == "EstimatedRows")
                {
                    return typeof(Partition).GetProperty("EstimatedRows");
                }
                if (input == "StorageLocation")
                {
                    return typeof(Partition).GetProperty("StorageLocation");
                }
                if (input == "CurrentStorageMode")
                {
                    return typeof(Partition).GetProperty("CurrentStorageMode");
                }
                if (input == "Source")
                {
                    return typeof(Partition).GetProperty("Source");
                }
                if (input == "ProactiveCaching")
                {
                    return typeof(Partition).GetProperty("ProactiveCaching");
                }
                if (input == "StorageMode")
                {
                    return typeof(Partition).GetProperty("StorageMode");
                }
                if (input == "CreatedTimestamp")
                {
                    return typeof(Partition).GetProperty("CreatedTimestamp");
                }
                if (input == "LastSchemaUpdate")
                {
                    return typeof(Partition).GetProperty("LastSchemaUpdate");
                }
                if (input == "LastProcessed")
                {
                    return typeof(Partition).GetProperty("LastProcessed");
                }
                if (input == "State")
                {
                    return typeof(Partition).GetProperty("State");
                }
            }
            else
            {
                // Example: input Source/Foo gives pos 6, head Source and tail Foo, and
                // PartitionSource resolves Foo. A path such as Source/A/B passes A/B on so the
                // child can split it again.
                string head = input.Substring(0, pos);
                string tail = input.Substring(pos + 1);

                if (head == "ErrorConfiguration")
                {
                    return ErrorConfiguration.GetReflectionInfoFromXmlParsePath(tail);
                }
                if (head == "Source")
                {
                    return PartitionSource.GetReflectionInfoFromXmlParsePath(tail);
                }
                if (head == "ProactiveCaching")
                {
                    return ProactiveCaching.GetReflectionInfoFromXmlParsePath(tail);
                }
            }

            // Anything unmatched falls back to NamedItem's resolver with the full input. That
            // includes a plain name not listed above and a head that is not one of the three child
            // names.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Lists the properties that can hold a Partition: Partitions on MeasureGroup and
        /// Partitions on MeasureGroupPartition.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>
                        {
                            typeof(MeasureGroup).GetProperty("Partitions"), 
                            typeof(MeasureGroupPartition).GetProperty("Partitions")
                        };
        }

        public override bool StructureEquals(object value)
        {
            // Null or any object that is not a Partition yields false. Otherwise the typed
            // overload compares field by field.
            Partition node = value as Partition;
            return node != null && StructureEquals(node);
        }

        /// <summary>
        /// Compares base state first, then each property in declaration order, and stops at the
        /// first difference. String comparison is ordinal by value. DateTime comparison uses ticks
        /// only, so two values with equal ticks but different Kind count as equal.
        /// </summary>
        private bool StructureEquals(Partition value)
        {
            if (base.StructureEquals(value) == false)
            {
                return false;
            }

            if (AggregationDesignID != value.AggregationDesignID)
            {
                return false;
            }

            if (AggregationPrefix != value.AggregationPrefix)
            {
                return false;
            }

            // When != finds the two children different, this side must be non-null and its
            // StructureEquals must accept the other one. If this child is null and the other is
            // not, the result is false.
            if (ErrorConfiguration != value.ErrorConfiguration)
            {
                if (ErrorConfiguration == null || ErrorConfiguration.StructureEquals(value.ErrorConfiguration) == false)
                {
                    return false;
                }
            }

            if (ProcessingMode != value.ProcessingMode)
            {
                return false;
            }

            if (ProcessingPriority != value.ProcessingPriority)
            {
                return false;
            }

            if (RemoteDataSourceID != value.RemoteDataSourceID)
            {
                return false;
            }

            if (Slice != value.Slice)
            {
                return false;
            }

            if (PartitionType != value.PartitionType)
            {
                return false;
            }

            if (EstimatedRows != value.EstimatedRows)
            {
                return false;
            }

            if (StorageLocation != value.StorageLocation)
            {
                return false;
            }

            if (CurrentStorageMode != value.CurrentStorageMode)
            {
                return false;
            }

            // Source follows the same rule, so a shared Source instance passes without a deep
            // comparison.
            if (Source != value.Source)
            {
                if (Source == null || Source.StructureEquals(value.Source) == false)
                {
                    return false;
                }
            }

            if (ProactiveCaching != value.ProactiveCaching)
            {
                if (ProactiveCaching == null || ProactiveCaching.StructureEquals(value.ProactiveCaching) == false)
                {
                    return false;
                }
            }

            if (StorageMode != value.StorageMode)
            {
                return false;
            }

            if (CreatedTimestamp != value.CreatedTimestamp)
            {
                return false;
            }

            if (LastSchemaUpdate != value.LastSchemaUpdate)
            {
                return false;
            }

            if (LastProcessed != value.LastProcessed)
            {
                return false;
            }

            if (State != value.State)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fixed display name. FriendlyTypeName forwards to it, so the static and instance forms
        /// always agree.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Partition";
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

        /// <summary>
        /// Gathers reference tuples from the base and then from each non-null child, in the same
        /// order as DefinedAstNodes. A new list is built on each call.
        /// </summary>
        public override IEnumerable<Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            if (ErrorConfiguration != null)
            {
                items.AddRange(ErrorConfiguration.GetAllItemsReferencedByDefinedSuccessors());
            }

            if (Source != null)
            {
                items.AddRange(Source.GetAllItemsReferencedByDefinedSuccessors());
            }

            if (ProactiveCaching != null)
            {
                items.AddRange(ProactiveCaching.GetAllItemsReferencedByDefinedSuccessors());
            }

            return items;
        }

        /// <summary>
        /// Called once per child element. Each branch matches a name in the language's default XML
        /// namespace, handles it and returns, so an element hits at most one branch. Scalar
        /// branches annotate the element with this node and the property name, while child-object
        /// branches let the new child parse the element itself.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get("AggregationDesignID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // child.Value is the element's concatenated text, stored as is. An empty element
                // gives an empty string rather than null, so it is still written back out.
                AggregationDesignID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("AggregationDesignID");
                return;
            }

            if (child.Name == XName.Get("AggregationPrefix", context.LanguageSettings.DefaultXmlNamespace))
            {
                AggregationPrefix = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("AggregationPrefix");
                return;
            }

            // DateTime.TryParse here uses the current culture. Text it rejects leaves the property
            // unchanged, but the element is still annotated.
            if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime parsedValue;
                
                if (DateTime.TryParse(child.Value, out parsedValue))
                {
                    CreatedTimestamp = parsedValue;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("CreatedTimestamp");
                return;
            }

            if (child.Name == XName.Get("CurrentStorageMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // With ignoreCase true, any casing of a member name is accepted, for example
                    // molap, and numeric text is accepted too. Any failure is swallowed, which
                    // leaves both the property and its write counter untouched.
                    var value = (StorageMode)Enum.Parse(typeof(StorageMode), child.Value, true);
                    CurrentStorageMode = value;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("CurrentStorageMode");
                return;
            }

            if (child.Name == XName.Get("ErrorConfiguration", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The child is built with this node as parent and tied to the same BIML file and
                // change-tracking setting. It is parsed from a sub-context for this element and
                // only then assigned, so the setter stamps its mapping and notifies with a fully
                // parsed child.
                ErrorConfiguration childFrameworkItem = new ErrorConfiguration(this);
                childFrameworkItem.BimlFile = context.BimlFile;
                childFrameworkItem.XmlMapping.PropertyName = "ErrorConfiguration";
                childFrameworkItem.XmlMapping.FlowFile = context.BimlFile;
                childFrameworkItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext childContext = context.CreateSubContext(child, childFrameworkItem);
                childFrameworkItem.ParseInto(childContext);
                ErrorConfiguration = childFrameworkItem;
                return;
            }

            if (child.Name == XName.Get("EstimatedRows", context.LanguageSettings.DefaultXmlNamespace))
            {
                long parsedValue;
                
                // long.TryParse follows the current culture's number rules. Out-of-range text such
                // as a twenty-digit number fails and leaves EstimatedRows as it was.
                if (long.TryParse(child.Value, out parsedValue))
                {
                    EstimatedRows = parsedValue;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("EstimatedRows");
                return;
            }

            if (child.Name == XName.Get("LastProcessed", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime parsedValue;
                
                if (DateTime.TryParse(child.Value, out parsedValue))
                {
                    LastProcessed = parsedValue;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("LastProcessed");
                return;
            }

            if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime parsedValue;
                
                if (DateTime.TryParse(child.Value, out parsedValue))
                {
                    LastSchemaUpdate = parsedValue;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("LastSchemaUpdate");
                return;
            }

            // The Type element feeds PartitionType. The annotation records the property name
            // PartitionType, not the element name.
            if (child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    var value = (PartitionType)Enum.Parse(typeof(PartitionType), child.Value, true);
                    PartitionType = value;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("PartitionType");
                return;
            }

            if (child.Name == XName.Get("ProactiveCaching", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Built and parsed the same way as ErrorConfiguration, then assigned so that its
                // mapping name becomes ProactiveCaching.
                ProactiveCaching childFrameworkItem = new ProactiveCaching(this);
                childFrameworkItem.BimlFile = context.BimlFile;
                childFrameworkItem.XmlMapping.PropertyName = "ProactiveCaching";
                childFrameworkItem.XmlMapping.FlowFile = context.BimlFile;
                childFrameworkItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext childContext = context.CreateSubContext(child, childFrameworkItem);
                childFrameworkItem.ParseInto(childContext);
                ProactiveCaching = childFrameworkItem;
                return;
            }

            if (child.Name == XName.Get("ProcessingMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // An unparsable value leaves _countSetProcessingMode at zero, and Validate
                    // then reports ProcessingMode as not supplied.
                    var value = (ProcessingMode)Enum.Parse(typeof(ProcessingMode), child.Value, true);
                    ProcessingMode = value;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingMode");
                return;
            }

            if (child.Name == XName.Get("ProcessingPriority", context.LanguageSettings.DefaultXmlNamespace))
            {
                int parsedValue;
                
                // Text outside the int range fails TryParse, so the priority keeps its previous
                // value, which is zero on a fresh node.
                if (int.TryParse(child.Value, out parsedValue))
                {
                    ProcessingPriority = parsedValue;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingPriority");
                return;
            }

            if (child.Name == XName.Get("RemoteDataSourceID", context.LanguageSettings.DefaultXmlNamespace))
            {
                RemoteDataSourceID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("RemoteDataSourceID");
                return;
            }

            if (child.Name == XName.Get("Slice", context.LanguageSettings.DefaultXmlNamespace))
            {
                Slice = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Slice");
                return;
            }

            if (child.Name == XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Unlike the other two children, the Source node comes from
                // PartitionSource.CreatePartitionSource, which receives the element itself before
                // any parsing.
                PartitionSource childFrameworkItem = PartitionSource.CreatePartitionSource(this, child);
                childFrameworkItem.BimlFile = context.BimlFile;
                childFrameworkItem.XmlMapping.PropertyName = "Source";
                childFrameworkItem.XmlMapping.FlowFile = context.BimlFile;
                childFrameworkItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext childContext = context.CreateSubContext(child, childFrameworkItem);
                childFrameworkItem.ParseInto(childContext);
                Source = childFrameworkItem;
                return;
            }

            if (child.Name == XName.Get("State", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed case-insensitively like the other enums. A failure leaves State at
                    // its previous value, which output then treats like any other value.
                    var value = (CubeState)Enum.Parse(typeof(CubeState), child.Value, true);
                    State = value;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("State");
                return;
            }

            if (child.Name == XName.Get("StorageLocation", context.LanguageSettings.DefaultXmlNamespace))
            {
                StorageLocation = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("StorageLocation");
                return;
            }

            if (child.Name == XName.Get("StorageMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // A failure here leaves _countSetStorageMode at zero even if
                    // CurrentStorageMode parsed, so each storage element is checked on its own.
                    var value = (StorageMode)Enum.Parse(typeof(StorageMode), child.Value, true);
                    StorageMode = value;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("StorageMode");
                return;
            }

            // Names not handled above, including matching names in another namespace, go to the
            // base parser.
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Static defaults used by GetDefaultValue. The JSON and BIML writers compare against the
        /// same values when deciding what to omit.
        /// </summary>
        public static string AggregationDesignIDDefaultValue { get { return null; } }
        public static string AggregationPrefixDefaultValue { get { return null; } }
        public static ProcessingMode ProcessingModeDefaultValue { get { return ProcessingMode.Regular; } }
        public static int ProcessingPriorityDefaultValue { get { return 0; } }
        public static string RemoteDataSourceIDDefaultValue { get { return null; } }
        public static string SliceDefaultValue { get { return null; } }
        public static PartitionType PartitionTypeDefaultValue { get { return PartitionType.Data; } }
        public static long EstimatedRowsDefaultValue { get { return 0L; } }
        public static string StorageLocationDefaultValue { get { return null; } }
        public static StorageMode CurrentStorageModeDefaultValue { get { return StorageMode.Molap; } }
        public static StorageMode StorageModeDefaultValue { get { return StorageMode.Molap; } }
        public static DateTime CreatedTimestampDefaultValue { get { return new DateTime(); } }
        public static DateTime LastSchemaUpdateDefaultValue { get { return new DateTime(); } }
        public static DateTime LastProcessedDefaultValue { get { return new DateTime(); } }
        public static CubeState StateDefaultValue { get { return CubeState.Unprocessed; } }

        /// <summary>
        /// Keys are C# property names. The child-object properties and Type are not listed here and
        /// go to NamedItem.GetDefaultValue.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "AggregationDesignID":
                    return AggregationDesignIDDefaultValue;
                case "AggregationPrefix":
                    return AggregationPrefixDefaultValue;
                case "ProcessingMode":
                    return ProcessingModeDefaultValue;
                case "ProcessingPriority":
                    return ProcessingPriorityDefaultValue;
                case "RemoteDataSourceID":
                    return RemoteDataSourceIDDefaultValue;
                case "Slice":
                    return SliceDefaultValue;
                case "PartitionType":
                    return PartitionTypeDefaultValue;
                case "EstimatedRows":
                    return EstimatedRowsDefaultValue;
                case "StorageLocation":
                    return StorageLocationDefaultValue;
                case "CurrentStorageMode":
                    return CurrentStorageModeDefaultValue;
                case "StorageMode":
                    return StorageModeDefaultValue;
                case "CreatedTimestamp":
                    return CreatedTimestampDefaultValue;
                case "LastSchemaUpdate":
                    return LastSchemaUpdateDefaultValue;
                case "LastProcessed":
                    return LastProcessedDefaultValue;
                case "State":
                    return StateDefaultValue;
                default:
                    return NamedItem.GetDefaultValue(propertyName);
            }
        }

        /// <summary>
        /// Unboxes the object result, so T must match exactly.
        /// GetDefaultValue&lt;long&gt;("EstimatedRows") works,
        /// GetDefaultValue&lt;int&gt;("EstimatedRows") throws InvalidCastException, and a
        /// value-type T for a null default such as Slice throws NullReferenceException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so a node held in Partitions opens
            // and closes as Partition.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            // Only the outermost caller asks for the namespace. Child fragments are written with
            // false, so the default xmlns attribute appears once.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // HasAnyBimlChildNodes returns true for this type, so the self-closing form is not
            // produced and a closing tag always follows.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// Writes child content one indent level deeper than the parent tag: base children first,
        /// then the three child objects, then one element per scalar. ProcessingMode,
        /// CurrentStorageMode and StorageMode are always written; the other scalars are left out at
        /// null, zero, or their default enum or date values.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool childNodesFound = base.GetBimlChildFragment(builder, indentCount);

            if (ErrorConfiguration != null)
            {
                childNodesFound = true;
                ErrorConfiguration.GetBimlFragment(builder, indentCount, false);
            }

            if (Source != null)
            {
                childNodesFound = true;
                Source.GetBimlFragment(builder, indentCount, false);
            }

            if (ProactiveCaching != null)
            {
                childNodesFound = true;
                ProactiveCaching.GetBimlFragment(builder, indentCount, false);
            }
            
            // The three required enum elements below are written unconditionally, so there is
            // always child content to report.
            childNodesFound = true;
            if (AggregationDesignID != null)
            {
                // Text is XML-escaped with EscapeXmlText before it is placed between the tags.
                builder.AppendLine(indentCount, "<AggregationDesignID>{0}</AggregationDesignID>", AggregationDesignID == null ? String.Empty : AggregationDesignID.ToString().EscapeXmlText());
            }
            
            if (AggregationPrefix != null)
            {
                builder.AppendLine(indentCount, "<AggregationPrefix>{0}</AggregationPrefix>", AggregationPrefix == null ? String.Empty : AggregationPrefix.ToString().EscapeXmlText());
            }
            
            // Written as the enum member name, which ParseChild's case-insensitive Enum.Parse
            // reads back to the same value.
            builder.AppendLine(indentCount, "<ProcessingMode>{0}</ProcessingMode>", ProcessingMode.ToString().EscapeXmlText());

            if (ProcessingPriority != 0)
            {
                builder.AppendLine(indentCount, "<ProcessingPriority>{0}</ProcessingPriority>", ProcessingPriority.ToString(CultureInfo.InvariantCulture).EscapeXmlText());
            }
            
            if (RemoteDataSourceID != null)
            {
                builder.AppendLine(indentCount, "<RemoteDataSourceID>{0}</RemoteDataSourceID>", RemoteDataSourceID == null ? String.Empty : RemoteDataSourceID.ToString().EscapeXmlText());
            }
            
            if (Slice != null)
            {
                builder.AppendLine(indentCount, "<Slice>{0}</Slice>", Slice == null ? String.Empty : Slice.ToString().EscapeXmlText());
            }
            
            // The element is named Type to match ParseChild, and it appears only for values other
            // than Data.
            if (PartitionType != PartitionType.Data)
            {
                builder.AppendLine(indentCount, "<Type>{0}</Type>", PartitionType.ToString().EscapeXmlText());
            }
            
            if (EstimatedRows != 0L)
            {
                // Uses the invariant culture, the same as JSON, so the text reads back through
                // long.TryParse under invariant-style number formats.
                builder.AppendLine(indentCount, "<EstimatedRows>{0}</EstimatedRows>", EstimatedRows.ToString(CultureInfo.InvariantCulture).EscapeXmlText());
            }
            
            if (StorageLocation != null)
            {
                builder.AppendLine(indentCount, "<StorageLocation>{0}</StorageLocation>", StorageLocation == null ? String.Empty : StorageLocation.ToString().EscapeXmlText());
            }
            
            builder.AppendLine(indentCount, "<CurrentStorageMode>{0}</CurrentStorageMode>", CurrentStorageMode.ToString().EscapeXmlText());

            builder.AppendLine(indentCount, "<StorageMode>{0}</StorageMode>", StorageMode.ToString().EscapeXmlText());

            // Dates use the sortable "s" pattern, which has no fractional seconds. A value with
            // sub-second ticks therefore reads back through ParseChild at whole-second precision.
            if (CreatedTimestamp != new DateTime())
            {
                builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
            }
            
            if (LastSchemaUpdate != new DateTime())
            {
                builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
            }
            
            if (LastProcessed != new DateTime())
            {
                builder.AppendLine(indentCount, "<LastProcessed>{0}</LastProcessed>", LastProcessed.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
            }
            
            // State appears only when it differs from CubeState.Unprocessed, which matches
            // StateDefaultValue.
            if (State != CubeState.Unprocessed)
            {
                builder.AppendLine(indentCount, "<State>{0}</State>", State.ToString().EscapeXmlText());
            }
            
            return childNodesFound;
        }

        /// <summary>
        /// Reports child content unconditionally, which matches GetBimlChildFragment always writing
        /// the three storage and processing elements.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }
    }
}
