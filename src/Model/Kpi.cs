namespace Ixvatro.Biml.SsasEmitter.Model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.IO;
    using global::System.Reflection;
    using global::System.Runtime.Serialization;
    using global::System.Text;
    using global::System.Xml.Linq;
    using global::System.Collections.ObjectModel;
    using global::System.Collections;
    using global::System.Collections.Specialized;
    using global::System.Security.Permissions;
    using global::Ixvatro.Flow.FlowFramework;
    using global::Ixvatro.Flow.FlowFramework.Engine;
    using global::Ixvatro.Flow.FlowFramework.Engine.Binding;
    using global::Ixvatro.Flow.FlowFramework.Markup;
    using global::Ixvatro.Flow.FlowFramework.Engine.Actions;
    using global::Ixvatro.Utility;
    using global::Ixvatro.Utility.Collections;
    using global::Ixvatro.Utility.ComponentModel;
    using global::Ixvatro.Utility.Files;
    using global::Ixvatro.Utility.Online;
    using global::Ixvatro.Utility.Tuples;
    using global::Ixvatro.Utility.Xml;
    using global::Ixvatro.Flow.FlowFramework.Model;

    /// <summary>Represents a KPI.</summary>
    public class Kpi : NamedItem {
        /// <summary>Collection backing the <see cref="Translations" /> property.</summary>
        private VulcanCollection<Translation> _translations;

        /// <summary>Backing property for the <see cref="DisplayFolder" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _displayFolder;
        /// <summary>Indicates whether the <see cref="DisplayFolder" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isDisplayFolderExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetDisplayFolder;

        /// <summary>Backing property for the <see cref="AssociatedMeasureGroupID" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _associatedMeasureGroupID;
        /// <summary>Indicates whether the <see cref="AssociatedMeasureGroupID" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isAssociatedMeasureGroupIDExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetAssociatedMeasureGroupID;

        /// <summary>Backing property for the <see cref="Value" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _value;
        /// <summary>Indicates whether the <see cref="Value" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isValueExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetValue;

        /// <summary>Backing property for the <see cref="Goal" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _goal;
        /// <summary>Indicates whether the <see cref="Goal" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isGoalExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetGoal;

        /// <summary>Backing property for the <see cref="Status" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _status;
        /// <summary>Indicates whether the <see cref="Status" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isStatusExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetStatus;

        /// <summary>Backing property for the <see cref="Trend" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _trend;
        /// <summary>Indicates whether the <see cref="Trend" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isTrendExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetTrend;

        /// <summary>Backing property for the <see cref="TrendGraphic" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _trendGraphic;
        /// <summary>Indicates whether the <see cref="TrendGraphic" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isTrendGraphicExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetTrendGraphic;

        /// <summary>Backing property for the <see cref="StatusGraphic" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _statusGraphic;
        /// <summary>Indicates whether the <see cref="StatusGraphic" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isStatusGraphicExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetStatusGraphic;

        /// <summary>Backing property for the <see cref="CurrentTimeMember" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _currentTimeMember;
        /// <summary>Indicates whether the <see cref="CurrentTimeMember" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isCurrentTimeMemberExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetCurrentTimeMember;

        /// <summary>Backing property for the <see cref="ParentKpiID" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _parentKpiID;
        /// <summary>Indicates whether the <see cref="ParentKpiID" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isParentKpiIDExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetParentKpiID;

        /// <summary>Backing property for the <see cref="Weight" /> property.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        private string _weight;
        /// <summary>Indicates whether the <see cref="Weight" /> property was explicitly given a value.</summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        private bool _isWeightExplicitlySet;
        /// <summary>We track the number of cases where we set this property. This can be used to determine whether this property was set exactly once, either via an explicit default value or inline, as in cases where it is subsequently overridden by `set` action properties.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int _countSetWeight;
        /// <summary>
        /// Back-end field for IsInBrokenLiveBimlScript. Should only be accessed from the
        /// IsInBrokenLiveBimlScript property.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// Initializes a new instance of the <see cref="Kpi" /> class and populates the field values with the defaults specified by the language.
        /// </summary>
        /// <param name="parentItem">The parent AST node.</param>
        public Kpi(IFrameworkItem parentItem)
            : base(parentItem) {
            // The collection must exist before any property is set or parsed into.
            InitializeAstNode();
        }

        /// <summary>
        /// Localized Translations of this object.
        /// </summary>
        [AstXNameBindingAttribute("Translation", PropertyRole.Value, SchemaType.AttributeAndElement, true )]
        public VulcanCollection<Translation> Translations {
            get {
                // The same collection instance serves for the life of the object; callers change
                // its contents, not the reference.
                return _translations;
            }
        }

        #region Value Properties

        /// <summary>
        /// Display Folder.
        /// </summary>
        [AstXNameBindingAttribute("DisplayFolder", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string DisplayFolder {
            get {
                return _displayFolder;
            }

            set {
                // Writes to a read-only node are dropped without error unless the global override
                // is on. In that case the counter, flag and events below are all skipped.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    // The counter goes up on every accepted write, including one that repeats the
                    // current value, so it counts assignments, not changes. Writing "x" twice
                    // gives a count of 2, while the value changed only once.
                    _countSetDisplayFolder++;
                    // With the change infrastructure off, the value is stored and the explicit
                    // flag is set on a real change, but no change events are raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_displayFolder != value) {
                            // The flag is set here and below but never cleared. Writing back the
                            // default null still leaves the property marked as explicitly set.
                            _isDisplayFolderExplicitlySet = true;
                        }

                        _displayFolder = value;
                        return;
                    }
                
                    if (_displayFolder != value) {
                        // The old value is captured before the overwrite so the change event can
                        // carry both the prior and the new value.
                        string priorValue = _displayFolder;
                        _displayFolder = value;
                        _isDisplayFolderExplicitlySet = true;
                        // The instance change event fires before the notification target is told,
                        // and only when the value actually changed.
                        VulcanOnPropertyChanged(@"DisplayFolder", priorValue, _displayFolder);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"DisplayFolder"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Measure Group Identifier.
        /// </summary>
        [AstXNameBindingAttribute("AssociatedMeasureGroupID", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string AssociatedMeasureGroupID {
            get {
                return _associatedMeasureGroupID;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetAssociatedMeasureGroupID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_associatedMeasureGroupID != value) {
                            _isAssociatedMeasureGroupIDExplicitlySet = true;
                        }

                        _associatedMeasureGroupID = value;
                        return;
                    }
                
                    if (_associatedMeasureGroupID != value) {
                        string priorValue = _associatedMeasureGroupID;
                        _associatedMeasureGroupID = value;
                        _isAssociatedMeasureGroupIDExplicitlySet = true;
                        VulcanOnPropertyChanged(@"AssociatedMeasureGroupID", priorValue, _associatedMeasureGroupID);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"AssociatedMeasureGroupID"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Value.
        /// </summary>
        [AstXNameBindingAttribute("Value", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string Value {
            get {
                return _value;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetValue++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_value != value) {
                            _isValueExplicitlySet = true;
                        }

                        _value = value;
                        return;
                    }
                
                    if (_value != value) {
                        string priorValue = _value;
                        _value = value;
                        _isValueExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Value", priorValue, _value);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Value"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Goal.
        /// </summary>
        [AstXNameBindingAttribute("Goal", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string Goal {
            get {
                return _goal;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetGoal++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_goal != value) {
                            _isGoalExplicitlySet = true;
                        }

                        _goal = value;
                        return;
                    }
                
                    if (_goal != value) {
                        string priorValue = _goal;
                        _goal = value;
                        _isGoalExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Goal", priorValue, _goal);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Goal"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Status.
        /// </summary>
        [AstXNameBindingAttribute("Status", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string Status {
            get {
                return _status;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetStatus++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_status != value) {
                            _isStatusExplicitlySet = true;
                        }

                        _status = value;
                        return;
                    }
                
                    if (_status != value) {
                        string priorValue = _status;
                        _status = value;
                        _isStatusExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Status", priorValue, _status);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Status"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Trend.
        /// </summary>
        [AstXNameBindingAttribute("Trend", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string Trend {
            get {
                return _trend;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetTrend++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_trend != value) {
                            _isTrendExplicitlySet = true;
                        }

                        _trend = value;
                        return;
                    }
                
                    if (_trend != value) {
                        string priorValue = _trend;
                        _trend = value;
                        _isTrendExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Trend", priorValue, _trend);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Trend"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Trend Graphic.
        /// </summary>
        [AstXNameBindingAttribute("TrendGraphic", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string TrendGraphic {
            get {
                return _trendGraphic;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetTrendGraphic++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_trendGraphic != value) {
                            _isTrendGraphicExplicitlySet = true;
                        }

                        _trendGraphic = value;
                        return;
                    }
                
                    if (_trendGraphic != value) {
                        string priorValue = _trendGraphic;
                        _trendGraphic = value;
                        _isTrendGraphicExplicitlySet = true;
                        VulcanOnPropertyChanged(@"TrendGraphic", priorValue, _trendGraphic);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"TrendGraphic"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Status Graphic.
        /// </summary>
        [AstXNameBindingAttribute("StatusGraphic", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string StatusGraphic {
            get {
                return _statusGraphic;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetStatusGraphic++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_statusGraphic != value) {
                            _isStatusGraphicExplicitlySet = true;
                        }

                        _statusGraphic = value;
                        return;
                    }
                
                    if (_statusGraphic != value) {
                        string priorValue = _statusGraphic;
                        _statusGraphic = value;
                        _isStatusGraphicExplicitlySet = true;
                        VulcanOnPropertyChanged(@"StatusGraphic", priorValue, _statusGraphic);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"StatusGraphic"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Current Time Member.
        /// </summary>
        [AstXNameBindingAttribute("CurrentTimeMember", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string CurrentTimeMember {
            get {
                return _currentTimeMember;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetCurrentTimeMember++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_currentTimeMember != value) {
                            _isCurrentTimeMemberExplicitlySet = true;
                        }

                        _currentTimeMember = value;
                        return;
                    }
                
                    if (_currentTimeMember != value) {
                        string priorValue = _currentTimeMember;
                        _currentTimeMember = value;
                        _isCurrentTimeMemberExplicitlySet = true;
                        VulcanOnPropertyChanged(@"CurrentTimeMember", priorValue, _currentTimeMember);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"CurrentTimeMember"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Parent KPI Identifier.
        /// </summary>
        [AstXNameBindingAttribute("ParentKpiID", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string ParentKpiID {
            get {
                return _parentKpiID;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetParentKpiID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_parentKpiID != value) {
                            _isParentKpiIDExplicitlySet = true;
                        }

                        _parentKpiID = value;
                        return;
                    }
                
                    if (_parentKpiID != value) {
                        string priorValue = _parentKpiID;
                        _parentKpiID = value;
                        _isParentKpiIDExplicitlySet = true;
                        VulcanOnPropertyChanged(@"ParentKpiID", priorValue, _parentKpiID);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"ParentKpiID"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Weight.
        /// </summary>
        [AstXNameBindingAttribute("Weight", PropertyRole.Value, SchemaType.AttributeAndElement, false )]
        public string Weight {
            get {
                return _weight;
            }

            set {
                // Same guard, counting, flag and notification rules as DisplayFolder.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly) {
                    _countSetWeight++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if (_weight != value) {
                            _isWeightExplicitlySet = true;
                        }

                        _weight = value;
                        return;
                    }
                
                    if (_weight != value) {
                        string priorValue = _weight;
                        _weight = value;
                        _isWeightExplicitlySet = true;
                        VulcanOnPropertyChanged(@"Weight", priorValue, _weight);
                        if (null != PropertyChangeNotificationTarget) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Weight"));
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the value of the property member with the specified name, using .NET reflection capabilities.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value we wish to determine.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public override object GetPropertyValue(string propertyName) {
            // Names match exactly and case-sensitively. Any other name, inherited properties
            // included, is resolved by the base.
            if (propertyName == "Translations") {
                return Translations;
            }
            
            if (propertyName == "DisplayFolder") {
                return DisplayFolder;
            }
            
            if (propertyName == "AssociatedMeasureGroupID") {
                return AssociatedMeasureGroupID;
            }
            
            if (propertyName == "Value") {
                return Value;
            }
            
            if (propertyName == "Goal") {
                return Goal;
            }
            
            if (propertyName == "Status") {
                return Status;
            }
            
            if (propertyName == "Trend") {
                return Trend;
            }
            
            if (propertyName == "TrendGraphic") {
                return TrendGraphic;
            }
            
            if (propertyName == "StatusGraphic") {
                return StatusGraphic;
            }
            
            if (propertyName == "CurrentTimeMember") {
                return CurrentTimeMember;
            }
            
            if (propertyName == "ParentKpiID") {
                return ParentKpiID;
            }
            
            if (propertyName == "Weight") {
                return Weight;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Handle collection changed events.
        /// </summary>
        /// <param name="sender">The collection that is sending notifications.</param>
        /// <param name="propertyName">Name of the collection property that has been changed.</param>
        /// <param name="e">Event arguments pertaining to the change.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
            // Translations changes are handled here and are then still passed on, so the base sees
            // every collection change, these included.
            if (propertyName == "Translations") {
                _translations_CollectionChanged(sender, e);
            }
            
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// Process collection changed events.
        /// </summary>
        /// <param name="sender">The collection that is sending notifications.</param>
        /// <param name="e">Event arguments pertaining to the change.</param>
        private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Only Add and Replace carry new items. Each one is stamped with the Translations
            // property name, whatever mapping it carried before. Remove and Reset leave item
            // mappings untouched here.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace) {
                // Every new item must be an IFrameworkItem. The typed foreach casts each entry and
                // throws InvalidCastException otherwise.
                foreach (IFrameworkItem item in e.NewItems) {
                    item.XmlMapping.PropertyName = @"Translations";
                }
            }

            // Raised for every action, including Remove and Reset, after the stamping above.
            VulcanOnCollectionPropertyChanged(@"Translations", e);
            
            if (null != PropertyChangeNotificationTarget) {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
            }
        }

        /// <summary>
        /// Copies the contents of the specified <see cref="IFrameworkItem" />.
        /// </summary>
        /// <remarks>Since this is not an interactive language, object copying is not supported.</remarks>
        /// <param name="frameworkItem">The Kpi to copy.</param>
        /// <param name="unboundReferences">Unbound references associated with this text.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // Always throws; copying a Kpi goes through Duplicate and DuplicateInto instead.
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges the contents of the specified <see cref="IFrameworkItem" />.
        /// </summary>
        /// <remarks>Since this is not an interactive language, object merging is not supported.</remarks>
        /// <param name="frameworkItem">The Kpi to merge from.</param>
        /// <param name="unboundReferences">Unbound references associated with this text.</param>
        /// <param name="mergeBoundXObjects">Whether to merge bound XObjects.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // Always throws, whatever the arguments.
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// Get XML for a single property, given an action.
        /// </summary>
        /// <remarks>Since this is not an interactive language, incremental XML emission is not supported.</remarks>
        /// <param name="action">The action whose property value is to be emitted.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            // Always throws, whatever the action.
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Get XML for a single property, given its name and an index.
        /// </summary>
        /// <remarks>Since this is not an interactive language, incremental XML emission is not supported.</remarks>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">Index of the element to retrieve the XML for (if property is a list).</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // Always throws, whatever the name or index.
            throw new NotImplementedException(@"The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Method to handle initializing the nodes that exist in the AstNode.
        /// </summary>
        private void InitializeAstNode() {
            // Created once at construction and never replaced, since Translations has no setter.
            // GetJson, StructureEquals and the Biml emitters read Translations.Count without a
            // null check and depend on this.
            _translations = new VulcanCollection<Translation>() { ParentItem = this, PropertyName = "Translations" };
        }
        /// <summary>
        /// Gets whether this object is in broken XML.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript {
            get {
                return _isInBrokenLiveBimlScript;
            }
            set {
                // Unlike the value properties, this setter ignores the read-only state and keeps
                // no counter or explicit flag. It raises events only on a real change.
                if (_isInBrokenLiveBimlScript != value) {
                    bool priorValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    VulcanOnPropertyChanged(@"IsInBrokenLiveBimlScript", priorValue, _isInBrokenLiveBimlScript);
                    if (null != PropertyChangeNotificationTarget) {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets a <see cref="VulcanCollection{T}"/> containing a strongly typed 
        /// representation of the child items of this object.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            VulcanCollection<IFrameworkItem> astNodes = new VulcanCollection<IFrameworkItem>();
            // Base nodes come first, then translations in collection order.
            astNodes.AddRange(base.DefinedAstNodes());
            
            if (_translations != null) {
                foreach (IFrameworkItem item in Translations) {
                    astNodes.Add(item);
                }
            }
            return astNodes;
        }

        /// <summary>
        /// Gets the element name for the schema element corresponding to this class.
        /// </summary>
        /// <returns>
        /// Local name of element in schema corresponding to this item.
        /// </returns>
        public override string GetSchemaLocalName() {
            // An item mapped under Kpis, or not yet mapped at all, is emitted as a Kpi element.
            // Any other mapping defers to the base.
            if (XmlMapping.PropertyName == @"Kpis" || XmlMapping.PropertyName == null) {
                return @"Kpi";
            }
            
            return base.GetSchemaLocalName();
            
        }

        /// <summary>
        /// Gets the scope boundaries relevant for binding computations 
        /// in a given language. Language designers should take care to override
        /// this method appropriately.
        /// </summary>
        /// <returns>
        /// An IEnumerable of the language-relevant scope boundaries.
        /// </returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // Only this node's own boundary is reported.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// Clone the current object, being sure to clone object's children, such as collections, links, lineageitems, etc.
        /// If cloneBoundXObjects is true, bound XObjects will be cloned (if declared in the object's language).
        /// </summary>
        public override IFrameworkItem Duplicate() {
            // Keeps the current parent and starts a fresh mapping through the overloads below.
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Clone the current object, being sure to clone object's children, such as collections, links, lineageitems, etc.
        /// If cloneBoundXObjects is true, bound XObjects will be cloned (if declared in the object's language).
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Clone the current object, being sure to clone object's children, such as collections, links, lineageitems, etc.
        /// If cloneBoundXObjects is true, bound XObjects will be cloned (if declared in the object's language).
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            // A fresh mapping means nothing from an earlier duplication is reused.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Clone the current object, being sure to clone object's children, such as collections, links, lineageitems, etc.
        /// If cloneBoundXObjects is true, bound XObjects will be cloned (if declared in the object's language).
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // This call must leave entries in duplicateMapping for this node and for every
            // translation. The lookups here and in DuplicateInto use the dictionary indexer, which
            // throws KeyNotFoundException for a missing key.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            // Returns the entry the mapping holds for this node, which is the target just filled
            // in.
            return duplicateMapping[this];
        }

        /// <summary>
        /// Clone the current object's properties, using copy semantics. Be sure to clone object's
        /// children, such as collections, links, lineageitems, etc.
        /// If cloneBoundXObjects is true, bound XObjects will be cloned (if declared in the object's language).
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // A null target, or one not assignable to Kpi, raises ArgumentException. Subclasses of
            // Kpi are accepted.
            if (null == targetItem || !typeof(Kpi).IsAssignableFrom(targetItem.GetType())) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var item = (Kpi) targetItem;

            // Each duplicated translation is added to the target's collection, and so has its
            // mapping stamped, before its own contents are copied into it.
            foreach (Translation translation in Translations) {
                var newItem = duplicateMapping[translation];
                item.Translations.Add((Translation) newItem);
                translation.DuplicateInto(newItem, duplicateMapping);
            }
            // Values go through the target's setters. A read-only target ignores them, and every
            // write raises its counter. The explicit flags and change events follow only where the
            // value differs from the target's current one.
            item.DisplayFolder = DisplayFolder;
            item.AssociatedMeasureGroupID = AssociatedMeasureGroupID;
            item.Value = Value;
            item.Goal = Goal;
            item.Status = Status;
            item.Trend = Trend;
            item.TrendGraphic = TrendGraphic;
            item.StatusGraphic = StatusGraphic;
            item.CurrentTimeMember = CurrentTimeMember;
            item.ParentKpiID = ParentKpiID;
            item.Weight = Weight;
        }

        /// <summary>
        /// Clone the current object, but leave the children uninitialized.
        /// </summary>
        /// <param name="parentItem">New parent of duplicate item.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Only the XML mapping names are carried over. Property values and translations stay
            // at their defaults for DuplicateInto to fill.
            return new Kpi(parentItem) {
                XmlMapping = {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName
                }
            };
        }

        /// <summary>
        /// Dumps this instance to JSON.
        /// </summary>
        /// <param name="builder">The string builder containing the JSON dump.</param>
        /// <param name="includeLeadingComma">Indicates whether we are in mid-stream and should we output a leading comma for the current output.</param>
        /// <param name="includeGuid">Indicates whether we should include the GUID in the current output.</param>
        /// <param name="includeScopedName">Indicates whether we should include the scoped name in the current output.</param>
        /// <param name="camelCaseNames">Indicates whether we should include the a camelCase name in the current output.</param>
        /// <param name="includeObjectType">Indicates whether we should include the type of object in the current output.</param>
        /// <param name="includeDefaultValues">Indicates whether we should include properties with a value equal to that specified by the language as the default value.</param>
        /// <param name="includeNullValues">Indicates whether we should include properties that are null.</param>
        /// <param name="includeEmptyCollections">Indicates whether we should include properties that are empty collections.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // includeLeadingComma is passed by reference. Once the base or any property has
            // written output, every later entry starts with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // An empty Translations is written as an empty array only when includeEmptyCollections
            // is set; otherwise the key is omitted.
            if (includeEmptyCollections || Translations.Count > 0) {
                builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"translations" : @"Translations");
                builder.AppendLine();
                includeLeadingComma = true;
                // The list starts without a leading comma because it is the first thing inside the
                // array.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
                builder.AppendLine(@"]");
            }
            
            // A null value is written as JSON null only when includeNullValues is set;
            // includeDefaultValues is not consulted here. Non-null values are escaped and quoted:
            // Goal "42" with camelCaseNames, after an earlier entry, gives ,"goal": "42".
            if (DisplayFolder != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"displayFolder" : @"DisplayFolder", DisplayFolder == null ? @"null" : "\"" + (DisplayFolder.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (AssociatedMeasureGroupID != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"associatedMeasureGroupID" : @"AssociatedMeasureGroupID", AssociatedMeasureGroupID == null ? @"null" : "\"" + (AssociatedMeasureGroupID.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (Value != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"value" : @"Value", Value == null ? @"null" : "\"" + (Value.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (Goal != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"goal" : @"Goal", Goal == null ? @"null" : "\"" + (Goal.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (Status != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"status" : @"Status", Status == null ? @"null" : "\"" + (Status.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (Trend != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"trend" : @"Trend", Trend == null ? @"null" : "\"" + (Trend.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (TrendGraphic != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"trendGraphic" : @"TrendGraphic", TrendGraphic == null ? @"null" : "\"" + (TrendGraphic.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (StatusGraphic != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"statusGraphic" : @"StatusGraphic", StatusGraphic == null ? @"null" : "\"" + (StatusGraphic.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (CurrentTimeMember != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"currentTimeMember" : @"CurrentTimeMember", CurrentTimeMember == null ? @"null" : "\"" + (CurrentTimeMember.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (ParentKpiID != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"parentKpiID" : @"ParentKpiID", ParentKpiID == null ? @"null" : "\"" + (ParentKpiID.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (Weight != null  || includeNullValues) {
                builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"weight" : @"Weight", Weight == null ? @"null" : "\"" + (Weight.ToString()).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Gets reflection information for member having the provided child path.
        /// </summary>
        /// <remarks>Use this method to avoid brittle code that would otherwise result from using string based reflection APIs.</remarks>
        /// <param name="input">The name of the member whose reflection information is to be returned.</param>
        /// <returns>Reflection information for the speficied member.</returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // The path is split at the first slash. "Translations/Translation/Name" yields
            // "Translations", then "Translation", and "Name" is resolved by Translation. A null
            // input throws from IndexOf.
            int index = input.IndexOf("/", StringComparison.Ordinal);
            if (index < 0) {
                if (input == @"Translations") {
                    return typeof(Kpi).GetProperty("Translations");
                }
                
                if (input == @"DisplayFolder") {
                    return typeof(Kpi).GetProperty("DisplayFolder");
                }
                
                if (input == @"AssociatedMeasureGroupID") {
                    return typeof(Kpi).GetProperty("AssociatedMeasureGroupID");
                }
                
                if (input == @"Value") {
                    return typeof(Kpi).GetProperty("Value");
                }
                
                if (input == @"Goal") {
                    return typeof(Kpi).GetProperty("Goal");
                }
                
                if (input == @"Status") {
                    return typeof(Kpi).GetProperty("Status");
                }
                
                if (input == @"Trend") {
                    return typeof(Kpi).GetProperty("Trend");
                }
                
                if (input == @"TrendGraphic") {
                    return typeof(Kpi).GetProperty("TrendGraphic");
                }
                
                if (input == @"StatusGraphic") {
                    return typeof(Kpi).GetProperty("StatusGraphic");
                }
                
                if (input == @"CurrentTimeMember") {
                    return typeof(Kpi).GetProperty("CurrentTimeMember");
                }
                
                if (input == @"ParentKpiID") {
                    return typeof(Kpi).GetProperty("ParentKpiID");
                }
                
                if (input == @"Weight") {
                    return typeof(Kpi).GetProperty("Weight");
                }
            
            } else {
                string currentPath = input.Substring(0, index);
                string remainingInput = input.Substring(index + 1);
                
                if (currentPath == @"Translations") {
                    int innerIndex = remainingInput.IndexOf("/", StringComparison.Ordinal);
                    if (innerIndex < 0) {
                        // "Translations/Translation" resolves to the Translation type itself,
                        // which as a Type also implements ICustomAttributeProvider.
                        if (remainingInput == @"Translation") {
                            return typeof(Translation);
                        }
                    } else {
                        currentPath = remainingInput.Substring(0, innerIndex);
                        remainingInput = remainingInput.Substring(innerIndex + 1);
                        if (currentPath == @"Translation") {
                            return Translation.GetReflectionInfoFromXmlParsePath(remainingInput);
                        }
                    }
                }
            }

            // Every unmatched path, whether an unknown top-level name or an unmatched nested one,
            // is resolved by NamedItem.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Gets properties that can point to instances of this type.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // Cube.Kpis is the only property listed as holding Kpi instances.
            return new List<PropertyInfo>() {
                typeof(Cube).GetProperty("Kpis")
            };
        }

        /// <summary>
        /// Indicates whether the child elements of this language object have the same structure as the language object being compared to.
        /// </summary>
        /// <param name="value">The object we are comparing against.</param>
        /// <returns>
        /// true if the two objects have identical structure, false otherwise.
        /// </returns>
        public override bool StructureEquals(object value) {
            Kpi kpiValue = value as Kpi;
        
            // Null and non-Kpi values compare unequal.
            return null != kpiValue && StructureEquals(kpiValue);
        }

        /// <summary>
        /// Indicates whether the child elements of this language object have the same structure as the language object being compared to.
        /// </summary>
        /// <param name="value">The language object we are comparing against.</param>
        /// <returns>
        /// true if the two language objects have identical structure, false otherwise.
        /// </returns>
        private bool StructureEquals(Kpi value) {
            // Inherited state is compared first; if it differs, no Kpi member is examined.
            if (!base.StructureEquals(value)) {
                return false;
            }

            // A count mismatch returns before any element is touched. This also keeps the indexed
            // loop below within the range of value.Translations.
            if (Translations.Count != value.Translations.Count) {
                return false;
            }
            
            for (int i = 0; i < Translations.Count; i++) {
                // Pairs that pass the != test are taken as equal without a deep comparison.
                // Otherwise a null entry on this side fails at once, and a non-null one must match
                // structurally. The walk is by index, so the same translations in a different
                // order compare unequal.
                if (Translations[i] != value.Translations[i]) {
                    if (Translations[i] == null || !Translations[i].StructureEquals(value.Translations[i])) {
                        return false;
                    }
                }
            }

            // The string comparisons below are ordinal and case-sensitive, and null differs from
            // an empty string. A property parsed from an empty element therefore does not equal
            // one that was never set.
            if (DisplayFolder != value.DisplayFolder) {
                return false;
            }

            if (AssociatedMeasureGroupID != value.AssociatedMeasureGroupID) {
                return false;
            }

            if (Value != value.Value) {
                return false;
            }

            if (Goal != value.Goal) {
                return false;
            }

            if (Status != value.Status) {
                return false;
            }

            if (Trend != value.Trend) {
                return false;
            }

            if (TrendGraphic != value.TrendGraphic) {
                return false;
            }

            if (StatusGraphic != value.StatusGraphic) {
                return false;
            }

            if (CurrentTimeMember != value.CurrentTimeMember) {
                return false;
            }

            if (ParentKpiID != value.ParentKpiID) {
                return false;
            }

            if (Weight != value.Weight) {
                return false;
            }

            return true;
        }

        /// <summary>Indicates a readable name you can use when presenting and working with this type in designers tools and wizards.</summary>
        public static string FriendlyTypeNameStatic {
            get {
                return @"Kpi";
            }
        }

        /// <summary>Indicates a readable name you can use when presenting and working with this type in designers tools and wizards.</summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ), Browsable(false) ]
        public override string FriendlyTypeName {
            get {
                // Same value as FriendlyTypeNameStatic, which is available without an instance.
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Gets all item references whose referenced item is a member of the current instance's defined successors.
        /// </summary>
        /// <returns>Currently defined item references that reference a child item in the scope of the current object.</returns>
        [ SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity") ]
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemTuples = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            
            // Base references come first, then each translation's in collection order; duplicates
            // are not removed.
            itemTuples.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Translation item in Translations) {
                itemTuples.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            
            return itemTuples;
        }

        /// <summary>
        /// Parse a child node of this XML element.
        /// </summary>
        /// <param name="child">A child element of this XML element.</param>
        /// <param name="context">Parser context to use during parsing, which contains the language settings, parse source....</param>
        protected override void ParseChild(XElement child, ParserContext context) {
            // Each recognized element goes through the public setter, so the read-only guard, set
            // counters and change events all apply during parsing. child.Value is the element's
            // text: an empty element yields an empty string, not null, so it is still emitted
            // later.
            if (child.Name == XName.Get(@"AssociatedMeasureGroupID", context.LanguageSettings.DefaultXmlNamespace)) {
                AssociatedMeasureGroupID = child.Value;
                
                // The element is annotated with this node and then with the property name. This
                // links the source XML back to the value it produced.
                child.AddAnnotation(this);
                child.AddAnnotation("AssociatedMeasureGroupID");
                
            } else if (child.Name == XName.Get(@"CurrentTimeMember", context.LanguageSettings.DefaultXmlNamespace)) {
                CurrentTimeMember = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("CurrentTimeMember");
                
            } else if (child.Name == XName.Get(@"DisplayFolder", context.LanguageSettings.DefaultXmlNamespace)) {
                DisplayFolder = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("DisplayFolder");
                
            } else if (child.Name == XName.Get(@"Goal", context.LanguageSettings.DefaultXmlNamespace)) {
                Goal = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("Goal");
                
            } else if (child.Name == XName.Get(@"ParentKpiID", context.LanguageSettings.DefaultXmlNamespace)) {
                ParentKpiID = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("ParentKpiID");
                
            } else if (child.Name == XName.Get(@"Status", context.LanguageSettings.DefaultXmlNamespace)) {
                Status = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("Status");
                
            } else if (child.Name == XName.Get(@"StatusGraphic", context.LanguageSettings.DefaultXmlNamespace)) {
                StatusGraphic = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("StatusGraphic");
                
            } else if (child.Name == XName.Get(@"Translations", context.LanguageSettings.DefaultXmlNamespace)) {
                // The index counts only Translation elements, so other child elements leave no
                // gaps.
                int index = 0;
                
                foreach (var translationsSubElement in child.Elements()) {
                    // Child elements of any other name are skipped without error and never reach
                    // the base parser.
                    if (translationsSubElement.Name == XName.Get(@"Translation", context.LanguageSettings.DefaultXmlNamespace)) {
                        // The husk gets its file, position and tracking setting before parsing, so
                        // ParseInto already sees them. It is added to the collection only after
                        // parsing completes.
                        var translationsHusk = new Translation(this);
                        translationsHusk.BimlFile = context.BimlFile;
                        translationsHusk.XmlMapping.Index = index++;
                        translationsHusk.XmlMapping.PropertyName = @"Translations";
                        translationsHusk.XmlMapping.FlowFile = context.BimlFile;
                        translationsHusk.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext innerContext = context.CreateSubContext(translationsSubElement, translationsHusk);
                        translationsHusk.ParseInto(innerContext);

                        Translations.Add(translationsHusk);
                    }
                }
            } else if (child.Name == XName.Get(@"Trend", context.LanguageSettings.DefaultXmlNamespace)) {
                Trend = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("Trend");
                
            } else if (child.Name == XName.Get(@"TrendGraphic", context.LanguageSettings.DefaultXmlNamespace)) {
                TrendGraphic = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("TrendGraphic");
                
            } else if (child.Name == XName.Get(@"Value", context.LanguageSettings.DefaultXmlNamespace)) {
                Value = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("Value");
                
            } else if (child.Name == XName.Get(@"Weight", context.LanguageSettings.DefaultXmlNamespace)) {
                Weight = child.Value;
                
                child.AddAnnotation(this);
                child.AddAnnotation("Weight");
                
            } else {
                // Anything not named above, including inherited elements, is left to the base.
                base.ParseChild(child, context);
            }
        
        }

        #region DefaultValue Getters
        /// <summary>
        /// Gets the default value for <see cref="DisplayFolder" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string DisplayFolderDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="AssociatedMeasureGroupID" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string AssociatedMeasureGroupIDDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="Value" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string ValueDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="Goal" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string GoalDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="Status" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string StatusDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="Trend" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string TrendDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="TrendGraphic" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string TrendGraphicDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="StatusGraphic" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string StatusGraphicDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="CurrentTimeMember" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string CurrentTimeMemberDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="ParentKpiID" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string ParentKpiIDDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for <see cref="Weight" />.
        /// </summary>
        /// <value>The property's default value.</value>
        public static string WeightDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets the default value for the property.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value we wish to determine.</param>
        /// <returns>The default value for the property.</returns>
        public new static object GetDefaultValue(string propertyName) {
            // Names match exactly. Every property of this class defaults to null, and unknown
            // names fall back to NamedItem.
            if (propertyName == "DisplayFolder") {
                return DisplayFolderDefaultValue;
            }
            if (propertyName == "AssociatedMeasureGroupID") {
                return AssociatedMeasureGroupIDDefaultValue;
            }
            if (propertyName == "Value") {
                return ValueDefaultValue;
            }
            if (propertyName == "Goal") {
                return GoalDefaultValue;
            }
            if (propertyName == "Status") {
                return StatusDefaultValue;
            }
            if (propertyName == "Trend") {
                return TrendDefaultValue;
            }
            if (propertyName == "TrendGraphic") {
                return TrendGraphicDefaultValue;
            }
            if (propertyName == "StatusGraphic") {
                return StatusGraphicDefaultValue;
            }
            if (propertyName == "CurrentTimeMember") {
                return CurrentTimeMemberDefaultValue;
            }
            if (propertyName == "ParentKpiID") {
                return ParentKpiIDDefaultValue;
            }
            if (propertyName == "Weight") {
                return WeightDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Gets the default value for the property.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="propertyName">The name of the property whose value we wish to determine.</param>
        /// <returns>The default value for the property.</returns>
        public static new T GetDefaultValue<T>(string propertyName) {
            // A null default cast to a non-nullable value type T throws NullReferenceException;
            // reference and nullable types receive null.
            return (T) GetDefaultValue(propertyName);
        }
        #endregion
        #region BimlFragmentEmitters

        /// <summary>Emits a Biml string representing this object.</summary>
        /// <param name="builder">Target buffer for textual Biml code.</param>
        /// <param name="indentCount">The amount of indent the current buffer contents already have.</param>
        /// <param name="includeDefaultNamespace">Whether we should include a default (non-designator prefixed) namespace with the current output.</param>
        [ EditorBrowsable( EditorBrowsableState.Advanced ), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string bimlSchemaLocalName = GetSchemaLocalName();
            
            // The element name comes from GetSchemaLocalName and is reused for the closing tag, so
            // the open and close tags match.
            builder.Append(indentCount, "<{0}", bimlSchemaLocalName);
            GetBimlAttributeFragment(builder);
            // The namespace declaration is written only on request, after the attributes.
            if (includeDefaultNamespace) {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }
            
            // HasAnyBimlChildNodes must agree with what GetBimlChildFragment writes. When it
            // returns false, no child fragment is written and the element self-closes.
            if (!HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
            } else {
                builder.AppendLine(">");
            
                // Children are indented one level deeper than this element.
                GetBimlChildFragment(builder, indentCount + 1);
            
                builder.AppendLine(indentCount, "</{0}>", bimlSchemaLocalName);
            }
        }
              
        /// <summary>Emits a Biml string representing this object.</summary>
        /// <param name="builder">Target buffer for textual Biml code.</param>
        /// <param name="indentCount">The amount of indent the current buffer contents already have.</param>
        [ SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            // Base children come first, then Translations, then the value elements in the fixed
            // order below.
            bool childFragmentEmitted = base.GetBimlChildFragment(builder, indentCount);
            if (Translations.Count > 0) {
                childFragmentEmitted = true;
               
                // Translations are wrapped in a single container element, written only when the
                // collection is non-empty.
                builder.AppendLine(indentCount, "<Translations>");
                
                foreach (Translation childItem in Translations) {
                    // Children are told not to declare the default namespace, so only an outer
                    // element that asked for it carries it.
                    childItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                
                builder.AppendLine(indentCount, "</Translations>");
            }
            childFragmentEmitted = true;
            // Null values are omitted; other values are written as XML-escaped text.
            if (DisplayFolder != null ) {
                builder.AppendLine(indentCount, "<DisplayFolder>{0}</DisplayFolder>", UnencodedXml.EscapeXmlText(DisplayFolder == null ? string.Empty : DisplayFolder.ToString()));
            }
            
            if (AssociatedMeasureGroupID != null ) {
                builder.AppendLine(indentCount, "<AssociatedMeasureGroupID>{0}</AssociatedMeasureGroupID>", UnencodedXml.EscapeXmlText(AssociatedMeasureGroupID == null ? string.Empty : AssociatedMeasureGroupID.ToString()));
            }
            
            if (Value != null ) {
                builder.AppendLine(indentCount, "<Value>{0}</Value>", UnencodedXml.EscapeXmlText(Value == null ? string.Empty : Value.ToString()));
            }
            
            if (Goal != null ) {
                builder.AppendLine(indentCount, "<Goal>{0}</Goal>", UnencodedXml.EscapeXmlText(Goal == null ? string.Empty : Goal.ToString()));
            }
            
            if (Status != null ) {
                builder.AppendLine(indentCount, "<Status>{0}</Status>", UnencodedXml.EscapeXmlText(Status == null ? string.Empty : Status.ToString()));
            }
            
            if (Trend != null ) {
                builder.AppendLine(indentCount, "<Trend>{0}</Trend>", UnencodedXml.EscapeXmlText(Trend == null ? string.Empty : Trend.ToString()));
            }
            
            if (TrendGraphic != null ) {
                builder.AppendLine(indentCount, "<TrendGraphic>{0}</TrendGraphic>", UnencodedXml.EscapeXmlText(TrendGraphic == null ? string.Empty : TrendGraphic.ToString()));
            }
            
            if (StatusGraphic != null ) {
                builder.AppendLine(indentCount, "<StatusGraphic>{0}</StatusGraphic>", UnencodedXml.EscapeXmlText(StatusGraphic == null ? string.Empty : StatusGraphic.ToString()));
            }
            
            if (CurrentTimeMember != null ) {
                builder.AppendLine(indentCount, "<CurrentTimeMember>{0}</CurrentTimeMember>", UnencodedXml.EscapeXmlText(CurrentTimeMember == null ? string.Empty : CurrentTimeMember.ToString()));
            }
            
            if (ParentKpiID != null ) {
                builder.AppendLine(indentCount, "<ParentKpiID>{0}</ParentKpiID>", UnencodedXml.EscapeXmlText(ParentKpiID == null ? string.Empty : ParentKpiID.ToString()));
            }
            
            if (Weight != null ) {
                builder.AppendLine(indentCount, "<Weight>{0}</Weight>", UnencodedXml.EscapeXmlText(Weight == null ? string.Empty : Weight.ToString()));
            }
            
            return childFragmentEmitted;
        }

        /// <summary>Whether this node has any AstNode children.</summary>
        /// <returns>True if this node has any AstNode children.</returns>
        protected override bool HasAnyBimlChildNodes() {
            // Must list exactly the conditions under which GetBimlChildFragment writes output,
            // plus those of the base.
            return (
                Translations.Count > 0 || DisplayFolder != null || AssociatedMeasureGroupID != null || Value != null || Goal != null || Status != null || Trend != null || TrendGraphic != null || StatusGraphic != null || CurrentTimeMember != null || ParentKpiID != null || Weight != null || base.HasAnyBimlChildNodes()
            );
        }

        #endregion
    }
}
