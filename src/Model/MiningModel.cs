/*
 * Holds one mining model node of the AST: scalar settings (three timestamps, state, algorithm,
 * drill-through flag, collation, filter), an optional folding-parameters child and three child
 * collections, and moves them between Biml XML, JSON and in-memory copies. ParseChild fills the
 * node from XML child elements through the property setters, which apply the read-only guard,
 * track explicit sets and raise change notifications unless the change infrastructure is globally
 * switched off. Collection edits arrive through NotifyCollectionPropertyChanged, which stamps XML
 * property names on new items and, for columns and permissions, defines or undefines their
 * symbols. GetBimlFragment and GetJson write values back out and mostly skip defaults. Duplicate
 * needs a source-to-copy mapping filled by SymbolTable before DuplicateInto copies values and
 * children, while copying, merging and incremental XML emission always throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Represents a SQL Server Analysis Services MiningModel
    /// </summary>
    public class MiningModel : NamedItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MiningModel"/> class.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        public MiningModel(IFrameworkItem parentItem) : base(parentItem)
        {
            // Builds the three child collections before anything else can touch the node, so
            // Columns, AlgorithmParameters and MiningModelPermissions are non-null from
            // construction on; no setter exists that could replace them later.
            InitializeAstNode();
        }

        #region Fields

        /// <summary>
        /// The value for CreatedTimestampDefaultValue.
        /// </summary>
        public static DateTime CreatedTimestampDefaultValue
        {
            get
            {
                // default(DateTime) is DateTime.MinValue. GetBimlChildFragment and GetJson treat
                // that value as "not set" and leave the timestamp out, so a timestamp that really
                // equals MinValue cannot be written to Biml.
                return default(DateTime);
            }
        }

        /// <summary>
        /// The value for LastSchemaUpdateDefaultValue.
        /// </summary>
        public static DateTime LastSchemaUpdateDefaultValue
        {
            get
            {
                // Same MinValue default as CreatedTimestamp, with the same effect: a
                // LastSchemaUpdate at MinValue is treated as unset and is not emitted to Biml.
                return default(DateTime);
            }
        }

        /// <summary>
        /// The value for LastProcessedDefaultValue.
        /// </summary>
        public static DateTime LastProcessedDefaultValue
        {
            get
            {
                // Same MinValue default again; GetBimlChildFragment compares LastProcessed against
                // default(DateTime) directly rather than calling this property.
                return default(DateTime);
            }
        }

        /// <summary>
        /// The value for StateDefaultValue.
        /// </summary>
        public static CubeState StateDefaultValue
        {
            get
            {
                // GetBimlChildFragment writes a State element only when State differs from
                // CubeState.Unprocessed, so keep that literal in step with this value if the
                // default ever changes.
                return CubeState.Unprocessed;
            }
        }

        /// <summary>
        /// The value for AlgorithmDefaultValue.
        /// </summary>
        public static DataMiningAlgorithm AlgorithmDefaultValue
        {
            get
            {
                // GetBimlChildFragment compares Algorithm against this same enum member literally
                // and skips the Algorithm element when they match. Changing the default here
                // without changing that comparison would make the two disagree.
                return DataMiningAlgorithm.Microsoft_Association_Rules;
            }
        }

        /// <summary>
        /// The value for AllowDrillThroughDefaultValue.
        /// </summary>
        public static Boolean AllowDrillThroughDefaultValue
        {
            get
            {
                // A false drill-through flag is never written as a Biml element; only true
                // produces an AllowDrillThrough element.
                return false;
            }
        }

        /// <summary>
        /// Backing field for the CreatedTimestamp property.
        /// </summary>
        private DateTime _createdTimestamp;

        /// <summary>
        /// Tracks whether CreatedTimestamp were explicitly set.
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;

        /// <summary>
        /// Counts accepted calls to the CreatedTimestamp setter, meaning calls that pass the
        /// read-only guard. It goes up even when the new value equals the old one, so it counts set
        /// attempts rather than real changes.
        /// </summary>
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// Backing field for the LastSchemaUpdate property.
        /// </summary>
        private DateTime _lastSchemaUpdate;

        /// <summary>
        /// Tracks whether LastSchemaUpdate were explicitly set.
        /// </summary>
        private bool _isLastSchemaUpdateExplicitlySet;

        /// <summary>
        /// Same counting rule as _countSetCreatedTimestamp, applied to the LastSchemaUpdate setter.
        /// </summary>
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// Backing field for the LastProcessed property.
        /// </summary>
        private DateTime _lastProcessed;

        /// <summary>
        /// Tracks whether LastProcessed were explicitly set.
        /// </summary>
        private bool _isLastProcessedExplicitlySet;

        /// <summary>
        /// Same counting rule, applied to the LastProcessed setter.
        /// </summary>
        private int _countSetLastProcessed;

        /// <summary>
        /// Backing field for the State property.
        /// </summary>
        private CubeState _state;

        /// <summary>
        /// Tracks whether State were explicitly set.
        /// </summary>
        private bool _isStateExplicitlySet;

        /// <summary>
        /// Same counting rule, applied to the State setter.
        /// </summary>
        private int _countSetState;

        /// <summary>
        /// Backing field for the Algorithm property.
        /// </summary>
        private DataMiningAlgorithm _algorithm;

        /// <summary>
        /// Tracks whether Algorithm were explicitly set.
        /// </summary>
        private bool _isAlgorithmExplicitlySet;

        /// <summary>
        /// Same counting rule, applied to the Algorithm setter.
        /// </summary>
        private int _countSetAlgorithm;

        /// <summary>
        /// Backing field for the AllowDrillThrough property.
        /// </summary>
        private bool _allowDrillThrough;

        /// <summary>
        /// Tracks whether AllowDrillThrough were explicitly set.
        /// </summary>
        private bool _isAllowDrillThroughExplicitlySet;

        /// <summary>
        /// Same counting rule, applied to the AllowDrillThrough setter.
        /// </summary>
        private int _countSetAllowDrillThrough;

        /// <summary>
        /// Backing field for the Columns property.
        /// </summary>
        private VulcanCollection<MiningModelColumn> _columns;

        /// <summary>
        /// Backing field for the AlgorithmParameters property.
        /// </summary>
        private VulcanCollection<MiningModelAlgorithmParameter> _algorithmParameters;

        /// <summary>
        /// Backing field for the Collation property.
        /// </summary>
        private string _collation;

        /// <summary>
        /// Tracks whether Collation were explicitly set.
        /// </summary>
        private bool _isCollationExplicitlySet;

        /// <summary>
        /// The value for CollationDefaultValue.
        /// </summary>
        public static String CollationDefaultValue
        {
            get
            {
                // A null collation means "absent". GetBimlChildFragment and HasAnyBimlChildNodes
                // test for null, and GetJson writes it only when includeNullValues is set.
                return null;
            }
        }

        /// <summary>
        /// Counts Collation set attempts that pass the read-only guard, including ones that leave
        /// the value unchanged.
        /// </summary>
        private int _countSetCollation;

        /// <summary>
        /// Backing field for the Filter property.
        /// </summary>
        private string _filter;

        /// <summary>
        /// Tracks whether Filter were explicitly set.
        /// </summary>
        private bool _isFilterExplicitlySet;

        /// <summary>
        /// The value for FilterDefaultValue.
        /// </summary>
        public static String FilterDefaultValue
        {
            get
            {
                // Null means no filter: no Filter element is written to Biml, and JSON writes one
                // only when includeNullValues is set.
                return null;
            }
        }

        /// <summary>
        /// Counts Filter set attempts that pass the read-only guard, including no-op ones.
        /// </summary>
        private int _countSetFilter;

        /// <summary>
        /// Backing field for the FoldingParameters property.
        /// </summary>
        private MiningModelFoldingParameters _foldingParameters;

        /// <summary>
        /// Backing field for the MiningModelPermissions property.
        /// </summary>
        private VulcanCollection<DataMiningPermission> _miningModelPermissions;

        /// <summary>
        /// Backing field for IsInBrokenLiveBimlScript. Its setter skips the read-only guard and
        /// explicit-set tracking that the model properties apply.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        #endregion Fields

        /// <summary>
        /// Gets or sets the CreatedTimestamp.
        /// </summary>
        [AstXNameBinding("CreatedTimestamp", PropertyRole.None, SchemaType.Element, false)]
        public DateTime CreatedTimestamp
        {
            get
            {
                return _createdTimestamp;
            }
            set
            {
                // Silently drops the assignment when the node is read-only, unless the global
                // override flag is on. In that case neither the counter nor the explicit-set flag
                // changes.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                // Incremented before any equality check, so assigning the current value still
                // counts.
                _countSetCreatedTimestamp++;
                // Fast path for when change events are globally disabled. The value is stored and
                // marked explicit only if it actually differs, and no notification of any kind is
                // raised.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_createdTimestamp != value)
                    {
                        _isCreatedTimestampExplicitlySet = true;
                    }
                    _createdTimestamp = value;
                    return;
                }
                // With events enabled, assigning the current value is a complete no-op. Setting
                // the default value on a fresh node therefore does not mark the property as
                // explicitly set.
                if (_createdTimestamp == value)
                {
                    return;
                }
                // The previous value is captured before overwriting, so VulcanOnPropertyChanged
                // receives both the old and the new value.
                DateTime oldValue = _createdTimestamp;
                _createdTimestamp = value;
                _isCreatedTimestampExplicitlySet = true;
                VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
                // The notification target is optional. When one is attached it hears about the
                // change by property name after this node's own change notification has gone out.
                if (PropertyChangeNotificationTarget != null)
                {
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the LastSchemaUpdate.
        /// </summary>
        [AstXNameBinding("LastSchemaUpdate", PropertyRole.None, SchemaType.Element, false)]
        public DateTime LastSchemaUpdate
        {
            get
            {
                return _lastSchemaUpdate;
            }
            set
            {
                // Same guard, counter, fast path and notification sequence as CreatedTimestamp,
                // applied to LastSchemaUpdate.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetLastSchemaUpdate++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_lastSchemaUpdate != value)
                    {
                        _isLastSchemaUpdateExplicitlySet = true;
                    }
                    _lastSchemaUpdate = value;
                    return;
                }
                if (_lastSchemaUpdate == value)
                {
                    return;
                }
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

        /// <summary>
        /// Gets or sets the LastProcessed.
        /// </summary>
        [AstXNameBinding("LastProcessed", PropertyRole.None, SchemaType.Element, false)]
        public DateTime LastProcessed
        {
            get
            {
                return _lastProcessed;
            }
            set
            {
                // Same setter pattern as CreatedTimestamp, applied to LastProcessed.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetLastProcessed++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_lastProcessed != value)
                    {
                        _isLastProcessedExplicitlySet = true;
                    }
                    _lastProcessed = value;
                    return;
                }
                if (_lastProcessed == value)
                {
                    return;
                }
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

        /// <summary>
        /// Gets or sets the State.
        /// </summary>
        [AstXNameBinding("State", PropertyRole.None, SchemaType.Element, false)]
        public CubeState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Same setter pattern. Enum values are compared by value, so re-assigning the same
                // CubeState raises nothing.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetState++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_state != value)
                    {
                        _isStateExplicitlySet = true;
                    }
                    _state = value;
                    return;
                }
                if (_state == value)
                {
                    return;
                }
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

        /// <summary>
        /// Gets or sets the Algorithm.
        /// </summary>
        [AstXNameBinding("Algorithm", PropertyRole.None, SchemaType.Element, false)]
        public DataMiningAlgorithm Algorithm
        {
            get
            {
                return _algorithm;
            }
            set
            {
                // Same setter pattern. Parsing an Algorithm element sets this through here, so a
                // parsed value equal to the current one is not marked explicit.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetAlgorithm++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_algorithm != value)
                    {
                        _isAlgorithmExplicitlySet = true;
                    }
                    _algorithm = value;
                    return;
                }
                if (_algorithm == value)
                {
                    return;
                }
                DataMiningAlgorithm oldValue = _algorithm;
                _algorithm = value;
                _isAlgorithmExplicitlySet = true;
                VulcanOnPropertyChanged("Algorithm", oldValue, _algorithm);
                if (PropertyChangeNotificationTarget != null)
                {
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Algorithm"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the AllowDrillThrough.
        /// </summary>
        [AstXNameBinding("AllowDrillThrough", PropertyRole.None, SchemaType.Element, false)]
        public bool AllowDrillThrough
        {
            get
            {
                return _allowDrillThrough;
            }
            set
            {
                // Same setter pattern for the boolean flag.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetAllowDrillThrough++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_allowDrillThrough != value)
                    {
                        _isAllowDrillThroughExplicitlySet = true;
                    }
                    _allowDrillThrough = value;
                    return;
                }
                if (_allowDrillThrough == value)
                {
                    return;
                }
                Boolean oldValue = _allowDrillThrough;
                _allowDrillThrough = value;
                _isAllowDrillThroughExplicitlySet = true;
                VulcanOnPropertyChanged("AllowDrillThrough", oldValue, _allowDrillThrough);
                if (PropertyChangeNotificationTarget != null)
                {
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AllowDrillThrough"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Columns.
        /// </summary>
        [AstXNameBinding("Column", PropertyRole.None, SchemaType.Element, true)]
        public VulcanCollection<MiningModelColumn> Columns
        {
            get
            {
                // Read-only accessor. The collection instance is fixed at construction, and
                // callers change its contents instead, which routes through the collection-changed
                // handlers.
                return _columns;
            }
        }

        /// <summary>
        /// Gets or sets the AlgorithmParameters.
        /// </summary>
        [AstXNameBinding("AlgorithmParameter", PropertyRole.None, SchemaType.Element, true)]
        public VulcanCollection<MiningModelAlgorithmParameter> AlgorithmParameters
        {
            get
            {
                // Fixed collection created by InitializeAstNode. Edits to its contents reach
                // _algorithmParameters_CollectionChanged through NotifyCollectionPropertyChanged.
                return _algorithmParameters;
            }
        }

        /// <summary>
        /// Gets or sets the Collation.
        /// </summary>
        [AstXNameBinding("Collation", PropertyRole.None, SchemaType.Element, false)]
        public string Collation
        {
            get
            {
                return _collation;
            }
            set
            {
                // Same setter pattern. String == compares ordinally by content, so assigning an
                // equal but distinct string instance is a no-op, and null to null is a no-op too.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetCollation++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_collation != value)
                    {
                        _isCollationExplicitlySet = true;
                    }
                    _collation = value;
                    return;
                }
                if (_collation == value)
                {
                    return;
                }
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

        /// <summary>
        /// Gets or sets the Filter.
        /// </summary>
        [AstXNameBinding("Filter", PropertyRole.None, SchemaType.Element, false)]
        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                // Same setter pattern as Collation, applied to Filter.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                _countSetFilter++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_filter != value)
                    {
                        _isFilterExplicitlySet = true;
                    }
                    _filter = value;
                    return;
                }
                if (_filter == value)
                {
                    return;
                }
                string oldValue = _filter;
                _filter = value;
                _isFilterExplicitlySet = true;
                VulcanOnPropertyChanged("Filter", oldValue, _filter);
                if (PropertyChangeNotificationTarget != null)
                {
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Filter"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the FoldingParameters.
        /// </summary>
        [AstXNameBinding("FoldingParameters", PropertyRole.None, SchemaType.Element, false)]
        public MiningModelFoldingParameters FoldingParameters
        {
            get
            {
                return _foldingParameters;
            }
            set
            {
                // Unlike the scalar setters, this one keeps no counter and no explicit-set flag;
                // only the read-only guard applies.
                if (!((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems) || (IsAstNodeReadOnly == false)))
                {
                    return;
                }
                // With events disabled the child is stored as-is, without stamping its
                // XmlMapping.PropertyName. ParseChild stamps that name itself before assigning, so
                // parsed children carry it either way.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    _foldingParameters = value;
                    return;
                }
                // Reference comparison, so assigning a structurally equal but distinct instance
                // still counts as a change.
                if (_foldingParameters == value)
                {
                    return;
                }
                MiningModelFoldingParameters oldValue = _foldingParameters;
                _foldingParameters = value;
                // Assigning null clears the child. Only a non-null child gets its XML property
                // name stamped so it serializes under FoldingParameters.
                if (_foldingParameters != null)
                {
                    _foldingParameters.XmlMapping.PropertyName = "FoldingParameters";
                }
                VulcanOnPropertyChanged("FoldingParameters", oldValue, _foldingParameters);
                if (PropertyChangeNotificationTarget != null)
                {
                    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FoldingParameters"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the MiningModelPermissions.
        /// </summary>
        [AstXNameBinding("MiningModelPermission", PropertyRole.None, SchemaType.Element, true)]
        public VulcanCollection<DataMiningPermission> MiningModelPermissions
        {
            get
            {
                // Fixed collection of permissions. Adds and removes here define and undefine each
                // permission's symbol through _miningModelPermissions_CollectionChanged.
                return _miningModelPermissions;
            }
        }

        /// <summary>
        /// Gets the value of a property of MiningModel from a property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The current property value.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Matches exact, case-sensitive property names and returns current values, boxed for
            // value types. Any other name, including inherited ones, goes to the base
            // implementation.
            if (propertyName == "CreatedTimestamp")
            {
                return CreatedTimestamp;
            }
            if (propertyName == "LastSchemaUpdate")
            {
                return LastSchemaUpdate;
            }
            if (propertyName == "LastProcessed")
            {
                return LastProcessed;
            }
            if (propertyName == "State")
            {
                return State;
            }
            if (propertyName == "Algorithm")
            {
                return Algorithm;
            }
            if (propertyName == "AllowDrillThrough")
            {
                return AllowDrillThrough;
            }
            if (propertyName == "Columns")
            {
                return Columns;
            }
            if (propertyName == "AlgorithmParameters")
            {
                return AlgorithmParameters;
            }
            if (propertyName == "Collation")
            {
                return Collation;
            }
            if (propertyName == "Filter")
            {
                return Filter;
            }
            if (propertyName == "FoldingParameters")
            {
                return FoldingParameters;
            }
            if (propertyName == "MiningModelPermissions")
            {
                return MiningModelPermissions;
            }
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Handler for when a collection property is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="e">The event argument.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Routes the change to the matching handler by property name. The names are distinct,
            // so at most one handler runs.
            if (propertyName == "Columns")
            {
                _columns_CollectionChanged(sender, e);
            }
            if (propertyName == "AlgorithmParameters")
            {
                _algorithmParameters_CollectionChanged(sender, e);
            }
            if (propertyName == "MiningModelPermissions")
            {
                _miningModelPermissions_CollectionChanged(sender, e);
            }
            // Always forwarded to the base afterwards, whether or not one of this class's
            // collections matched.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Handler for when the collection for Columns is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void _columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced columns give up their symbols. This runs before the Add branch,
            // so in a Replace the old items are undefined before the new ones are defined.
            if ((((e.Action == NotifyCollectionChangedAction.Remove) || (e.Action == NotifyCollectionChangedAction.Replace))))
            {
                // OldItems is only read for Remove and Replace. A Reset event runs neither loop
                // and only passes the notification on.
                foreach (MiningModelColumn item in e.OldItems)
                {
                    item.Undefine();
                }
            }
            // New columns are stamped with the property name used for XML mapping and then
            // registered as symbols. Replace runs both this branch and the removal branch above.
            if ((((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace))))
            {
                foreach (MiningModelColumn newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Columns";
                    newItem.DefineSymbol();
                }
            }
            // Raised after the symbol work, so listeners see the collection with definitions
            // already updated.
            VulcanOnCollectionPropertyChanged("Columns", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Columns", e);
            }
        }

        /// <summary>
        /// Handler for when the collection for AlgorithmParameters is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void _algorithmParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Algorithm parameters are only stamped with their XML property name. This handler
            // neither defines nor undefines symbols and ignores removals apart from passing the
            // notification on.
            if ((((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace))))
            {
                foreach (MiningModelAlgorithmParameter newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "AlgorithmParameters";
                }
            }
            VulcanOnCollectionPropertyChanged("AlgorithmParameters", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AlgorithmParameters", e);
            }
        }

        /// <summary>
        /// Handler for when the collection for MiningModelPermissions is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void _miningModelPermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same define and undefine handling as Columns, applied to permissions.
            if ((((e.Action == NotifyCollectionChangedAction.Remove) || (e.Action == NotifyCollectionChangedAction.Replace))))
            {
                foreach (DataMiningPermission item in e.OldItems)
                {
                    item.Undefine();
                }
            }
            if ((((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace))))
            {
                foreach (DataMiningPermission newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "MiningModelPermissions";
                    newItem.DefineSymbol();
                }
            }
            VulcanOnCollectionPropertyChanged("MiningModelPermissions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MiningModelPermissions", e);
            }
        }

        #region IFrameworkItem Members
        /// <summary>
        /// Performs a deep copy of another AST node into this one.
        /// </summary>
        /// <param name="frameworkItem">Another AST node to copy.</param>
        /// <param name="unboundReferences">List of unbound symbols.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws. This node cannot be a target of CopyFrom, so deep copies must go
            // through Duplicate.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges one AST node into this one. The assumption is that the source
        /// node does not have a parent set and is not contained in any other
        /// node's properties.
        /// </summary>
        /// <param name="frameworkItem">The source node to merge from. The
        /// assumption is that the source node does not have a parent set and is
        /// not contained in any other node's properties.</param>
        /// <param name="unboundReferences">List of unbound symbols.</param>
        /// <param name="mergeBoundXObjects">Whether or not bound XObjects should
        /// also be merged. If false, only unbound XObjects will be merged.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, whatever is passed in; merging into this node is not available.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Emits incremental XML that corresponds to an engine action against
        /// the properties of an AST node.
        /// </summary>
        /// <param name="action">The incremental update action to be emitted.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Always throws. Incremental XML output is not produced for this node type.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Emits incremental XML that corresponds to values in the properties of
        /// an AST node.
        /// </summary>
        /// <param name="propertyName">The engine property name to be emitted.</param>
        /// <param name="index">If emitting a collection, the index where the
        /// value should be emitted; -1 to emit all.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws for every property name and index, including -1.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion IFrameworkItem Members
        /// <summary>
        /// Initializes the collections on the AST node.
        /// </summary>
        private void InitializeAstNode()
        {
            // Each collection records this node as its parent and its own property name, so later
            // change events can be routed back to NotifyCollectionPropertyChanged under that name.
            _columns = new VulcanCollection<MiningModelColumn>
            {
                ParentItem = this,
                PropertyName = "Columns"
            };
            _algorithmParameters = new VulcanCollection<MiningModelAlgorithmParameter>
            {
                ParentItem = this,
                PropertyName = "AlgorithmParameters"
            };
            _miningModelPermissions = new VulcanCollection<DataMiningPermission>
            {
                ParentItem = this,
                PropertyName = "MiningModelPermissions"
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node is in a broken Biml script.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            set
            {
                // Only a real change raises anything; setting the same value twice is silent.
                if (_isInBrokenLiveBimlScript != value)
                {
                    Boolean oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    // The node's own notification uses the property's name, but the external
                    // target is told about TemplateIcon16 rather than IsInBrokenLiveBimlScript.
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of AST nodes defined by this node.
        /// </summary>
        /// <returns>A collection of any defined successors.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Builds a fresh collection on every call: the base's defined nodes first, then
            // columns, algorithm parameters, the folding-parameters child if present, then
            // permissions, in that order.
            VulcanCollection<IFrameworkItem> childNodes = new VulcanCollection<IFrameworkItem>();
            childNodes.AddRange(base.DefinedAstNodes());
            if (_columns != null)
            {
                foreach (var item in _columns)
                {
                    childNodes.Add(item);
                }
            }
            if (_algorithmParameters != null)
            {
                foreach (var item in _algorithmParameters)
                {
                    childNodes.Add(item);
                }
            }
            // The only single child. It is added when set and skipped when null.
            if (_foldingParameters != null)
            {
                childNodes.Add(_foldingParameters);
            }
            if (_miningModelPermissions != null)
            {
                foreach (var item in _miningModelPermissions)
                {
                    childNodes.Add(item);
                }
            }
            return childNodes;
        }

        /// <summary>
        /// Gets the XML local name for the approprate schema mapping.
        /// </summary>
        /// <returns>The selected XML local name.</returns>
        public override string GetSchemaLocalName()
        {
            // A model held in a MiningModels collection, or one with no mapped property name, is
            // written as a MiningModel element. Any other mapping uses whatever name the base
            // chooses.
            if (XmlMapping.PropertyName == "MiningModels" || XmlMapping.PropertyName == null)
            {
                return "MiningModel";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a one-element list holding this node's inherited ScopeBoundary, so symbol
        /// binding sees exactly one scope for the model.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>
            {
                ScopeBoundary
            };
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <returns>A cloned object.</returns>
        public override IFrameworkItem Duplicate()
        {
            // Each convenience overload fills in its missing arguments and ends in
            // Duplicate(parentItem, duplicateMapping). Here the current parent is kept, and a new
            // empty mapping is created one level down.
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <param name="duplicateMapping">The dictionary that maps source symbol to their target item.</param>
        /// <returns>A cloned object.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Reuses a caller's mapping but keeps the current parent. This is useful when several
            // related nodes must map onto the same set of copies.
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <param name="parentItem">The target parent item.</param>
        /// <returns>A cloned object.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A new mapping means nothing from an earlier duplication is reused.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <param name="parentItem">The target parent item.</param>
        /// <param name="duplicateMapping">The dictionary that maps source symbol to their target item.</param>
        /// <returns>A cloned object.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills the mapping with a target for this node and for its defined successors under
            // the new parent. The next steps index it for this node and for every collection
            // child, and would throw KeyNotFoundException if an entry were absent.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            // Returns the entry prepared for this node, not a new object, so the copy is the
            // instance SymbolTable supplied.
            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates into this instance.
        /// </summary>
        /// <param name="targetItem">The target item.</param>
        /// <param name="duplicateMapping">The dictionary that maps source symbol to their target item.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Inherited state is copied first. The type check below only runs afterwards, so a
            // wrong target has already received base values before the ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            // Accepts MiningModel or any subclass. A null target or any other type is rejected.
            if (targetItem == null || !(typeof(MiningModel).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            MiningModel typedTargetItem = (MiningModel)targetItem;
            // Values are copied through the public setters, so the target's read-only guard
            // applies and a value equal to the target's current one is not marked explicit there.
            typedTargetItem.CreatedTimestamp = CreatedTimestamp;
            typedTargetItem.LastSchemaUpdate = LastSchemaUpdate;
            typedTargetItem.LastProcessed = LastProcessed;
            typedTargetItem.State = State;
            typedTargetItem.Algorithm = Algorithm;
            typedTargetItem.AllowDrillThrough = AllowDrillThrough;
            // Each column's copy must already be in the mapping. It is added to the target
            // collection first and then filled recursively by the original column's DuplicateInto.
            foreach (MiningModelColumn originalItem in this.Columns)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[originalItem];
                typedTargetItem.Columns.Add((MiningModelColumn)duplicatedItem);
                // Recursing after the Add means the copy is already parented in the target's
                // collection when its own values and children are copied in.
                originalItem.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            foreach (MiningModelAlgorithmParameter originalItem in this.AlgorithmParameters)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[originalItem];
                typedTargetItem.AlgorithmParameters.Add((MiningModelAlgorithmParameter)duplicatedItem);
                originalItem.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            typedTargetItem.Collation = Collation;
            typedTargetItem.Filter = Filter;
            // A null source clears any folding parameters the target already had.
            if (FoldingParameters == null)
            {
                typedTargetItem.FoldingParameters = null;
            }
            else
            {
                // When the mapping has a copy of the child, that copy is attached and filled.
                // Otherwise the source's own instance is attached to the target, so both models
                // then share one object.
                if (duplicateMapping.ContainsKey(FoldingParameters))
                {
                    typedTargetItem.FoldingParameters = (MiningModelFoldingParameters)duplicateMapping[FoldingParameters];
                    FoldingParameters.DuplicateInto(duplicateMapping[FoldingParameters], duplicateMapping);
                }
                else
                {
                    typedTargetItem.FoldingParameters = FoldingParameters;
                }
            }
            foreach (DataMiningPermission originalItem in this.MiningModelPermissions)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[originalItem];
                typedTargetItem.MiningModelPermissions.Add((DataMiningPermission)duplicatedItem);
                originalItem.DuplicateInto(duplicatedItem, duplicateMapping);
            }
        }

        /// <summary>
        /// Duplicates the given item as a husk (not including sub-elements).
        /// </summary>
        /// <param name="parentItem">The target parent item.</param>
        /// <returns>A cloned object.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
// A husk is a bare MiningModel under the given parent with only the XML property and element names
// copied. It carries no values and no children; DuplicateInto fills those in later.
return new MiningModel(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName,
XmlElementName = XmlMapping.XmlElementName } };
        }

        #region IJsonProvider Members
        /// <summary>
        /// Adds a JSON fragment for this instance into the JSON string builder.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <param name="includeLeadingComma">Whether or not to prepend a comma.</param>
        /// <param name="includeGuid">Whether it include the guid in the JSON.</param>
        /// <param name="includeScopedName">Whether it include the scoped name in
        /// the JSON.</param>
        /// <param name="camelCaseNames">Whether or not to camel-case names.</param>
        /// <param name="includeObjectType">Whether or not to include .NET object
        /// type name.</param>
        /// <param name="includeDefaultValues">Whether it include default value
        /// property in the JSON.</param>
        /// <param name="includeNullValues">Whether it include null value
        /// property in the JSON.</param>
        /// <param name="includeEmptyCollections">Whether it include empty
        /// collection property in the JSON.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref Boolean includeLeadingComma, Boolean includeGuid, bool includeScopedName, Boolean camelCaseNames, Boolean includeObjectType, Boolean includeDefaultValues, Boolean includeNullValues, Boolean includeEmptyCollections)
        {
            // The base writes its properties first, and includeLeadingComma comes back telling
            // whether anything was written, so the first property below knows whether to prefix a
            // comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Timestamps are skipped at MinValue unless includeDefaultValues is set. They are
            // written as quoted invariant sortable strings (yyyy-MM-ddTHH:mm:ss), which drops
            // fractional seconds.
            if (CreatedTimestamp != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                // Every written property sets the flag. For example, with the flag false and
                // camelCaseNames true, the next property is written as "createdTimestamp": "…"
                // with no comma, and everything after it is prefixed with ",".
                includeLeadingComma = true;
            }
            if (LastSchemaUpdate != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (LastProcessed != default(DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastProcessed" : "LastProcessed", "\"" + LastProcessed.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // The enum is tested against its underlying zero value, not against StateDefaultValue.
            // It is written as its member name in quotes.
            if (State != 0 || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", "\"" + State.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (Algorithm != 0 || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "algorithm" : "Algorithm", "\"" + Algorithm.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Booleans go out unquoted and lowercased. True becomes true; false appears only when
            // includeDefaultValues is set.
            if (AllowDrillThrough || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "allowDrillThrough" : "AllowDrillThrough", AllowDrillThrough.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // A collection is written when it has items or when empty collections are requested.
            // The flag is set before the items are processed because the array key itself has
            // already been written.
            if (includeEmptyCollections || Columns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columns" : "Columns");
                builder.AppendLine();
                includeLeadingComma = true;
                // The false argument starts the list without a leading comma, since its items
                // begin right after the opening bracket.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Columns);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || AlgorithmParameters.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "algorithmParameters" : "AlgorithmParameters");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, AlgorithmParameters);
                builder.AppendLine("]");
            }
            // Null strings are written as a literal null only when includeNullValues is set.
            // Non-null strings are escaped and quoted.
            if (Collation != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "collation" : "Collation", Collation == null ? "null" : "\"" + Collation.JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (Filter != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "filter" : "Filter", Filter == null ? "null" : "\"" + Filter.JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // A missing folding-parameters child becomes "foldingParameters": null only when null
            // values are requested; otherwise the key is left out.
            if (FoldingParameters == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldingParameters" : "FoldingParameters");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "foldingParameters" : "FoldingParameters");
                // The nested object gets its own comma flag starting at false, so its first
                // property is not prefixed with a comma inside the braces.
                Boolean innerIncludeLeadingComma = false;
FoldingParameters.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            if (includeEmptyCollections || MiningModelPermissions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "miningModelPermissions" : "MiningModelPermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MiningModelPermissions);
                builder.AppendLine("]");
            }
        }
        #endregion IJsonProvider Members

        #region ReflectionInfo
        /// <summary>
        /// Gets the reflection info from Xml parse path.
        /// </summary>
        /// <param name="input">Path to convert to reflection info.</param>
        /// <returns>The reflection info for an Xml path.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Kept unchanged so that paths this class does not recognise can be resolved by
            // NamedItem against the full original text.
            String originalInput = input;
            int slashIndex = input.IndexOf("/", StringComparison.Ordinal);
            // A path without a slash names one of this class's own properties and returns its
            // PropertyInfo. Unknown names drop through to the NamedItem fallback.
            if (slashIndex < 0)
            {
                if (input == "CreatedTimestamp")
                {
                    return typeof(MiningModel).GetProperty("CreatedTimestamp");
                }
                else if (input == "LastSchemaUpdate")
                {
                    return typeof(MiningModel).GetProperty("LastSchemaUpdate");
                }
                else if (input == "LastProcessed")
                {
                    return typeof(MiningModel).GetProperty("LastProcessed");
                }
                else if (input == "State")
                {
                    return typeof(MiningModel).GetProperty("State");
                }
                else if (input == "Algorithm")
                {
                    return typeof(MiningModel).GetProperty("Algorithm");
                }
                else if (input == "AllowDrillThrough")
                {
                    return typeof(MiningModel).GetProperty("AllowDrillThrough");
                }
                else if (input == "Columns")
                {
                    return typeof(MiningModel).GetProperty("Columns");
                }
                else if (input == "AlgorithmParameters")
                {
                    return typeof(MiningModel).GetProperty("AlgorithmParameters");
                }
                else if (input == "Collation")
                {
                    return typeof(MiningModel).GetProperty("Collation");
                }
                else if (input == "Filter")
                {
                    return typeof(MiningModel).GetProperty("Filter");
                }
                else if (input == "FoldingParameters")
                {
                    return typeof(MiningModel).GetProperty("FoldingParameters");
                }
                else if (input == "MiningModelPermissions")
                {
                    return typeof(MiningModel).GetProperty("MiningModelPermissions");
                }
            }
            else
            {
                // Splits off the first segment. For example, "Columns/Column/Name" gives parent
                // "Columns" and input "Column/Name", and then looks for a second slash.
                String parent = input.Substring(0, slashIndex);
                input = input.Substring(slashIndex + 1);
                slashIndex = input.IndexOf("/", StringComparison.Ordinal);
                // "Columns/Column" returns the MiningModelColumn type. "Columns/Column/Name"
                // strips the Column level and asks MiningModelColumn to resolve "Name". Any other
                // segment falls through to the fallback.
                if (parent == "Columns")
                {
                    if (slashIndex < 0)
                    {
                        if (input == "Column")
                        {
                            return typeof(MiningModelColumn);
                        }
                    }
                    else
                    {
                        parent = input.Substring(0, slashIndex);
                        input = input.Substring(slashIndex + 1);
                        if (parent == "Column")
                        {
                            return MiningModelColumn.GetReflectionInfoFromXmlParsePath(input);
                        }
                    }
                }
                // Same two-level pattern as Columns, using the AlgorithmParameter element name and
                // MiningModelAlgorithmParameter.
                if (parent == "AlgorithmParameters")
                {
                    if (slashIndex < 0)
                    {
                        if (input == "AlgorithmParameter")
                        {
                            return typeof(MiningModelAlgorithmParameter);
                        }
                    }
                    else
                    {
                        parent = input.Substring(0, slashIndex);
                        input = input.Substring(slashIndex + 1);
                        if (parent == "AlgorithmParameter")
                        {
                            return MiningModelAlgorithmParameter.GetReflectionInfoFromXmlParsePath(input);
                        }
                    }
                }
                // The folding parameters are a single child with no item-element level, so the
                // whole remainder goes straight to MiningModelFoldingParameters.
                if (parent == "FoldingParameters")
                {
                    return MiningModelFoldingParameters.GetReflectionInfoFromXmlParsePath(input);
                }
                // Same two-level pattern again, with MiningModelPermission elements resolved by
                // DataMiningPermission.
                if (parent == "MiningModelPermissions")
                {
                    if (slashIndex < 0)
                    {
                        if (input == "MiningModelPermission")
                        {
                            return typeof(DataMiningPermission);
                        }
                    }
                    else
                    {
                        parent = input.Substring(0, slashIndex);
                        input = input.Substring(slashIndex + 1);
                        if (parent == "MiningModelPermission")
                        {
                            return DataMiningPermission.GetReflectionInfoFromXmlParsePath(input);
                        }
                    }
                }
            }


            // Reached for every path the branches above did not resolve, with the untouched
            // original input.
            return NamedItem.GetReflectionInfoFromXmlParsePath(originalInput);
        }
        #endregion ReflectionInfo

        /// <summary>
        /// Obtains the parent properties.
        /// </summary>
        /// <returns>A collection of reflection information.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only parent property listed is MiningStructure.MiningModels, so this node is
            // expected to live in that collection.
            return new List<PropertyInfo>
            {
                typeof(MiningStructure).GetProperty("MiningModels")
            };
        }

        /// <summary>
        /// Determines whether the structure of this instance and another object are the same.
        /// </summary>
        /// <param name="value">The object to compare to.</param>
        /// <returns>A Boolean value indicating whether the two instances have a similar structure.</returns>
        public override bool StructureEquals(object value)
        {
            // Returns false for null and for objects that are not MiningModel before the typed
            // comparison runs.
            var other = value as MiningModel;
            return other != null && StructureEquals(other);
        }

        /// <summary>
        /// Determines whether the structure of this instance and another object are the same.
        /// </summary>
        /// <param name="value">The object to compare to.</param>
        /// <returns>A Boolean value indicating whether the two instances have a similar structure.</returns>
        private bool StructureEquals(MiningModel value)
        {
            // Inherited structure is compared first, then each scalar in declaration order; the
            // first difference returns false.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.CreatedTimestamp != value.CreatedTimestamp)
            {
                return false;
            }
            if (this.LastSchemaUpdate != value.LastSchemaUpdate)
            {
                return false;
            }
            if (this.LastProcessed != value.LastProcessed)
            {
                return false;
            }
            if (this.State != value.State)
            {
                return false;
            }
            if (this.Algorithm != value.Algorithm)
            {
                return false;
            }
            if (this.AllowDrillThrough != value.AllowDrillThrough)
            {
                return false;
            }
            // Collections must match in length and element by element in order. The same columns
            // in a different order compare as unequal.
            if (this.Columns.Count != value.Columns.Count)
            {
                return false;
            }
            for (int index0 = 0; index0 < this.Columns.Count; index0++)
            {
                // Elements match when they are the same reference (including both null) or when
                // this side is non-null and structurally equal to the other side.
                if ((this.Columns[index0] != value.Columns[index0]) && (this.Columns[index0] == null || !this.Columns[index0].StructureEquals(value.Columns[index0])))
                {
                    return false;
                }
            }
            if (this.AlgorithmParameters.Count != value.AlgorithmParameters.Count)
            {
                return false;
            }
            for (int index0 = 0; index0 < this.AlgorithmParameters.Count; index0++)
            {
                if ((this.AlgorithmParameters[index0] != value.AlgorithmParameters[index0]) && (this.AlgorithmParameters[index0] == null || !this.AlgorithmParameters[index0].StructureEquals(value.AlgorithmParameters[index0])))
                {
                    return false;
                }
            }
            // Ordinal string comparison, so collations or filters differing only in letter case
            // are different.
            if (this.Collation != value.Collation)
            {
                return false;
            }
            if (this.Filter != value.Filter)
            {
                return false;
            }
            // Same rule as the collection elements: the same reference or both null is equal, and
            // otherwise this side must be non-null and structurally equal.
            if (this.FoldingParameters != value.FoldingParameters)
            {
                if (this.FoldingParameters == null || !this.FoldingParameters.StructureEquals(value.FoldingParameters))
                {
                    return false;
                }
            }
            if (this.MiningModelPermissions.Count != value.MiningModelPermissions.Count)
            {
                return false;
            }
            for (int index0 = 0; index0 < this.MiningModelPermissions.Count; index0++)
            {
                if ((this.MiningModelPermissions[index0] != value.MiningModelPermissions[index0]) && (this.MiningModelPermissions[index0] == null || !this.MiningModelPermissions[index0].StructureEquals(value.MiningModelPermissions[index0])))
                {
                    return false;
                }
            }
            return true;
        }

        #region FriendlyName
        /// <summary>
        /// Gets the friendly type name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                // Returns the same constant as the static property, so instance and type-level
                // lookups agree.
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Gets the friendly type name.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "MiningModel";
            }
        }

        #endregion FriendlyName

        #region MetadataCataloging
        /// <summary>
        /// Gets all referenced AST nodes.
        /// </summary>
        /// <returns>The referenced AST nodes.</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers the base's references first, then those reported by each column, algorithm
            // parameter, the folding parameters if present, and each permission. The list is new
            // on every call.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>> symbolReferences = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>>();

            symbolReferences.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            foreach (var item in Columns)
            {
                symbolReferences.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (var item in this.AlgorithmParameters)
            {
                symbolReferences.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            if (this.FoldingParameters != null)
            {
                symbolReferences.AddRange(this.FoldingParameters.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (var item in this.MiningModelPermissions)
            {
                symbolReferences.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            return symbolReferences;
        }
        #endregion MetadataCataloging

        /// <summary>
        /// Parses the child.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="context">The context.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Child elements are matched by local name within the language's default XML
            // namespace. An element with the right name in another namespace goes to the base
            // parser.
            if (child.Name == XName.Get("Algorithm", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsing ignores case, and Enum.Parse also accepts numeric text. Any failure
                    // is swallowed and Algorithm keeps its previous value.
                    DataMiningAlgorithm attributeValue = (DataMiningAlgorithm)Enum.Parse(typeof(DataMiningAlgorithm), child.Value, true);
                    this.Algorithm = attributeValue;
                }
                catch (Exception)
                {
                }
                // The element is annotated with this node and the property name even when parsing
                // failed, which links the XML element to the property it maps to.
                child.AddAnnotation(this);
                child.AddAnnotation("Algorithm");
            }
            else if (child.Name == XName.Get("AlgorithmParameters", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only matched AlgorithmParameter elements. For Parameter, Other,
                // Parameter the two parameters get indexes 0 and 1.
                int propertyIndex = 0;
                foreach (XElement passThroughChild in child.Elements())
                {
                    // Child elements with any other name are skipped without an error.
                    if (passThroughChild.Name == XName.Get("AlgorithmParameter", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        MiningModelAlgorithmParameter item = new MiningModelAlgorithmParameter(this);
                        item.BimlFile = context.BimlFile;
                        item.XmlMapping.Index = propertyIndex++;
                        item.XmlMapping.PropertyName = "AlgorithmParameters";
                        item.XmlMapping.FlowFile = context.BimlFile;
item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(passThroughChild, item);
                        // The item is fully parsed in its own sub-context before it is added, so
                        // the collection-changed handler sees a complete item.
                        item.ParseInto(subContext);

                        this.AlgorithmParameters.Add(item);
                    }
                }
            }
            else if (child.Name == XName.Get("AllowDrillThrough", context.LanguageSettings.DefaultXmlNamespace))
            {
                Boolean attributeValue;
                // Boolean.TryParse accepts true or false in any letter case. Anything else, such
                // as 1, leaves AllowDrillThrough unchanged.
                if (Boolean.TryParse(child.Value, out attributeValue))
                {
                    this.AllowDrillThrough = attributeValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AllowDrillThrough");
            }
            else if (child.Name == XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
            {
                // child.Value joins all descendant text of the element, so nested markup becomes
                // plain text in Collation.
                this.Collation = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Collation");
            }
            else if (child.Name == XName.Get("Columns", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same pattern as AlgorithmParameters. Each column is defined as a symbol when the
                // Add reaches _columns_CollectionChanged.
                int propertyIndex = 0;
                foreach (XElement passThroughChild in child.Elements())
                {
                    if (passThroughChild.Name == XName.Get("Column", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        MiningModelColumn item = new MiningModelColumn(this);
                        item.BimlFile = context.BimlFile;
                        item.XmlMapping.Index = propertyIndex++;
                        item.XmlMapping.PropertyName = "Columns";
                        item.XmlMapping.FlowFile = context.BimlFile;
item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(passThroughChild, item);
                        item.ParseInto(subContext);

                        this.Columns.Add(item);
                    }
                }
            }
            else if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime attributeValue;
                // DateTime.TryParse reads the text using the current culture. Unparseable text
                // leaves the timestamp unchanged, and the element is still annotated.
                if (DateTime.TryParse(child.Value, out attributeValue))
                {
                    this.CreatedTimestamp = attributeValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("CreatedTimestamp");
            }
            else if (child.Name == XName.Get("Filter", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.Filter = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Filter");
            }
            else if (child.Name == XName.Get("FoldingParameters", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The child element itself is the folding parameters' content, with no wrapper
                // collection, so no index is set.
                MiningModelFoldingParameters item = new MiningModelFoldingParameters(this);
                item.BimlFile = context.BimlFile;
                item.XmlMapping.PropertyName = "FoldingParameters";
                item.XmlMapping.FlowFile = context.BimlFile;
item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext subContext = context.CreateSubContext(child, item);
                item.ParseInto(subContext);
                // Assigned through the setter, so a second FoldingParameters element replaces the
                // first one.
                this.FoldingParameters = item;
            }
            else if (child.Name == XName.Get("LastProcessed", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime attributeValue;
                if (DateTime.TryParse(child.Value, out attributeValue))
                {
                    this.LastProcessed = attributeValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastProcessed");
            }
            else if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime attributeValue;
                if (DateTime.TryParse(child.Value, out attributeValue))
                {
                    this.LastSchemaUpdate = attributeValue;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastSchemaUpdate");
            }
            else if (child.Name == XName.Get("MiningModelPermissions", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same pattern as Columns. Each permission is defined as a symbol once added.
                int propertyIndex = 0;
                foreach (XElement passThroughChild in child.Elements())
                {
                    if (passThroughChild.Name == XName.Get("MiningModelPermission", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        DataMiningPermission item = new DataMiningPermission(this);
                        item.BimlFile = context.BimlFile;
                        item.XmlMapping.Index = propertyIndex++;
                        item.XmlMapping.PropertyName = "MiningModelPermissions";
                        item.XmlMapping.FlowFile = context.BimlFile;
item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(passThroughChild, item);
                        item.ParseInto(subContext);

                        this.MiningModelPermissions.Add(item);
                    }
                }
            }
            else if (child.Name == XName.Get("State", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Same case-insensitive, failure-tolerant parsing as Algorithm, applied to
                    // State.
                    CubeState attributeValue = (CubeState)Enum.Parse(typeof(CubeState), child.Value, true);
                    this.State = attributeValue;
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("State");
            }
            else
            {
                // Every element not handled above, including inherited properties, is left to the
                // base parser.
                base.ParseChild(child, context);
            }
        }

        #region GetDefaultValueMembers
        /// <summary>
        /// Gets the default value for a particular property of this AST node.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The default value.</returns>
        public new static object GetDefaultValue(string propertyName)
        {
            // Covers only this class's scalar properties. Collections and FoldingParameters have
            // no default here and fall through to NamedItem.
            if (propertyName == "CreatedTimestamp")
            {
                return CreatedTimestampDefaultValue;
            }
            if (propertyName == "LastSchemaUpdate")
            {
                return LastSchemaUpdateDefaultValue;
            }
            if (propertyName == "LastProcessed")
            {
                return LastProcessedDefaultValue;
            }
            if (propertyName == "State")
            {
                return StateDefaultValue;
            }
            if (propertyName == "Algorithm")
            {
                return AlgorithmDefaultValue;
            }
            if (propertyName == "AllowDrillThrough")
            {
                return AllowDrillThroughDefaultValue;
            }
            if (propertyName == "Collation")
            {
                return CollationDefaultValue;
            }
            if (propertyName == "Filter")
            {
                return FilterDefaultValue;
            }
            // Names not recognised here, including inherited property names, are answered by
            // NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value for a particular property of this AST node.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The default value.</returns>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // The boxed default is cast, so the type argument must match the property's type. For
            // example, GetDefaultValue<string>("AllowDrillThrough") throws InvalidCastException.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion GetDefaultValueMembers

        #region GetBimlMembers
        /// <summary>
        /// Gets the BIML fragment.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="indentCount">The indent count.</param>
        /// <param name="includeDefaultNamespace">Include the default namespace or not.</param>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so a model mapped under
            // MiningModels, or under no property, is written as a MiningModel element.
            String schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // Added only when the caller asks for it; the nested child fragments are always
                // written without it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // With no child content, the element closes immediately as an empty tag and no child
            // fragment is written.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the opening tag, and the closing tag
            // goes back to the original indent.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        /// <summary>
        /// Gets the BIML child fragment.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="indentCount">The indent count.</param>
        /// <returns>System.Boolean.</returns>
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            // Base child elements come first, then collections, the folding parameters and the
            // scalars, in that order.
            Boolean result = base.GetBimlChildFragment(builder, indentCount);
            // Empty collections produce no wrapper element at all. Non-empty ones wrap their
            // items, each written one level deeper without the namespace attribute.
            if (this.Columns.Count > 0)
            {
                result = true;
                builder.AppendLine(indentCount, "<Columns>");
                foreach (MiningModelColumn item in this.Columns)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Columns>");
            }
            if (this.AlgorithmParameters.Count > 0)
            {
                result = true;
                builder.AppendLine(indentCount, "<AlgorithmParameters>");
                foreach (MiningModelAlgorithmParameter item in this.AlgorithmParameters)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</AlgorithmParameters>");
            }
            if (this.MiningModelPermissions.Count > 0)
            {
                result = true;
                builder.AppendLine(indentCount, "<MiningModelPermissions>");
                foreach (DataMiningPermission item in this.MiningModelPermissions)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</MiningModelPermissions>");
            }
            if (this.FoldingParameters != null)
            {
                result = true;
                // Written at the current child indent, not one deeper, because the folding
                // parameters are a direct child element rather than a wrapped collection.
                this.FoldingParameters.GetBimlFragment(builder, indentCount, false);
            }

            // From here on the method reports true, whether or not any of the scalar lines below
            // write something.
            result = true;
            // Each scalar is written only when it differs from its default. Timestamps use the
            // invariant sortable pattern, which ParseChild's DateTime.TryParse can read back.
            if (this.CreatedTimestamp != default(DateTime)) builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", UnencodedXml.EscapeXmlText(this.CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture)));
            if (this.LastSchemaUpdate != default(DateTime)) builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", UnencodedXml.EscapeXmlText(this.LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture)));
            if (this.LastProcessed != default(DateTime)) builder.AppendLine(indentCount, "<LastProcessed>{0}</LastProcessed>", UnencodedXml.EscapeXmlText(this.LastProcessed.ToString("s", CultureInfo.InvariantCulture)));
            // Enums are written by member name, which ParseChild's case-insensitive Enum.Parse
            // accepts on the way back in.
            if (this.State != CubeState.Unprocessed) builder.AppendLine(indentCount, "<State>{0}</State>", UnencodedXml.EscapeXmlText(this.State.ToString()));
            if (this.Algorithm != DataMiningAlgorithm.Microsoft_Association_Rules) builder.AppendLine(indentCount, "<Algorithm>{0}</Algorithm>", UnencodedXml.EscapeXmlText(this.Algorithm.ToString()));
            // Only a true flag is written, as lowercase true, matching what Boolean.TryParse
            // reads.
            if (this.AllowDrillThrough) builder.AppendLine(indentCount, "<AllowDrillThrough>{0}</AllowDrillThrough>", this.AllowDrillThrough.ToString().ToLowerInvariant());
            // String values are XML-escaped, so characters such as < or & in a collation or filter
            // do not break the output.
            if (this.Collation != null) builder.AppendLine(indentCount, "<Collation>{0}</Collation>", UnencodedXml.EscapeXmlText(this.Collation == null ? string.Empty : this.Collation.ToString()));
            if (this.Filter != null) builder.AppendLine(indentCount, "<Filter>{0}</Filter>", UnencodedXml.EscapeXmlText(this.Filter == null ? string.Empty : this.Filter.ToString()));
            return result;
        }

        /// <summary>
        /// Determines whether any BIML child nodes exist.
        /// </summary>
        /// <returns>A Boolean value indicating whether any child BIML child nodes exist.</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // Decides between the self-closing and the open-close form in GetBimlFragment. It is
            // true for any non-empty collection, a non-null collation, filter or folding
            // parameters, or base content.
            return this.Columns.Count > 0 || this.AlgorithmParameters.Count > 0 || this.MiningModelPermissions.Count > 0 || this.Collation != null || this.Filter != null ||
                this.FoldingParameters != null || base.HasAnyBimlChildNodes() ;
        }
        #endregion GetBimlMembers
    }
}
