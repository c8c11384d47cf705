/*
 * Holds one dimension attribute node: typed scalar settings, three child collections and five
 * optional column sources. These are read from XML child elements in ParseChild and written back
 * out as XML by GetBimlFragment and as JSON by GetJson. Each bound model property setter works the
 * same way. It ignores the write on a read-only node unless a global override is on. Otherwise it
 * stores the value and raises change notifications on this node and on an optional external
 * target, and scalar setters also count the assignment. Validate reads two of those counters to
 * require AttributeType and OrderByAttributeID. Duplicate fills a source-to-copy mapping first,
 * and DuplicateInto then copies values and children across.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// A dimension attribute node whose properties are bound to XML element names through
    /// AstXNameBinding; the fourth binding argument is true only on the three collection
    /// properties. All state lives in private fields set up by InitializeAstNode. Parsing,
    /// validation, duplication, structural comparison, reference collection and the XML and JSON
    /// emitters each visit the same set of properties and child nodes, so a property added to one
    /// of them has to be added to all of them.
    /// </summary>
    public class Attribute : NamedItem
    {
        /// <summary>
        /// InitializeAstNode must run before any property is used, because it creates the three
        /// collections. GetJson, StructureEquals, DuplicateInto and GetBimlChildFragment
        /// dereference KeyColumns, Translations and AttributeRelationships without null checks, so
        /// a node built without this call would throw NullReferenceException in each of them.
        /// </summary>
        public Attribute(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem) { InitializeAstNode(); }
        /// <summary>
        /// Bound to the XML element named Type rather than to the property name. ParseChild and
        /// GetReflectionInfoFromXmlParsePath use the same element name, so renaming only one of
        /// these places breaks reading and writing the element.
        /// </summary>
        [AstXNameBinding("Type", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeType AttributeType
        {
            get
            {
                return _attributeType;
            }
            set
            {
                // When the node is read-only and the global override flag is off, the assignment
                // is dropped silently. No counter moves and no notification is raised, so Validate
                // can still report the property as missing after such a write.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // The counter is bumped before any equality test, so assigning the current
                    // value still counts. Validate reads this counter, not the value, to decide
                    // whether AttributeType was supplied at all.
                    _countSetAttributeType++;
                    // With the change infrastructure disabled, the value is stored directly and no
                    // notification of any kind goes out. The first-set flag is left untouched, so
                    // a later normal assignment of the same value will still notify once.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _attributeType = value;
                        return;
                    }

                    // The first-set flag forces one notification on the first normal assignment,
                    // even when the value equals the current field. Listeners therefore learn
                    // about a required property that was set to its initial value. After that,
                    // only a real change notifies.
                    if (_attributeType != value || !__isNotFirstSet__attributeType)
                    {
                        __isNotFirstSet__attributeType = true;
                        AttributeType oldValue = _attributeType;
                        _attributeType = value;
                        // Local change notification comes first and carries both old and new
                        // values. The external target, when attached, is told afterwards and
                        // receives only the property name.
                        this.VulcanOnPropertyChanged("AttributeType", oldValue, _attributeType);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            // The target gets a plain PropertyChangedEventArgs holding just the
                            // name, so it must read the new value back from this node if it needs
                            // it.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeType"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Bound to the element Usage; the starting value from InitializeAstNode is Regular. Unlike
        /// AttributeType, there is no first-set flag: an explicit-set flag is raised whenever the
        /// stored value actually changes, and the counter rises on every accepted assignment.
        /// </summary>
        [AstXNameBinding("Usage", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeUsage AttributeUsage
        {
            get
            {
                return _attributeUsage;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeUsage++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In the disabled path the explicit-set flag is raised only when the value
                        // differs. Reassigning Regular to a fresh node leaves the flag unset,
                        // while the counter still moves.
                        if (_attributeUsage != value)
                        {
                            _isAttributeUsageExplicitlySet = true;
                        }
                        _attributeUsage = value;
                        return;
                    }

                    // Equal values return without notification. For example, assigning Regular
                    // twice raises nothing, while a change from Regular to another usage stores
                    // the value, marks it explicit and notifies both listeners.
                    if (_attributeUsage != value)
                    {
                        AttributeUsage oldValue = _attributeUsage;
                        _attributeUsage = value;
                        _isAttributeUsageExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeUsage", oldValue, _attributeUsage);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeUsage"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// EstimatedCount starts at 0 and is left out of both XML and JSON while it stays 0, unless
        /// JSON defaults are requested. The setter does no range check, so a negative count is
        /// stored and emitted as given.
        /// </summary>
        [AstXNameBinding("EstimatedCount", PropertyRole.Property, SchemaType.Element, false)]
        public Int64 EstimatedCount
        {
            get
            {
                return _estimatedCount;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetEstimatedCount++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_estimatedCount != value)
                        {
                            _isEstimatedCountExplicitlySet = true;
                        }
                        _estimatedCount = value;
                        return;
                    }

                    if (_estimatedCount != value)
                    {
                        System.Int64 oldValue = _estimatedCount;
                        _estimatedCount = value;
                        _isEstimatedCountExplicitlySet = true;
                        this.VulcanOnPropertyChanged("EstimatedCount", oldValue, _estimatedCount);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("EstimatedCount"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get-only collection property: callers change the VulcanCollection in place and never
        /// replace it. Its items come from KeyColumn elements nested inside a KeyColumns container
        /// element.
        /// </summary>
        [AstXNameBinding("KeyColumn", PropertyRole.Property, SchemaType.Element, true)]
        public VulcanCollection<ColumnSource> KeyColumns
        {
            get { return _keyColumns; }
        }
        /// <summary>
        /// Reached from NotifyCollectionPropertyChanged when the property name is KeyColumns. It
        /// tags incoming items, then raises this node's collection notification and forwards it to
        /// the external target.
        /// </summary>
        private void _keyColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items that need tagging. Remove, Move and Reset
            // events are forwarded unchanged; for Reset, NewItems is null, so this guard also
            // keeps the loop from failing.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Each incoming child gets the owning property name in its XmlMapping, so the
                // child records which property of this node holds it. Items that leave the
                // collection keep whatever name they had. A new item that is not an IFrameworkItem
                // would fail the foreach cast.
                foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem child in e.NewItems)
                {
                    child.XmlMapping.PropertyName = "KeyColumns";
                }
            }

            // This node is notified before the external target, the same order the scalar setters
            // use.
            VulcanOnCollectionPropertyChanged("KeyColumns", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "KeyColumns", e);
            }
        }
        /// <summary>
        /// Optional single child. This setter has no counter and no explicit-set flag. On a real
        /// change it stamps the new child's XmlMapping with NameColumn. Assigning null empties the
        /// slot and does not touch the previous child.
        /// </summary>
        [AstXNameBinding("NameColumn", PropertyRole.Property, SchemaType.Element, false)]
        public ColumnSource NameColumn
        {
            get
            {
                return _nameColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // The disabled path stores the child without stamping its XmlMapping, so a
                    // child assigned this way keeps whatever property name it already carried.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _nameColumn = value;
                        return;
                    }

                    // The new child is stamped before notifications go out, so listeners already
                    // see the updated mapping. The previous child's mapping is not reset.
                    if (_nameColumn != value)
                    {
                        Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = _nameColumn;
                        _nameColumn = value;
                        if (_nameColumn != null)
                        {
                            _nameColumn.XmlMapping.PropertyName = "NameColumn";
                        }
                        this.VulcanOnPropertyChanged("NameColumn", oldValue, _nameColumn);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("NameColumn"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same protocol as NameColumn, stamping ValueColumn on the incoming child. ParseChild,
        /// DefinedAstNodes, both emitters, the reference walk and StructureEquals all treat it as
        /// an optional single child.
        /// </summary>
        [AstXNameBinding("ValueColumn", PropertyRole.Property, SchemaType.Element, false)]
        public ColumnSource ValueColumn
        {
            get
            {
                return _valueColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _valueColumn = value;
                        return;
                    }

                    if (_valueColumn != value)
                    {
                        Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = _valueColumn;
                        _valueColumn = value;
                        if (_valueColumn != null)
                        {
                            _valueColumn.XmlMapping.PropertyName = "ValueColumn";
                        }
                        this.VulcanOnPropertyChanged("ValueColumn", oldValue, _valueColumn);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("ValueColumn"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collection of Translation items. ParseChild fills it with AttributeTranslation instances
        /// read from Translation elements inside a Translations container element.
        /// </summary>
        [AstXNameBinding("Translation", PropertyRole.Property, SchemaType.Element, true)]
        public VulcanCollection<Translation> Translations
        {
            get { return _translations; }
        }
        /// <summary>
        /// Tags and forwards like the KeyColumns handler, with Translations as the stamped property
        /// name.
        /// </summary>
        private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem child in e.NewItems)
                {
                    child.XmlMapping.PropertyName = "Translations";
                }
            }

            VulcanOnCollectionPropertyChanged("Translations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
            }
        }
        /// <summary>
        /// Filled from AttributeRelationship elements and emitted inside an AttributeRelationships
        /// container only when it is not empty.
        /// </summary>
        [AstXNameBinding("AttributeRelationship", PropertyRole.Property, SchemaType.Element, true)]
        public VulcanCollection<AttributeRelationship> AttributeRelationships
        {
            get { return _attributeRelationships; }
        }
        /// <summary>
        /// Dispatched from NotifyCollectionPropertyChanged. It stamps AttributeRelationships on
        /// added or replacing items before forwarding the event.
        /// </summary>
        private void _attributeRelationships_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem child in e.NewItems)
                {
                    child.XmlMapping.PropertyName = "AttributeRelationships";
                }
            }

            VulcanOnCollectionPropertyChanged("AttributeRelationships", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttributeRelationships", e);
            }
        }
        /// <summary>
        /// Defaults to Name, and GetJson and GetBimlChildFragment leave it out while it is Name. It
        /// is separate from OrderByAttributeID, which is required and always written to XML.
        /// </summary>
        [AstXNameBinding("OrderBy", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeOrderBy OrderBy
        {
            get
            {
                return _orderBy;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetOrderBy++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_orderBy != value)
                        {
                            _isOrderByExplicitlySet = true;
                        }
                        _orderBy = value;
                        return;
                    }

                    if (_orderBy != value)
                    {
                        AttributeOrderBy oldValue = _orderBy;
                        _orderBy = value;
                        _isOrderByExplicitlySet = true;
                        this.VulcanOnPropertyChanged("OrderBy", oldValue, _orderBy);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("OrderBy"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to EncourageGrouping and is emitted only when it differs. An unparseable
        /// GroupingBehavior element leaves the current value in place, because ParseChild swallows
        /// the Enum.Parse failure.
        /// </summary>
        [AstXNameBinding("GroupingBehavior", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeGroupingBehavior GroupingBehavior
        {
            get
            {
                return _groupingBehavior;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetGroupingBehavior++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_groupingBehavior != value)
                        {
                            _isGroupingBehaviorExplicitlySet = true;
                        }
                        _groupingBehavior = value;
                        return;
                    }

                    if (_groupingBehavior != value)
                    {
                        AttributeGroupingBehavior oldValue = _groupingBehavior;
                        _groupingBehavior = value;
                        _isGroupingBehaviorExplicitlySet = true;
                        this.VulcanOnPropertyChanged("GroupingBehavior", oldValue, _groupingBehavior);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("GroupingBehavior"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to None, with the same change-only setter protocol as OrderBy.
        /// </summary>
        [AstXNameBinding("InstanceSelection", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeInstanceSelection InstanceSelection
        {
            get
            {
                return _instanceSelection;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetInstanceSelection++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_instanceSelection != value)
                        {
                            _isInstanceSelectionExplicitlySet = true;
                        }
                        _instanceSelection = value;
                        return;
                    }

                    if (_instanceSelection != value)
                    {
                        AttributeInstanceSelection oldValue = _instanceSelection;
                        _instanceSelection = value;
                        _isInstanceSelectionExplicitlySet = true;
                        this.VulcanOnPropertyChanged("InstanceSelection", oldValue, _instanceSelection);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("InstanceSelection"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Free-text string that starts as null. String != compares by content, so assigning an
        /// equal string raises nothing. An empty string counts as a value and is emitted, while
        /// null is left out.
        /// </summary>
        [AstXNameBinding("AttributeHierarchyDisplayFolder", PropertyRole.Property, SchemaType.Element, false)]
        public String AttributeHierarchyDisplayFolder
        {
            get
            {
                return _attributeHierarchyDisplayFolder;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeHierarchyDisplayFolder++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeHierarchyDisplayFolder != value)
                        {
                            _isAttributeHierarchyDisplayFolderExplicitlySet = true;
                        }
                        _attributeHierarchyDisplayFolder = value;
                        return;
                    }

                    if (_attributeHierarchyDisplayFolder != value)
                    {
                        System.String oldValue = _attributeHierarchyDisplayFolder;
                        _attributeHierarchyDisplayFolder = value;
                        _isAttributeHierarchyDisplayFolderExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeHierarchyDisplayFolder", oldValue, _attributeHierarchyDisplayFolder);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeHierarchyDisplayFolder"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts true. Only false is written to XML, and to JSON without defaults. It is written
        /// in lowercase, which bool.TryParse in ParseChild reads back.
        /// </summary>
        [AstXNameBinding("AttributeHierarchyVisible", PropertyRole.Property, SchemaType.Element, false)]
        public Boolean AttributeHierarchyVisible
        {
            get
            {
                return _attributeHierarchyVisible;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeHierarchyVisible++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeHierarchyVisible != value)
                        {
                            _isAttributeHierarchyVisibleExplicitlySet = true;
                        }
                        _attributeHierarchyVisible = value;
                        return;
                    }

                    if (_attributeHierarchyVisible != value)
                    {
                        System.Boolean oldValue = _attributeHierarchyVisible;
                        _attributeHierarchyVisible = value;
                        _isAttributeHierarchyVisibleExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeHierarchyVisible", oldValue, _attributeHierarchyVisible);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeHierarchyVisible"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts false, the opposite sense to the other flags, so the emitters write it only when
        /// it is true.
        /// </summary>
        [AstXNameBinding("MemberNamesUnique", PropertyRole.Property, SchemaType.Element, false)]
        public Boolean MemberNamesUnique
        {
            get
            {
                return _memberNamesUnique;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetMemberNamesUnique++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_memberNamesUnique != value)
                        {
                            _isMemberNamesUniqueExplicitlySet = true;
                        }
                        _memberNamesUnique = value;
                        return;
                    }

                    if (_memberNamesUnique != value)
                    {
                        System.Boolean oldValue = _memberNamesUnique;
                        _memberNamesUnique = value;
                        _isMemberNamesUniqueExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MemberNamesUnique", oldValue, _memberNamesUnique);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("MemberNamesUnique"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts true and is written only when false.
        /// </summary>
        [AstXNameBinding("AttributeHierarchyOrdered", PropertyRole.Property, SchemaType.Element, false)]
        public Boolean AttributeHierarchyOrdered
        {
            get
            {
                return _attributeHierarchyOrdered;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeHierarchyOrdered++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeHierarchyOrdered != value)
                        {
                            _isAttributeHierarchyOrderedExplicitlySet = true;
                        }
                        _attributeHierarchyOrdered = value;
                        return;
                    }

                    if (_attributeHierarchyOrdered != value)
                    {
                        System.Boolean oldValue = _attributeHierarchyOrdered;
                        _attributeHierarchyOrdered = value;
                        _isAttributeHierarchyOrderedExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeHierarchyOrdered", oldValue, _attributeHierarchyOrdered);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeHierarchyOrdered"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to NonLeafDataVisible and is emitted only for other values.
        /// </summary>
        [AstXNameBinding("MembersWithData", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeMembersWithData MembersWithData
        {
            get
            {
                return _membersWithData;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetMembersWithData++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_membersWithData != value)
                        {
                            _isMembersWithDataExplicitlySet = true;
                        }
                        _membersWithData = value;
                        return;
                    }

                    if (_membersWithData != value)
                    {
                        AttributeMembersWithData oldValue = _membersWithData;
                        _membersWithData = value;
                        _isMembersWithDataExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MembersWithData", oldValue, _membersWithData);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("MembersWithData"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Nullable string with the same null-means-absent rule as AttributeHierarchyDisplayFolder
        /// in both emitters.
        /// </summary>
        [AstXNameBinding("MembersWithDataCaption", PropertyRole.Property, SchemaType.Element, false)]
        public String MembersWithDataCaption
        {
            get
            {
                return _membersWithDataCaption;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetMembersWithDataCaption++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_membersWithDataCaption != value)
                        {
                            _isMembersWithDataCaptionExplicitlySet = true;
                        }
                        _membersWithDataCaption = value;
                        return;
                    }

                    if (_membersWithDataCaption != value)
                    {
                        System.String oldValue = _membersWithDataCaption;
                        _membersWithDataCaption = value;
                        _isMembersWithDataCaptionExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MembersWithDataCaption", oldValue, _membersWithDataCaption);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("MembersWithDataCaption"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ParseChild copies the element text verbatim. An empty NamingTemplate element therefore
        /// yields an empty string, which is written back as an empty element rather than dropped.
        /// </summary>
        [AstXNameBinding("NamingTemplate", PropertyRole.Property, SchemaType.Element, false)]
        public String NamingTemplate
        {
            get
            {
                return _namingTemplate;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetNamingTemplate++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_namingTemplate != value)
                        {
                            _isNamingTemplateExplicitlySet = true;
                        }
                        _namingTemplate = value;
                        return;
                    }

                    if (_namingTemplate != value)
                    {
                        System.String oldValue = _namingTemplate;
                        _namingTemplate = value;
                        _isNamingTemplateExplicitlySet = true;
                        this.VulcanOnPropertyChanged("NamingTemplate", oldValue, _namingTemplate);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("NamingTemplate"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to ParentIsBlankSelfOrMissing and is written only for other values.
        /// </summary>
        [AstXNameBinding("RootMemberIf", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeRootMemberIf RootMemberIf
        {
            get
            {
                return _rootMemberIf;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetRootMemberIf++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_rootMemberIf != value)
                        {
                            _isRootMemberIfExplicitlySet = true;
                        }
                        _rootMemberIf = value;
                        return;
                    }

                    if (_rootMemberIf != value)
                    {
                        AttributeRootMemberIf oldValue = _rootMemberIf;
                        _rootMemberIf = value;
                        _isRootMemberIfExplicitlySet = true;
                        this.VulcanOnPropertyChanged("RootMemberIf", oldValue, _rootMemberIf);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("RootMemberIf"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Optional ColumnSource handled like NameColumn, stamped UnaryOperatorColumn when
        /// assigned.
        /// </summary>
        [AstXNameBinding("UnaryOperatorColumn", PropertyRole.Property, SchemaType.Element, false)]
        public ColumnSource UnaryOperatorColumn
        {
            get
            {
                return _unaryOperatorColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _unaryOperatorColumn = value;
                        return;
                    }

                    if (_unaryOperatorColumn != value)
                    {
                        Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = _unaryOperatorColumn;
                        _unaryOperatorColumn = value;
                        if (_unaryOperatorColumn != null)
                        {
                            _unaryOperatorColumn.XmlMapping.PropertyName = "UnaryOperatorColumn";
                        }
                        this.VulcanOnPropertyChanged("UnaryOperatorColumn", oldValue, _unaryOperatorColumn);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("UnaryOperatorColumn"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts true and is written only when false.
        /// </summary>
        [AstXNameBinding("AttributeHierarchyEnabled", PropertyRole.Property, SchemaType.Element, false)]
        public Boolean AttributeHierarchyEnabled
        {
            get
            {
                return _attributeHierarchyEnabled;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeHierarchyEnabled++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeHierarchyEnabled != value)
                        {
                            _isAttributeHierarchyEnabledExplicitlySet = true;
                        }
                        _attributeHierarchyEnabled = value;
                        return;
                    }

                    if (_attributeHierarchyEnabled != value)
                    {
                        System.Boolean oldValue = _attributeHierarchyEnabled;
                        _attributeHierarchyEnabled = value;
                        _isAttributeHierarchyEnabledExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeHierarchyEnabled", oldValue, _attributeHierarchyEnabled);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeHierarchyEnabled"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to FullyOptimized and is emitted only for other values.
        /// </summary>
        [AstXNameBinding("AttributeHierarchyOptimizedState", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeHierarchyOptimizedState AttributeHierarchyOptimizedState
        {
            get
            {
                return _attributeHierarchyOptimizedState;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetAttributeHierarchyOptimizedState++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeHierarchyOptimizedState != value)
                        {
                            _isAttributeHierarchyOptimizedStateExplicitlySet = true;
                        }
                        _attributeHierarchyOptimizedState = value;
                        return;
                    }

                    if (_attributeHierarchyOptimizedState != value)
                    {
                        AttributeHierarchyOptimizedState oldValue = _attributeHierarchyOptimizedState;
                        _attributeHierarchyOptimizedState = value;
                        _isAttributeHierarchyOptimizedStateExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeHierarchyOptimizedState", oldValue, _attributeHierarchyOptimizedState);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("AttributeHierarchyOptimizedState"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Nullable string, null by default and left out of the output while null.
        /// </summary>
        [AstXNameBinding("DefaultMember", PropertyRole.Property, SchemaType.Element, false)]
        public String DefaultMember
        {
            get
            {
                return _defaultMember;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDefaultMember++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_defaultMember != value)
                        {
                            _isDefaultMemberExplicitlySet = true;
                        }
                        _defaultMember = value;
                        return;
                    }

                    if (_defaultMember != value)
                    {
                        System.String oldValue = _defaultMember;
                        _defaultMember = value;
                        _isDefaultMemberExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DefaultMember", oldValue, _defaultMember);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("DefaultMember"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Int32 that starts at 0 and is left out while 0. Parsed text outside the Int32 range
        /// never reaches this setter, because int.TryParse fails first.
        /// </summary>
        [AstXNameBinding("DiscretizationBucketCount", PropertyRole.Property, SchemaType.Element, false)]
        public Int32 DiscretizationBucketCount
        {
            get
            {
                return _discretizationBucketCount;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDiscretizationBucketCount++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_discretizationBucketCount != value)
                        {
                            _isDiscretizationBucketCountExplicitlySet = true;
                        }
                        _discretizationBucketCount = value;
                        return;
                    }

                    if (_discretizationBucketCount != value)
                    {
                        System.Int32 oldValue = _discretizationBucketCount;
                        _discretizationBucketCount = value;
                        _isDiscretizationBucketCountExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DiscretizationBucketCount", oldValue, _discretizationBucketCount);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("DiscretizationBucketCount"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to None and is emitted only for other values.
        /// </summary>
        [AstXNameBinding("DiscretizationMethod", PropertyRole.Property, SchemaType.Element, false)]
        public AttributeDiscretizationMethod DiscretizationMethod
        {
            get
            {
                return _discretizationMethod;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetDiscretizationMethod++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_discretizationMethod != value)
                        {
                            _isDiscretizationMethodExplicitlySet = true;
                        }
                        _discretizationMethod = value;
                        return;
                    }

                    if (_discretizationMethod != value)
                    {
                        AttributeDiscretizationMethod oldValue = _discretizationMethod;
                        _discretizationMethod = value;
                        _isDiscretizationMethodExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DiscretizationMethod", oldValue, _discretizationMethod);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("DiscretizationMethod"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts true and is written only when false.
        /// </summary>
        [AstXNameBinding("IsAggregatable", PropertyRole.Property, SchemaType.Element, false)]
        public Boolean IsAggregatable
        {
            get
            {
                return _isAggregatable;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetIsAggregatable++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_isAggregatable != value)
                        {
                            _isIsAggregatableExplicitlySet = true;
                        }
                        _isAggregatable = value;
                        return;
                    }

                    if (_isAggregatable != value)
                    {
                        System.Boolean oldValue = _isAggregatable;
                        _isAggregatable = value;
                        _isIsAggregatableExplicitlySet = true;
                        this.VulcanOnPropertyChanged("IsAggregatable", oldValue, _isAggregatable);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("IsAggregatable"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Required string. Like AttributeType, it uses a first-set flag instead of an explicit-set
        /// flag, and Validate reports an error unless its counter is at least 1. Assigning null
        /// still counts as supplied.
        /// </summary>
        [AstXNameBinding("OrderByAttributeID", PropertyRole.Property, SchemaType.Element, false)]
        public String OrderByAttributeID
        {
            get
            {
                return _orderByAttributeID;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    _countSetOrderByAttributeID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _orderByAttributeID = value;
                        return;
                    }

                    // The first accepted normal assignment always notifies, even when it assigns
                    // null over the initial null.
                    if (_orderByAttributeID != value || !__isNotFirstSet__orderByAttributeID)
                    {
                        __isNotFirstSet__orderByAttributeID = true;
                        System.String oldValue = _orderByAttributeID;
                        _orderByAttributeID = value;
                        this.VulcanOnPropertyChanged("OrderByAttributeID", oldValue, _orderByAttributeID);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("OrderByAttributeID"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Optional ColumnSource, stamped CustomRollupColumn when assigned.
        /// </summary>
        [AstXNameBinding("CustomRollupColumn", PropertyRole.Property, SchemaType.Element, false)]
        public ColumnSource CustomRollupColumn
        {
            get
            {
                return _customRollupColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _customRollupColumn = value;
                        return;
                    }

                    if (_customRollupColumn != value)
                    {
                        Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = _customRollupColumn;
                        _customRollupColumn = value;
                        if (_customRollupColumn != null)
                        {
                            _customRollupColumn.XmlMapping.PropertyName = "CustomRollupColumn";
                        }
                        this.VulcanOnPropertyChanged("CustomRollupColumn", oldValue, _customRollupColumn);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("CustomRollupColumn"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Optional ColumnSource, stamped CustomRollupPropertiesColumn when assigned.
        /// </summary>
        [AstXNameBinding("CustomRollupPropertiesColumn", PropertyRole.Property, SchemaType.Element, false)]
        public ColumnSource CustomRollupPropertiesColumn
        {
            get
            {
                return _customRollupPropertiesColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _customRollupPropertiesColumn = value;
                        return;
                    }

                    if (_customRollupPropertiesColumn != value)
                    {
                        Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = _customRollupPropertiesColumn;
                        _customRollupPropertiesColumn = value;
                        if (_customRollupPropertiesColumn != null)
                        {
                            _customRollupPropertiesColumn.XmlMapping.PropertyName = "CustomRollupPropertiesColumn";
                        }
                        this.VulcanOnPropertyChanged("CustomRollupPropertiesColumn", oldValue, _customRollupPropertiesColumn);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this, 
                                new PropertyChangedEventArgs("CustomRollupPropertiesColumn"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// InitializeAstNode does not assign this field, so until it is set it holds the enum
        /// type's default value. GetBimlChildFragment writes a Type element from it anyway.
        /// </summary>
        private AttributeType _attributeType;
        /// <summary>
        /// Set by the first normal assignment to force one notification, and never reset
        /// afterwards.
        /// </summary>
        private bool __isNotFirstSet__attributeType = false;
        /// <summary>
        /// Incremented on every accepted assignment. Validate treats a value below 1 as a missing
        /// AttributeType.
        /// </summary>
        private int _countSetAttributeType = 0;
        /// <summary>
        /// From here on, each scalar value field is paired with an explicit-set flag, raised on a
        /// real change, and a counter, raised on every accepted assignment.
        /// </summary>
        private AttributeUsage _attributeUsage;
        private bool _isAttributeUsageExplicitlySet;
        private int _countSetAttributeUsage;
        private Int64 _estimatedCount;
        private bool _isEstimatedCountExplicitlySet;
        private int _countSetEstimatedCount;
        /// <summary>
        /// Created once by InitializeAstNode with this node as ParentItem and a fixed PropertyName.
        /// The class never assigns the field again.
        /// </summary>
        private VulcanCollection<ColumnSource> _keyColumns;
        /// <summary>
        /// Optional children: null means absent, and each one is skipped by the emitters,
        /// DefinedAstNodes and the reference walk while null.
        /// </summary>
        private ColumnSource _nameColumn;
        private ColumnSource _valueColumn;
        private VulcanCollection<Translation> _translations;
        private VulcanCollection<AttributeRelationship> _attributeRelationships;
        private AttributeOrderBy _orderBy;
        private bool _isOrderByExplicitlySet;
        private int _countSetOrderBy;
        private AttributeGroupingBehavior _groupingBehavior;
        private bool _isGroupingBehaviorExplicitlySet;
        private int _countSetGroupingBehavior;
        private AttributeInstanceSelection _instanceSelection;
        private bool _isInstanceSelectionExplicitlySet;
        private int _countSetInstanceSelection;
        private string _attributeHierarchyDisplayFolder;
        private bool _isAttributeHierarchyDisplayFolderExplicitlySet;
        private int _countSetAttributeHierarchyDisplayFolder;
        private bool _attributeHierarchyVisible;
        private bool _isAttributeHierarchyVisibleExplicitlySet;
        private int _countSetAttributeHierarchyVisible;
        private bool _memberNamesUnique;
        private bool _isMemberNamesUniqueExplicitlySet;
        private int _countSetMemberNamesUnique;
        private bool _attributeHierarchyOrdered;
        private bool _isAttributeHierarchyOrderedExplicitlySet;
        private int _countSetAttributeHierarchyOrdered;
        private AttributeMembersWithData _membersWithData;
        private bool _isMembersWithDataExplicitlySet;
        private int _countSetMembersWithData;
        private string _membersWithDataCaption;
        private bool _isMembersWithDataCaptionExplicitlySet;
        private int _countSetMembersWithDataCaption;
        private string _namingTemplate;
        private bool _isNamingTemplateExplicitlySet;
        private int _countSetNamingTemplate;
        private AttributeRootMemberIf _rootMemberIf;
        private bool _isRootMemberIfExplicitlySet;
        private int _countSetRootMemberIf;
        private ColumnSource _unaryOperatorColumn;
        private bool _attributeHierarchyEnabled;
        private bool _isAttributeHierarchyEnabledExplicitlySet;
        private int _countSetAttributeHierarchyEnabled;
        private AttributeHierarchyOptimizedState _attributeHierarchyOptimizedState;
        private bool _isAttributeHierarchyOptimizedStateExplicitlySet;
        private int _countSetAttributeHierarchyOptimizedState;
        private string _defaultMember;
        private bool _isDefaultMemberExplicitlySet;
        private int _countSetDefaultMember;
        private Int32 _discretizationBucketCount;
        private bool _isDiscretizationBucketCountExplicitlySet;
        private int _countSetDiscretizationBucketCount;
        private AttributeDiscretizationMethod _discretizationMethod;
        private bool _isDiscretizationMethodExplicitlySet;
        private int _countSetDiscretizationMethod;
        private bool _isAggregatable;
        private bool _isIsAggregatableExplicitlySet;
        private int _countSetIsAggregatable;
        /// <summary>
        /// Required string, null until set. The two fields below follow the same bookkeeping as
        /// AttributeType.
        /// </summary>
        private string _orderByAttributeID;
        private bool __isNotFirstSet__orderByAttributeID = false;
        private int _countSetOrderByAttributeID = 0;
        private ColumnSource _customRollupColumn;
        private ColumnSource _customRollupPropertiesColumn;
        #region GetValue

        /// <summary>
        /// Maps a property-name string to the current value through sequential comparisons. The
        /// names are the CLR property names, so Type and Usage are not matched here and go to the
        /// base lookup. Collections come back as the live collection objects, and value types come
        /// back boxed.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // The == tests are exact and case-sensitive, so a name in another letter case falls
            // through to the base.
            if (propertyName == "AttributeType")
            {
                return this.AttributeType;
            }
            else if (propertyName == "AttributeUsage")
            {
                return this.AttributeUsage;
            }
            else if (propertyName == "EstimatedCount")
            {
                return this.EstimatedCount;
            }
            else if (propertyName == "KeyColumns")
            {
                return this.KeyColumns;
            }
            else if (propertyName == "NameColumn")
            {
                return this.NameColumn;
            }
            else if (propertyName == "ValueColumn")
            {
                return this.ValueColumn;
            }
            else if (propertyName == "Translations")
            {
                return this.Translations;
            }
            else if (propertyName == "AttributeRelationships")
            {
                return this.AttributeRelationships;
            }
            else if (propertyName == "OrderBy")
            {
                return this.OrderBy;
            }
            else if (propertyName == "GroupingBehavior")
            {
                return this.GroupingBehavior;
            }
            else if (propertyName == "InstanceSelection")
            {
                return this.InstanceSelection;
            }
            else if (propertyName == "AttributeHierarchyDisplayFolder")
            {
                return this.AttributeHierarchyDisplayFolder;
            }
            else if (propertyName == "AttributeHierarchyVisible")
            {
                return this.AttributeHierarchyVisible;
            }
            else if (propertyName == "MemberNamesUnique")
            {
                return this.MemberNamesUnique;
            }
            else if (propertyName == "AttributeHierarchyOrdered")
            {
                return this.AttributeHierarchyOrdered;
            }
            else if (propertyName == "MembersWithData")
            {
                return this.MembersWithData;
            }
            else if (propertyName == "MembersWithDataCaption")
            {
                return this.MembersWithDataCaption;
            }
            else if (propertyName == "NamingTemplate")
            {
                return this.NamingTemplate;
            }
            else if (propertyName == "RootMemberIf")
            {
                return this.RootMemberIf;
            }
            else if (propertyName == "UnaryOperatorColumn")
            {
                return this.UnaryOperatorColumn;
            }
            else if (propertyName == "AttributeHierarchyEnabled")
            {
                return this.AttributeHierarchyEnabled;
            }
            else if (propertyName == "AttributeHierarchyOptimizedState")
            {
                return this.AttributeHierarchyOptimizedState;
            }
            else if (propertyName == "DefaultMember")
            {
                return this.DefaultMember;
            }
            else if (propertyName == "DiscretizationBucketCount")
            {
                return this.DiscretizationBucketCount;
            }
            else if (propertyName == "DiscretizationMethod")
            {
                return this.DiscretizationMethod;
            }
            else if (propertyName == "IsAggregatable")
            {
                return this.IsAggregatable;
            }
            else if (propertyName == "OrderByAttributeID")
            {
                return this.OrderByAttributeID;
            }
            else if (propertyName == "CustomRollupColumn")
            {
                return this.CustomRollupColumn;
            }
            else if (propertyName == "CustomRollupPropertiesColumn")
            {
                return this.CustomRollupPropertiesColumn;
            }
           // Anything not listed, including the inherited properties, is resolved by NamedItem.
           return base.GetPropertyValue(propertyName);
        }
        #endregion

        /// <summary>
        /// Routes a collection change to the matching local handler, which tags new items and
        /// raises this node's notifications. The base implementation is called afterwards in every
        /// case, including names already handled here. An unknown name reaches only the base.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if (propertyName == "KeyColumns")
            {
                _keyColumns_CollectionChanged(sender, e);
            }
            else if (propertyName == "Translations")
            {
                _translations_CollectionChanged(sender, e);
            }
            else if (propertyName == "AttributeRelationships")
            {
                _attributeRelationships_CollectionChanged(sender, e);
            }
           base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        /// <summary>
        /// Always throws NotImplementedException; the Duplicate overloads are the copying path this
        /// class provides.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <summary>
        /// Always throws NotImplementedException, so merging is not available on this type.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        /// <summary>
        /// Always throws NotImplementedException; whole-node XML is produced by GetBimlFragment.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        /// <summary>
        /// Always throws NotImplementedException, like EmitXmlForAction.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        /// <summary>
        /// Sets the starting value of each property whose default is not null, and creates the
        /// three collections. AttributeType and OrderByAttributeID keep their type defaults, and
        /// their required counters stay at 0. These writes go straight to the fields, so no
        /// notification fires and no counter or explicit-set flag moves.
        /// </summary>
        private void InitializeAstNode()
        {
            _attributeUsage = Ixvatro.Biml.SsasEmitter.Model.AttributeUsage.Regular;
            _estimatedCount = 0L;
            // Each collection gets this node as ParentItem and the name of the property it backs.
            // The collection handlers, ParseChild and NotifyCollectionPropertyChanged use the same
            // names.
            _keyColumns = new VulcanCollection<ColumnSource>() {ParentItem = this, PropertyName = "KeyColumns"};
            _translations = new VulcanCollection<Translation>() {ParentItem = this, PropertyName = "Translations"};
            _attributeRelationships = new VulcanCollection<AttributeRelationship>() {ParentItem = this, PropertyName = "AttributeRelationships"};
            // These starting values match the DefaultValue properties and the omission tests in
            // GetJson and GetBimlChildFragment. Changing one of them without the others means a
            // value left at its start would be omitted on output and read back differently.
            _orderBy = Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy.Name;
            _groupingBehavior = Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior.EncourageGrouping;
            _instanceSelection = Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection.None;
            _attributeHierarchyVisible = true;
            _memberNamesUnique = false;
            _attributeHierarchyOrdered = true;
            _membersWithData = Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData.NonLeafDataVisible;
            _rootMemberIf = Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf.ParentIsBlankSelfOrMissing;
            _attributeHierarchyEnabled = true;
            _attributeHierarchyOptimizedState = Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState.FullyOptimized;
            _discretizationBucketCount = 0;
            _discretizationMethod = Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod.None;
            _isAggregatable = true;
        }
        /// <summary>
        /// Backing field for IsInBrokenLiveBimlScript. Unlike the model properties, its setter has
        /// no read-only check and no counter.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        [Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            set
            {
                // On a change, this node is notified under IsInBrokenLiveBimlScript, while the
                // external target is told about TemplateIcon16 instead of the property's own name.
                if (_isInBrokenLiveBimlScript != value)
                {
                    var oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                            this, 
                            new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }
        /// <summary>
        /// Runs the base checks first. It then reports an Error with code SsisPropertyRequired for
        /// each required property whose setter was never accepted. Because the test reads counters,
        /// a value assigned through the disabled-infrastructure path still counts, while a Type
        /// element that failed to parse, and so never reached the setter, does not.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // For example, a node parsed from a Type element holding text that names no member has
            // Enum.Parse throw inside ParseChild. The counter stays 0, and this branch reports the
            // property as not supplied.
            if (_countSetAttributeType < 1)
            {
                validationReporter.Report(
                    this, 
                    "AttributeType", 
                    Ixvatro.Flow.FlowFramework.Model.Severity.Error, 
                    Ixvatro.Flow.FlowFramework.Validation.ValidationCode.SsisPropertyRequired, 
                    "Required property 'AttributeType' was not supplied for '" + this.ItemLabel + "'.", 
                    "Supply a value for 'AttributeType'.");
            }
            // OrderByAttributeID is checked the same way. An empty OrderByAttributeID element
            // still sets the string to empty, so it passes.
            if (_countSetOrderByAttributeID < 1)
            {
                validationReporter.Report(
                    this, 
                    "OrderByAttributeID", 
                    Ixvatro.Flow.FlowFramework.Model.Severity.Error, 
                    Ixvatro.Flow.FlowFramework.Validation.ValidationCode.SsisPropertyRequired, 
                    "Required property 'OrderByAttributeID' was not supplied for '" + this.ItemLabel + "'.", 
                    "Supply a value for 'OrderByAttributeID'.");
            }
        }
        #region Definitions

        /// <summary>
        /// Builds a new flat list of the child nodes this attribute defines: the base's nodes, then
        /// key columns, name and value columns, translations, relationships and the last three
        /// column slots. Only direct children are listed; their own descendants are not expanded
        /// here.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> items = new VulcanCollection<IFrameworkItem>();

            items.AddRange(base.DefinedAstNodes());
            if (_keyColumns != null)
            {
                foreach(ColumnSource item in this.KeyColumns)
                {
                    items.Add(item);
                }
            }
            // Single children are added only when present, so the list length varies. For example,
            // an attribute with two key columns, a name column and nothing else yields the base's
            // nodes plus three.
            if (_nameColumn != null)
            {
                items.Add(_nameColumn);
            }
            if (_valueColumn != null)
            {
                items.Add(_valueColumn);
            }
            if (_translations != null)
            {
                foreach(Translation item in this.Translations)
                {
                    items.Add(item);
                }
            }
            if (_attributeRelationships != null)
            {
                foreach(AttributeRelationship item in this.AttributeRelationships)
                {
                    items.Add(item);
                }
            }
            if (_unaryOperatorColumn != null)
            {
                items.Add(_unaryOperatorColumn);
            }
            if (_customRollupColumn != null)
            {
                items.Add(_customRollupColumn);
            }
            if (_customRollupPropertiesColumn != null)
            {
                items.Add(_customRollupPropertiesColumn);
            }
            return items;
        }
        #endregion

        #region GetSchemaName

        /// <summary>
        /// Returns Attribute when the node is held under a property named Attributes, or has no
        /// recorded property name, as with a freshly constructed node. Any other mapping falls back
        /// to the base rule. GetBimlFragment uses this name for both the opening and the closing
        /// tag.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (this.XmlMapping.PropertyName == "Attributes" || this.XmlMapping.PropertyName == null)
            {
                return "Attribute";
            }
            return base.GetSchemaLocalName();
        }
        #endregion

        #region BindingScopeBoundaries

        /// <summary>
        /// Returns a new one-element list holding only this node's own ScopeBoundary on every call.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>()
            {
                this.ScopeBoundary
            };
        }
        #endregion

        #region Duplicate
        /// <summary>
        /// Creates a copy of this Attribute instance.
        /// </summary>
        /// <returns>A copy of this Attribute instance with no parent.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Duplicates under the current parent by passing ParentItem, cast to IFrameworkItem,
            // to the parent overload.
            return this.Duplicate((Ixvatro.Flow.FlowFramework.Model.IFrameworkItem)this.ParentItem);
        }

        /// <summary>
        /// Creates a copy of this Attribute instance.
        /// </summary>
        /// <param name="duplicateMapping">A dictionary mapping from source items to the corresponding duplicate items.</param>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Keeps the current parent and reuses the caller's mapping, so duplicates made across
            // several calls can share one source-to-copy dictionary.
            return this.Duplicate((Ixvatro.Flow.FlowFramework.Model.IFrameworkItem)this.ParentItem, duplicateMapping);
        }
        /// <summary>
        /// Creates a copy of this Attribute instance.
        /// </summary>
        /// <param name="parentItem">The parent of the duplicated Attribute instance.</param>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Starts from an empty mapping, so every node reached is mapped afresh for this call.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        /// <summary>
        /// Creates a copy of this Attribute instance.
        /// </summary>
        /// <param name="parentItem">The parent of the duplicated Attribute instance.</param>
        /// <param name="duplicateMapping">A dictionary mapping from source items to the corresponding duplicate items.</param>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // DuplicateInto reads entries for this node and for every collection child from this
            // mapping, so those entries must exist after this call. A missing one surfaces as
            // KeyNotFoundException from the dictionary indexer.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        /// <summary>
        /// Provides a mechanism to implement the fields of the Attribute object for Duplicate()
        /// </summary>
        /// <param name="targetItem">The object to receive the cloned properties.</param>
        /// <param name="duplicateMapping">A dictionary mapping from source items to the corresponding duplicate items.</param>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The base copy runs first and the target type is checked afterwards, so the base call
            // sees the target before it has been validated.
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom also accepts subclasses of Attribute as the target.
            if (targetItem == null || !typeof(Attribute).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            Attribute duplicateAttribute = (Attribute)targetItem;
            // Scalars are copied through the public setters, so the target's counters rise and
            // Validate on the copy finds AttributeType and OrderByAttributeID supplied. On a
            // read-only target without the override flag, these assignments are silently dropped.
            duplicateAttribute.AttributeType = this.AttributeType;
            duplicateAttribute.AttributeUsage = this.AttributeUsage;
            duplicateAttribute.EstimatedCount = this.EstimatedCount;
            // Each key column's duplicate must already be in the mapping. It is appended to the
            // target's collection first and then filled by the child's own DuplicateInto, so the
            // order matches the source.
            foreach(ColumnSource normalNodeProperty in this.KeyColumns)
            {
                Ixvatro.Flow.FlowFramework.Model.IFrameworkItem duplicatePropertyValue = duplicateMapping[normalNodeProperty];
                duplicateAttribute.KeyColumns.Add((Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicatePropertyValue);
                normalNodeProperty.DuplicateInto(duplicatePropertyValue, duplicateMapping);
            }

            // Single children take one of three paths. Null stays null. A mapped child is replaced
            // by its duplicate and filled recursively. An unmapped child is assigned by reference,
            // so source and copy hold the same object.
            if (this.NameColumn == null)
            {
                duplicateAttribute.NameColumn = null;
            }
            else if (duplicateMapping.ContainsKey(this.NameColumn))
            {
                // The duplicate is attached to the target before its own DuplicateInto fills it,
                // the same order used for collection items.
                duplicateAttribute.NameColumn = (Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicateMapping[this.NameColumn];
                this.NameColumn.DuplicateInto(duplicateMapping[this.NameColumn], duplicateMapping);
            }
            else
            {
                // The same ColumnSource object now sits in two nodes. The setter also restamps its
                // XmlMapping property name with NameColumn.
                duplicateAttribute.NameColumn = this.NameColumn;
            }

            if (this.ValueColumn == null)
            {
                duplicateAttribute.ValueColumn = null;
            }
            else if (duplicateMapping.ContainsKey(this.ValueColumn))
            {
                duplicateAttribute.ValueColumn = (Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicateMapping[this.ValueColumn];
                this.ValueColumn.DuplicateInto(duplicateMapping[this.ValueColumn], duplicateMapping);
            }
            else
            {
                duplicateAttribute.ValueColumn = this.ValueColumn;
            }

            // Translations and relationships follow the same map, append and fill order as key
            // columns.
            foreach(Translation normalNodeProperty in this.Translations)
            {
                Ixvatro.Flow.FlowFramework.Model.IFrameworkItem duplicatePropertyValue = duplicateMapping[normalNodeProperty];
                duplicateAttribute.Translations.Add((Ixvatro.Biml.SsasEmitter.Model.Translation)duplicatePropertyValue);
                normalNodeProperty.DuplicateInto(duplicatePropertyValue, duplicateMapping);
            }

            foreach(AttributeRelationship normalNodeProperty in this.AttributeRelationships)
            {
                Ixvatro.Flow.FlowFramework.Model.IFrameworkItem duplicatePropertyValue = duplicateMapping[normalNodeProperty];
                duplicateAttribute.AttributeRelationships.Add((Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship)duplicatePropertyValue);
                normalNodeProperty.DuplicateInto(duplicatePropertyValue, duplicateMapping);
            }

            // Enumerations and flags are plain value copies. The target raises its own
            // notification for each value that differs from its current one.
            duplicateAttribute.OrderBy = this.OrderBy;
            duplicateAttribute.GroupingBehavior = this.GroupingBehavior;
            duplicateAttribute.InstanceSelection = this.InstanceSelection;
            duplicateAttribute.AttributeHierarchyDisplayFolder = this.AttributeHierarchyDisplayFolder;
            duplicateAttribute.AttributeHierarchyVisible = this.AttributeHierarchyVisible;
            duplicateAttribute.MemberNamesUnique = this.MemberNamesUnique;
            duplicateAttribute.AttributeHierarchyOrdered = this.AttributeHierarchyOrdered;
            duplicateAttribute.MembersWithData = this.MembersWithData;
            duplicateAttribute.MembersWithDataCaption = this.MembersWithDataCaption;
            duplicateAttribute.NamingTemplate = this.NamingTemplate;
            duplicateAttribute.RootMemberIf = this.RootMemberIf;
            // UnaryOperatorColumn and the two custom rollup columns below follow the same null,
            // mapped or shared rule as NameColumn.
            if (this.UnaryOperatorColumn == null)
            {
                duplicateAttribute.UnaryOperatorColumn = null;
            }
            else if (duplicateMapping.ContainsKey(this.UnaryOperatorColumn))
            {
                duplicateAttribute.UnaryOperatorColumn = (Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicateMapping[this.UnaryOperatorColumn];
                this.UnaryOperatorColumn.DuplicateInto(duplicateMapping[this.UnaryOperatorColumn], duplicateMapping);
            }
            else
            {
                duplicateAttribute.UnaryOperatorColumn = this.UnaryOperatorColumn;
            }

            duplicateAttribute.AttributeHierarchyEnabled = this.AttributeHierarchyEnabled;
            duplicateAttribute.AttributeHierarchyOptimizedState = this.AttributeHierarchyOptimizedState;
            duplicateAttribute.DefaultMember = this.DefaultMember;
            duplicateAttribute.DiscretizationBucketCount = this.DiscretizationBucketCount;
            duplicateAttribute.DiscretizationMethod = this.DiscretizationMethod;
            duplicateAttribute.IsAggregatable = this.IsAggregatable;
            // OrderByAttributeID is assigned even when null, which still increments the target's
            // required counter.
            duplicateAttribute.OrderByAttributeID = this.OrderByAttributeID;
            if (this.CustomRollupColumn == null)
            {
                duplicateAttribute.CustomRollupColumn = null;
            }
            else if (duplicateMapping.ContainsKey(this.CustomRollupColumn))
            {
                duplicateAttribute.CustomRollupColumn = (Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicateMapping[this.CustomRollupColumn];
                this.CustomRollupColumn.DuplicateInto(duplicateMapping[this.CustomRollupColumn], duplicateMapping);
            }
            else
            {
                duplicateAttribute.CustomRollupColumn = this.CustomRollupColumn;
            }

            if (this.CustomRollupPropertiesColumn == null)
            {
                duplicateAttribute.CustomRollupPropertiesColumn = null;
            }
            else if (duplicateMapping.ContainsKey(this.CustomRollupPropertiesColumn))
            {
                duplicateAttribute.CustomRollupPropertiesColumn = (Ixvatro.Biml.SsasEmitter.Model.ColumnSource)duplicateMapping[this.CustomRollupPropertiesColumn];
                this.CustomRollupPropertiesColumn.DuplicateInto(duplicateMapping[this.CustomRollupPropertiesColumn], duplicateMapping);
            }
            else
            {
                duplicateAttribute.CustomRollupPropertiesColumn = this.CustomRollupPropertiesColumn;
            }

        }

        /// <summary>
        /// Creates the substructure of an Attribute instance.
        /// </summary>
        /// <param name="parentItem">The parent of the duplicated Attribute instance.</param>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Creates an empty Attribute under the given parent that carries only this node's XML
            // property name and element name. Values and children are added later by
            // DuplicateInto. Both right-hand sides read this node's mapping, because initializer
            // values are evaluated in the enclosing instance.
            return new Attribute(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName
                }
            };
        }
        #endregion

        #region JSON
        /// <summary>
        /// Appends this node's members after the base's as comma-separated JSON, without enclosing
        /// braces. includeLeadingComma is shared with the caller and becomes true after each
        /// member, so the next one gets a leading comma. Scalars are left out at their defaults
        /// unless includeDefaultValues is set. Strings and single children are left out when null
        /// unless includeNullValues is set, and empty collections unless includeEmptyCollections is
        /// set.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // AttributeType is compared with Account, the value AttributeTypeDefaultValue reports.
            // Enum members are written as quoted names passed through JsonEscape.
            if ((this.AttributeType != AttributeType.Account) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeType" : "AttributeType", "\"" + this.AttributeType.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.AttributeUsage != AttributeUsage.Regular) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeUsage" : "AttributeUsage", "\"" + this.AttributeUsage.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Numbers use the invariant culture. For example, EstimatedCount 1500 with
            // camelCaseNames and a pending comma produces ,"estimatedCount": 1500.
            if ((this.EstimatedCount != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "estimatedCount" : "EstimatedCount", this.EstimatedCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // A collection member opens an array and hands the items to
            // JsonEmitter.ProcessJsonPropertyList with false as its second argument. It then
            // closes the array on its own line. The cast requires the item types to implement
            // IGetJsonProvider.
            if (includeEmptyCollections || this.KeyColumns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyColumns" : "KeyColumns");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, (System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IGetJsonProvider>)this.KeyColumns);
                builder.AppendLine("]");
            }
            // A null single child is written as an explicit null only when includeNullValues is
            // set; otherwise nothing is written and the comma flag stays as it was.
            if (this.NameColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nameColumn" : "NameColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // The doubled brace in the format string produces one literal opening brace. The
                // child writes its members with a fresh comma flag starting at false, so its first
                // member has no leading comma.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nameColumn" : "NameColumn");
                bool childCommasNN = false;
                this.NameColumn.GetJson(builder, ref childCommasNN, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // The closing brace ends the line, and the caller's comma flag is set so the next
                // member of this node is comma-separated.
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            if (this.ValueColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "valueColumn" : "ValueColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "valueColumn" : "ValueColumn");
                bool childCommasNN = false;
                this.ValueColumn.GetJson(builder, ref childCommasNN, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            // Translations use the same array layout as KeyColumns.
            if (includeEmptyCollections || this.Translations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, (System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IGetJsonProvider>)this.Translations);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.AttributeRelationships.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeRelationships" : "AttributeRelationships");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, (System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IGetJsonProvider>)this.AttributeRelationships);
                builder.AppendLine("]");
            }
            // Each enum below is compared with the same constant that InitializeAstNode assigns,
            // so a node that never changed them writes none of them.
            if ((this.OrderBy != AttributeOrderBy.Name) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "orderBy" : "OrderBy", "\"" + this.OrderBy.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.GroupingBehavior != AttributeGroupingBehavior.EncourageGrouping) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "groupingBehavior" : "GroupingBehavior", "\"" + this.GroupingBehavior.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.InstanceSelection != AttributeInstanceSelection.None) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "instanceSelection" : "InstanceSelection", "\"" + this.InstanceSelection.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // A null string is printed as the bare literal null. A non-null string is quoted after
            // JsonEscape, so an empty folder name becomes "".
            if ((this.AttributeHierarchyDisplayFolder != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyDisplayFolder" : "AttributeHierarchyDisplayFolder", this.AttributeHierarchyDisplayFolder == null ? "null" : "\"" + this.AttributeHierarchyDisplayFolder.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Booleans are printed through ToString and lowercased, giving true or false.
            // AttributeHierarchyVisible appears only when false, unless defaults are requested.
            if ((!this.AttributeHierarchyVisible) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyVisible" : "AttributeHierarchyVisible", this.AttributeHierarchyVisible.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // MemberNamesUnique is the one flag whose default is false, so it is written when
            // true.
            if ((this.MemberNamesUnique) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberNamesUnique" : "MemberNamesUnique", this.MemberNamesUnique.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if ((!this.AttributeHierarchyOrdered) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyOrdered" : "AttributeHierarchyOrdered", this.AttributeHierarchyOrdered.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if ((this.MembersWithData != AttributeMembersWithData.NonLeafDataVisible) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "membersWithData" : "MembersWithData", "\"" + this.MembersWithData.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.MembersWithDataCaption != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "membersWithDataCaption" : "MembersWithDataCaption", this.MembersWithDataCaption == null ? "null" : "\"" + this.MembersWithDataCaption.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.NamingTemplate != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "namingTemplate" : "NamingTemplate", this.NamingTemplate == null ? "null" : "\"" + this.NamingTemplate.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.RootMemberIf != AttributeRootMemberIf.ParentIsBlankSelfOrMissing) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "rootMemberIf" : "RootMemberIf", "\"" + this.RootMemberIf.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // UnaryOperatorColumn and the two custom rollup columns below use the same
            // nested-object layout as NameColumn.
            if (this.UnaryOperatorColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "unaryOperatorColumn" : "UnaryOperatorColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "unaryOperatorColumn" : "UnaryOperatorColumn");
                bool childCommasNN = false;
                this.UnaryOperatorColumn.GetJson(builder, ref childCommasNN, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            if ((!this.AttributeHierarchyEnabled) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyEnabled" : "AttributeHierarchyEnabled", this.AttributeHierarchyEnabled.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if ((this.AttributeHierarchyOptimizedState != AttributeHierarchyOptimizedState.FullyOptimized) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyOptimizedState" : "AttributeHierarchyOptimizedState", "\"" + this.AttributeHierarchyOptimizedState.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((this.DefaultMember != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultMember" : "DefaultMember", this.DefaultMember == null ? "null" : "\"" + this.DefaultMember.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // A DiscretizationBucketCount of 0 is left out. Any other value is written as an
            // invariant-culture integer; for example, 5 gives 5.
            if ((this.DiscretizationBucketCount != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "discretizationBucketCount" : "DiscretizationBucketCount", this.DiscretizationBucketCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if ((this.DiscretizationMethod != AttributeDiscretizationMethod.None) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "discretizationMethod" : "DiscretizationMethod", "\"" + this.DiscretizationMethod.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if ((!this.IsAggregatable) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isAggregatable" : "IsAggregatable", this.IsAggregatable.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // OrderByAttributeID follows the null rule, not a default rule. In JSON a null ID is
            // therefore left out, even though the XML emitter always writes the element.
            if ((this.OrderByAttributeID != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "orderByAttributeID" : "OrderByAttributeID", this.OrderByAttributeID == null ? "null" : "\"" + this.OrderByAttributeID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (this.CustomRollupColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "customRollupColumn" : "CustomRollupColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "customRollupColumn" : "CustomRollupColumn");
                bool childCommasNN = false;
                this.CustomRollupColumn.GetJson(builder, ref childCommasNN, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            if (this.CustomRollupPropertiesColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "customRollupPropertiesColumn" : "CustomRollupPropertiesColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "customRollupPropertiesColumn" : "CustomRollupPropertiesColumn");
                bool childCommasNN = false;
                this.CustomRollupPropertiesColumn.GetJson(builder, ref childCommasNN, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }        }
        #endregion

        #region Export

        /// <summary>
        /// Gets a reflection object for the input property reference.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated parse path to reflection information. A single segment
            // names a property of this class: by XML element name for Type and Usage, by property
            // name otherwise. Longer paths descend into the matching child type. Anything not
            // recognized goes to NamedItem with the full original input, and a null input throws
            // from IndexOf.
            var firstSeparatorIndex = input.IndexOf('/');
            if (firstSeparatorIndex < 0)
            {
                // Type and Usage are the XML element names of AttributeType and AttributeUsage.
                // The property names AttributeType and AttributeUsage are not matched at this
                // level.
                if (input == "Type")
                {
                    return typeof(Attribute).GetProperty("AttributeType");
                }
                else if (input == "Usage")
                {
                    return typeof(Attribute).GetProperty("AttributeUsage");
                }
                else if (input == "EstimatedCount")
                {
                    return typeof(Attribute).GetProperty("EstimatedCount");
                }
                else if (input == "KeyColumns")
                {
                    return typeof(Attribute).GetProperty("KeyColumns");
                }
                else if (input == "NameColumn")
                {
                    return typeof(Attribute).GetProperty("NameColumn");
                }
                else if (input == "ValueColumn")
                {
                    return typeof(Attribute).GetProperty("ValueColumn");
                }
                else if (input == "Translations")
                {
                    return typeof(Attribute).GetProperty("Translations");
                }
                else if (input == "AttributeRelationships")
                {
                    return typeof(Attribute).GetProperty("AttributeRelationships");
                }
                else if (input == "OrderBy")
                {
                    return typeof(Attribute).GetProperty("OrderBy");
                }
                else if (input == "GroupingBehavior")
                {
                    return typeof(Attribute).GetProperty("GroupingBehavior");
                }
                else if (input == "InstanceSelection")
                {
                    return typeof(Attribute).GetProperty("InstanceSelection");
                }
                else if (input == "AttributeHierarchyDisplayFolder")
                {
                    return typeof(Attribute).GetProperty("AttributeHierarchyDisplayFolder");
                }
                else if (input == "AttributeHierarchyVisible")
                {
                    return typeof(Attribute).GetProperty("AttributeHierarchyVisible");
                }
                else if (input == "MemberNamesUnique")
                {
                    return typeof(Attribute).GetProperty("MemberNamesUnique");
                }
                else if (input == "AttributeHierarchyOrdered")
                {
                    return typeof(Attribute).GetProperty("AttributeHierarchyOrdered");
                }
                else if (input == "MembersWithData")
                {
                    return typeof(Attribute).GetProperty("MembersWithData");
                }
                else if (input == "MembersWithDataCaption")
                {
                    return typeof(Attribute).GetProperty("MembersWithDataCaption");
                }
                else if (input == "NamingTemplate")
                {
                    return typeof(Attribute).GetProperty("NamingTemplate");
                }
                else if (input == "RootMemberIf")
                {
                    return typeof(Attribute).GetProperty("RootMemberIf");
                }
                else if (input == "UnaryOperatorColumn")
                {
                    return typeof(Attribute).GetProperty("UnaryOperatorColumn");
                }
                else if (input == "AttributeHierarchyEnabled")
                {
                    return typeof(Attribute).GetProperty("AttributeHierarchyEnabled");
                }
                else if (input == "AttributeHierarchyOptimizedState")
                {
                    return typeof(Attribute).GetProperty("AttributeHierarchyOptimizedState");
                }
                else if (input == "DefaultMember")
                {
                    return typeof(Attribute).GetProperty("DefaultMember");
                }
                else if (input == "DiscretizationBucketCount")
                {
                    return typeof(Attribute).GetProperty("DiscretizationBucketCount");
                }
                else if (input == "DiscretizationMethod")
                {
                    return typeof(Attribute).GetProperty("DiscretizationMethod");
                }
                else if (input == "IsAggregatable")
                {
                    return typeof(Attribute).GetProperty("IsAggregatable");
                }
                else if (input == "OrderByAttributeID")
                {
                    return typeof(Attribute).GetProperty("OrderByAttributeID");
                }
                else if (input == "CustomRollupColumn")
                {
                    return typeof(Attribute).GetProperty("CustomRollupColumn");
                }
                else if (input == "CustomRollupPropertiesColumn")
                {
                    return typeof(Attribute).GetProperty("CustomRollupPropertiesColumn");
                }
            }
            else
            {
                // Splits at the first slash only. For example, NameColumn/X gives
                // firstSegmentInput NameColumn and restOfInput X, which is then passed on to
                // ColumnSource.
                var firstSegmentInput = input.Substring(0, firstSeparatorIndex);
                var restOfInput = input.Substring(firstSeparatorIndex + 1);
                // Collection paths need the item element name as their second segment.
                // KeyColumns/KeyColumn returns the ColumnSource type itself, and
                // KeyColumns/KeyColumn/X asks ColumnSource about X. A wrong item name falls
                // through the remaining tests to NamedItem.
                if (firstSegmentInput == "KeyColumns")
                {
                    var firstCollectionSeparatorIndex = restOfInput.IndexOf('/');
                    if (firstCollectionSeparatorIndex < 0)
                    {
                        if (restOfInput == "KeyColumn")
                        {
                            return typeof(ColumnSource);
                        }
                    }
                    else
                    {
                        var firstSegmentCollectionInput = restOfInput.Substring(0, firstCollectionSeparatorIndex);
                        var restOfCollectionInput = restOfInput.Substring(firstCollectionSeparatorIndex + 1);
                        if (firstSegmentCollectionInput == "KeyColumn")
                        {
                            return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfCollectionInput);
                        }
                    }
                }
                if (firstSegmentInput == "NameColumn")
                {
                    return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfInput);
                }
                else if (firstSegmentInput == "ValueColumn")
                {
                    return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfInput);
                }
                // Translation paths resolve against the Translation type, although ParseChild
                // creates AttributeTranslation items for this collection.
                if (firstSegmentInput == "Translations")
                {
                    var firstCollectionSeparatorIndex = restOfInput.IndexOf('/');
                    if (firstCollectionSeparatorIndex < 0)
                    {
                        if (restOfInput == "Translation")
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        var firstSegmentCollectionInput = restOfInput.Substring(0, firstCollectionSeparatorIndex);
                        var restOfCollectionInput = restOfInput.Substring(firstCollectionSeparatorIndex + 1);
                        if (firstSegmentCollectionInput == "Translation")
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(restOfCollectionInput);
                        }
                    }
                }
                if (firstSegmentInput == "AttributeRelationships")
                {
                    var firstCollectionSeparatorIndex = restOfInput.IndexOf('/');
                    if (firstCollectionSeparatorIndex < 0)
                    {
                        if (restOfInput == "AttributeRelationship")
                        {
                            return typeof(AttributeRelationship);
                        }
                    }
                    else
                    {
                        var firstSegmentCollectionInput = restOfInput.Substring(0, firstCollectionSeparatorIndex);
                        var restOfCollectionInput = restOfInput.Substring(firstCollectionSeparatorIndex + 1);
                        if (firstSegmentCollectionInput == "AttributeRelationship")
                        {
                            return AttributeRelationship.GetReflectionInfoFromXmlParsePath(restOfCollectionInput);
                        }
                    }
                }
                if (firstSegmentInput == "UnaryOperatorColumn")
                {
                    return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfInput);
                }
                else if (firstSegmentInput == "CustomRollupColumn")
                {
                    return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfInput);
                }
                else if (firstSegmentInput == "CustomRollupPropertiesColumn")
                {
                    return ColumnSource.GetReflectionInfoFromXmlParsePath(restOfInput);
                }
            }
            // Reached both for unknown single segments and for unmatched multi-segment paths,
            // always with the untouched input.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        #endregion

        #region PropertyReflectionInfo
        /// <summary>
        /// Lists the places an Attribute can be parented: only the Attributes property of
        /// Dimension.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>()
            {
                typeof(Dimension).GetProperty("Attributes")
            };
        }
        #endregion

        #region StructuralEqualityMethods
        /// <summary>
        /// Returns false for null, or for any object that is not an Attribute, before the
        /// member-by-member comparison runs.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var that = value as Attribute;
            return that != null && this.StructureEquals(that);
        }

        /// <summary>
        /// Compares the base state, then every property in declaration order, and returns false at
        /// the first difference. Scalars and strings use ==, so strings compare by content and null
        /// equals only null.
        /// </summary>
        private bool StructureEquals(Attribute value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (this.AttributeType != value.AttributeType)
            {
                return false;
            }

            if (this.AttributeUsage != value.AttributeUsage)
            {
                return false;
            }

            if (this.EstimatedCount != value.EstimatedCount)
            {
                return false;
            }

            // Collections must match in length and then position by position, so the same items in
            // another order are not equal. Identical references, including two nulls, pass without
            // a deep comparison.
            if (this.KeyColumns.Count != value.KeyColumns.Count)
            {
                return false;
            }
            for (int index = 0; index < this.KeyColumns.Count; index++)
            {
                if (this.KeyColumns[index] != value.KeyColumns[index])
                {
                    // If this side's item is null and the other side's item is a different object,
                    // the comparison fails at once. Otherwise the item's own StructureEquals
                    // decides.
                    if (this.KeyColumns[index] == null || !this.KeyColumns[index].StructureEquals(value.KeyColumns[index]))
                    {
                        return false;
                    }
                }
            }

            // Single children that are different objects are compared structurally through
            // AstNode's StructureEquals; a null child on this side facing a non-null one fails
            // immediately.
            if (this.NameColumn != value.NameColumn)
            {
                if (this.NameColumn == null || !((AstNode)this.NameColumn).StructureEquals(value.NameColumn))
                {
                    return false;
                }
            }

            if (this.ValueColumn != value.ValueColumn)
            {
                if (this.ValueColumn == null || !((AstNode)this.ValueColumn).StructureEquals(value.ValueColumn))
                {
                    return false;
                }
            }

            if (this.Translations.Count != value.Translations.Count)
            {
                return false;
            }
            for (int index = 0; index < this.Translations.Count; index++)
            {
                if (this.Translations[index] != value.Translations[index])
                {
                    if (this.Translations[index] == null || !this.Translations[index].StructureEquals(value.Translations[index]))
                    {
                        return false;
                    }
                }
            }

            if (this.AttributeRelationships.Count != value.AttributeRelationships.Count)
            {
                return false;
            }
            for (int index = 0; index < this.AttributeRelationships.Count; index++)
            {
                if (this.AttributeRelationships[index] != value.AttributeRelationships[index])
                {
                    if (this.AttributeRelationships[index] == null || !this.AttributeRelationships[index].StructureEquals(value.AttributeRelationships[index]))
                    {
                        return false;
                    }
                }
            }

            if (this.OrderBy != value.OrderBy)
            {
                return false;
            }

            if (this.GroupingBehavior != value.GroupingBehavior)
            {
                return false;
            }

            if (this.InstanceSelection != value.InstanceSelection)
            {
                return false;
            }

            // A null folder and an empty folder name are different values here.
            if (this.AttributeHierarchyDisplayFolder != value.AttributeHierarchyDisplayFolder)
            {
                return false;
            }

            if (this.AttributeHierarchyVisible != value.AttributeHierarchyVisible)
            {
                return false;
            }

            if (this.MemberNamesUnique != value.MemberNamesUnique)
            {
                return false;
            }

            if (this.AttributeHierarchyOrdered != value.AttributeHierarchyOrdered)
            {
                return false;
            }

            if (this.MembersWithData != value.MembersWithData)
            {
                return false;
            }

            if (this.MembersWithDataCaption != value.MembersWithDataCaption)
            {
                return false;
            }

            if (this.NamingTemplate != value.NamingTemplate)
            {
                return false;
            }

            if (this.RootMemberIf != value.RootMemberIf)
            {
                return false;
            }

            if (this.UnaryOperatorColumn != value.UnaryOperatorColumn)
            {
                if (this.UnaryOperatorColumn == null || !((AstNode)this.UnaryOperatorColumn).StructureEquals(value.UnaryOperatorColumn))
                {
                    return false;
                }
            }

            if (this.AttributeHierarchyEnabled != value.AttributeHierarchyEnabled)
            {
                return false;
            }

            if (this.AttributeHierarchyOptimizedState != value.AttributeHierarchyOptimizedState)
            {
                return false;
            }

            if (this.DefaultMember != value.DefaultMember)
            {
                return false;
            }

            if (this.DiscretizationBucketCount != value.DiscretizationBucketCount)
            {
                return false;
            }

            if (this.DiscretizationMethod != value.DiscretizationMethod)
            {
                return false;
            }

            if (this.IsAggregatable != value.IsAggregatable)
            {
                return false;
            }

            // OrderByAttributeID is compared like the other strings. The required counters play no
            // part in structural equality.
            if (this.OrderByAttributeID != value.OrderByAttributeID)
            {
                return false;
            }

            if (this.CustomRollupColumn != value.CustomRollupColumn)
            {
                if (this.CustomRollupColumn == null || !((AstNode)this.CustomRollupColumn).StructureEquals(value.CustomRollupColumn))
                {
                    return false;
                }
            }

            if (this.CustomRollupPropertiesColumn != value.CustomRollupPropertiesColumn)
            {
                if (this.CustomRollupPropertiesColumn == null || !((AstNode)this.CustomRollupPropertiesColumn).StructureEquals(value.CustomRollupPropertiesColumn))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Friendly Type Name
        /// <summary>
        /// Static name shared by every Attribute. new hides the base class's static of the same
        /// name, and the instance property below forwards to it.
        /// </summary>
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "Attribute";
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return Attribute.FriendlyTypeNameStatic;
            }
        }
        #endregion

        #region Scoped References

        /// <summary>
        /// Collects reference tuples from the base and from every defined child, in the same child
        /// order as DefinedAstNodes. The list is built anew on each call.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var references = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Ixvatro.Biml.SsasEmitter.Model.ColumnSource item in this.KeyColumns)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            // Absent single children contribute nothing, so the result for an attribute with only
            // key columns is the base's tuples plus those of each key column.
            if (this.NameColumn != null)
            {
                references.AddRange(this.NameColumn.GetAllItemsReferencedByDefinedSuccessors());
            }
            if (this.ValueColumn != null)
            {
                references.AddRange(this.ValueColumn.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Ixvatro.Biml.SsasEmitter.Model.Translation item in this.Translations)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship item in this.AttributeRelationships)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            if (this.UnaryOperatorColumn != null)
            {
                references.AddRange(this.UnaryOperatorColumn.GetAllItemsReferencedByDefinedSuccessors());
            }
            if (this.CustomRollupColumn != null)
            {
                references.AddRange(this.CustomRollupColumn.GetAllItemsReferencedByDefinedSuccessors());
            }
            if (this.CustomRollupPropertiesColumn != null)
            {
                references.AddRange(this.CustomRollupPropertiesColumn.GetAllItemsReferencedByDefinedSuccessors());
            }
            return references;
        }
        #endregion

        #region Parse

        /// <summary>
        /// Handles one child element by comparing its name with names in the language's default
        /// namespace; an element that matches none goes to the base parser. Values go through the
        /// public setters, so parsing raises notifications and advances the counters Validate
        /// reads. An element that appears twice is applied twice, and for scalars the later one
        /// wins.
        /// </summary>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            if (child.Name == XName.Get("AttributeHierarchyDisplayFolder", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The raw element text is taken verbatim, so an empty element gives an empty
                // string rather than null. The two annotations link the XElement to this node and
                // to the property name.
                this.AttributeHierarchyDisplayFolder = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeHierarchyDisplayFolder");
            }
            else if (child.Name == XName.Get("AttributeHierarchyEnabled", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value_AttributeHierarchyEnabled;
                // bool.TryParse accepts true or false in any letter case. Any other text, such as
                // 1, leaves both the current value and the counter untouched, although the element
                // is still annotated.
                if (bool.TryParse(child.Value, out value_AttributeHierarchyEnabled))
                {
                    this.AttributeHierarchyEnabled = value_AttributeHierarchyEnabled;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeHierarchyEnabled");
            }
            else if (child.Name == XName.Get("AttributeHierarchyOptimizedState", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Enum.Parse runs case-insensitively, so a lowercase member name is accepted.
                // Unknown text throws, and the empty catch keeps the previous value. Numeric text
                // also parses, even a number that has no named member.
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState value_AttributeHierarchyOptimizedState = (Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState), child.Value, true));
                    this.AttributeHierarchyOptimizedState = value_AttributeHierarchyOptimizedState;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeHierarchyOptimizedState");
            }
            else if (child.Name == XName.Get("AttributeHierarchyOrdered", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value_AttributeHierarchyOrdered;
                if (bool.TryParse(child.Value, out value_AttributeHierarchyOrdered))
                {
                    this.AttributeHierarchyOrdered = value_AttributeHierarchyOrdered;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeHierarchyOrdered");
            }
            else if (child.Name == XName.Get("AttributeHierarchyVisible", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value_AttributeHierarchyVisible;
                if (bool.TryParse(child.Value, out value_AttributeHierarchyVisible))
                {
                    this.AttributeHierarchyVisible = value_AttributeHierarchyVisible;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeHierarchyVisible");
            }
            else if (child.Name == XName.Get("AttributeRelationships", context.LanguageSettings.DefaultXmlNamespace))
            {
                    // The index counts only matching AttributeRelationship elements and restarts
                    // at 0 for each AttributeRelationships container. Child elements with other
                    // names are skipped without error.
                    int index = 0;
                    foreach(XElement grandChild in child.Elements())
                    {
                        if (grandChild.Name == XName.Get("AttributeRelationship", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            // Each item is created with this node as parent, given its file and
                            // XML position, and parsed through a sub-context. Only after that is
                            // it added to the collection.
                            AttributeRelationship normalNodeProperty = new AttributeRelationship(this);
                            normalNodeProperty.BimlFile = context.BimlFile;
                            normalNodeProperty.XmlMapping.Index = index++;
                            normalNodeProperty.XmlMapping.PropertyName = "AttributeRelationships";
                            normalNodeProperty.XmlMapping.FlowFile = context.BimlFile;
                            normalNodeProperty.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            // The sub-context pairs the grandchild element with the new node, so
                            // ParseInto reads that element into the item rather than into this
                            // attribute.
                            Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(grandChild, normalNodeProperty);
                            normalNodeProperty.ParseInto(childContext);
                            this.AttributeRelationships.Add(normalNodeProperty);
                        }
                    }

            }
            else if (child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
            {
                // A Type element whose text fails to parse never calls the setter, so Validate
                // still reports AttributeType as missing.
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeType value_AttributeType = (Ixvatro.Biml.SsasEmitter.Model.AttributeType)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeType), child.Value, true));
                    this.AttributeType = value_AttributeType;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeType");
            }
            else if (child.Name == XName.Get("Usage", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeUsage value_AttributeUsage = (Ixvatro.Biml.SsasEmitter.Model.AttributeUsage)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeUsage), child.Value, true));
                    this.AttributeUsage = value_AttributeUsage;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeUsage");
            }
            else if (child.Name == XName.Get("CustomRollupColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The local variable shadows the field of the same name. The field is set only by
                // the setter on the last line, which also stamps the mapping and notifies because
                // a new object always differs from the old one. Column elements are not annotated.
                ColumnSource _customRollupColumn = new ColumnSource(this);
                _customRollupColumn.BimlFile = context.BimlFile;
                _customRollupColumn.XmlMapping.PropertyName = "CustomRollupColumn";
                _customRollupColumn.XmlMapping.FlowFile = context.BimlFile;
                _customRollupColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(child, _customRollupColumn);
                _customRollupColumn.ParseInto(childContext);
                this.CustomRollupColumn = _customRollupColumn;
            }
            else if (child.Name == XName.Get("CustomRollupPropertiesColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                ColumnSource _customRollupPropertiesColumn = new ColumnSource(this);
                _customRollupPropertiesColumn.BimlFile = context.BimlFile;
                _customRollupPropertiesColumn.XmlMapping.PropertyName = "CustomRollupPropertiesColumn";
                _customRollupPropertiesColumn.XmlMapping.FlowFile = context.BimlFile;
                _customRollupPropertiesColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(child, _customRollupPropertiesColumn);
                _customRollupPropertiesColumn.ParseInto(childContext);
                this.CustomRollupPropertiesColumn = _customRollupPropertiesColumn;
            }
            else if (child.Name == XName.Get("DefaultMember", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DefaultMember = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("DefaultMember");
            }
            else if (child.Name == XName.Get("DiscretizationBucketCount", context.LanguageSettings.DefaultXmlNamespace))
            {
                int value_DiscretizationBucketCount;
                // int.TryParse follows the current culture's integer rules. Non-numeric text, or
                // text outside the Int32 range, leaves the previous count unchanged.
                if (int.TryParse(child.Value, out value_DiscretizationBucketCount))
                {
                    this.DiscretizationBucketCount = value_DiscretizationBucketCount;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("DiscretizationBucketCount");
            }
            else if (child.Name == XName.Get("DiscretizationMethod", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod value_DiscretizationMethod = (Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod), child.Value, true));
                    this.DiscretizationMethod = value_DiscretizationMethod;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("DiscretizationMethod");
            }
            else if (child.Name == XName.Get("EstimatedCount", context.LanguageSettings.DefaultXmlNamespace))
            {
                long value_EstimatedCount;
                // The same rule applies with Int64. For example, 12345678901 is accepted here,
                // although it would fail the Int32 bucket-count parse.
                if (long.TryParse(child.Value, out value_EstimatedCount))
                {
                    this.EstimatedCount = value_EstimatedCount;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("EstimatedCount");
            }
            else if (child.Name == XName.Get("GroupingBehavior", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior value_GroupingBehavior = (Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior), child.Value, true));
                    this.GroupingBehavior = value_GroupingBehavior;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("GroupingBehavior");
            }
            else if (child.Name == XName.Get("InstanceSelection", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection value_InstanceSelection = (Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection), child.Value, true));
                    this.InstanceSelection = value_InstanceSelection;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("InstanceSelection");
            }
            else if (child.Name == XName.Get("IsAggregatable", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value_IsAggregatable;
                if (bool.TryParse(child.Value, out value_IsAggregatable))
                {
                    this.IsAggregatable = value_IsAggregatable;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("IsAggregatable");
            }
            else if (child.Name == XName.Get("KeyColumns", context.LanguageSettings.DefaultXmlNamespace))
            {
                    // KeyColumn items follow the same index, parse and add sequence as
                    // relationships; a second KeyColumns container appends more items, restarting
                    // its index at 0.
                    int index = 0;
                    foreach(XElement grandChild in child.Elements())
                    {
                        if (grandChild.Name == XName.Get("KeyColumn", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            ColumnSource normalNodeProperty = new ColumnSource(this);
                            normalNodeProperty.BimlFile = context.BimlFile;
                            normalNodeProperty.XmlMapping.Index = index++;
                            normalNodeProperty.XmlMapping.PropertyName = "KeyColumns";
                            normalNodeProperty.XmlMapping.FlowFile = context.BimlFile;
                            normalNodeProperty.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(grandChild, normalNodeProperty);
                            normalNodeProperty.ParseInto(childContext);
                            this.KeyColumns.Add(normalNodeProperty);
                        }
                    }

            }
            else if (child.Name == XName.Get("MemberNamesUnique", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value_MemberNamesUnique;
                if (bool.TryParse(child.Value, out value_MemberNamesUnique))
                {
                    this.MemberNamesUnique = value_MemberNamesUnique;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("MemberNamesUnique");
            }
            else if (child.Name == XName.Get("MembersWithData", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData value_MembersWithData = (Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData), child.Value, true));
                    this.MembersWithData = value_MembersWithData;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("MembersWithData");
            }
            else if (child.Name == XName.Get("MembersWithDataCaption", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.MembersWithDataCaption = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("MembersWithDataCaption");
            }
            else if (child.Name == XName.Get("NameColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Builds and parses a fresh ColumnSource before assigning it, so a repeated
                // NameColumn element replaces the earlier child.
                ColumnSource _nameColumn = new ColumnSource(this);
                _nameColumn.BimlFile = context.BimlFile;
                _nameColumn.XmlMapping.PropertyName = "NameColumn";
                _nameColumn.XmlMapping.FlowFile = context.BimlFile;
                _nameColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(child, _nameColumn);
                _nameColumn.ParseInto(childContext);
                this.NameColumn = _nameColumn;
            }
            else if (child.Name == XName.Get("NamingTemplate", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.NamingTemplate = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("NamingTemplate");
            }
            else if (child.Name == XName.Get("OrderBy", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy value_OrderBy = (Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy), child.Value, true));
                    this.OrderBy = value_OrderBy;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("OrderBy");
            }
            else if (child.Name == XName.Get("OrderByAttributeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Empty OrderByAttributeID text still counts as supplied for Validate.
                this.OrderByAttributeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("OrderByAttributeID");
            }
            else if (child.Name == XName.Get("RootMemberIf", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf value_RootMemberIf = (Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf)(Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf), child.Value, true));
                    this.RootMemberIf = value_RootMemberIf;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("RootMemberIf");
            }
            else if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
            {
                    int index = 0;
                    foreach(XElement grandChild in child.Elements())
                    {
                        if (grandChild.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                        {
                            // Translation items are created as AttributeTranslation instances and
                            // stored through the Translation-typed collection.
                            Translation normalNodeProperty = new AttributeTranslation(this);
                            normalNodeProperty.BimlFile = context.BimlFile;
                            normalNodeProperty.XmlMapping.Index = index++;
                            normalNodeProperty.XmlMapping.PropertyName = "Translations";
                            normalNodeProperty.XmlMapping.FlowFile = context.BimlFile;
                            normalNodeProperty.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(grandChild, normalNodeProperty);
                            normalNodeProperty.ParseInto(childContext);
                            this.Translations.Add(normalNodeProperty);
                        }
                    }

            }
            else if (child.Name == XName.Get("UnaryOperatorColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                ColumnSource _unaryOperatorColumn = new ColumnSource(this);
                _unaryOperatorColumn.BimlFile = context.BimlFile;
                _unaryOperatorColumn.XmlMapping.PropertyName = "UnaryOperatorColumn";
                _unaryOperatorColumn.XmlMapping.FlowFile = context.BimlFile;
                _unaryOperatorColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(child, _unaryOperatorColumn);
                _unaryOperatorColumn.ParseInto(childContext);
                this.UnaryOperatorColumn = _unaryOperatorColumn;
            }
            else if (child.Name == XName.Get("ValueColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                ColumnSource _valueColumn = new ColumnSource(this);
                _valueColumn.BimlFile = context.BimlFile;
                _valueColumn.XmlMapping.PropertyName = "ValueColumn";
                _valueColumn.XmlMapping.FlowFile = context.BimlFile;
                _valueColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(child, _valueColumn);
                _valueColumn.ParseInto(childContext);
                this.ValueColumn = _valueColumn;
            }
            else
            {
                // Elements not claimed above, including inherited ones, are parsed by the base
                // class.
                base.ParseChild(child, context);
            }
        }
        #endregion

        #region Public Value CLR Objects
        /// <summary>
        /// Static defaults reported by GetDefaultValue. They match the omission tests in both
        /// emitters and, except for AttributeType, the starting values set by InitializeAstNode.
        /// </summary>
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeType AttributeTypeDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeType.Account;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeUsage AttributeUsageDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeUsage.Regular;
            }
        }
        public static System.Int64 EstimatedCountDefaultValue
        {
            get
            {
                return 0L;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy OrderByDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeOrderBy.Name;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior GroupingBehaviorDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeGroupingBehavior.EncourageGrouping;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection InstanceSelectionDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeInstanceSelection.None;
            }
        }
        /// <summary>
        /// String defaults are null, meaning the property is absent.
        /// </summary>
        public static System.String AttributeHierarchyDisplayFolderDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static System.Boolean AttributeHierarchyVisibleDefaultValue
        {
            get
            {
                return true;
            }
        }
        public static System.Boolean MemberNamesUniqueDefaultValue
        {
            get
            {
                return false;
            }
        }
        public static System.Boolean AttributeHierarchyOrderedDefaultValue
        {
            get
            {
                return true;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData MembersWithDataDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeMembersWithData.NonLeafDataVisible;
            }
        }
        public static System.String MembersWithDataCaptionDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static System.String NamingTemplateDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf RootMemberIfDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeRootMemberIf.ParentIsBlankSelfOrMissing;
            }
        }
        public static System.Boolean AttributeHierarchyEnabledDefaultValue
        {
            get
            {
                return true;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState AttributeHierarchyOptimizedStateDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeHierarchyOptimizedState.FullyOptimized;
            }
        }
        public static System.String DefaultMemberDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static System.Int32 DiscretizationBucketCountDefaultValue
        {
            get
            {
                return 0;
            }
        }
        public static Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod DiscretizationMethodDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AttributeDiscretizationMethod.None;
            }
        }
        public static System.Boolean IsAggregatableDefaultValue
        {
            get
            {
                return true;
            }
        }
        public static System.String OrderByAttributeIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Public Value Objects
        /// <summary>
        /// Looks up a default by CLR property name through sequential comparisons. Collection and
        /// column properties are not listed, so they fall to NamedItem.GetDefaultValue just as
        /// unknown names do. Value-type defaults come back boxed.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "AttributeType")
            {
                return Attribute.AttributeTypeDefaultValue;
            }
            else if (propertyName == "AttributeUsage")
            {
                return Attribute.AttributeUsageDefaultValue;
            }
            else if (propertyName == "EstimatedCount")
            {
                return Attribute.EstimatedCountDefaultValue;
            }
            else if (propertyName == "OrderBy")
            {
                return Attribute.OrderByDefaultValue;
            }
            else if (propertyName == "GroupingBehavior")
            {
                return Attribute.GroupingBehaviorDefaultValue;
            }
            else if (propertyName == "InstanceSelection")
            {
                return Attribute.InstanceSelectionDefaultValue;
            }
            else if (propertyName == "AttributeHierarchyDisplayFolder")
            {
                return Attribute.AttributeHierarchyDisplayFolderDefaultValue;
            }
            else if (propertyName == "AttributeHierarchyVisible")
            {
                return Attribute.AttributeHierarchyVisibleDefaultValue;
            }
            else if (propertyName == "MemberNamesUnique")
            {
                return Attribute.MemberNamesUniqueDefaultValue;
            }
            else if (propertyName == "AttributeHierarchyOrdered")
            {
                return Attribute.AttributeHierarchyOrderedDefaultValue;
            }
            else if (propertyName == "MembersWithData")
            {
                return Attribute.MembersWithDataDefaultValue;
            }
            else if (propertyName == "MembersWithDataCaption")
            {
                return Attribute.MembersWithDataCaptionDefaultValue;
            }
            else if (propertyName == "NamingTemplate")
            {
                return Attribute.NamingTemplateDefaultValue;
            }
            else if (propertyName == "RootMemberIf")
            {
                return Attribute.RootMemberIfDefaultValue;
            }
            else if (propertyName == "AttributeHierarchyEnabled")
            {
                return Attribute.AttributeHierarchyEnabledDefaultValue;
            }
            else if (propertyName == "AttributeHierarchyOptimizedState")
            {
                return Attribute.AttributeHierarchyOptimizedStateDefaultValue;
            }
            else if (propertyName == "DefaultMember")
            {
                return Attribute.DefaultMemberDefaultValue;
            }
            else if (propertyName == "DiscretizationBucketCount")
            {
                return Attribute.DiscretizationBucketCountDefaultValue;
            }
            else if (propertyName == "DiscretizationMethod")
            {
                return Attribute.DiscretizationMethodDefaultValue;
            }
            else if (propertyName == "IsAggregatable")
            {
                return Attribute.IsAggregatableDefaultValue;
            }
            else if (propertyName == "OrderByAttributeID")
            {
                return Attribute.OrderByAttributeIDDefaultValue;
            }
            // Names that match none of the tests above, including the element names Type and
            // Usage, are passed to NamedItem unchanged.
            return NamedItem.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Casts the boxed default directly, so the type argument must match exactly.
        /// GetDefaultValue&lt;long&gt;("EstimatedCount") works, while GetDefaultValue&lt;int&gt;
        /// for the same name throws InvalidCastException, because a boxed Int64 cannot unbox to
        /// Int32.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }
        #endregion

        #region BimlEmit
        /// <summary>
        /// Writes this node as one XML element: the opening tag with attribute text from
        /// GetBimlAttributeFragment, then an optional fixed default-namespace declaration, then
        /// children one indent deeper, then the closing tag. HasAnyBimlChildNodes always returns
        /// true here, so the self-closing branch is never taken for this type.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is computed once, so the opening and closing tags always agree.
            string localName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace declaration is added only when the caller asks for it; nested
                // children are always written with this turned off.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                // The closing tag goes at the original indent, matching the opening tag.
                builder.AppendLine(indentCount, "</{0}>", localName);
            }
        }

        /// <summary>
        /// Writes child elements after the base's: non-empty collections inside container elements,
        /// then single columns at the current indent, then scalar elements. Type and
        /// OrderByAttributeID are always written and the flag is forced true, so this always
        /// returns true. The other scalars are written only when they differ from their defaults,
        /// using the same tests as GetJson.
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool childElementWritten = base.GetBimlChildFragment(builder, indentCount);
            // An empty collection produces no container element at all, and ParseChild reads that
            // back as an empty collection.
            if (this.KeyColumns.Count > 0)
            {
                childElementWritten = true;
                builder.AppendLine(indentCount, "<KeyColumns>");
                foreach (Ixvatro.Biml.SsasEmitter.Model.ColumnSource normalNodeProperty in this.KeyColumns)
                {
                    // Items are written one indent deeper than their container, with
                    // includeDefaultNamespace false, so only the outermost element can carry the
                    // namespace.
                    normalNodeProperty.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</KeyColumns>");
            }
            if (this.Translations.Count > 0)
            {
                childElementWritten = true;
                builder.AppendLine(indentCount, "<Translations>");
                foreach (Ixvatro.Biml.SsasEmitter.Model.Translation normalNodeProperty in this.Translations)
                {
                    normalNodeProperty.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Translations>");
            }
            if (this.AttributeRelationships.Count > 0)
            {
                childElementWritten = true;
                builder.AppendLine(indentCount, "<AttributeRelationships>");
                foreach (Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship normalNodeProperty in this.AttributeRelationships)
                {
                    normalNodeProperty.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</AttributeRelationships>");
            }
            // Single columns are written at this level through their own GetBimlFragment. They
            // always follow the collections, whatever order the parsed XML used, which ParseChild
            // tolerates because it matches children by name.
            if (this.NameColumn != null)
            {
                childElementWritten = true;
                this.NameColumn.GetBimlFragment(builder, indentCount, false);
            }
            if (this.ValueColumn != null)
            {
                childElementWritten = true;
                this.ValueColumn.GetBimlFragment(builder, indentCount, false);
            }
            if (this.UnaryOperatorColumn != null)
            {
                childElementWritten = true;
                this.UnaryOperatorColumn.GetBimlFragment(builder, indentCount, false);
            }
            if (this.CustomRollupColumn != null)
            {
                childElementWritten = true;
                this.CustomRollupColumn.GetBimlFragment(builder, indentCount, false);
            }
            if (this.CustomRollupPropertiesColumn != null)
            {
                childElementWritten = true;
                this.CustomRollupPropertiesColumn.GetBimlFragment(builder, indentCount, false);
            }
            childElementWritten = true;
            // Type is written unconditionally, even when it still holds the field's initial value.
            // The enum name is XML-escaped first.
            builder.AppendLine(indentCount, "<Type>{0}</Type>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeType.ToString()));
            if (this.AttributeUsage != AttributeUsage.Regular)
            {
                builder.AppendLine(indentCount, "<Usage>{0}</Usage>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeUsage.ToString()));
            }
            // For example, EstimatedCount 1500 at indent 2 yields
            // <EstimatedCount>1500</EstimatedCount> at that indent, using invariant digits.
            if (EstimatedCount != 0)
            {
                builder.AppendLine(indentCount, "<EstimatedCount>{0}</EstimatedCount>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(EstimatedCount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (OrderBy != AttributeOrderBy.Name)
            {
                builder.AppendLine(indentCount, "<OrderBy>{0}</OrderBy>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.OrderBy.ToString()));
            }
            if (GroupingBehavior != AttributeGroupingBehavior.EncourageGrouping)
            {
                builder.AppendLine(indentCount, "<GroupingBehavior>{0}</GroupingBehavior>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.GroupingBehavior.ToString()));
            }
            if (InstanceSelection != AttributeInstanceSelection.None)
            {
                builder.AppendLine(indentCount, "<InstanceSelection>{0}</InstanceSelection>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.InstanceSelection.ToString()));
            }
            // String properties are written only when not null. An empty string yields an empty
            // element, which parses back as an empty string.
            if (AttributeHierarchyDisplayFolder != null)
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyDisplayFolder>{0}</AttributeHierarchyDisplayFolder>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeHierarchyDisplayFolder == null ? string.Empty : this.AttributeHierarchyDisplayFolder.ToString()));
            }
            // Booleans are lowercased, so the text is what bool.TryParse in ParseChild accepts.
            if (!AttributeHierarchyVisible)
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeHierarchyVisible.ToString().ToLowerInvariant()));
            }
            if (MemberNamesUnique)
            {
                builder.AppendLine(indentCount, "<MemberNamesUnique>{0}</MemberNamesUnique>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MemberNamesUnique.ToString().ToLowerInvariant()));
            }
            if (!AttributeHierarchyOrdered)
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyOrdered>{0}</AttributeHierarchyOrdered>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeHierarchyOrdered.ToString().ToLowerInvariant()));
            }
            if (MembersWithData != AttributeMembersWithData.NonLeafDataVisible)
            {
                builder.AppendLine(indentCount, "<MembersWithData>{0}</MembersWithData>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MembersWithData.ToString()));
            }
            if (MembersWithDataCaption != null)
            {
                builder.AppendLine(indentCount, "<MembersWithDataCaption>{0}</MembersWithDataCaption>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MembersWithDataCaption == null ? string.Empty : this.MembersWithDataCaption.ToString()));
            }
            if (NamingTemplate != null)
            {
                builder.AppendLine(indentCount, "<NamingTemplate>{0}</NamingTemplate>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.NamingTemplate == null ? string.Empty : this.NamingTemplate.ToString()));
            }
            if (RootMemberIf != AttributeRootMemberIf.ParentIsBlankSelfOrMissing)
            {
                builder.AppendLine(indentCount, "<RootMemberIf>{0}</RootMemberIf>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.RootMemberIf.ToString()));
            }
            if (!AttributeHierarchyEnabled)
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyEnabled>{0}</AttributeHierarchyEnabled>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeHierarchyEnabled.ToString().ToLowerInvariant()));
            }
            if (AttributeHierarchyOptimizedState != AttributeHierarchyOptimizedState.FullyOptimized)
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyOptimizedState>{0}</AttributeHierarchyOptimizedState>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AttributeHierarchyOptimizedState.ToString()));
            }
            if (DefaultMember != null)
            {
                builder.AppendLine(indentCount, "<DefaultMember>{0}</DefaultMember>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DefaultMember == null ? string.Empty : this.DefaultMember.ToString()));
            }
            if (DiscretizationBucketCount != 0)
            {
                builder.AppendLine(indentCount, "<DiscretizationBucketCount>{0}</DiscretizationBucketCount>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DiscretizationBucketCount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (DiscretizationMethod != AttributeDiscretizationMethod.None)
            {
                builder.AppendLine(indentCount, "<DiscretizationMethod>{0}</DiscretizationMethod>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DiscretizationMethod.ToString()));
            }
            if (!IsAggregatable)
            {
                builder.AppendLine(indentCount, "<IsAggregatable>{0}</IsAggregatable>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.IsAggregatable.ToString().ToLowerInvariant()));
            }
            // OrderByAttributeID is always emitted. A null ID becomes an empty element, which
            // ParseChild reads back as an empty string, not null.
            builder.AppendLine(indentCount, "<OrderByAttributeID>{0}</OrderByAttributeID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.OrderByAttributeID == null ? string.Empty : this.OrderByAttributeID.ToString()));
            return childElementWritten;
        }
        /// <summary>
        /// Always true, so GetBimlFragment always writes separate opening and closing tags, and
        /// GetBimlChildFragment writes at least the Type and OrderByAttributeID elements between
        /// them.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }
        #endregion
    }
}
