/*
 * Models one hierarchy of a dimension as a node in a parsed document tree. It holds two
 * translation lists, a list of levels and five scalar settings, and moves them between XML,
 * in-memory objects, JSON and emitted markup. ParseChild fills the node from XML child elements
 * through the same property setters used elsewhere, so read-only checks, explicit-set flags and
 * change notifications also apply while parsing. Collection edits come back through
 * NotifyCollectionPropertyChanged, which tags new items with their property name and, for levels
 * only, defines or undefines their symbols. The defaults set in InitializeAstNode are the values
 * the JSON and markup writers compare against when deciding what to omit. Duplicate first builds a
 * source-to-copy mapping through the symbol table, and DuplicateInto then fills the copies.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Text;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Biml;
    using InvalidOperationException = System.InvalidOperationException;
    using NotImplementedException = System.NotImplementedException;
    using System.Reflection;

    /// <summary>
    /// Node type for a hierarchy. Its list properties hold child nodes that are parented to this
    /// instance, and its scalar properties follow one shared setter pattern: a read-only gate, a
    /// set counter, an explicit-set flag and change notification.
    /// </summary>
    public class Hierarchy : NamedItem
    {
        /// <summary>
        /// The base constructor receives the parent first, and InitializeAstNode then creates the
        /// three collections and the scalar defaults. Those private collection fields are assigned
        /// only there, so on an instance built this way the null checks further down never take
        /// their null branch.
        /// </summary>
        public Hierarchy(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Created in InitializeAstNode with this node as ParentItem and "Translations" as
        /// PropertyName, so that its change events can be routed back to this node under that name.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Translation> _translations;
        /// <summary>
        /// Get-only: callers edit the list in place rather than replacing it, so every change
        /// passes through the collection-change path.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Translation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Translation> Translations
        {
            get
            {
                return this._translations;
            }
        }

        /// <summary>
        /// Second translation list, kept apart from Translations under the name
        /// "AllMemberTranslations". It is parsed from AllMemberTranslation elements rather than
        /// Translation elements.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Translation> _allMemberTranslations;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AllMemberTranslation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Translation> AllMemberTranslations
        {
            get
            {
                return this._allMemberTranslations;
            }
        }

        /// <summary>
        /// Backing value for AllMemberName. It starts as null, which matches
        /// AllMemberNameDefaultValue, so the writers omit it until a value is set.
        /// </summary>
        private string _allMemberName;
        /// <summary>
        /// Becomes true only when a set actually changes the stored value. For example, setting
        /// null on a fresh node leaves it false. Nothing in this type resets it.
        /// </summary>
        private bool _isAllMemberNameExplicitlySet;
        /// <summary>
        /// Counts each set that passes the read-only gate, including sets that store the same value
        /// again. It is not read anywhere in this type.
        /// </summary>
        private int _countSetAllMemberName = 0;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AllMemberName", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, false)]
        public string AllMemberName
        {
            get
            {
                return this._allMemberName;
            }

            // Sets are dropped silently when the node is read-only and the global override is off.
            // In that case no exception is raised, the counter is not incremented and the value
            // stays unchanged.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAllMemberName = this._countSetAllMemberName + 1;
                    // With the global event infrastructure disabled, the value is stored
                    // unconditionally and the explicit flag is still maintained, but no
                    // property-changed notification of either kind is raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._allMemberName != value))
                        {
                            this._isAllMemberNameExplicitlySet = true;
                        }

                        this._allMemberName = value;
                        return;
                    }

                    // Notifications are raised only on a real change. oldValue is captured before
                    // the assignment so the change event can report both values.
                    if ((this._allMemberName != value))
                    {
                        string oldValue = this._allMemberName;
                        this._allMemberName = value;
                        this._isAllMemberNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AllMemberName", oldValue, this._allMemberName);
                        // The notification target is optional. Without one, only the local
                        // VulcanOnPropertyChanged event is raised.
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AllMemberName"));
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Level children. Unlike the translation lists, adding to or removing from this list
        /// defines or undefines each item's symbol (see _levels_CollectionChanged).
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<HierarchyLevel> _levels;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Level", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<HierarchyLevel> Levels
        {
            get
            {
                return this._levels;
            }
        }

        /// <summary>
        /// Backing value for DisplayFolder. It starts null, and a null value is left out of both
        /// the emitted markup and JSON unless null values are requested.
        /// </summary>
        private string _displayFolder;
        private bool _isDisplayFolderExplicitlySet;
        private int _countSetDisplayFolder = 0;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("DisplayFolder", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, false)]
        public string DisplayFolder
        {
            get
            {
                return this._displayFolder;
            }

            // Follows the same gate, counter, explicit-flag and notification order as the
            // AllMemberName setter.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetDisplayFolder = this._countSetDisplayFolder + 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._displayFolder != value))
                        {
                            this._isDisplayFolderExplicitlySet = true;
                        }

                        this._displayFolder = value;
                        return;
                    }

                    if ((this._displayFolder != value))
                    {
                        string oldValue = this._displayFolder;
                        this._displayFolder = value;
                        this._isDisplayFolderExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DisplayFolder", oldValue, this._displayFolder);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DisplayFolder"));
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Starts as true (see InitializeAstNode). Because the writers emit this property only when
        /// it is false, true is treated as the unwritten default.
        /// </summary>
        private bool _allowDuplicateNames;
        private bool _isAllowDuplicateNamesExplicitlySet;
        private int _countSetAllowDuplicateNames = 0;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AllowDuplicateNames", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, false)]
        public bool AllowDuplicateNames
        {
            get
            {
                return this._allowDuplicateNames;
            }

            // Same setter pattern as AllMemberName, applied to a bool. The != comparison is a
            // plain value comparison.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAllowDuplicateNames = this._countSetAllowDuplicateNames + 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._allowDuplicateNames != value))
                        {
                            this._isAllowDuplicateNamesExplicitlySet = true;
                        }

                        this._allowDuplicateNames = value;
                        return;
                    }

                    if ((this._allowDuplicateNames != value))
                    {
                        bool oldValue = this._allowDuplicateNames;
                        this._allowDuplicateNames = value;
                        this._isAllowDuplicateNamesExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AllowDuplicateNames", oldValue, this._allowDuplicateNames);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AllowDuplicateNames"));
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Starts as NotUnique. Any other enum value is written to markup, and to JSON even when
        /// defaults are excluded.
        /// </summary>
        private HierarchyMemberKeysUnique _memberKeysUnique;
        private bool _isMemberKeysUniqueExplicitlySet;
        private int _countSetMemberKeysUnique = 0;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("MemberKeysUnique", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, false)]
        public HierarchyMemberKeysUnique MemberKeysUnique
        {
            get
            {
                return this._memberKeysUnique;
            }

            // Same setter pattern. The enum comparison is by underlying value, so assigning
            // NotUnique to a fresh node changes nothing and leaves the explicit flag false.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetMemberKeysUnique = this._countSetMemberKeysUnique + 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._memberKeysUnique != value))
                        {
                            this._isMemberKeysUniqueExplicitlySet = true;
                        }

                        this._memberKeysUnique = value;
                        return;
                    }

                    if ((this._memberKeysUnique != value))
                    {
                        HierarchyMemberKeysUnique oldValue = this._memberKeysUnique;
                        this._memberKeysUnique = value;
                        this._isMemberKeysUniqueExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MemberKeysUnique", oldValue, this._memberKeysUnique);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberKeysUnique"));
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Starts as false. It is written out only when true, or when JSON output includes default
        /// values.
        /// </summary>
        private bool _memberNamesUnique;
        private bool _isMemberNamesUniqueExplicitlySet;
        private int _countSetMemberNamesUnique = 0;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("MemberNamesUnique", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.List, false)]
        public bool MemberNamesUnique
        {
            get
            {
                return this._memberNamesUnique;
            }

            // Same setter pattern as the other scalar properties.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetMemberNamesUnique = this._countSetMemberNamesUnique + 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._memberNamesUnique != value))
                        {
                            this._isMemberNamesUniqueExplicitlySet = true;
                        }

                        this._memberNamesUnique = value;
                        return;
                    }

                    if ((this._memberNamesUnique != value))
                    {
                        bool oldValue = this._memberNamesUnique;
                        this._memberNamesUnique = value;
                        this._isMemberNamesUniqueExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MemberNamesUnique", oldValue, this._memberNamesUnique);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberNamesUnique"));
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Maps a property name to its current value by exact, case-sensitive match on the CLR
        /// property name, not the XML element name. For example, "Levels" returns the collection,
        /// while "Level" or "levels" falls through to the base class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if ((propertyName == "Translations"))
            {
                return this.Translations;
            }
            else
            {
                if ((propertyName == "AllMemberTranslations"))
                {
                    return this.AllMemberTranslations;
                }
                else
                {
                    if ((propertyName == "AllMemberName"))
                    {
                        return this.AllMemberName;
                    }
                    else
                    {
                        if ((propertyName == "Levels"))
                        {
                            return this.Levels;
                        }
                        else
                        {
                            if ((propertyName == "DisplayFolder"))
                            {
                                return this.DisplayFolder;
                            }
                            else
                            {
                                if ((propertyName == "AllowDuplicateNames"))
                                {
                                    return this.AllowDuplicateNames;
                                }
                                else
                                {
                                    if ((propertyName == "MemberKeysUnique"))
                                    {
                                        return this.MemberKeysUnique;
                                    }
                                    else
                                    {
                                        if ((propertyName == "MemberNamesUnique"))
                                        {
                                            return this.MemberNamesUnique;
                                        }
                                        else
                                        {
                                            return base.GetPropertyValue(propertyName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes a collection change to the handler for the matching list. The base class is then
        /// always notified, whichever branch ran, including for names this type does not own.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if ((propertyName == "Translations"))
            {
                this._translations_CollectionChanged(sender, e);
            }

            if ((propertyName == "AllMemberTranslations"))
            {
                this._allMemberTranslations_CollectionChanged(sender, e);
            }

            if ((propertyName == "Levels"))
            {
                this._levels_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// For Add and Replace, each new item's XmlMapping.PropertyName is set to "Translations".
        /// This is what lets GetSchemaLocalName and the JSON or markup output place the item
        /// correctly. Other actions, such as Remove, Move and Reset, only forward the event.
        /// </summary>
        private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                // Every new item must implement the XML mapping provider interface; the cast
                // throws otherwise.
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)(newItem)).XmlMapping.PropertyName = "Translations";
                }
            }

            // Local listeners are notified before the optional notification target, matching the
            // order used by the scalar setters.
            this.VulcanOnCollectionPropertyChanged("Translations", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
            }
        }

        /// <summary>
        /// Same handling as _translations_CollectionChanged, except that added items are tagged
        /// "AllMemberTranslations". Items moved here from Translations are therefore retagged.
        /// </summary>
        private void _allMemberTranslations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)(newItem)).XmlMapping.PropertyName = "AllMemberTranslations";
                }
            }

            this.VulcanOnCollectionPropertyChanged("AllMemberTranslations", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AllMemberTranslations", e);
            }
        }

        /// <summary>
        /// Level items take part in symbol definition. Removed or replaced old items are undefined
        /// before new items are defined, so for a Replace that reuses a name, the old symbol is
        /// gone before the new one is added.
        /// </summary>
        private void _levels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (((e.Action == NotifyCollectionChangedAction.Remove) || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                // Each old item is cast to IReferenceableItem; an item that does not implement it
                // makes the cast throw.
                foreach (IReferenceableItem frameworkItem in e.OldItems)
                {
                    frameworkItem.Undefine();
                }
            }

            // Replace takes both branches: the old items are undefined above, and the new items
            // are tagged and defined here.
            if (((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)(newItem)).XmlMapping.PropertyName = "Levels";
                    // The item is tagged with its property name before its symbol is defined.
                    newItem.DefineSymbol();
                }
            }

            this.VulcanOnCollectionPropertyChanged("Levels", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Levels", e);
            }
        }

        /// <summary>
        /// Always throws, whatever the arguments. This type copies only through the Duplicate and
        /// DuplicateInto overloads below.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Always throws; merging is not supported for this node type.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Always throws; this node is written out only as a whole through GetBimlFragment or
        /// GetJson.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Always throws, whatever the property name or index.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Runs once from the constructor. Each collection is given this node as ParentItem and its
        /// CLR property name as PropertyName, the same names the collection handlers and
        /// GetPropertyValue test for.
        /// </summary>
        private void InitializeAstNode()
        {
            this._translations = new Ixvatro.Utility.Collections.VulcanCollection<Translation>() { ParentItem = this, PropertyName = "Translations" };
            this._allMemberTranslations = new Ixvatro.Utility.Collections.VulcanCollection<Translation>() { ParentItem = this, PropertyName = "AllMemberTranslations" };
            this._levels = new Ixvatro.Utility.Collections.VulcanCollection<HierarchyLevel>() { ParentItem = this, PropertyName = "Levels" };
            // These parsed literals yield true, NotUnique and false. They must stay equal to the
            // *DefaultValue properties and to the comparisons in GetJson, GetBimlChildFragment and
            // HasAnyBimlChildNodes, or default values would start being emitted (or omitted)
            // inconsistently.
            this._allowDuplicateNames = bool.Parse("True");
            this._memberKeysUnique = ((HierarchyMemberKeysUnique)(System.Enum.Parse(typeof(HierarchyMemberKeysUnique), "NotUnique")));
            this._memberNamesUnique = bool.Parse("False");
        }

        /// <summary>
        /// Unlike the scalar properties, this setter has no read-only gate, set counter or explicit
        /// flag. It only compares, stores and notifies.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return this._isInBrokenLiveBimlScript;
            }

            set
            {
                if ((this._isInBrokenLiveBimlScript != value))
                {
                    bool oldValue = this._isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, this._isInBrokenLiveBimlScript);
                    if ((this.PropertyChangeNotificationTarget != null))
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new flat list: the base class's defined nodes first, then the Translations
        /// items, the AllMemberTranslations items and the Levels items, each in collection order.
        /// Only direct children are added here; nested nodes are not expanded.
        /// </summary>
        public override Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> definedNodes = new Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem>();
            definedNodes.AddRange(base.DefinedAstNodes());
            if ((this._translations != null))
            {
                foreach (Translation item in this._translations)
                {
                    definedNodes.Add(item);
                }
            }

            if ((this._allMemberTranslations != null))
            {
                foreach (Translation item in this._allMemberTranslations)
                {
                    definedNodes.Add(item);
                }
            }

            if ((this._levels != null))
            {
                foreach (HierarchyLevel item in this._levels)
                {
                    definedNodes.Add(item);
                }
            }

            return definedNodes;
        }

        /// <summary>
        /// The element name is "Hierarchy" when the node sits in a parent's Hierarchies property or
        /// has no property name yet, which is the case for freshly constructed nodes. Under any
        /// other property name, the base class decides.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (((this.XmlMapping.PropertyName == "Hierarchies") || (this.XmlMapping.PropertyName == null)))
            {
                return "Hierarchy";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a new single-item list containing only this node's own scope boundary, so name
        /// binding for children is scoped to this hierarchy.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        /// <summary>
        /// Convenience overload that copies under the same parent as this node and with a new,
        /// empty mapping (through the overload that takes a parent).
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Copies under the current parent while reusing a caller-supplied mapping, so copies made
        /// in one run can share and extend the same source-to-copy dictionary.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Starts a fresh mapping. Duplicating two nodes through this overload therefore gives two
        /// independent mappings.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Two phases. The symbol table first records a copy for this node (and, as DuplicateInto
        /// relies on, for each child) in duplicateMapping. DuplicateInto then fills those copies.
        /// The result is the entry stored for this node, not a value built locally.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Copies this node's content into targetItem, using duplicateMapping to find the
        /// already-created copy of each child. Every child must already have an entry; a missing
        /// key makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // targetItem must be non-null and a Hierarchy or a type derived from it. Anything else
            // raises ArgumentException.
            if (((targetItem == null) 
                        || (!typeof(Hierarchy).IsAssignableFrom(targetItem.GetType()))))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            Hierarchy _targetHierarchy = ((Hierarchy)(targetItem));
            if ((this.Translations != null))
            {
                foreach (Translation item in this.Translations)
                {
                    // The child copy is added to the target's list before its own content is
                    // filled, so the target's collection-change handling sees the copy while it is
                    // still unfilled.
                    IFrameworkItem _itemCopy = duplicateMapping[item];
                    _targetHierarchy.Translations.Add(((Translation)(_itemCopy)));
                    item.DuplicateInto(_itemCopy, duplicateMapping);
                }
            }

            if ((this.AllMemberTranslations != null))
            {
                foreach (Translation item in this.AllMemberTranslations)
                {
                    IFrameworkItem _itemCopy = duplicateMapping[item];
                    _targetHierarchy.AllMemberTranslations.Add(((Translation)(_itemCopy)));
                    item.DuplicateInto(_itemCopy, duplicateMapping);
                }
            }

            // Scalars are copied through the target's public setters. On a read-only target with
            // the override off, these assignments are silently ignored. The explicit-set flags are
            // set on the target only where the value differs from the target's current value.
            _targetHierarchy.AllMemberName = this.AllMemberName;
            if ((this.Levels != null))
            {
                foreach (HierarchyLevel item in this.Levels)
                {
                    IFrameworkItem _itemCopy = duplicateMapping[item];
                    _targetHierarchy.Levels.Add(((HierarchyLevel)(_itemCopy)));
                    item.DuplicateInto(_itemCopy, duplicateMapping);
                }
            }

            _targetHierarchy.DisplayFolder = this.DisplayFolder;
            _targetHierarchy.AllowDuplicateNames = this.AllowDuplicateNames;
            _targetHierarchy.MemberKeysUnique = this.MemberKeysUnique;
            _targetHierarchy.MemberNamesUnique = this.MemberNamesUnique;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty Hierarchy under parentItem with default values and empty lists.
            // Only the XML property name and element name are copied, so the husk keeps the
            // source's placement until DuplicateInto fills it.
            return new Hierarchy(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

        /// <summary>
        /// Appends this node's properties as JSON members after those written by the base class.
        /// includeLeadingComma is threaded through by reference and set to true after each member
        /// is written, so only the first member written gets no leading comma.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Lists are written when non-empty or when empty collections are requested. Each list
            // is opened with "[", filled by the shared emitter, and closed with "]" on its own
            // line.
            if ((includeEmptyCollections || (this.Translations.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                includeLeadingComma = true;
                // The false passed here is the leading-comma flag for the list's elements, so the
                // first element inside the brackets gets no comma.
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Translations);
                builder.AppendLine("]");
            }

            if ((includeEmptyCollections || (this.AllMemberTranslations.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "allMemberTranslations" : "AllMemberTranslations");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.AllMemberTranslations);
                builder.AppendLine("]");
            }

            // Null strings are skipped unless null values are requested, in which case a bare null
            // literal is written. For example, with AllMemberName "All" and no member before it,
            // the output is "AllMemberName": "All" with no comma; with camelCase names it is
            // "allMemberName": "All".
            if (((this.AllMemberName != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "allMemberName" : "AllMemberName", this.AllMemberName == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.AllMemberName.ToString()) + "\"");
                includeLeadingComma = true;
            }

            if ((includeEmptyCollections || (this.Levels.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "levels" : "Levels");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Levels);
                builder.AppendLine("]");
            }

            if (((this.DisplayFolder != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "displayFolder" : "DisplayFolder", this.DisplayFolder == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.DisplayFolder.ToString()) + "\"");
                includeLeadingComma = true;
            }

            // Written only when it differs from the default of true, or when defaults are
            // requested. The value is lowercased so that .NET's "False" becomes the JSON literal
            // false.
            if (((this.AllowDuplicateNames == false) 
                        || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "allowDuplicateNames" : "AllowDuplicateNames", this.AllowDuplicateNames.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }

            // The enum is written as its name in quotes. With the default NotUnique it appears
            // only when includeDefaultValues is set, as "NotUnique".
            if (((this.MemberKeysUnique != HierarchyMemberKeysUnique.NotUnique) 
                        || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberKeysUnique" : "MemberKeysUnique", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.MemberKeysUnique.ToString()) + "\"");
                includeLeadingComma = true;
            }

            // Written only when true, or when defaults are requested, again lowercased to a JSON
            // boolean.
            if ((this.MemberNamesUnique 
                        || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberNamesUnique" : "MemberNamesUnique", this.MemberNamesUnique.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Resolves a slash-separated XML parse path to reflection info. A path with no slash names
        /// a property of this type. A path with a slash is split once, and the segment after the
        /// list name must be that list's item element. Anything unmatched goes to NamedItem.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            int _slashIndex;
            // The split uses the first slash with ordinal comparison. For example,
            // "Levels/Level/Name" splits into "Levels" and "Level/Name".
            _slashIndex = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((_slashIndex < 0))
            {
                // Single-segment paths match the CLR property names exactly. "DisplayFolder"
                // returns its PropertyInfo, while an unknown name drops out of this chain to the
                // NamedItem lookup at the end.
                if ((input == "Translations"))
                {
                    return typeof(Hierarchy).GetProperty("Translations");
                }
                else
                {
                    if ((input == "AllMemberTranslations"))
                    {
                        return typeof(Hierarchy).GetProperty("AllMemberTranslations");
                    }
                    else
                    {
                        if ((input == "AllMemberName"))
                        {
                            return typeof(Hierarchy).GetProperty("AllMemberName");
                        }
                        else
                        {
                            if ((input == "Levels"))
                            {
                                return typeof(Hierarchy).GetProperty("Levels");
                            }
                            else
                            {
                                if ((input == "DisplayFolder"))
                                {
                                    return typeof(Hierarchy).GetProperty("DisplayFolder");
                                }
                                else
                                {
                                    if ((input == "AllowDuplicateNames"))
                                    {
                                        return typeof(Hierarchy).GetProperty("AllowDuplicateNames");
                                    }
                                    else
                                    {
                                        if ((input == "MemberKeysUnique"))
                                        {
                                            return typeof(Hierarchy).GetProperty("MemberKeysUnique");
                                        }
                                        else
                                        {
                                            if ((input == "MemberNamesUnique"))
                                            {
                                                return typeof(Hierarchy).GetProperty("MemberNamesUnique");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                string _element = input.Substring(0, _slashIndex);
                string _remainder = input.Substring((_slashIndex + 1));
                if ((_element == "Translations"))
                {
                    int _slashIndex1;
                    _slashIndex1 = _remainder.IndexOf("/", System.StringComparison.Ordinal);
                    // "Translations/Translation" has no further slash and returns the Translation
                    // type itself. A longer path, such as "Translations/Translation/X", is handed
                    // to Translation with "X".
                    if ((_slashIndex1 < 0))
                    {
                        if ((_remainder == "Translation"))
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        _element = _remainder.Substring(0, _slashIndex1);
                        _remainder = _remainder.Substring((_slashIndex1 + 1));
                        if ((_element == "Translation"))
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(_remainder);
                        }
                    }
                }

                if ((_element == "AllMemberTranslations"))
                {
                    int _slashIndex2;
                    // The item element here is "AllMemberTranslation", not "Translation". For
                    // example, "AllMemberTranslations/Translation" matches neither branch and
                    // falls through to NamedItem.
                    _slashIndex2 = _remainder.IndexOf("/", System.StringComparison.Ordinal);
                    if ((_slashIndex2 < 0))
                    {
                        if ((_remainder == "AllMemberTranslation"))
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        _element = _remainder.Substring(0, _slashIndex2);
                        _remainder = _remainder.Substring((_slashIndex2 + 1));
                        if ((_element == "AllMemberTranslation"))
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(_remainder);
                        }
                    }
                }

                if ((_element == "Levels"))
                {
                    int _slashIndex3;
                    // Tracing "Levels/Level/Name": the remainder "Level/Name" splits into "Level"
                    // and "Name", so HierarchyLevel resolves "Name". The path "Levels/Level" alone
                    // returns typeof(HierarchyLevel).
                    _slashIndex3 = _remainder.IndexOf("/", System.StringComparison.Ordinal);
                    if ((_slashIndex3 < 0))
                    {
                        if ((_remainder == "Level"))
                        {
                            return typeof(HierarchyLevel);
                        }
                    }
                    else
                    {
                        _element = _remainder.Substring(0, _slashIndex3);
                        _remainder = _remainder.Substring((_slashIndex3 + 1));
                        if ((_element == "Level"))
                        {
                            return HierarchyLevel.GetReflectionInfoFromXmlParsePath(_remainder);
                        }
                    }
                }
            }

            // Reached for every path not matched above, whether it has a slash or not. The full,
            // unsplit input is passed on.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public new static System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only place this node is expected to be owned is a Dimension's Hierarchies
            // property, consistent with the element name chosen in GetSchemaLocalName.
            return new List<PropertyInfo>() { typeof(Dimension).GetProperty("Hierarchies") };
        }

        /// <summary>
        /// Returns false for null or for any object that is not a Hierarchy (derived types are
        /// accepted). Otherwise it defers to the typed comparison.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var _other = value as Hierarchy;
            if ((_other == null))
            {
                return false;
            }

            return this.StructureEquals(_other);
        }

        /// <summary>
        /// Compares base state first, then each list by count and position, then each scalar. The
        /// comparison stops at the first difference. List order matters: the same two levels in
        /// swapped order are not structurally equal.
        /// </summary>
        private bool StructureEquals(Hierarchy value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }

            if ((this.Translations.Count != value.Translations.Count))
            {
                return false;
            }

            for (int _i = 0; (_i < this.Translations.Count); _i = (_i + 1))
            {
                // Items that are the same reference, or both null, are equal without a deeper
                // check. When only this side's item is null, the lists differ. Otherwise the
                // item's own StructureEquals decides.
                if (((this.Translations[_i] != value.Translations[_i]) 
                            && ((this.Translations[_i] == null) 
                            || (this.Translations[_i].StructureEquals(value.Translations[_i]) == false))))
                {
                    return false;
                }
            }

            if ((this.AllMemberTranslations.Count != value.AllMemberTranslations.Count))
            {
                return false;
            }

            for (int _i = 0; (_i < this.AllMemberTranslations.Count); _i = (_i + 1))
            {
                if (((this.AllMemberTranslations[_i] != value.AllMemberTranslations[_i]) 
                            && ((this.AllMemberTranslations[_i] == null) 
                            || (this.AllMemberTranslations[_i].StructureEquals(value.AllMemberTranslations[_i]) == false))))
                {
                    return false;
                }
            }

            // String comparison here is by value and case-sensitive, so "All" and "all" are
            // different.
            if ((this.AllMemberName != value.AllMemberName))
            {
                return false;
            }

            if ((this.Levels.Count != value.Levels.Count))
            {
                return false;
            }

            for (int _i = 0; (_i < this.Levels.Count); _i = (_i + 1))
            {
                if (((this.Levels[_i] != value.Levels[_i]) 
                            && ((this.Levels[_i] == null) 
                            || (this.Levels[_i].StructureEquals(value.Levels[_i]) == false))))
                {
                    return false;
                }
            }

            if ((this.DisplayFolder != value.DisplayFolder))
            {
                return false;
            }

            if ((this.AllowDuplicateNames != value.AllowDuplicateNames))
            {
                return false;
            }

            if ((this.MemberKeysUnique != value.MemberKeysUnique))
            {
                return false;
            }

            if ((this.MemberNamesUnique != value.MemberNamesUnique))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Static form of the display name, so the name can be read without an instance. The
        /// instance property below returns the same text.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Hierarchy";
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

        /// <summary>
        /// Gathers reference tuples from the base class and then from every item in the three
        /// lists, in list order. The result is a new list each call, and duplicates are not
        /// removed.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> references = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Translation item in this.Translations)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (Translation item in this.AllMemberTranslations)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (HierarchyLevel item in this.Levels)
            {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            return references;
        }

        /// <summary>
        /// Handles one XML child element at a time. Each element name is compared against the
        /// language's default namespace, and any name not matched here goes to the base class.
        /// Scalars are assigned through their setters, so a value equal to the current one, such as
        /// "true" for AllowDuplicateNames, leaves the explicit-set flag false.
        /// </summary>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            if ((child.Name == System.Xml.Linq.XName.Get("AllMemberName", context.LanguageSettings.DefaultXmlNamespace)))
            {
                // The explicit string conversion of an XElement takes its text content. The
                // element is then annotated with this node and the property name so it can later
                // be traced back to what it set.
                this.AllMemberName = ((string)(child));
                child.AddAnnotation(this);
                child.AddAnnotation("AllMemberName");
            }
            else
            {
                if ((child.Name == System.Xml.Linq.XName.Get("AllMemberTranslations", context.LanguageSettings.DefaultXmlNamespace)))
                {
                    // The index counts only matching item elements. In
                    // <AllMemberTranslations><AllMemberTranslation/><Other/><AllMemberTranslation/></AllMemberTranslations>,
                    // the two items get indexes 0 and 1, and the Other element is skipped without
                    // error.
                    int inlineNodeIndex = 0;
                    foreach (System.Xml.Linq.XElement inlineNode in child.Elements())
                    {
                        if ((inlineNode.Name == System.Xml.Linq.XName.Get("AllMemberTranslation", context.LanguageSettings.DefaultXmlNamespace)))
                        {
                            Translation astNodeFromXml = new Translation(this);
                            astNodeFromXml.BimlFile = context.BimlFile;
                            astNodeFromXml.XmlMapping.Index = inlineNodeIndex++;
                            astNodeFromXml.XmlMapping.PropertyName = "AllMemberTranslations";
                            astNodeFromXml.XmlMapping.FlowFile = context.BimlFile;
                            astNodeFromXml.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                            // Each item is parsed in its own sub-context built from its element.
                            // The item is added to the list only after ParseInto finishes, so the
                            // collection handler sees a fully parsed item.
                            Ixvatro.Flow.FlowFramework.Engine.ParserContext _subContext = context.CreateSubContext(inlineNode, astNodeFromXml);
                            astNodeFromXml.ParseInto(_subContext);
                            this.AllMemberTranslations.Add(astNodeFromXml);
                        }
                    }
                }
                else
                {
                    if ((child.Name == System.Xml.Linq.XName.Get("AllowDuplicateNames", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        bool outValue;
                        // Text that bool.TryParse rejects leaves the current value unchanged (true
                        // unless already changed), and the element is still annotated as if it had
                        // been read.
                        if (bool.TryParse(((string)(child)), out outValue))
                        {
                            this.AllowDuplicateNames = outValue;
                        }

                        child.AddAnnotation(this);
                        child.AddAnnotation("AllowDuplicateNames");
                    }
                    else
                    {
                        if ((child.Name == System.Xml.Linq.XName.Get("DisplayFolder", context.LanguageSettings.DefaultXmlNamespace)))
                        {
                            this.DisplayFolder = ((string)(child));
                            child.AddAnnotation(this);
                            child.AddAnnotation("DisplayFolder");
                        }
                        else
                        {
                            if ((child.Name == System.Xml.Linq.XName.Get("Levels", context.LanguageSettings.DefaultXmlNamespace)))
                            {
                                int inlineNodeIndex = 0;
                                foreach (System.Xml.Linq.XElement inlineNode in child.Elements())
                                {
                                    if ((inlineNode.Name == System.Xml.Linq.XName.Get("Level", context.LanguageSettings.DefaultXmlNamespace)))
                                    {
                                        HierarchyLevel astNodeFromXml = new HierarchyLevel(this);
                                        astNodeFromXml.BimlFile = context.BimlFile;
                                        astNodeFromXml.XmlMapping.Index = inlineNodeIndex++;
                                        astNodeFromXml.XmlMapping.PropertyName = "Levels";
                                        astNodeFromXml.XmlMapping.FlowFile = context.BimlFile;
                                        astNodeFromXml.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                                        Ixvatro.Flow.FlowFramework.Engine.ParserContext _subContext = context.CreateSubContext(inlineNode, astNodeFromXml);
                                        astNodeFromXml.ParseInto(_subContext);
                                        // For levels, the add happens after parsing, so the
                                        // DefineSymbol call in _levels_CollectionChanged runs on
                                        // an item whose content is already parsed.
                                        this.Levels.Add(astNodeFromXml);
                                    }
                                }
                            }
                            else
                            {
                                if ((child.Name == System.Xml.Linq.XName.Get("MemberKeysUnique", context.LanguageSettings.DefaultXmlNamespace)))
                                {
                                    try
                                    {
                                        // Parsing ignores case, so "notunique" maps to NotUnique.
                                        // Text that is not an enum name, or an empty element,
                                        // throws inside the try, and the exception is swallowed,
                                        // leaving the property unchanged.
                                        HierarchyMemberKeysUnique convertedValue = ((HierarchyMemberKeysUnique)(System.Enum.Parse(typeof(HierarchyMemberKeysUnique), ((string)(child)), true)));
                                        this.MemberKeysUnique = convertedValue;
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    child.AddAnnotation(this);
                                    child.AddAnnotation("MemberKeysUnique");
                                }
                                else
                                {
                                    if ((child.Name == System.Xml.Linq.XName.Get("MemberNamesUnique", context.LanguageSettings.DefaultXmlNamespace)))
                                    {
                                        bool outValue;
                                        if (bool.TryParse(((string)(child)), out outValue))
                                        {
                                            this.MemberNamesUnique = outValue;
                                        }

                                        child.AddAnnotation(this);
                                        child.AddAnnotation("MemberNamesUnique");
                                    }
                                    else
                                    {
                                        if ((child.Name == System.Xml.Linq.XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace)))
                                        {
                                            int inlineNodeIndex = 0;
                                            foreach (System.Xml.Linq.XElement inlineNode in child.Elements())
                                            {
                                                if ((inlineNode.Name == System.Xml.Linq.XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace)))
                                                {
                                                    Translation astNodeFromXml = new Translation(this);
                                                    astNodeFromXml.BimlFile = context.BimlFile;
                                                    astNodeFromXml.XmlMapping.Index = inlineNodeIndex++;
                                                    astNodeFromXml.XmlMapping.PropertyName = "Translations";
                                                    astNodeFromXml.XmlMapping.FlowFile = context.BimlFile;
                                                    astNodeFromXml.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                                                    Ixvatro.Flow.FlowFramework.Engine.ParserContext _subContext = context.CreateSubContext(inlineNode, astNodeFromXml);
                                                    astNodeFromXml.ParseInto(_subContext);
                                                    this.Translations.Add(astNodeFromXml);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Every element not named above, including attributes
                                            // handled by the base class, is delegated to
                                            // NamedItem's parsing.
                                            base.ParseChild(child, context);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null default. GetJson and GetBimlChildFragment treat null AllMemberName as absent.
        /// </summary>
        public static string AllMemberNameDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string DisplayFolderDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Parsed from the same literal used in InitializeAstNode, so this always equals the
        /// initial value of a new node.
        /// </summary>
        public static bool AllowDuplicateNamesDefaultValue
        {
            get
            {
                return bool.Parse("True");
            }
        }

        /// <summary>
        /// Same literal as in InitializeAstNode. Markup and JSON output both suppress this value
        /// unless defaults are requested.
        /// </summary>
        public static HierarchyMemberKeysUnique MemberKeysUniqueDefaultValue
        {
            get
            {
                return ((HierarchyMemberKeysUnique)(System.Enum.Parse(typeof(HierarchyMemberKeysUnique), "NotUnique")));
            }
        }

        public static bool MemberNamesUniqueDefaultValue
        {
            get
            {
                return bool.Parse("False");
            }
        }

        /// <summary>
        /// Looks up a default by CLR property name. Names not covered here, including the list
        /// properties, go to NamedItem. The two string defaults come back as null.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "AllMemberName"))
            {
                return AllMemberNameDefaultValue;
            }

            if ((propertyName == "DisplayFolder"))
            {
                return DisplayFolderDefaultValue;
            }

            if ((propertyName == "AllowDuplicateNames"))
            {
                return AllowDuplicateNamesDefaultValue;
            }

            if ((propertyName == "MemberKeysUnique"))
            {
                return MemberKeysUniqueDefaultValue;
            }

            if ((propertyName == "MemberNamesUnique"))
            {
                return MemberNamesUniqueDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Casts the boxed default to T. A mismatched T throws InvalidCastException, and asking for
        /// a value type where the default is null, such as
        /// GetDefaultValue&lt;bool&gt;("AllMemberName"), throws NullReferenceException on unboxing.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(GetDefaultValue(propertyName)));
        }

        /// <summary>
        /// Writes this node as markup at the given indent. The tag name comes from
        /// GetSchemaLocalName, then attributes from the base, and the default namespace declaration
        /// only when asked. The element is self-closing when HasAnyBimlChildNodes reports nothing
        /// to write inside.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string tagName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", tagName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Children are written one indent deeper, and the closing tag reuses the same tag name
            // at the original indent.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", tagName);
        }

        /// <summary>
        /// Writes base children first, then any non-empty list wrapped in its container element,
        /// then each scalar that differs from its default. Each item writes its own tags, and the
        /// namespace flag passed to it is false.
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool hasFragment = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Translations.Count > 0))
            {
                hasFragment = true;

                // Empty lists produce no container element at all, so an empty list and a missing
                // list are written the same way.
                builder.AppendLine(indentCount, "<Translations>");
                foreach (Translation node in this.Translations)
                { 
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Translations>");
            }

            if ((this.AllMemberTranslations.Count > 0))
            {
                hasFragment = true;

                builder.AppendLine(indentCount, "<AllMemberTranslations>");
                foreach (Translation node in this.AllMemberTranslations)
                { 
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</AllMemberTranslations>");
            }

            if ((this.Levels.Count > 0))
            {
                hasFragment = true;

                builder.AppendLine(indentCount, "<Levels>");
                foreach (HierarchyLevel node in this.Levels)
                { 
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Levels>");
            }

            hasFragment = true;
            // A string is written only when non-null, and its text is escaped for XML. An empty
            // string is still written, as an empty element.
            if ((this.AllMemberName != null))
            {
                builder.AppendLine(indentCount, "<AllMemberName>{0}</AllMemberName>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AllMemberName == null ? string.Empty : this.AllMemberName.ToString()));
            }

            if ((this.DisplayFolder != null))
            {
                builder.AppendLine(indentCount, "<DisplayFolder>{0}</DisplayFolder>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DisplayFolder == null ? string.Empty : this.DisplayFolder.ToString()));
            }

            // The bool is written lowercased, matching the literals bool.TryParse accepts when
            // parsing back.
            if ((this.AllowDuplicateNames == false))
            {
                builder.AppendLine(indentCount, "<AllowDuplicateNames>{0}</AllowDuplicateNames>", this.AllowDuplicateNames.ToString().ToLowerInvariant());
            }

            // Enum values are written by name. ParseChild reads them back ignoring case, so a
            // round trip keeps the value.
            if ((this.MemberKeysUnique != HierarchyMemberKeysUnique.NotUnique))
            {
                builder.AppendLine(indentCount, "<MemberKeysUnique>{0}</MemberKeysUnique>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MemberKeysUnique.ToString()));
            }

            if ((this.MemberNamesUnique != false))
            {
                builder.AppendLine(indentCount, "<MemberNamesUnique>{0}</MemberNamesUnique>", this.MemberNamesUnique.ToString().ToLowerInvariant());
            }

            return hasFragment;
        }

        /// <summary>
        /// Must test exactly the conditions under which GetBimlChildFragment writes something
        /// (non-empty lists, non-null strings, non-default scalars), plus the base class's own
        /// check. If the two disagree, GetBimlFragment could self-close an element that has
        /// content, or open an empty one.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return ((((this.Translations.Count > 0) 
                        || ((this.AllMemberTranslations.Count > 0) 
                        || ((this.Levels.Count > 0) 
                        || ((this.AllMemberName != null) 
                        || ((this.DisplayFolder != null) 
                        || ((this.AllowDuplicateNames == false) 
                        || ((this.MemberKeysUnique != HierarchyMemberKeysUnique.NotUnique) 
                        || ((this.MemberNamesUnique != false) 
                        || base.HasAnyBimlChildNodes()))))))))));
        }
    }
}
