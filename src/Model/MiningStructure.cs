/*
 * Represents one mining structure as a node in the model tree and moves it between XML, the
 * in-memory tree, JSON and copies. ParseChild turns each recognised child element into a scalar
 * property or a parsed child node. Every property setter passes a read-only gate before it stores
 * the value and raises change notifications. Edits to the Columns, MiningModels and
 * MiningStructurePermissions collections reach NotifyCollectionPropertyChanged, which undefines
 * the symbols of removed items and defines those of added items. GetBimlFragment and GetJson write
 * the node back out and leave out scalars that still hold their type default. The Duplicate
 * overloads and DuplicateInto copy the node through a source-to-copy mapping that must already
 * hold every child.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Node that owns three child collections, which it reports as its root collections through the
    /// IRootItem members, plus its own SymbolTable. Most members override NamedItem hooks for
    /// parsing, emission, duplication and comparison. GetPropertyValue, GetJson,
    /// GetBimlChildFragment, HasAnyBimlChildNodes, StructureEquals, DuplicateInto, ParseChild and
    /// GetReflectionInfoFromXmlParsePath each list the properties on their own, so a new property
    /// has to be added to every one of them.
    /// </summary>
    public class MiningStructure
        : NamedItem, IRootItem, ISymbolTableProvider, IFrameworkItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Passes the parent to NamedItem, then builds the symbol table and the three empty child
        /// collections. The collection getters and most members below use those collections without
        /// a null check, so InitializeAstNode has to stay in the constructor. A null parent is
        /// passed through unchanged, and GetSchemaLocalName then names the node as a root element.
        /// </summary>
        public MiningStructure(IFrameworkItem parentItem)
            : base(parentItem)
        {
            InitializeAstNode();
        }

        #region Symbol Table Support

        /// <exclude />
        public SymbolTable SymbolTable { get; private set; }

        /// <exclude />
        public VulcanCollection<IFrameworkItem> Items { get; private set; }

        /// <exclude />
        public IBuildSettings BuildSettings { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Backing store for CreatedTimestamp. It starts as default(DateTime), which GetJson and
        /// GetBimlChildFragment treat as unset and leave out.
        /// </summary>
        private DateTime _createdTimestamp;
        /// <summary>
        /// Becomes true the first time a setter call actually changes the value. Nothing in this
        /// class resets it, and setting the current value leaves it as it was.
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;
        /// <summary>
        /// Counts every set call that passes the read-only gate, including calls that store the
        /// same value, so it can be larger than the number of real changes.
        /// </summary>
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// The binding name CreatedTimestamp is the same element name that ParseChild matches,
        /// GetBimlChildFragment writes and GetReflectionInfoFromXmlParsePath resolves.
        /// </summary>
        [AstXNameBinding("CreatedTimestamp", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public DateTime CreatedTimestamp
        {
            get
            {
                return _createdTimestamp;
            }
            set
            {
                // Writes are dropped without any error when the node is read-only, unless the
                // global override flag is on. A caller gets no signal that the value was ignored;
                // DuplicateInto copying onto a read-only target therefore leaves that target's
                // value unchanged.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    // Incremented before any comparison, so setting the same timestamp twice adds
                    // two to the count but changes nothing else.
                    _countSetCreatedTimestamp++;
                    // When the global switch turns change events off, the value is stored with no
                    // notification and no capture of the old value. The explicit-set flag is still
                    // raised if the value differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_createdTimestamp != value)
                        {
                            _isCreatedTimestampExplicitlySet = true;
                        }
                        // On this path the value is written even when it equals the current one;
                        // only the flag depends on the comparison above.
                        _createdTimestamp = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // DateTime inequality compares ticks only. A value that differs from the
                    // current one only in Kind (local, UTC or unspecified) therefore counts as
                    // equal here, and is neither stored nor announced.
                    if (_createdTimestamp != value)
                    {
                        // The old value is captured before the field changes, so the notification
                        // can carry both the old and the new value.
                        DateTime oldValue = _createdTimestamp;
                        _createdTimestamp = value;
                        // The field and the flag are both updated before VulcanOnPropertyChanged
                        // runs, so any handler that reads CreatedTimestamp sees the new value.
                        _isCreatedTimestampExplicitlySet = true;
                        VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
                        // A second, optional observer gets a plain PropertyChangedEventArgs that
                        // carries only the property name. It is skipped when no target is
                        // attached.
                        if (PropertyChangeNotificationTarget != null)
                        { 
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing store, explicit-set flag and permitted-set counter for LastSchemaUpdate. They
        /// follow the same rules as the CreatedTimestamp fields, including omission from output
        /// while the value is default(DateTime).
        /// </summary>
        private DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;

        [AstXNameBinding("LastSchemaUpdate", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public DateTime LastSchemaUpdate
        {
            get
            {
                return _lastSchemaUpdate;
            }
            set
            {
                // Same read-only gate as CreatedTimestamp: a rejected write is dropped without an
                // error and does not touch the counter.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetLastSchemaUpdate++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // With events off, the flag still records whether the value really
                        // changed, even though no notification is sent.
                        if (_lastSchemaUpdate != value)
                        {
                            _isLastSchemaUpdateExplicitlySet = true;
                        }
                        _lastSchemaUpdate = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // Only a differing value reaches the notifications. Setting the current value
                    // does nothing beyond the counter increment above.
                    if (_lastSchemaUpdate != value)
                    {
                        DateTime oldValue = _lastSchemaUpdate;
                        _lastSchemaUpdate = value;
                        _isLastSchemaUpdateExplicitlySet = true;
                        // Listeners get old and new values. For example, moving from
                        // default(DateTime) to a real timestamp reports the zero-tick value as
                        // old.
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
        /// State kept for LastProcessed, with the same flag and counter rules as the other
        /// timestamps.
        /// </summary>
        private DateTime _lastProcessed;
        private bool _isLastProcessedExplicitlySet;
        private int _countSetLastProcessed;

        [AstXNameBinding("LastProcessed", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public DateTime LastProcessed
        {
            get
            {
                return _lastProcessed;
            }
            set
            {
                // Read-only nodes ignore the assignment unless the global override is set.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetLastProcessed++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Even an equal value is written back on this path; only the flag depends
                        // on the comparison.
                        if (_lastProcessed != value)
                        {
                            _isLastProcessedExplicitlySet = true;
                        }
                        _lastProcessed = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // Tick comparison as for CreatedTimestamp, so a change of Kind alone does not
                    // notify.
                    if (_lastProcessed != value)
                    {
                        DateTime oldValue = _lastProcessed;
                        _lastProcessed = value;
                        _isLastProcessedExplicitlySet = true;
                        // Fired after the field and flag are updated, so handlers see the new
                        // LastProcessed.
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
        /// Starts at default(CubeState), the enum member with underlying value zero. Emission and
        /// JSON compare against default(CubeState), not against StateDefaultValue.
        /// </summary>
        private CubeState _state = default(CubeState);
        private bool _isStateExplicitlySet;
        private int _countSetState;

        [AstXNameBinding("State", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public CubeState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Same gate as the other scalars; a write to a read-only node is dropped without
                // an error.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetState++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Enum inequality compares the underlying numbers, so two member names
                        // that share a numeric value count as equal.
                        if (_state != value)
                        {
                            _isStateExplicitlySet = true;
                        }
                        _state = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    if (_state != value)
                    {
                        CubeState oldValue = _state;
                        _state = value;
                        _isStateExplicitlySet = true;
                        // Handlers get the old and new enum values, boxed by the notification
                        // call.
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
        /// Holds the optional data source reference. Unlike the scalars it has no explicit-set flag
        /// and no set counter.
        /// </summary>
        private DataSourceReference _source;


		/// <exclude />
		[AstXNameBinding("Source", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public DataSourceReference Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Same read-only gate as the scalar properties.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // With events off, the reference is stored as given and no notification is
                        // sent.
                        _source = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // The != test on the reference decides whether anything happens, so assigning
                    // the same instance again is a no-op.
                    if (_source != value)
                    {
                        DataSourceReference oldValue = _source;
                        _source = value;
                        // A newly assigned reference is tagged with PropertyName "Source", so its
                        // XML mapping records which property of this node holds it. A null
                        // assignment skips this step.
                        if (_source != null)
                        {
                            _source.XmlMapping.PropertyName = "Source";
                        }
                        // The notification carries the previous reference, which may be null,
                        // together with the new one.
                        VulcanOnPropertyChanged("Source", oldValue, _source);
                        if (PropertyChangeNotificationTarget != null)
                        { 
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Source"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column collection created once in InitializeAstNode with this node as ParentItem. The
        /// property exposes it without a setter, so callers change its contents and never the
        /// instance.
        /// </summary>
        private VulcanCollection<MiningStructureColumn> _columns;


		/// <exclude />
		[AstXNameBinding("Column", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute, true)]
        public VulcanCollection<MiningStructureColumn> Columns
        {
            get
            {
                return _columns;
            }
        }

        /// <summary>
        /// Mining model collection, created and owned the same way as _columns. Its XML wrapper
        /// element is MiningModels and each item element is MiningModel.
        /// </summary>
        private VulcanCollection<MiningModel> _miningModels;


		/// <exclude />
		[AstXNameBinding("MiningModel", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute, true)]
        public VulcanCollection<MiningModel> MiningModels
        {
            get
            {
                return _miningModels;
            }
        }

        /// <summary>
        /// Starts at default(Language), the zero-valued member. GetJson and GetBimlChildFragment
        /// leave the value out only while it equals default(Language), whatever
        /// LanguageDefaultValue returns.
        /// </summary>
        private Language _language = default(Language);
        private bool _isLanguageExplicitlySet;
        private int _countSetLanguage;

        [AstXNameBinding("Language", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public Language Language
        {
            get
            {
                return _language;
            }
            set
            {
                // Same read-only gate; a rejected write leaves the language unchanged and raises
                // nothing.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetLanguage++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_language != value)
                        {
                            _isLanguageExplicitlySet = true;
                        }
                        _language = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // Enum comparison by underlying value, as for State.
                    if (_language != value)
                    {
                        Language oldValue = _language;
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
        /// Null means no collation. An empty string counts as set and is emitted, so null and empty
        /// are different here.
        /// </summary>
        private string _collation;
        private bool _isCollationExplicitlySet;
        private int _countSetCollation;

        [AstXNameBinding("Collation", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public string Collation
        {
            get
            {
                return _collation;
            }
            set
            {
                // Read-only nodes ignore the assignment, which lets a null collation survive a
                // copy onto a read-only target.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetCollation++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String != compares content ordinally, so a different instance with the
                        // same characters is not a change.
                        if (_collation != value)
                        {
                            _isCollationExplicitlySet = true;
                        }
                        _collation = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // A change from null to "" counts as a change and notifies, because the two
                    // strings differ.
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
        /// Zero is both the default and the value that output leaves out. No range is enforced, so
        /// negative values or values over 100 are stored and emitted as given.
        /// </summary>
        private int _holdoutMaxPercent = default(int);
        private bool _isHoldoutMaxPercentExplicitlySet;
        private int _countSetHoldoutMaxPercent;

        [AstXNameBinding("HoldoutMaxPercent", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public int HoldoutMaxPercent
        {
            get
            {
                return _holdoutMaxPercent;
            }
            set
            {
                // Same read-only gate as the other scalars.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetHoldoutMaxPercent++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_holdoutMaxPercent != value)
                        {
                            _isHoldoutMaxPercentExplicitlySet = true;
                        }
                        _holdoutMaxPercent = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // For example, with the field at 0, setting 30 stores 30, marks it explicitly
                    // set and notifies with old 0 and new 30; setting 30 again only increases the
                    // counter.
                    if (_holdoutMaxPercent != value)
                    {
                        int oldValue = _holdoutMaxPercent;
                        _holdoutMaxPercent = value;
                        _isHoldoutMaxPercentExplicitlySet = true;
                        VulcanOnPropertyChanged("HoldoutMaxPercent", oldValue, _holdoutMaxPercent);
                        if (PropertyChangeNotificationTarget != null)
                        { 
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("HoldoutMaxPercent"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zero is the default. Like the percentage it accepts any int, and ParseChild keeps the
        /// prior value when the element text is not a valid int.
        /// </summary>
        private int _holdoutMaxCases = default(int);
        private bool _isHoldoutMaxCasesExplicitlySet;
        private int _countSetHoldoutMaxCases;

        [AstXNameBinding("HoldoutMaxCases", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public int HoldoutMaxCases
        {
            get
            {
                return _holdoutMaxCases;
            }
            set
            {
                // Same read-only gate; a dropped write does not increase the counter.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetHoldoutMaxCases++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_holdoutMaxCases != value)
                        {
                            _isHoldoutMaxCasesExplicitlySet = true;
                        }
                        _holdoutMaxCases = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // Only a real change marks the property explicitly set and notifies.
                    if (_holdoutMaxCases != value)
                    {
                        int oldValue = _holdoutMaxCases;
                        _holdoutMaxCases = value;
                        _isHoldoutMaxCasesExplicitlySet = true;
                        VulcanOnPropertyChanged("HoldoutMaxCases", oldValue, _holdoutMaxCases);
                        if (PropertyChangeNotificationTarget != null)
                        { 
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("HoldoutMaxCases"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zero is the default and is left out of XML and JSON output, so an explicit seed of 0
        /// cannot be told apart from an unset one once written out.
        /// </summary>
        private int _holdoutSeed = default(int);
        private bool _isHoldoutSeedExplicitlySet;
        private int _countSetHoldoutSeed;

        [AstXNameBinding("HoldoutSeed", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute)]
        public int HoldoutSeed
        {
            get
            {
                return _holdoutSeed;
            }
            set
            {
                // Same read-only gate as the other scalars.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    _countSetHoldoutSeed++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_holdoutSeed != value)
                        {
                            _isHoldoutSeedExplicitlySet = true;
                        }
                        _holdoutSeed = value;
                        return; // Infrastructure for events is disabled, so destEvent code is shortcut
                    }
                    // Changing from 0 to 5 notifies with old 0 and new 5; setting 5 again only
                    // increases the counter.
                    if (_holdoutSeed != value)
                    {
                        int oldValue = _holdoutSeed;
                        _holdoutSeed = value;
                        _isHoldoutSeedExplicitlySet = true;
                        VulcanOnPropertyChanged("HoldoutSeed", oldValue, _holdoutSeed);
                        if (PropertyChangeNotificationTarget != null)
                        { 
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("HoldoutSeed"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Permission collection of DataMiningPermission items. The XML item element is
        /// MiningStructurePermission, and the friendly name MiningModelPermission also resolves to
        /// this item type in the table below.
        /// </summary>
        private VulcanCollection<DataMiningPermission> _miningStructurePermissions;


		/// <exclude />
		[AstXNameBinding("MiningStructurePermission", PropertyRole.PartialContent, SchemaType.ElementOrSimpleAttribute, true)]
        public VulcanCollection<DataMiningPermission> MiningStructurePermissions
        {
            get
            {
                return _miningStructurePermissions;
            }
        }

        #endregion

        #region AstNode Overrides

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Maps a property name to its current value, boxing value types. The names are C#
            // property names such as "Columns", not element names such as "Column". Any other name
            // falls through to NamedItem.
            switch (propertyName)
            {
                case "CreatedTimestamp":
                    return CreatedTimestamp;
                case "LastSchemaUpdate":
                    return LastSchemaUpdate;
                case "LastProcessed":
                    return LastProcessed;
                case "State":
                    return State;
                case "Source":
                    return Source;
                case "Columns":
                    return Columns;
                case "MiningModels":
                    return MiningModels;
                case "Language":
                    return Language;
                case "Collation":
                    return Collation;
                case "HoldoutMaxPercent":
                    return HoldoutMaxPercent;
                case "HoldoutMaxCases":
                    return HoldoutMaxCases;
                case "HoldoutSeed":
                    return HoldoutSeed;
                case "MiningStructurePermissions":
                    return MiningStructurePermissions;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(Object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Dispatches by collection property name so the matching handler can update symbols
            // first. The base notification then runs for every name, recognised or not.
            switch (propertyName)
            {
                case "Columns":
                    _columns_CollectionChanged(sender, e);
                    break;
                case "MiningModels":
                    _miningModels_CollectionChanged(sender, e);
                    break;
                case "MiningStructurePermissions":
                    _miningStructurePermissions_CollectionChanged(sender, e);
                    break;
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Keeps symbol definitions in step with Columns: removed items are undefined, and added
        /// items are tagged with the Columns mapping name and defined. Replace runs both branches,
        /// undefining the old items before defining the new ones. Reset and Move match neither
        /// branch and only forward the notification. Every item is cast to IReferenceableItem and
        /// IXObjectMappingProvider, so an item that implements neither throws InvalidCastException.
        /// </summary>
        private void _columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        { 
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider) item).XmlMapping.PropertyName = "Columns";
                    item.DefineSymbol();
                }
            }
            // Local listeners are notified after the symbols are updated. The optional external
            // target then receives the same event args with this node as sender.
            VulcanOnCollectionPropertyChanged("Columns", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Columns", e);
            }
        }

        /// <summary>
        /// Same symbol bookkeeping as the column handler, for MiningModels. The PropertyName
        /// written onto each added model matches the collection name used by GetRootCollectionName
        /// and ParseChild.
        /// </summary>
        private void _miningModels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        { 
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider) item).XmlMapping.PropertyName = "MiningModels";
                    item.DefineSymbol();
                }
            }
            // Notified only after the added models are defined, so listeners see them defined.
            VulcanOnCollectionPropertyChanged("MiningModels", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MiningModels", e);
            }
        }

        /// <summary>
        /// Same bookkeeping for permissions: old items undefined first, new items tagged
        /// "MiningStructurePermissions" and defined, then both notification paths.
        /// </summary>
        private void _miningStructurePermissions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        { 
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider) item).XmlMapping.PropertyName = "MiningStructurePermissions";
                    item.DefineSymbol();
                }
            }
            VulcanOnCollectionPropertyChanged("MiningStructurePermissions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MiningStructurePermissions", e);
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
           // Copying is rejected for this node type; the Duplicate overloads build a new node
           // through DuplicateInto instead.
           throw new NotSupportedException("The parent language is not interactive and consequently does not support object copying.");
        }


		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
           // Merging is rejected the same way, and neither node is changed before the exception.
           throw new NotSupportedException("The parent language is not interactive and consequently does not support object merging.");
        }


		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
           // Incremental XML output is unavailable here; whole-node output goes through
           // GetBimlFragment.
           throw new NotSupportedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }


		/// <exclude />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
           // Same rejection for incremental emission per property; propertyName and index are
           // ignored.
           throw new NotSupportedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion

        #region Instantiator

        /// <summary>
        /// Creates the SymbolTable bound to this instance and the three child collections, each
        /// preset with this node as ParentItem and its own property name. Being private, it is
        /// called only from the constructor.
        /// </summary>
        private void InitializeAstNode()
        {
            #region Symbol Table Support
            SymbolTable = new Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable(this);
            #endregion

            _columns = new VulcanCollection<MiningStructureColumn>() { ParentItem = this, PropertyName = "Columns" };
            _miningModels = new VulcanCollection<MiningModel>() { ParentItem = this, PropertyName = "MiningModels" };
            _miningStructurePermissions = new VulcanCollection<DataMiningPermission>() { ParentItem = this, PropertyName = "MiningStructurePermissions" };
        }

        #endregion

        #region Additional Functionality

        /// <summary>
        /// Lists the direct child nodes this node defines: whatever NamedItem reports, then Source
        /// if present, then every column, model and permission in collection order. Only one level
        /// is collected here; descendants of those children are not added.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var result =  new VulcanCollection<IFrameworkItem>();
            result.AddRange(base.DefinedAstNodes());
            if (_source != null)
            {
                result.Add(_source);
            }
            if (_columns != null)
            {
                foreach (var loop in _columns)
                {
                    result.Add(loop);
                }
            }
            if (_miningModels != null)
            {
                foreach (var loop in _miningModels)
                {
                    result.Add(loop);
                }
            }
            if (_miningStructurePermissions != null)
            {
                foreach (var loop in _miningStructurePermissions)
                {
                    result.Add(loop);
                }
            }

            return result;
        }

        /// <exclude />
        public override string GetSchemaLocalName()
        {
            // A missing parent and a parent with no recorded property name both count as unbound.
            // DuplicateHusk copies PropertyName, so a husk gives the same answer here as its
            // source.
            if (ParentItem == null || XmlMapping.PropertyName == null)
            { // If not bound to parent, consider a Biml root element
                return "MiningStructure"; 
            }
            return base.GetSchemaLocalName();
        }

        /// <exclude />
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Binding sees a single scope boundary, the inherited ScopeBoundary, and a new list is
            // built on each call.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <exclude />
        public override IFrameworkItem Duplicate()
        {
            // Copies under the current parent with a fresh mapping, by way of the overloads below.
            return Duplicate(ParentItem);
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Keeps the current parent but uses the caller's mapping, from which the final
            // overload reads duplicateMapping[this].
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <exclude />
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts from an empty mapping, so every node reached has to be registered by
            // GetSourceToDuplicateDefinitionMappings before DuplicateInto reads it.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Has to run first: DuplicateInto and the child loops inside it index duplicateMapping
            // directly, and a node missing from it throws KeyNotFoundException.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        
            // Fills the copy registered for this node. The same lookup supplies the return value,
            // so both refer to the same copy object.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
        
            return duplicateMapping[this];
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check below, so a null or wrongly typed target
            // raises ArgumentException only after that call.
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom accepts MiningStructure or any subclass as the target.
            if (targetItem == null || typeof(MiningStructure).IsAssignableFrom(targetItem.GetType()) == false)
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            MiningStructure target_MiningStructure = (MiningStructure) targetItem;
            // Scalars are copied through the public setters, so the target's read-only gate
            // applies and changed values raise the target's notifications.
            target_MiningStructure.CreatedTimestamp = CreatedTimestamp;
            target_MiningStructure.LastSchemaUpdate = LastSchemaUpdate;
            target_MiningStructure.LastProcessed = LastProcessed;
            target_MiningStructure.State = State;
            // Source has three cases. Null stays null. A Source registered in the mapping is
            // replaced by its copy and filled recursively. An unregistered Source is shared, so
            // the copy points at the same reference object as the original.
            if (Source == null)
            {
                target_MiningStructure.Source = null;
            }
            else if (duplicateMapping.ContainsKey(Source))
            {
                target_MiningStructure.Source = (DataSourceReference) duplicateMapping[Source];
                Source.DuplicateInto(duplicateMapping[Source], duplicateMapping);
            }
            else
            {
                target_MiningStructure.Source = Source;
            }
            // Each child's copy is looked up without ContainsKey, appended to the target
            // collection, then filled. Because items are appended, a target that already holds
            // columns ends up with both sets, in original order after the existing ones.
            foreach (MiningStructureColumn loop in Columns)
            {
                IFrameworkItem result = duplicateMapping[loop];
                target_MiningStructure.Columns.Add((MiningStructureColumn) result);
                loop.DuplicateInto(result, duplicateMapping);
            }
            // Models follow the same lookup, append and fill order as columns.
            foreach (MiningModel loop in MiningModels)
            {
                IFrameworkItem result = duplicateMapping[loop];
                target_MiningStructure.MiningModels.Add((MiningModel) result);
                loop.DuplicateInto(result, duplicateMapping);
            }
            target_MiningStructure.Language = Language;
            target_MiningStructure.Collation = Collation;
            target_MiningStructure.HoldoutMaxPercent = HoldoutMaxPercent;
            target_MiningStructure.HoldoutMaxCases = HoldoutMaxCases;
            target_MiningStructure.HoldoutSeed = HoldoutSeed;
            // Permissions are copied last, after all scalar settings, with the same lookup, append
            // and fill steps.
            foreach (DataMiningPermission loop in MiningStructurePermissions)
            {
                IFrameworkItem result = duplicateMapping[loop];
                target_MiningStructure.MiningStructurePermissions.Add((DataMiningPermission) result);
                loop.DuplicateInto(result, duplicateMapping);
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty shell under the given parent and copies only the XML mapping's
            // PropertyName and XmlElementName. The scalars, Source and collections keep their
            // initial state until DuplicateInto fills them.
            return new MiningStructure(parentItem)
            {
                XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName }	
            };
        }
        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Appends this node's members to builder after NamedItem's members, as comma-separated
            // "name": value pairs with no enclosing braces. The ref flag records whether a comma
            // is needed before the next member. Each branch that writes sets it true so later
            // members, and the caller, see it.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The non-short-circuit | evaluates both operands but gives the same result as ||: the
            // member is written when it differs from its type default or when defaults are
            // requested. Timestamps use the invariant sortable "s" pattern and are JSON-escaped
            // inside quotes.
            if ((CreatedTimestamp != default(DateTime)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + JsonExtensions.JsonEscape(CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                includeLeadingComma = true;
            }
            if ((LastSchemaUpdate != default(DateTime)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + JsonExtensions.JsonEscape(LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                includeLeadingComma = true;
            }
            if ((LastProcessed != default(DateTime)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastProcessed" : "LastProcessed", "\"" + JsonExtensions.JsonEscape(LastProcessed.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                includeLeadingComma = true;
            }
            // Enum members are written as their quoted ToString name, not their number.
            if ((State != default(CubeState)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", "\"" + JsonExtensions.JsonEscape(State.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // A null Source becomes a literal null only when includeNullValues is set; otherwise
            // the member is left out entirely.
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
                // A present Source becomes a nested object. Its members start with their own comma
                // flag set to false, so the first nested member gets no comma, and a newline
                // follows the closing brace.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                bool sourceLeadingComma = false;
                Source.GetJson(builder, ref sourceLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            // Collections appear when they are non-empty or when empty collections are requested.
            // The outer comma flag is set before the items are written, and the items go to
            // JsonEmitter.ProcessJsonPropertyList with false as its second argument.
            if (includeEmptyCollections || Columns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columns" : "Columns");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Columns);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || MiningModels.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "miningModels" : "MiningModels");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MiningModels);
                builder.AppendLine("]");
            }
            // Language is left out while it equals default(Language) unless defaults are
            // requested.
            if ((Language != default(Language)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "language" : "Language", "\"" + JsonExtensions.JsonEscape(Language.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Collation is tested against null, under includeNullValues, not against a default. A
            // null is written as the bare token null, while an empty string is written as "".
            if ((Collation != null) | includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "collation" : "Collation", Collation == null ? "null" : "\"" + JsonExtensions.JsonEscape(Collation.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Integers are written unquoted in invariant culture. For example, HoldoutMaxPercent
            // 30 with camelCaseNames gives "holdoutMaxPercent": 30, preceded by a comma if an
            // earlier member was written.
            if ((HoldoutMaxPercent != default(int)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "holdoutMaxPercent" : "HoldoutMaxPercent", HoldoutMaxPercent.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if ((HoldoutMaxCases != default(int)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "holdoutMaxCases" : "HoldoutMaxCases", HoldoutMaxCases.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if ((HoldoutSeed != default(int)) | includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "holdoutSeed" : "HoldoutSeed", HoldoutSeed.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // Permissions close the member list and are written with the same array shape as the
            // other collections.
            if (includeEmptyCollections || MiningStructurePermissions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "miningStructurePermissions" : "MiningStructurePermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MiningStructurePermissions);
                builder.AppendLine("]");
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated parse path rooted at "Biml" to the reflection object it
            // names: the type itself, one of its properties, or a child type's answer for the rest
            // of the path. For example, "Biml/Columns/Column/Name" loses the five-character
            // "Biml/" prefix, splits at index 7 into "Columns" and "Column/Name", splits again at
            // index 6 into "Column" and "Name", and returns MiningStructureColumn's answer for
            // "Name". A null input throws from StartsWith.
            if (input.StartsWith("Biml/", StringComparison.Ordinal))
            {
                input = input.Substring(5);
            }
            else if (input == "Biml")
            {
                // The bare root path names the type itself.
                return typeof(MiningStructure);
            }
            else
            {
                return null; // Wasn't recognized as Biml path and wasn't at the Biml element
            }

            // The first segment after the prefix is either a property of this type or a wrapper
            // element to descend into.
            int separator = input.IndexOf("/", StringComparison.Ordinal);
            if (separator < 0)
            { // Did not recurse into a subelement
                // Segments here are C# property names. A name that matches none leaves the switch
                // and reaches the NamedItem lookup at the end, still without the prefix.
                switch (input)
                {
                    case "CreatedTimestamp":
                        return typeof(MiningStructure).GetProperty("CreatedTimestamp");
                    case "LastSchemaUpdate":
                        return typeof(MiningStructure).GetProperty("LastSchemaUpdate");
                    case "LastProcessed":
                        return typeof(MiningStructure).GetProperty("LastProcessed");
                    case "State":
                        return typeof(MiningStructure).GetProperty("State");
                    case "Source":
                        return typeof(MiningStructure).GetProperty("Source");
                    case "Columns":
                        return typeof(MiningStructure).GetProperty("Columns");
                    case "MiningModels":
                        return typeof(MiningStructure).GetProperty("MiningModels");
                    case "Language":
                        return typeof(MiningStructure).GetProperty("Language");
                    case "Collation":
                        return typeof(MiningStructure).GetProperty("Collation");
                    case "HoldoutMaxPercent":
                        return typeof(MiningStructure).GetProperty("HoldoutMaxPercent");
                    case "HoldoutMaxCases":
                        return typeof(MiningStructure).GetProperty("HoldoutMaxCases");
                    case "HoldoutSeed":
                        return typeof(MiningStructure).GetProperty("HoldoutSeed");
                    case "MiningStructurePermissions":
                        return typeof(MiningStructure).GetProperty("MiningStructurePermissions");
                }
            }
            else
            {
                // Splits at the first slash only; the remainder may hold more slashes for the
                // child type to resolve.
                string subelement = input.Substring(0, separator);
                string subInput = input.Substring(separator+1);
                switch (subelement)
                {
                    // Source has no wrapper element, so the remainder goes straight to
                    // DataSourceReference.
                    case "Source":
                        return DataSourceReference.GetReflectionInfoFromXmlParsePath(subInput);
                    // A collection path needs a wrapper segment and then an item segment.
                    // "Columns/Column" names the item type, and "Columns/Column/..." hands the
                    // rest to MiningStructureColumn. Any other item segment breaks out to the
                    // NamedItem fallback, which then receives the whole remaining path, such as
                    // "Columns/Other".
                    case "Columns":
                        int subseparator = subInput.IndexOf("/", StringComparison.Ordinal);
                        if (subseparator < 0)
                        { // Did not recurse into subub-element
                            switch (subInput)
                            {
                                case "Column":
                                    return typeof(MiningStructureColumn);
                            }
                        }
                        else
                        {
                            subelement = subInput.Substring(0, subseparator);
                            subInput = subInput.Substring(subseparator+1);
                            switch (subelement)
                            {
                                case "Column":
                                    return MiningStructureColumn.GetReflectionInfoFromXmlParsePath(subInput);
                            }
                        }
                        break;
                    // Same two-level rule for models: "MiningModels/MiningModel" gives the type,
                    // and deeper paths go to MiningModel.
                    case "MiningModels":
                        subseparator = subInput.IndexOf("/", StringComparison.Ordinal);
                        if (subseparator < 0)
                        { // Did not recurse into subub-element
                            switch (subInput)
                            {
                                case "MiningModel":
                                    return typeof(MiningModel);
                            }
                        }
                        else
                        {
                            subelement = subInput.Substring(0, subseparator);
                            subInput = subInput.Substring(subseparator+1);
                            switch (subelement)
                            {
                                case "MiningModel":
                                    return MiningModel.GetReflectionInfoFromXmlParsePath(subInput);
                            }
                        }
                        break;
                    // Same rule for permissions, whose item segment is
                    // "MiningStructurePermission", not the collection name in singular.
                    case "MiningStructurePermissions":
                        subseparator = subInput.IndexOf("/", StringComparison.Ordinal);
                        if (subseparator < 0)
                        { // Did not recurse into subub-element
                            switch (subInput)
                            {
                                case "MiningStructurePermission":
                                    return typeof(DataMiningPermission);
                            }
                        }
                        else
                        {
                            subelement = subInput.Substring(0, subseparator);
                            subInput = subInput.Substring(subseparator+1);
                            switch (subelement)
                            {
                                case "MiningStructurePermission":
                                    return DataMiningPermission.GetReflectionInfoFromXmlParsePath(subInput);
                            }
                        }
                        break;
                }
            }
            // Unmatched paths are passed to NamedItem with the "Biml/" prefix already removed.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Always returns a new, empty list.
            var propertyList = new List<System.Reflection.PropertyInfo>();
            return propertyList;
        }

        /// <exclude />
        public override bool StructureEquals(object value)
        {
            // Any object that is not a MiningStructure, including null, compares unequal;
            // otherwise the typed comparison runs.
            var comparison = value as MiningStructure;
            return comparison != null && StructureEquals(comparison);
        }

        /// <exclude />
        private bool StructureEquals(MiningStructure value)
        {
            // Compares structure rather than identity: base members first, then each property in
            // declaration order, returning false at the first difference.
            if (!base.StructureEquals(value))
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
            // References that are equal under != need no deeper check. Otherwise this node's
            // Source must be non-null and report structural equality with the other's, so a null
            // Source against a non-null one is unequal.
            if (Source != value.Source)
            {
                if (Source == null || Source.StructureEquals(value.Source) == false)
                {
                    return false;
                }
            }
            // Collections must match in length and, position by position, either hold the same
            // reference or compare structurally equal, so order matters. For example, [A, B]
            // against [A, B2], where B2 is a structural copy of B, is equal, while [B, A] against
            // [A, B] is not unless A and B are structurally equal to each other.
            if (Columns.Count != value.Columns.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i] != value.Columns[i])
                    {
                        if (Columns[i] == null || Columns[i].StructureEquals(value.Columns[i]) == false)
                        {
                            return false;
                        }
                    }
                }
            }
            // Models are compared with the same length check and positional rule.
            if (MiningModels.Count != value.MiningModels.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < MiningModels.Count; i++)
                {
                    if (MiningModels[i] != value.MiningModels[i])
                    {
                        if (MiningModels[i] == null || MiningModels[i].StructureEquals(value.MiningModels[i]) == false)
                        {
                            return false;
                        }
                    }
                }
            }
            if (Language != value.Language)
            {
                return false;
            }
            // String != is ordinal and case-sensitive, so collations that differ only in case are
            // unequal.
            if (Collation != value.Collation)
            {
                return false;
            }
            if (HoldoutMaxPercent != value.HoldoutMaxPercent)
            {
                return false;
            }
            if (HoldoutMaxCases != value.HoldoutMaxCases)
            {
                return false;
            }
            if (HoldoutSeed != value.HoldoutSeed)
            {
                return false;
            }
            // Permissions are compared last, with the same length check and positional rule.
            if (MiningStructurePermissions.Count != value.MiningStructurePermissions.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < MiningStructurePermissions.Count; i++)
                {
                    if (MiningStructurePermissions[i] != value.MiningStructurePermissions[i])
                    {
                        if (MiningStructurePermissions[i] == null || MiningStructurePermissions[i].StructureEquals(value.MiningStructurePermissions[i]) == false)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <exclude />
        public static string FriendlyTypeNameStatic
        {
            // Constant name shared by the instance FriendlyTypeName and by callers that have only
            // the type.
            get { return "MiningStructure"; }
        }

        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <exclude />
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers reference tuples from NamedItem, then recursively from Source and from every
            // child of each collection, in that order. Duplicates are kept.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> list = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            list.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (Source != null)
            {
                list.AddRange(Source.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var loop in Columns)
            {
                list.AddRange(loop.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var loop in MiningModels)
            {
                list.AddRange(loop.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var loop in MiningStructurePermissions)
            {
                list.AddRange(loop.GetAllItemsReferencedByDefinedSuccessors());
            }
            return list;
        }
        #endregion

        #region IRootItem Members

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Type TierFilteredRootItemType
        {
            // Null: this root item exposes no tier-filtered item type.
            get { return null; }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AddRootNode(IFrameworkItem frameworkItem)
        {
            // Routes an item into the collection that matches its runtime type, testing columns,
            // then models, then permissions. An item of any other type, or null, is ignored
            // without an error.
            var item_Columns = frameworkItem as MiningStructureColumn;
            var item_MiningModels = frameworkItem as MiningModel;
            var item_MiningStructurePermissions = frameworkItem as DataMiningPermission;
            if (item_Columns != null)
            {
                Columns.Add(item_Columns);
                return;
            }
            else if (item_MiningModels != null)
            {
                MiningModels.Add(item_MiningModels);
                return;
            }
            else if (item_MiningStructurePermissions != null)
            {
                MiningStructurePermissions.Add(item_MiningStructurePermissions);
                return;
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool RemoveRootNode(IFrameworkItem frameworkItem)
        {
            // Removes the item from the collection that matches its type and returns that
            // collection's result; items of other types, and null, give false.
            var item_Columns = frameworkItem as MiningStructureColumn;
            if (item_Columns != null)
            {
                return Columns.Remove(item_Columns);
            }
            var item_MiningModels = frameworkItem as MiningModel;
            if (item_MiningModels != null)
            {
                return MiningModels.Remove(item_MiningModels);
            }
            var item_MiningStructurePermissions = frameworkItem as DataMiningPermission;
            if (item_MiningStructurePermissions != null)
            {
                return MiningStructurePermissions.Remove(item_MiningStructurePermissions);
            }
            return false;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollection(object collection)
        {
            // Reference comparison: only these exact collection instances qualify, not other
            // collections holding the same items.
            return collection == Columns || collection == MiningModels || collection == MiningStructurePermissions;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsRootCollectionObjectType(Type type)
        {
            // IsAssignableFrom also accepts subclasses of the three item types.
            return typeof(MiningStructureColumn).IsAssignableFrom(type) || typeof(MiningModel).IsAssignableFrom(type) || typeof(DataMiningPermission).IsAssignableFrom(type);
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
        {
            // An item counts as a root collection object exactly when its type yields a collection
            // name.
            return GetRootCollectionName(frameworkItem) != null;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(IFrameworkItem frameworkItem)
        {
            // Runtime type test with as, so instances of subclasses map to their base type's
            // collection name.
            var item_Columns = frameworkItem as MiningStructureColumn;
            if (item_Columns != null)
            {
                return "Columns";
            }
            var item_MiningModels = frameworkItem as MiningModel;
            if (item_MiningModels != null)
            {
                return "MiningModels";
            }
            var item_MiningStructurePermissions = frameworkItem as DataMiningPermission;
            if (item_MiningStructurePermissions != null)
            {
                return "MiningStructurePermissions";
            }
            return null;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(Type type)
        {
            // Exact type equality: unlike the instance overload and IsRootCollectionObjectType, a
            // subclass of an item type returns null here.
            if (type == typeof(MiningStructureColumn))
            {
                return "Columns";
            }
            if (type == typeof(MiningModel))
            {
                return "MiningModels";
            }
            if (type == typeof(DataMiningPermission))
            {
                return "MiningStructurePermissions";
            }
            return null;
        }

        /// <exclude/>
        public Type GetRootItemType(string collectionName, string elementName)
        {
            // Looks up the item type from the wrapper collection name and the item element name
            // together, so a mismatched pair such as ("Columns", "MiningModel") returns null.
            switch (collectionName)
            {
                case "Columns":
                    switch (elementName)
                    {
                        case "Column":
                            return typeof(MiningStructureColumn);
                    }
                    break;
                case "MiningModels":
                    switch (elementName)
                    {
                        case "MiningModel":
                            return typeof(MiningModel);
                    }
                    break;
                case "MiningStructurePermissions":
                    switch (elementName)
                    {
                        case "MiningStructurePermission":
                            return typeof(DataMiningPermission);
                    }
                    break;
            }
            return null;
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string RootItemXsdName
        {
            get
            {
                // Fixed schema name for this node, the same string GetSchemaLocalName returns for
                // an unbound node.
                return "MiningStructure";
            }
        }

        #endregion

        #region IFriendlyTypeName Members

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static string ResolveFriendlyTypeName(string friendlyTypeName)
        {
            // Maps a short friendly name to a full type name from the shared table, or returns the
            // input unchanged when it has no entry. For example, "MiningModelPermission" resolves
            // to the DataMiningPermission type name, and an unknown name comes back as given. A
            // null argument makes TryGetValue throw ArgumentNullException.
            string resolvedValue;
            if (_friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out resolvedValue))
            {
                return resolvedValue;
            }
            else
            {
                return friendlyTypeName;
            }
        }


        /// <summary>
        /// Shared static lookup from friendly names to full type names, including some that map to
        /// a class with a different name, such as "DataModel" to DataItem. Keys are compared
        /// case-sensitively by the default string comparer.
        /// </summary>
        private static Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string> 
                { 
                    { "AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode" }, 
                    { "NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem" }, 
                    { "Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube" }, 
                    { "CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension" }, 
                    { "Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective" }, 
                    { "MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup" }, 
                    { "Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure" }, 
                    { "MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript" }, 
                    { "Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi" }, 
                    { "Action", "Ixvatro.Biml.SsasEmitter.Model.Action" }, 
                    { "StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction" }, 
                    { "DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction" }, 
                    { "ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction" }, 
                    { "Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension" }, 
                    { "Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute" }, 
                    { "Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy" }, 
                    { "HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel" }, 
                    { "Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition" }, 
                    { "AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign" }, 
                    { "Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation" }, 
                    { "NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission" }, 
                    { "DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission" }, 
                    { "CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission" }, 
                    { "DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission" }, 
                    { "DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission" }, 
                    { "DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource" }, 
                    { "Role", "Ixvatro.Biml.SsasEmitter.Model.Role" }, 
                    { "MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure" }, 
                    { "MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel" }, 
                    { "MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn" }, 
                    { "MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn" }, 
                    { "MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission" }, 
                    { "Database", "Ixvatro.Biml.SsasEmitter.Model.Database" }, 
                    { "DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView" }, 
                    { "Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation" }, 
                    { "AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation" }, 
                    { "CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute" }, 
                    { "CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy" }, 
                    { "PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension" }, 
                    { "PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup" }, 
                    { "PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure" }, 
                    { "PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation" }, 
                    { "PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi" }, 
                    { "PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction" }, 
                    { "DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference" }, 
                    { "CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource" }, 
                    { "DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding" }, 
                    { "MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding" }, 
                    { "CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding" }, 
                    { "ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding" }, 
                    { "RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding" }, 
                    { "CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding" }, 
                    { "MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension" }, 
                    { "MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension" }, 
                    { "MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension" }, 
                    { "MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension" }, 
                    { "MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension" }, 
                    { "MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension" }, 
                    { "MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand" }, 
                    { "MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty" }, 
                    { "ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration" }, 
                    { "AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship" }, 
                    { "ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching" }, 
                    { "ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter" }, 
                    { "PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource" }, 
                    { "QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource" }, 
                    { "DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource" }, 
                    { "DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource" }, 
                    { "AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension" }, 
                    { "AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute" }, 
                    { "AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension" }, 
                    { "AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute" }, 
                    { "AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission" }, 
                    { "CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission" }, 
                    { "ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo" }, 
                    { "RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember" }, 
                    { "ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource" }, 
                    { "TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource" }, 
                    { "QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource" }, 
                    { "IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource" }, 
                    { "ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification" }, 
                    { "ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification" }, 
                    { "ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification" }, 
                    { "DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag" }, 
                    { "DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn" }, 
                    { "MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters" }, 
                    { "MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter" }, 
                    { "MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue" }, 
                    { "MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute" }, 
                    { "MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition" }, 
                    { "CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition" }, 
                    { "PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute" }, 
                    { "PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy" }, 
                    { "DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem" }, 
                    { "CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission" } 
                };

        /// <exclude/>
        public static Dictionary<string, string> GetFriendlyTypeNames()
        {
            // Returns the shared dictionary itself, so a caller that edits it changes what
            // ResolveFriendlyTypeName returns for every caller.
            return _friendlyTypeNameMapping;
        }


        #endregion

        #region INativeParseElements Members

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Parse(ParserContext context)
        {
            // Parses only when the context targets this node. A context built for any other item
            // is ignored, and otherwise the element-level Parse overload receives the context's
            // XElement.
            if (context.FrameworkItem != this) { return; }
            Parse(context.XElement, context);
        }

        /// <exclude/>
        protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
        {
            // Each child element is matched by local name in the language's default XML namespace.
            // An element in any other namespace, or with an unknown name, goes to NamedItem at the
            // end.
            if (child.Name == System.Xml.Linq.XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The element's text becomes the collation as it is, so an empty element sets an
                // empty, non-null string. The two annotations link the XML element back to this
                // node and to the property name.
                Collation = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Collation");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("Columns", context.LanguageSettings.DefaultXmlNamespace))
            {
                // index counts only Column elements, so other elements inside the wrapper are
                // skipped without using an index. The index records each column's position in the
                // XML mapping.
                int index = 0;
                foreach (var elm in child.Elements())
                {
                    if (elm.Name == System.Xml.Linq.XName.Get("Column", context.LanguageSettings.DefaultXmlNamespace))
                    { 
                        // Each column is fully set up and parsed from its own sub-context before
                        // it is added, so the collection handlers receive a populated item.
                        var node = new MiningStructureColumn(this);
                        node.BimlFile = context.BimlFile;
                		node.XmlMapping.Index = index++;
                		node.XmlMapping.PropertyName = "Columns";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        // The incremental change-tracking switch is copied from the language
                        // settings onto each child.
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(elm, node);
                        node.ParseInto(newContext);
                        Columns.Add(node);
                    }
                }
            }
            else if (child.Name == System.Xml.Linq.XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime value;
                // Unparseable text leaves CreatedTimestamp unchanged without an error, but the
                // element is still annotated. DateTime.TryParse uses the current culture.
                if (DateTime.TryParse(child.Value, out value))
                {
                    CreatedTimestamp = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("CreatedTimestamp");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("HoldoutMaxCases", context.LanguageSettings.DefaultXmlNamespace))
            {
                int value;
                // int.TryParse uses the current culture; text such as "1e3", or a number outside
                // the int range, fails and the property keeps its previous value.
                if (int.TryParse(child.Value, out value))
                {
                    HoldoutMaxCases = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("HoldoutMaxCases");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("HoldoutMaxPercent", context.LanguageSettings.DefaultXmlNamespace))
            {
                int value;
                // Same rule for the percentage: invalid text is ignored and the element is still
                // annotated.
                if (int.TryParse(child.Value, out value))
                {
                    HoldoutMaxPercent = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("HoldoutMaxPercent");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("HoldoutSeed", context.LanguageSettings.DefaultXmlNamespace))
            {
                int value;
                if (int.TryParse(child.Value, out value))
                {
                    HoldoutSeed = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("HoldoutSeed");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("Language", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Enum names match case-insensitively, and numeric text is also accepted by
                    // Enum.Parse. Any parse failure is swallowed and the property keeps its
                    // previous value.
                    Language value = (Language) System.Enum.Parse(typeof(Language), child.Value, true);
                    Language = value;
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Language");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("LastProcessed", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime value;
                // Same TryParse rule as CreatedTimestamp; a failed parse keeps the earlier
                // LastProcessed.
                if (DateTime.TryParse(child.Value, out value))
                {
                    LastProcessed = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastProcessed");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime value;
                if (DateTime.TryParse(child.Value, out value))
                {
                    LastSchemaUpdate = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastSchemaUpdate");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("MiningModels", context.LanguageSettings.DefaultXmlNamespace))
            {
                int index = 0;
                foreach (var elm in child.Elements())
                {
                    if (elm.Name == System.Xml.Linq.XName.Get("MiningModel", context.LanguageSettings.DefaultXmlNamespace))
                    { 
                        // Models are built like columns: mapping, file and tracking switch set,
                        // parsed from a sub-context, then added.
                        var node = new MiningModel(this);
                        node.BimlFile = context.BimlFile;
                		node.XmlMapping.Index = index++;
                		node.XmlMapping.PropertyName = "MiningModels";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(elm, node);
                        node.ParseInto(newContext);
                        MiningModels.Add(node);
                    }
                }
            }
            else if (child.Name == System.Xml.Linq.XName.Get("MiningStructurePermissions", context.LanguageSettings.DefaultXmlNamespace))
            {
                int index = 0;
                foreach (var elm in child.Elements())
                {
                    if (elm.Name == System.Xml.Linq.XName.Get("MiningStructurePermission", context.LanguageSettings.DefaultXmlNamespace))
                    { 
                        // Permissions follow the same steps; the item element is
                        // MiningStructurePermission and the node type is DataMiningPermission.
                        var node = new DataMiningPermission(this);
                        node.BimlFile = context.BimlFile;
                		node.XmlMapping.Index = index++;
                		node.XmlMapping.PropertyName = "MiningStructurePermissions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(elm, node);
                        node.ParseInto(newContext);
                        MiningStructurePermissions.Add(node);
                    }
                }
            }
            else if (child.Name == System.Xml.Linq.XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Source is parsed from the child element itself, with no wrapper, and a repeated
                // Source element replaces the earlier one through the setter. Unlike scalar
                // children it gets no annotations here.
                var node = new DataSourceReference(this);
                node.BimlFile = context.BimlFile;
                node.XmlMapping.PropertyName = "Source";
                node.XmlMapping.FlowFile = context.BimlFile;
                node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				var newContext = context.CreateSubContext(child, node);
                node.ParseInto(newContext);
                Source = node;
            }
            else if (child.Name == System.Xml.Linq.XName.Get("State", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Same case-insensitive enum parsing as Language, with failures swallowed.
                    CubeState value = (CubeState) System.Enum.Parse(typeof(CubeState), child.Value, true);
                    State = value;
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("State");
            }
            else
            {
                // Elements not handled above, including those in another namespace, are passed to
                // NamedItem.
                base.ParseChild(child, context);
            }
		}
		#endregion
		#region Default Value Support

		/// <exclude />
		public static DateTime CreatedTimestampDefaultValue
		{
			get
			{
				// The timestamp defaults equal the fields' initial value, so an unset timestamp
				// matches its reported default.
				return default(DateTime);
			}
		}

		/// <exclude />
		public static DateTime LastSchemaUpdateDefaultValue
		{
			get
			{
				return default(DateTime);
			}
		}

		/// <exclude />
		public static DateTime LastProcessedDefaultValue
		{
			get
			{
				return default(DateTime);
			}
		}

		/// <exclude />
		public static CubeState StateDefaultValue
		{
			get
			{
				// The reported default for State is the Unprocessed member, given here
				// independently of the field's initial default(CubeState).
				return CubeState.Unprocessed;
			}
		}

		/// <exclude />
		public static Language LanguageDefaultValue
		{
			get
			{
				// The reported default for Language is a named member, given here independently of
				// the field's initial default(Language).
				return Language.Lcid1078;
			}
		}

		/// <exclude />
		public static string CollationDefaultValue
		{
			get
			{
				return null;
			}
		}

		/// <exclude />
		public static int HoldoutMaxPercentDefaultValue
		{
			get
			{
				return 0;
			}
		}

		/// <exclude />
		public static int HoldoutMaxCasesDefaultValue
		{
			get
			{
				return 0;
			}
		}

		/// <exclude />
		public static int HoldoutSeedDefaultValue
		{
			get
			{
				return 0;
			}
		}
		/// <exclude />
		public static object GetDefaultValue(string propertyName)
		{
			// Returns the boxed default for a scalar property name; Source, the collections and
			// any other name go to NamedItem.
			switch (propertyName)
			{
                case "CreatedTimestamp":
					return CreatedTimestampDefaultValue;
				case "LastSchemaUpdate":
					return LastSchemaUpdateDefaultValue;
				case "LastProcessed":
					return LastProcessedDefaultValue;
				case "State":
					return StateDefaultValue;
				case "Language":
					return LanguageDefaultValue;
				case "Collation":
					return CollationDefaultValue;
				case "HoldoutMaxPercent":
					return HoldoutMaxPercentDefaultValue;
				case "HoldoutMaxCases":
					return HoldoutMaxCasesDefaultValue;
				case "HoldoutSeed":
					return HoldoutSeedDefaultValue;
				default:
					return NamedItem.GetDefaultValue(propertyName);
			}
		}

		/// <exclude />
		public static T GetDefaultValue<T>(string propertyName)
		{
			// Unboxing cast: T has to match the boxed type exactly, so
			// GetDefaultValue<int>("HoldoutSeed") works while GetDefaultValue<long>("HoldoutSeed")
			// throws InvalidCastException.
			return (T) GetDefaultValue(propertyName);
		}
		#endregion
		#region Biml Compiler

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the node as one XML element at the given indent: the opening tag with its
            // attributes, an optional default namespace declaration, then either a self-closing
            // end or the child elements and a closing tag. The element name comes from
            // GetSchemaLocalName, so an unbound node is written as MiningStructure.
            string elementName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", elementName);

            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // HasAnyBimlChildNodes decides which form is used. It has to cover the same conditions
            // as GetBimlChildFragment, or the element could close before its children are written.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", elementName);
            }
        }

        /// <exclude />
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Writes the base children first, then each non-empty collection inside its wrapper
            // element one level deeper, then Source at the current level, then the non-default
            // scalars as simple elements in a fixed order.
            bool hadEmitAny = base.GetBimlChildFragment(builder, indentCount);
            if (Columns.Count > 0)
            {
                hadEmitAny = true;
                builder.AppendLine(indentCount, "<Columns>");
                foreach (MiningStructureColumn child in Columns)
                {
                    child.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Columns>");
            }
            if (MiningModels.Count > 0)
            {
                hadEmitAny = true;
                builder.AppendLine(indentCount, "<MiningModels>");
                foreach (MiningModel child in MiningModels)
                {
                    child.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</MiningModels>");
            }
            if (MiningStructurePermissions.Count > 0)
            {
                hadEmitAny = true;
                builder.AppendLine(indentCount, "<MiningStructurePermissions>");
                foreach (DataMiningPermission child in MiningStructurePermissions)
                {
                    child.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</MiningStructurePermissions>");
            }
            // Source writes its own element at this level; passing false keeps the namespace
            // declaration off nested elements.
            if (Source != null)
            {
                hadEmitAny = true;
                Source.GetBimlFragment(builder, indentCount, false);
            }

            hadEmitAny = true;

            // Each scalar is left out while it equals its type default, matching
            // HasAnyBimlChildNodes, and its text is escaped for XML. For example, HoldoutSeed 42
            // becomes <HoldoutSeed>42</HoldoutSeed>, while 0 writes nothing.
            if (CreatedTimestamp != default(DateTime))
            {
                builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", UnencodedXml.EscapeXmlText(CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (LastSchemaUpdate != default(DateTime))
            {
                builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", UnencodedXml.EscapeXmlText(LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (LastProcessed != default(DateTime))
            {
                builder.AppendLine(indentCount, "<LastProcessed>{0}</LastProcessed>", UnencodedXml.EscapeXmlText(LastProcessed.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (State != default(CubeState))
            {
                builder.AppendLine(indentCount, "<State>{0}</State>", UnencodedXml.EscapeXmlText(State.ToString()));
            }
            if (Language != default(Language))
            {
                builder.AppendLine(indentCount, "<Language>{0}</Language>", UnencodedXml.EscapeXmlText(Language.ToString()));
            }
            if (Collation != null)
            {
                builder.AppendLine(indentCount, "<Collation>{0}</Collation>", UnencodedXml.EscapeXmlText(Collation == null ? string.Empty : Collation.ToString()));
            }
            if (HoldoutMaxPercent != default(int))
            {
                builder.AppendLine(indentCount, "<HoldoutMaxPercent>{0}</HoldoutMaxPercent>", UnencodedXml.EscapeXmlText(HoldoutMaxPercent.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (HoldoutMaxCases != default(int))
            {
                builder.AppendLine(indentCount, "<HoldoutMaxCases>{0}</HoldoutMaxCases>", UnencodedXml.EscapeXmlText(HoldoutMaxCases.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (HoldoutSeed != default(int))
            {
                builder.AppendLine(indentCount, "<HoldoutSeed>{0}</HoldoutSeed>", UnencodedXml.EscapeXmlText(HoldoutSeed.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            return hadEmitAny;
        }

        /// <exclude />
        protected override bool HasAnyBimlChildNodes()
        {
            // True when anything at all would be emitted as a child element; each condition here
            // matches a branch in GetBimlChildFragment.
            return
                Columns.Count > 0
                || MiningModels.Count > 0
                || MiningStructurePermissions.Count > 0
                || Source != null
                || CreatedTimestamp != default(DateTime)
                || LastSchemaUpdate != default(DateTime)
                || LastProcessed != default(DateTime)
                || State != default(CubeState)
                || Language != default(Language)
                || Collation != null
                || HoldoutMaxPercent != default(int)
                || HoldoutMaxCases != default(int)
                || HoldoutSeed != default(int)
                || base.HasAnyBimlChildNodes();
        }

		#endregion

        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            // Explicit interface implementation that forwards to NamedItem's
            // ForceNotifyPropertyChanged.
            base.ForceNotifyPropertyChanged(propertyName);
        }
	}
}
