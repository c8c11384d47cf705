/*
 * Models a perspective node in an XML-based model tree: a named item that holds six ordered child
 * collections (translations, dimensions, measure groups, calculations, KPIs and actions) and one
 * optional DefaultMeasure string. ParseChild builds the children from XML wrapper elements.
 * GetBimlFragment and GetJson write them back out, and DuplicateInto, StructureEquals,
 * DefinedAstNodes and the reference walk visit them in the same fixed order. Each collection is
 * created once in the constructor and tagged with this node and its property name, and collection
 * changes routed through NotifyCollectionPropertyChanged stamp that same name onto each new item.
 * Copying, merging and incremental XML emission throw NotImplementedException.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Perspective
    /// </summary>
    public class Perspective : NamedItem
    {
    
        /// <summary>
        /// Instantiates a new Perspective instance.
        /// </summary>
        /// <param name="parentItem"></param>
        public Perspective(IFrameworkItem parentItem):base(parentItem) 
        {
            // The base constructor has already finished when this runs; most members below read
            // the collections without a null check, so they must exist before anything else
            // touches the node.
            InitializeAstNode();
        }
    
    
    
        #region Range
        /// <summary>
        /// Created once by InitializeAstNode and never reassigned, so the Translations property
        /// always returns the same instance and callers change its contents in place. Items keep
        /// the order in which they were added, and that order drives XML output, JSON output and
        /// structural comparison.
        /// </summary>
        private VulcanCollection<Translation> _translations;
        
        /// <summary>
        /// Gets an object containing information about the Translations associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("Translation", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<Translation> Translations
        {
            get
            {
                return this._translations;
            }
        }

        #endregion
    
        #region Range
        /// <summary>
        /// Same lifecycle as the translations list: built with this perspective as ParentItem and
        /// the property name Dimensions, which the change handler also writes onto each new item.
        /// </summary>
        private VulcanCollection<PerspectiveDimension> _dimensions;
        
        /// <summary>
        /// Gets an object containing information about the Dimensions associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("Dimension", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<PerspectiveDimension> Dimensions
        {
            get
            {
                return this._dimensions;
            }
        }

        #endregion
    
        #region Range
        /// <summary>
        /// Holds PerspectiveMeasureGroup children in parse or insertion order; ParseChild fills it
        /// from the MeasureGroups wrapper element, and every emitter walks it in that order.
        /// </summary>
        private VulcanCollection<PerspectiveMeasureGroup> _measureGroups;
        
        /// <summary>
        /// Gets an object containing information about the MeasureGroups associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("MeasureGroup", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<PerspectiveMeasureGroup> MeasureGroups
        {
            get
            {
                return this._measureGroups;
            }
        }

        #endregion
    
        #region Range
        /// <summary>
        /// Calculation entries of the perspective; the parser fills this list from the Calculations
        /// wrapper and accepts only child elements named Calculation.
        /// </summary>
        private VulcanCollection<PerspectiveCalculation> _calculations;
        
        /// <summary>
        /// Gets an object containing information about the Calculations associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("Calculation", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<PerspectiveCalculation> Calculations
        {
            get
            {
                return this._calculations;
            }
        }

        #endregion
    
        #region Range
        /// <summary>
        /// KPI entries; the list is never null after construction, so the Count checks in GetJson
        /// and GetBimlChildFragment read it directly.
        /// </summary>
        private VulcanCollection<PerspectiveKpi> _kpis;
        
        /// <summary>
        /// Gets an object containing information about the Kpis associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("Kpi", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<PerspectiveKpi> Kpis
        {
            get
            {
                return this._kpis;
            }
        }

        #endregion
    
        #region Range
        /// <summary>
        /// PerspectiveAction children; on every Add or Replace that the collection reports, the
        /// change handler sets each new item's XmlMapping.PropertyName to Actions.
        /// </summary>
        private VulcanCollection<PerspectiveAction> _actions;
        
        /// <summary>
        /// Gets an object containing information about the Actions associated with the current Perspective.
        /// </summary>
        [AstXNameBinding("Action", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<PerspectiveAction> Actions
        {
            get
            {
                return this._actions;
            }
        }

        #endregion
    
        #region Scalar

        /// <summary>
        /// Gets or sets the underlying reference value of this <see cref="DefaultMeasure"/>. Note that this property should never be used by a consumer. This property is for framework support only.
        /// </summary>
        private String _defaultMeasure;

        /// <summary>
        /// Turns true the first time the setter stores a value that differs from the current one,
        /// in either notification mode, including a change to null. Assigning an equal value leaves
        /// it unchanged, and nothing in this class sets it back to false.
        /// </summary>
        private bool _isDefaultMeasureExplicitlySet;

        /// <summary>
        /// Counts every setter call that passes the read-only check, whether or not the value
        /// changes; for example, assigning the same string twice adds two to the count but raises
        /// at most one change notification.
        /// </summary>
        private int _countSetDefaultMeasure;
  
        /// <summary>
        /// Gets or sets the value of this element's DefaultMeasure attribute.
        /// </summary>

        [AstXNameBinding("DefaultMeasure", PropertyRole.Default, SchemaType.Element, false)]
        public String DefaultMeasure
        {
          get
          {
          
            return this._defaultMeasure;
            
          }
          // When the node is read-only, writes are dropped without an exception unless the global
          // override flag is on. A caller therefore cannot tell from the setter alone whether the
          // value was stored.
          set
          {
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
            {
                this._countSetDefaultMeasure++;

                // With the change-event infrastructure disabled, the value is always stored, even
                // when equal, and no events are raised; only the explicit-set flag records whether
                // the value actually changed.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._defaultMeasure != value) { this._isDefaultMeasureExplicitlySet = true; }
                    this._defaultMeasure = value;
                }
                else if(this._defaultMeasure != value)
                {
                    // The old value is captured before the assignment so the change event can
                    // report both ends, for example null to Sales.
                    var oldValue = this._defaultMeasure;
                    this._defaultMeasure = value;
                    this._isDefaultMeasureExplicitlySet = true;
                    // The node's own change event is raised only after the field and the flag are
                    // updated, so handlers read the new value; the notification target is told
                    // afterwards.
                    VulcanOnPropertyChanged("DefaultMeasure", oldValue, this._defaultMeasure);
                    // The notification target is optional; when it is null, only the node's own
                    // change event fires.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultMeasure"));
                    }
                }
            }
            }
          }
        #endregion
    
        #region Service

        /// <summary>
        /// Returns a property value from its string name.
        /// </summary>
        /// <param name="propertyName">The name of the property to return the value for.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Maps the seven property names declared in this class to their values by exact,
            // case-sensitive match; any other name is answered by NamedItem's implementation.
            switch (propertyName)
            {
                case "Translations": { return this.Translations; }
                case "Dimensions": { return this.Dimensions; }
                case "MeasureGroups": { return this.MeasureGroups; }
                case "Calculations": { return this.Calculations; }
                case "Kpis": { return this.Kpis; }
                case "Actions": { return this.Actions; }
                case "DefaultMeasure": { return this.DefaultMeasure; }
                default: { return base.GetPropertyValue(propertyName); }
            }
          }
        
        /// <summary>
        /// Responsible for handling change notifications that don't use INPC.
        /// </summary>
        /// <param name="sender">The owning collection of the node being changed.</param>
        /// <param name="propertyName">The name of the collection/node property being changed.</param>
        /// <param name="e">The notification details about the changes being performed.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(Object sender, String propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Dispatches by collection name to the matching handler below; a name that matches
            // none of the six collections skips the switch and only reaches the base call.
            switch (propertyName)
            {
                case "Translations": { this._translations_CollectionChanged(sender, e); break; }
                case "Dimensions": { this._dimensions_CollectionChanged(sender, e); break; }
                case "MeasureGroups": { this._measureGroups_CollectionChanged(sender, e); break; }
                case "Calculations": { this._calculations_CollectionChanged(sender, e); break; }
                case "Kpis": { this._kpis_CollectionChanged(sender, e); break; }
                case "Actions": { this._actions_CollectionChanged(sender, e); break; }
            }

            // Runs for every property name after the local handler, so the base class also sees
            // each collection change exactly once from here.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// All six handlers follow one pattern. For Add and Replace, each new item is stamped with
        /// the owning property name before any listener is told, so listeners see the item already
        /// mapped to Translations. The cast requires every item to implement
        /// IXObjectMappingProvider and throws InvalidCastException otherwise. Remove, Move and
        /// Reset skip the stamping but are still forwarded.
        /// </summary>
        private void _translations_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "Translations";
                }
            }

            // Raises the node's own collection change first, then forwards it to the notification
            // target if one is attached, passing this node rather than the collection as the
            // source.
            this.VulcanOnCollectionPropertyChanged("Translations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations",  e);
            }
        }

        /// <summary>
        /// Same steps as the translations handler, stamping Dimensions onto each added or replacing
        /// item.
        /// </summary>
        private void _dimensions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "Dimensions";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Dimensions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions",  e);
            }
        }

        /// <summary>
        /// Same steps, stamping MeasureGroups. NewItems holds only the incoming items, so in a
        /// Replace the outgoing item keeps its old mapping.
        /// </summary>
        private void _measureGroups_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "MeasureGroups";
                }
            }

            this.VulcanOnCollectionPropertyChanged("MeasureGroups", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MeasureGroups",  e);
            }
        }

        /// <summary>
        /// Same steps, stamping Calculations onto new items before the change is raised and
        /// forwarded.
        /// </summary>
        private void _calculations_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "Calculations";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Calculations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Calculations",  e);
            }
        }

        /// <summary>
        /// Same steps, stamping Kpis. NewItems is read only for Add and Replace, because the other
        /// actions may leave it null.
        /// </summary>
        private void _kpis_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "Kpis";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Kpis", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Kpis",  e);
            }
        }

        /// <summary>
        /// Same steps, stamping Actions onto added or replacing items.
        /// </summary>
        private void _actions_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    var collectionItem = ((IXObjectMappingProvider)item);
                    collectionItem.XmlMapping.PropertyName = "Actions";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Actions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Actions",  e);
            }
        }
        

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
        // Always throws, and no state is changed before the exception, so generic copy code must
        // not pass a Perspective here.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
        // Always throws NotImplementedException; this node type offers no merging of one
        // perspective into another.
        throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Always throws; use GetBimlFragment to write the whole node instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, for every property name and index, including names this class does
            // not declare.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
    
        /// <summary>
        /// Builds the six child collections, each with this node as ParentItem and with the
        /// property name that the change handlers, GetPropertyValue and the parse-path lookup also
        /// use. These strings must stay identical across all of those places, or mappings and
        /// lookups stop matching.
        /// </summary>
        private void InitializeAstNode()
        {
            
            this._translations = new VulcanCollection<Translation>() {ParentItem = this, PropertyName = "Translations"};
            this._dimensions = new VulcanCollection<PerspectiveDimension>() {ParentItem = this, PropertyName = "Dimensions"};
            this._measureGroups = new VulcanCollection<PerspectiveMeasureGroup>() {ParentItem = this, PropertyName = "MeasureGroups"};
            this._calculations = new VulcanCollection<PerspectiveCalculation>() {ParentItem = this, PropertyName = "Calculations"};
            this._kpis = new VulcanCollection<PerspectiveKpi>() {ParentItem = this, PropertyName = "Kpis"};
            this._actions = new VulcanCollection<PerspectiveAction>() {ParentItem = this, PropertyName = "Actions"};
        }
        #endregion
    
        #region Static Helpers

        /// <summary>
        /// Backing field for IsInBrokenLiveBimlScript; it starts false and changes only through the
        /// setter below.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Boolean IsInBrokenLiveBimlScript
        {
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            // Raises a change event only when the value actually differs. The notification target
            // is then told that TemplateIcon16 changed, not this property's own name, so listeners
            // bound to that name refresh.
            set
            { 
                if (_isInBrokenLiveBimlScript != value)
                {
                    var propValue = _isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", propValue, this._isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Returns all definitions defined as successors to this item.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Starts from the base class's list, then appends the direct child items in a fixed
            // order: translations, dimensions, measure groups, calculations, KPIs and actions.
            // Each child is added itself, with no descent into its own children. A new collection
            // is built on each call, so changing it does not affect this node's lists.
            VulcanCollection<IFrameworkItem> returnValue = new VulcanCollection<IFrameworkItem>();
            returnValue.AddRange(base.DefinedAstNodes());
            // These checks cover a call made before InitializeAstNode has filled the fields, since
            // the base constructor completes before this class's constructor body; after
            // construction the fields are never null.
            if (_translations != null)
            {
                foreach (IFrameworkItem child in _translations)
                {
                    returnValue.Add(child);
                }
            }
            if (_dimensions != null)
            {
                foreach (IFrameworkItem child in _dimensions)
                {
                    returnValue.Add(child);
                }
            }
            if (_measureGroups != null)
            {
                foreach (IFrameworkItem child in _measureGroups)
                {
                    returnValue.Add(child);
                }
            }
            if (_calculations != null)
            {
                foreach (IFrameworkItem child in _calculations)
                {
                    returnValue.Add(child);
                }
            }
            if (_kpis != null)
            {
                foreach (IFrameworkItem child in _kpis)
                {
                    returnValue.Add(child);
                }
            }
            if (_actions != null)
            {
                foreach (IFrameworkItem child in _actions)
                {
                    returnValue.Add(child);
                }
            }
            return returnValue;
        }

        public override String GetSchemaLocalName()
        {
            // Returns Perspective when the node sits in a Perspectives list or has no owning
            // property name yet, as with a freshly built node; for any other placement the base
            // class decides the element name.
            if (this.XmlMapping.PropertyName == "Perspectives" || this.XmlMapping.PropertyName == null)
            {
                return "Perspective";
            }
            return base.GetSchemaLocalName();
        }
        #endregion

        #region Binding

        /// <summary>
        /// Returns all scope boundaries surrounding the binding of this item.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // A fresh single-item list holding this node's inherited ScopeBoundary, so binding
            // sees exactly one boundary for this item.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }                

        #endregion

        #region Duplication
        public override IFrameworkItem Duplicate()
        {
            // Duplicates under the current parent by chaining through Duplicate(parent), which in
            // turn reaches the overload that creates a new mapping dictionary.
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Reuses a mapping supplied by the caller, so several duplications can share one
            // source-to-copy table.
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts with an empty mapping dictionary, which the four-argument overload then fills
            // and reads.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The lookups that follow need duplicateMapping to hold this node and each child after
            // this call. The dictionary indexer throws KeyNotFoundException for any key it lacks.
            global::Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            // The returned item is the copy recorded in the mapping for this node, not an instance
            // built in this method.
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base part is copied before the type check below, so with a wrong target the base
            // call has already run when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            // Accepts a Perspective or any subclass; null or any other type throws
            // ArgumentException.
            if (targetItem == null || !typeof(Perspective).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            Perspective cTargetItem = (Perspective)targetItem;
            
            // Each child's copy is looked up by its source item, appended to the target's list in
            // source order, and then filled by the child's own DuplicateInto, so the copy is in
            // its parent list before its content arrives. The target list is appended to, not
            // cleared, so a target that already held items keeps them.
            foreach (var item in Translations)
            {
                var child = duplicateMapping[item];
                cTargetItem.Translations.Add((Translation)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // Same lookup, append and recursive fill for dimensions; a mapped copy of the wrong
            // type fails at the cast with InvalidCastException.
            foreach (var item in Dimensions)
            {
                var child = duplicateMapping[item];
                cTargetItem.Dimensions.Add((PerspectiveDimension)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // Measure groups follow the same order: look up the copy, append it, then fill it.
            foreach (var item in MeasureGroups)
            {
                var child = duplicateMapping[item];
                cTargetItem.MeasureGroups.Add((PerspectiveMeasureGroup)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // Calculations follow the same look-up, append and fill sequence.
            foreach (var item in Calculations)
            {
                var child = duplicateMapping[item];
                cTargetItem.Calculations.Add((PerspectiveCalculation)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // KPIs follow the same look-up, append and fill sequence.
            foreach (var item in Kpis)
            {
                var child = duplicateMapping[item];
                cTargetItem.Kpis.Add((PerspectiveKpi)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // Actions are the last collection copied, with the same sequence.
            foreach (var item in Actions)
            {
                var child = duplicateMapping[item];
                cTargetItem.Actions.Add((PerspectiveAction)child);
                item.DuplicateInto(child, duplicateMapping);
            }

            // The scalar is copied last and through the public setter. It is dropped without an
            // exception if the target is read-only, and it raises change notifications on the
            // target when the value differs.
            cTargetItem.DefaultMeasure = DefaultMeasure;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty Perspective with fresh child collections under the given parent.
            // Only the mapping's property name and element name are carried over, so the husk's
            // placement-dependent element name follows the source.
            var returnValue = new Perspective(parentItem);
            returnValue.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            returnValue.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return returnValue;
        }
        #endregion

        #region Json Output

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Lets the base class write its members first. includeLeadingComma is passed by
            // reference and records whether anything has been written, which decides whether each
            // section below starts with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A list is written when it is non-empty or when empty collections are requested.
            // Example: with includeLeadingComma false, includeEmptyCollections false, no
            // translations and two dimensions, the translations block is skipped and the
            // dimensions block opens with "Dimensions": [ and no comma. The flag then turns true,
            // so every later section begins with a comma.
            if (includeEmptyCollections || this.Translations.Count > 0) 
            { 
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                // Set before the items are written, so the flag records that this object already
                // has a member even when the list is empty.
                includeLeadingComma = true;
                // Each item is written with the same option flags this call received.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Dimensions.Count > 0) 
            { 
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensions" : "Dimensions");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Dimensions);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.MeasureGroups.Count > 0) 
            { 
                // The camel-cased name is a fixed literal chosen by the flag, for example
                // measureGroups; nothing is derived from the property name at run time.
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureGroups" : "MeasureGroups");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, MeasureGroups);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Calculations.Count > 0) 
            { 
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "calculations" : "Calculations");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Calculations);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Kpis.Count > 0) 
            { 
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "kpis" : "Kpis");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Kpis);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || this.Actions.Count > 0) 
            { 
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "actions" : "Actions");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Actions);
                builder.AppendLine("]");
            }
            // DefaultMeasure is written as an escaped JSON string, or as the literal null when it
            // is null and includeNullValues is set. When it is null and nulls are excluded,
            // nothing is written and includeLeadingComma keeps its value.
            if (this.DefaultMeasure != null || includeNullValues)
            {
                // The text goes through JsonEscape before it is wrapped in quotes; the null case
                // emits the bare word null without quotes.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultMeasure" : "DefaultMeasure", DefaultMeasure == null ? "null" : "\"" + DefaultMeasure.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
         }
        #endregion

        #region Xml Parsing Paths

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated path to reflection info. A bare property name gives that
            // property's PropertyInfo, a wrapper plus item name gives the item Type, and longer
            // paths go to the item type's own resolver. Example: Dimensions/Dimension/Name splits
            // into Dimensions and Dimension/Name, then into Dimension and Name, and returns
            // PerspectiveDimension.GetReflectionInfoFromXmlParsePath("Name"). Matching is ordinal
            // and case-sensitive, and a null input throws at IndexOf.
            int indexOfParseSeparator = input.IndexOf("/", StringComparison.Ordinal);

            // With no separator, only the seven exact names below are handled here; anything else,
            // including an empty string, falls through to the NamedItem resolver at the end.
            if (indexOfParseSeparator < 0)
            {
                switch (input)
                {
                    case "Translations": { return typeof(Perspective).GetProperty("Translations"); }
                    case "Dimensions": { return typeof(Perspective).GetProperty("Dimensions"); }
                    case "MeasureGroups": { return typeof(Perspective).GetProperty("MeasureGroups"); }
                    case "Calculations": { return typeof(Perspective).GetProperty("Calculations"); }
                    case "Kpis": { return typeof(Perspective).GetProperty("Kpis"); }
                    case "Actions": { return typeof(Perspective).GetProperty("Actions"); }
                    case "DefaultMeasure": { return typeof(Perspective).GetProperty("DefaultMeasure"); }
                }
            }
            else
            {
                // Only the first slash splits here; the remainder may hold more slashes and is
                // split again inside the matching case.
                var xmlNodeName = input.Substring(0, indexOfParseSeparator);
                var restOfString = input.Substring(indexOfParseSeparator + 1);

                switch (xmlNodeName)
                {
                    case "Translations":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        // A path of exactly two segments, such as Translations/Translation, names
                        // the item type itself; any other second segment breaks out and falls back
                        // to NamedItem.
                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "Translation") { return typeof(Translation); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   // A trailing slash, as in Translations/Translation/, arrives here with
						   // an empty remainder, which is passed to Translation's resolver
						   // unchanged.
						   if (xmlNodeName == "Translation")
                           {
							return Translation.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                    // Same two-level handling for dimensions: Dimensions/Dimension gives
                    // PerspectiveDimension, and a deeper path is delegated to
                    // PerspectiveDimension.
                    case "Dimensions":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "Dimension") { return typeof(PerspectiveDimension); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   if (xmlNodeName == "Dimension")
                           {
							return PerspectiveDimension.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                    // Same two-level handling for measure groups, keyed on the singular name
                    // MeasureGroup.
                    case "MeasureGroups":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "MeasureGroup") { return typeof(PerspectiveMeasureGroup); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   if (xmlNodeName == "MeasureGroup")
                           {
							return PerspectiveMeasureGroup.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                    // Same two-level handling for calculations, keyed on the singular name
                    // Calculation.
                    case "Calculations":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "Calculation") { return typeof(PerspectiveCalculation); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   if (xmlNodeName == "Calculation")
                           {
							return PerspectiveCalculation.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                    // Same two-level handling for KPIs, keyed on the singular name Kpi.
                    case "Kpis":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "Kpi") { return typeof(PerspectiveKpi); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   if (xmlNodeName == "Kpi")
                           {
							return PerspectiveKpi.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                    // Same two-level handling for actions, keyed on the singular name Action.
                    case "Actions":
                    {
                        int remainingIndexOfParseSeparator = restOfString.IndexOf("/", StringComparison.Ordinal);

                        if (remainingIndexOfParseSeparator < 0)
                        {
                           if (restOfString == "Action") { return typeof(PerspectiveAction); }
                        }
                        else
                        {    
                             xmlNodeName = restOfString.Substring(0, remainingIndexOfParseSeparator);
                             restOfString = restOfString.Substring(remainingIndexOfParseSeparator + 1);

						   if (xmlNodeName == "Action")
                           {
							return PerspectiveAction.GetReflectionInfoFromXmlParsePath(restOfString);
                           }
                        }
                        break;
                    }
                }
            }

            // Reached for every path not resolved above, including a known wrapper followed by an
            // unknown item name; the NamedItem resolver receives the original full input, not the
            // split remainder.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }     
        #endregion
        #region Potential Parent Templates

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Lists the properties through which a Perspective can be attached to a parent, here
            // only Cube's Perspectives property. Type.GetProperty yields null when no public
            // property has that name, and such a null would be returned inside the list.
            return new List<System.Reflection.PropertyInfo>
            { 
                typeof(Cube).GetProperty("Perspectives"),
            };
        }

        public override Boolean StructureEquals(Object value)
        {
          // The as-cast turns both null and non-Perspective values into null, so both return false
          // instead of throwing.
          Perspective castValue = value as Perspective;
          return castValue != null && this.StructureEquals(castValue);
        }

        private Boolean StructureEquals(Perspective value)
        {
          // Inherited members are compared first; a difference there ends the check before any
          // child list is read.
          if (!base.StructureEquals(value))
          {
            return false;
          }
            
                // Each list must match in length and then item by item at the same index, so the
                // same children in a different order are unequal. Identical references count as
                // equal without further work. Otherwise a null on this side fails, and a non-null
                // item is compared structurally with whatever the other side holds.
                if (Translations.Count != value.Translations.Count) { return false; }
                for (int count = 0; count < Translations.Count; count++)
                {
                  if (!ReferenceEquals(this.Translations[count], value.Translations[count]))
                  {
                    if (this.Translations[count] == null || !this.Translations[count].StructureEquals(value.Translations[count]))
                    {
                      return false;
                    }
                  }
                }
                // Dimensions follow the same length check and positional comparison.
                if (Dimensions.Count != value.Dimensions.Count) { return false; }
                for (int count = 0; count < Dimensions.Count; count++)
                {
                  if (!ReferenceEquals(this.Dimensions[count], value.Dimensions[count]))
                  {
                    if (this.Dimensions[count] == null || !this.Dimensions[count].StructureEquals(value.Dimensions[count]))
                    {
                      return false;
                    }
                  }
                }
                // Measure groups follow the same length check and positional comparison.
                if (MeasureGroups.Count != value.MeasureGroups.Count) { return false; }
                for (int count = 0; count < MeasureGroups.Count; count++)
                {
                  if (!ReferenceEquals(this.MeasureGroups[count], value.MeasureGroups[count]))
                  {
                    if (this.MeasureGroups[count] == null || !this.MeasureGroups[count].StructureEquals(value.MeasureGroups[count]))
                    {
                      return false;
                    }
                  }
                }
                // Calculations follow the same length check and positional comparison.
                if (Calculations.Count != value.Calculations.Count) { return false; }
                for (int count = 0; count < Calculations.Count; count++)
                {
                  if (!ReferenceEquals(this.Calculations[count], value.Calculations[count]))
                  {
                    if (this.Calculations[count] == null || !this.Calculations[count].StructureEquals(value.Calculations[count]))
                    {
                      return false;
                    }
                  }
                }
                // KPIs follow the same length check and positional comparison.
                if (Kpis.Count != value.Kpis.Count) { return false; }
                for (int count = 0; count < Kpis.Count; count++)
                {
                  if (!ReferenceEquals(this.Kpis[count], value.Kpis[count]))
                  {
                    if (this.Kpis[count] == null || !this.Kpis[count].StructureEquals(value.Kpis[count]))
                    {
                      return false;
                    }
                  }
                }
                // Actions follow the same length check and positional comparison.
                if (Actions.Count != value.Actions.Count) { return false; }
                for (int count = 0; count < Actions.Count; count++)
                {
                  if (!ReferenceEquals(this.Actions[count], value.Actions[count]))
                  {
                    if (this.Actions[count] == null || !this.Actions[count].StructureEquals(value.Actions[count]))
                    {
                      return false;
                    }
                  }
                }
        // String inequality compares text ordinally and case-sensitively, so sales and Sales
        // differ, while two distinct instances with the same text match; null equals only null.
        if (this.DefaultMeasure != value.DefaultMeasure) { return false; }
        
          return true;
        }
        #endregion

        #region FriendlyTypeName

        /// <summary>
        /// Declared with new to hide the inherited static member of the same name; FriendlyTypeName
        /// below returns this value for instances.
        /// </summary>
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "Perspective";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override String FriendlyTypeName
        {
            get
            {
                // Binds statically to this class's value, so a subclass that does not override
                // this property also reports Perspective.
                return FriendlyTypeNameStatic;
            }
        }
        #endregion
        #region References

        /// <summary>
        /// Returns all items referenced by this node's definition and all definitions ultimately defined within it.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects references recursively: first the base class's list, then what each child
            // reports for itself and its descendants, in the same collection order used elsewhere.
            // Entries are appended as returned with no removal of repeats, so one referenced item
            // can appear more than once.
            var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach(var valueItem in this.Translations)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach(var valueItem in this.Dimensions)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach(var valueItem in this.MeasureGroups)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach(var valueItem in this.Calculations)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach(var valueItem in this.Kpis)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach(var valueItem in this.Actions)
            {
                returnValue.AddRange(valueItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            return returnValue;
        }
        #endregion
        #region Pseudo Child Parser Pattern

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Each recognised wrapper element has its own branch. Names are compared as XName in
            // the language's default namespace, so an element with the right local name in another
            // namespace falls through to the base parser.
            if(child.Name == XName.Get("Actions", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only accepted child elements, so a foreign element between two
                // Action elements leaves no gap: the actions get indices 0 and 1.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    // Child elements with any other name are skipped here without error and are
                    // not passed to the base parser.
                    if(element.Name == XName.Get("Action", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Source file, index, property name and the change-tracking setting are
                        // set before ParseInto runs. The node joins the Actions list only after
                        // parsing completes, so an exception during ParseInto leaves it out of the
                        // list.
                        var node = new PerspectiveAction(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "Actions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.Actions.Add(node);
                    }
                }
            }
            else if(child.Name == XName.Get("Calculations", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Calculations follow the same pattern as Actions, accepting only Calculation
                // children and numbering them from 0.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    if(element.Name == XName.Get("Calculation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new PerspectiveCalculation(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "Calculations";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.Calculations.Add(node);
                    }
                }
            }
            else
                if(child.Name == XName.Get("DefaultMeasure", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Assigned through the public setter, so the read-only check and change
                // notifications apply during parsing too; XElement.Value concatenates all
                // descendant text of the element.
                this.DefaultMeasure = child.Value;
                // The XML element is annotated with this node and with the property name string,
                // which ties the source element back to the DefaultMeasure property.
                child.AddAnnotation(this);
                child.AddAnnotation("DefaultMeasure");
            }
            else if(child.Name == XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Dimensions use the same per-child pattern, accepting only Dimension elements and
                // numbering them from 0.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    if(element.Name == XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new PerspectiveDimension(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "Dimensions";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.Dimensions.Add(node);
                    }
                }
            }
            else if(child.Name == XName.Get("Kpis", context.LanguageSettings.DefaultXmlNamespace))
            {
                // KPIs use the same per-child pattern, accepting only Kpi elements.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    if(element.Name == XName.Get("Kpi", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new PerspectiveKpi(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "Kpis";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.Kpis.Add(node);
                    }
                }
            }
            else if(child.Name == XName.Get("MeasureGroups", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Measure groups use the same per-child pattern, accepting only MeasureGroup
                // elements.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    if(element.Name == XName.Get("MeasureGroup", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new PerspectiveMeasureGroup(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "MeasureGroups";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.MeasureGroups.Add(node);
                    }
                }
            }
            else if(child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Translations use the same per-child pattern, accepting only Translation
                // elements.
                int index = 0;
                foreach (XElement element in child.Elements())
                {
                    if(element.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var node = new Translation(this);
                        node.BimlFile = context.BimlFile;
                        node.XmlMapping.Index = index++;
                        node.XmlMapping.PropertyName = "Translations";
                        node.XmlMapping.FlowFile = context.BimlFile;
                        node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var childContext = context.CreateSubContext(element, node);
                        node.ParseInto(childContext);
                        this.Translations.Add(node);
                    }
                }
            }
            else
            {
                // Any element name not matched by a branch above goes to the base parser.
                base.ParseChild(child, context);
            }
        }
        #endregion

        #region Scalar Defaults
        
        
        public static String DefaultMeasureDefaultValue
        {
          get
          {
          
            // No default is defined for DefaultMeasure, so an unset value reads as null.
            return null;
            
          }
        }
        
        #endregion
        
        #region Scalar Default Service

        /// <summary>
        /// Returns the default value for a particular attribute given the attribute's case-sensitive name.
        /// </summary>
        /// <param name="propertyName">The case-sensitive name of the property to query.</param>
        public static object GetDefaultValue(string propertyName)
        {
          // Only DefaultMeasure is answered here, by exact case-sensitive name; every other name
          // goes to NamedItem's static lookup.
          switch (propertyName)
          {
            case "DefaultMeasure": 
            {
                return DefaultMeasureDefaultValue;
            }
          }

          return NamedItem.GetDefaultValue(propertyName);
        }
        #endregion
        
        #region Scalar Default Service Typed

        /// <summary>
        /// Returns the default value for a particular attribute given the attribute's case-sensitive name.
        /// </summary>
        /// <param name="propertyName">The case-sensitive name of the property to query.</param>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // An unboxing cast of the untyped result. Asking for DefaultMeasure with T as a
            // non-nullable value type such as int throws, because null cannot be unboxed, and a
            // mismatched reference type throws InvalidCastException.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion
        #region Object to Biml Xml
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name depends on where this node sits (see GetSchemaLocalName) and is
            // reused for the closing tag, so both tags always match.
            string nodeName = GetSchemaLocalName();

            // Open element
            builder.Append(indentCount, "<{0}", nodeName);

            // Attributes
            this.GetBimlAttributeFragment(builder);

            // Namespace declaration
            if (includeDefaultNamespace)
            {
                // Declares the default XML namespace only when the caller asks for it; children
                // are written with includeDefaultNamespace false and inherit the declaration from
                // the enclosing element.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // HasAnyBimlChildNodes must agree with GetBimlChildFragment: if it reported false
            // while children existed, the element would self-close and the children would be
            // missing from the output.
            if (this.HasAnyBimlChildNodes() == false)
            {
                // close tag
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");

                // Children are indented one level deeper, and the closing tag uses the original
                // indent.
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", nodeName);
            }
        }

        protected override Boolean GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount)
        {
            bool fragment = false;

            // Base children are written first, then one wrapper element per non-empty collection
            // in a fixed order; an empty collection writes nothing at all, not an empty wrapper.
            fragment = base.GetBimlChildFragment(builder, indentCount);
            if(this.Translations.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<Translations>");
                foreach(var node in this.Translations)
                {
                    
                    // Each item writes its own element without a namespace declaration, relying on
                    // the one the enclosing root declared.
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Translations>");
            }
            if(this.Dimensions.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<Dimensions>");
                foreach(var node in this.Dimensions)
                {
                    
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Dimensions>");
            }
            if(this.MeasureGroups.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<MeasureGroups>");
                foreach(var node in this.MeasureGroups)
                {
                    
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</MeasureGroups>");
            }
            if(this.Calculations.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<Calculations>");
                foreach(var node in this.Calculations)
                {
                    
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Calculations>");
            }
            if(this.Kpis.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<Kpis>");
                foreach(var node in this.Kpis)
                {
                    
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Kpis>");
            }
            if(this.Actions.Count > 0)
            {
                fragment = true;
                builder.AppendLine(indentCount, "<Actions>");
                foreach(var node in this.Actions)
                {
                    
                    node.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Actions>");
            }
                fragment = true;
                // DefaultMeasure becomes a child element, not an attribute. It is written only
                // when not null and passes through EscapeXmlText before going between the tags; an
                // empty string still produces an empty element.
                if(this.DefaultMeasure != null)
                {
                    builder.AppendLine(indentCount, "<DefaultMeasure>{0}</DefaultMeasure>", UnencodedXml.EscapeXmlText(DefaultMeasure == null ? string.Empty : DefaultMeasure.ToString()));
                }

            return fragment;
        }
        
        protected override Boolean HasAnyBimlChildNodes()
        {
            // Covers the same members that GetBimlChildFragment writes and stops at the first one
            // found; an empty DefaultMeasure string counts as content, because only null is
            // excluded.
            return Translations.Count > 0 || Dimensions.Count > 0 || MeasureGroups.Count > 0 || Calculations.Count > 0 || Kpis.Count > 0 || Actions.Count > 0 || DefaultMeasure != null || base.HasAnyBimlChildNodes();
        }
        #endregion
    }
}
