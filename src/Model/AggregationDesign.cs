/*
 * Holds one aggregation design node in a model tree: an estimated row count, two timestamps, and
 * two child collections of dimensions and aggregations whose ParentItem is this node. Values come
 * in through ParseChild, which reads child XML elements into the properties and collections. They
 * go out as XML text through GetBimlFragment and GetBimlChildFragment, and as JSON through
 * GetJson. Property setters and collection handlers share one notification path: they raise the
 * base change events, then forward to PropertyChangeNotificationTarget when one is set. Duplicate
 * first has the symbol table build a source-to-duplicate map, then DuplicateInto copies values and
 * recurses into the children.
 */
namespace Ixvatro.Biml.SsasEmitter.Model {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    public class AggregationDesign : global::Ixvatro.Biml.SsasEmitter.Model.NamedItem {
        /// <summary>
        /// Backing value for EstimatedRows. Zero is both the default and the value that the XML and
        /// JSON emitters treat as absent.
        /// </summary>
        private long _estimatedRows;
        /// <summary>
        /// Becomes true only when a setter call actually changes the value. Assigning the current
        /// value, including 0 on a fresh node, leaves it false.
        /// </summary>
        private bool _isEstimatedRowsExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only guard, even when the value is
        /// unchanged. Calls rejected by the guard are not counted.
        /// </summary>
        private int _countSetEstimatedRows;

        /// <summary>
        /// Starts at default(DateTime), which the emitters treat as "not set" and skip.
        /// </summary>
        private System.DateTime _createdTimestamp;
        private bool _isCreatedTimestampExplicitlySet;
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// Starts at default(DateTime). As with CreatedTimestamp, that value is omitted from XML
        /// and from JSON unless defaults are requested.
        /// </summary>
        private System.DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// Created once in InitializeAstNode and never reassigned here, so the Dimensions getter
        /// does not return null after construction.
        /// </summary>
        private VulcanCollection<AggregationDesignDimension> _dimensions;

        /// <summary>
        /// Created once in InitializeAstNode. Items added here become referenceable symbols through
        /// _aggregations_CollectionChanged.
        /// </summary>
        private VulcanCollection<Aggregation> _aggregations;

        public AggregationDesign(IFrameworkItem parentItem) : 
                base(parentItem) {
            // Must run in the constructor so that both collections exist before ParseChild or any
            // caller adds items to them.
            this.InitializeAstNode();
        }

        [AstXNameBinding("EstimatedRows", PropertyRole.Value, SchemaType.AlwaysStringValueType, false)]
        public long EstimatedRows {
            get {
                return this._estimatedRows;
            }
            set {
                // On a read-only node the assignment is silently ignored unless the global
                // override is on; no exception is thrown.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    // The counter increases before any equality check, so repeating the same value
                    // still counts.
                    this._countSetEstimatedRows = (this._countSetEstimatedRows + 1);
                    // With the change infrastructure disabled, the value is stored without raising
                    // any event. The explicit flag still changes only when the value differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._estimatedRows != value)) {
                            this._isEstimatedRowsExplicitlySet = true;
                        }

                        this._estimatedRows = value;
                        return;
                    }

                    // Assigning an equal value raises no event and does not mark the property as
                    // explicitly set.
                    if ((this._estimatedRows != value)) {
                        // The old value is captured before the overwrite so that the change event
                        // can report both the old and the new value.
                        long oldValue = this._estimatedRows;
                        this._estimatedRows = value;
                        this._isEstimatedRowsExplicitlySet = true;
                        this.VulcanOnPropertyChanged("EstimatedRows", oldValue, this._estimatedRows);
                        // The external notification target is optional. Without one, only the base
                        // change event is raised.
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EstimatedRows"));
                        }

                    }

                }

            }
        }

        [AstXNameBinding("CreatedTimestamp", PropertyRole.Value, SchemaType.AlwaysStringValueType, false)]
        public System.DateTime CreatedTimestamp {
            get {
                return this._createdTimestamp;
            }
            set {
                // Uses the same guard, counter and notification sequence as EstimatedRows.
                // DateTime equality compares ticks only, so two values with equal ticks but a
                // different Kind count as unchanged and raise nothing.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    this._countSetCreatedTimestamp = (this._countSetCreatedTimestamp + 1);
                    // With events disabled, the timestamp is stored directly and the method
                    // returns before any notification.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._createdTimestamp != value)) {
                            this._isCreatedTimestampExplicitlySet = true;
                        }

                        this._createdTimestamp = value;
                        return;
                    }

                    // An event fires only on a tick-level difference. For example, setting the
                    // same instant twice raises a single event.
                    if ((this._createdTimestamp != value)) {
                        System.DateTime oldValue = this._createdTimestamp;
                        this._createdTimestamp = value;
                        this._isCreatedTimestampExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CreatedTimestamp", oldValue, this._createdTimestamp);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CreatedTimestamp"));
                        }

                    }

                }

            }
        }

        [AstXNameBinding("LastSchemaUpdate", PropertyRole.Value, SchemaType.AlwaysStringValueType, false)]
        public System.DateTime LastSchemaUpdate {
            get {
                return this._lastSchemaUpdate;
            }
            set {
                // Follows the same rules as the CreatedTimestamp setter: the read-only guard, the
                // per-call counter, and the flag and events only on a real change.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    this._countSetLastSchemaUpdate = (this._countSetLastSchemaUpdate + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        if ((this._lastSchemaUpdate != value)) {
                            this._isLastSchemaUpdateExplicitlySet = true;
                        }

                        this._lastSchemaUpdate = value;
                        return;
                    }

                    // The old value is kept for the event arguments before the field is replaced.
                    if ((this._lastSchemaUpdate != value)) {
                        System.DateTime oldValue = this._lastSchemaUpdate;
                        this._lastSchemaUpdate = value;
                        this._isLastSchemaUpdateExplicitlySet = true;
                        this.VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, this._lastSchemaUpdate);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LastSchemaUpdate"));
                        }

                    }

                }

            }
        }

        /// <summary>
        /// Exposes the collection itself rather than a copy. Adding or removing items reaches this
        /// node through NotifyCollectionPropertyChanged under the name "Dimensions".
        /// </summary>
        [AstXNameBinding("Dimension", PropertyRole.Value, SchemaType.AlwaysStringValueType, true)]
        public VulcanCollection<AggregationDesignDimension> Dimensions {
            get {
                return this._dimensions;
            }
        }

        /// <summary>
        /// Exposes the live collection. Changes to it go through _aggregations_CollectionChanged,
        /// which defines and undefines the symbols of the items.
        /// </summary>
        [AstXNameBinding("Aggregation", PropertyRole.Value, SchemaType.AlwaysStringValueType, true)]
        public VulcanCollection<Aggregation> Aggregations {
            get {
                return this._aggregations;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if ((propertyName == "EstimatedRows")) {
                return this.EstimatedRows;
            }

            if ((propertyName == "CreatedTimestamp")) {
                return this.CreatedTimestamp;
            }

            if ((propertyName == "LastSchemaUpdate")) {
                return this.LastSchemaUpdate;
            }

            if ((propertyName == "Dimensions")) {
                return this.Dimensions;
            }

            if ((propertyName == "Aggregations")) {
                return this.Aggregations;
            }

            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
            if ((propertyName == "Dimensions")) {
                this._dimensions_CollectionChanged(sender, e);
            }

            if ((propertyName == "Aggregations")) {
                this._aggregations_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _dimensions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Only Add and Replace carry new items that need stamping. For Remove, Move or Reset,
            // only the notifications below run.
            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace))) {
                // Each new item must implement IXObjectMappingProvider; otherwise the cast throws
                // InvalidCastException. The stamped PropertyName ties the item back to this
                // collection.
                for (
                int i = 0; (i < e.NewItems.Count); i = (i + 1)) {
                    ((IXObjectMappingProvider)(e.NewItems[i])).XmlMapping.PropertyName = "Dimensions";
                }

            }

            // Raised after the items are stamped, so listeners see the new items already mapped to
            // "Dimensions".
            base.VulcanOnCollectionPropertyChanged("Dimensions", e);
            if ((this.PropertyChangeNotificationTarget != null)) {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions", e);
            }

        }

        /// <summary>
        /// Unlike dimensions, aggregations are referenceable items, so this handler keeps their
        /// symbols in step with the membership of the collection.
        /// </summary>
        private void _aggregations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Outgoing items are undefined before incoming ones are defined. For a Replace, the
            // old symbol is therefore withdrawn before the new item registers its own.
            if (((e.Action == NotifyCollectionChangedAction.Remove) 
                        || (e.Action == NotifyCollectionChangedAction.Replace))) {
                // Each removed item must implement IReferenceableItem, or the cast throws
                // InvalidCastException.
                for (
                int i = 0; (i < e.OldItems.Count); i = (i + 1)) {
                    ((IReferenceableItem)(e.OldItems[i])).Undefine();
                }

            }

            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace))) {
                // Each added item is first mapped to "Aggregations" and then defines its symbol,
                // so the symbol is registered with its final mapping.
                for (
                int i = 0; (i < e.NewItems.Count); i = (i + 1)) {
                    ((IXObjectMappingProvider)(e.NewItems[i])).XmlMapping.PropertyName = "Aggregations";
                    ((IReferenceableItem)(e.NewItems[i])).DefineSymbol();
                }

            }

            // Listeners are notified only after the symbols have been updated.
            base.VulcanOnCollectionPropertyChanged("Aggregations", e);
            if ((this.PropertyChangeNotificationTarget != null)) {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Aggregations", e);
            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // Always throws. To copy a node, use Duplicate instead.
            throw new global::System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // Always throws, whatever the arguments.
            throw new global::System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            // Always throws. XML can only be produced as a whole through GetBimlFragment.
            throw new global::System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // Always throws, like EmitXmlForAction.
            throw new global::System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Sets EstimatedRows to 0 and leaves both timestamps at default(DateTime). The
        /// PropertyName values given to the collections match the names used in the change handlers
        /// and in GetPropertyValue.
        /// </summary>
        private void InitializeAstNode() {
            this._estimatedRows = 0L;
            this._dimensions = new VulcanCollection<AggregationDesignDimension>() {
                    ParentItem = ((IVulcanCollectionParent)(this)),
                    PropertyName = "Dimensions"};

            this._aggregations = new VulcanCollection<Aggregation>() {
                    ParentItem = ((IVulcanCollectionParent)(this)),
                    PropertyName = "Aggregations"};

        }

        /// <summary>
        /// Builds a new flat list: the base nodes first, then the dimensions in order, then the
        /// aggregations in order. Only the direct children are added here. The list is fresh on
        /// each call, so changing it does not affect this node.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            VulcanCollection<IFrameworkItem> astChildren = new VulcanCollection<IFrameworkItem>();
            astChildren.AddRange(base.DefinedAstNodes());
            if ((this._dimensions != null)) {
                for (int i = 0; (i 
                            < this._dimensions.Count); i = (i + 1)) {
                    astChildren.Add(this._dimensions[i]);
                }

            }

            if ((this._aggregations != null)) {
                for (int i = 0; (i 
                            < this._aggregations.Count); i = (i + 1)) {
                    astChildren.Add(this._aggregations[i]);
                }

            }

            return astChildren;
        }

        /// <summary>
        /// Returns "AggregationDesign" when this node is mapped under a property named
        /// "AggregationDesigns". Any other mapping lets the base class pick the name.
        /// </summary>
        public override string GetSchemaLocalName() {
            if ((this.XmlMapping.PropertyName == "AggregationDesigns")) {
                return "AggregationDesign";
            }

            if ((this.XmlMapping.PropertyName == "AggregationDesigns")) {
                return "AggregationDesign";
            }

            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // Returns a one-element list holding this node's own ScopeBoundary.
            return new List<IScopeBoundary>(new IScopeBoundary[] {
                        this.ScopeBoundary});
        }

        public override IFrameworkItem Duplicate() {
            // Duplicates under the current parent. Like the other overloads, it ends in the
            // four-argument version.
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Keeps the current parent but uses the caller's mapping, so shared references can
            // resolve to the same duplicates.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            // Starts from an empty mapping, so nothing outside this subtree is mapped.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Fills duplicateMapping with a target for this node and for its children.
            // DuplicateInto relies on this, because it indexes the map for every child and throws
            // KeyNotFoundException when one is missing.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The returned object is the map entry for this node, now filled with copied values
            // and children.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The target must be an AggregationDesign or a subclass. A null target or another type
            // throws ArgumentException.
            if (((targetItem == null) 
                        || (typeof(AggregationDesign).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            AggregationDesign typedTargetItem = ((AggregationDesign)(targetItem));
            // Scalars are copied through the setters, so the target's read-only guard and change
            // notifications apply. A value equal to the target's current one does not set the
            // target's explicit flag.
            typedTargetItem.EstimatedRows = this.EstimatedRows;
            typedTargetItem.CreatedTimestamp = this.CreatedTimestamp;
            typedTargetItem.LastSchemaUpdate = this.LastSchemaUpdate;
            // Each child's duplicate comes from the map and is added to the target before its own
            // contents are copied into it. The order of the children is kept.
            foreach (AggregationDesignDimension item in this.Dimensions) {
                    IFrameworkItem itemDuplicate = duplicateMapping[item];
                typedTargetItem.Dimensions.Add(((AggregationDesignDimension)(itemDuplicate)));
                item.DuplicateInto(itemDuplicate, duplicateMapping);
            }

            // Aggregation duplicates are added the same way. Their addition goes through the
            // target's collection, which defines their symbols.
            foreach (Aggregation item in this.Aggregations) {
                    IFrameworkItem itemDuplicate = duplicateMapping[item];
                typedTargetItem.Aggregations.Add(((Aggregation)(itemDuplicate)));
                item.DuplicateInto(itemDuplicate, duplicateMapping);
            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty node under the given parent that copies only the XML mapping names.
            // Values and children are left for DuplicateInto.
            return new AggregationDesign(parentItem) {
                    XmlMapping = {
                        PropertyName = this.XmlMapping.PropertyName,
                        XmlElementName = this.XmlMapping.XmlElementName}};
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Zero is skipped unless defaults are requested. The number is written in invariant
            // culture with no quotes.
            if (((this.EstimatedRows != 0L) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "estimatedRows" : "EstimatedRows"), this.EstimatedRows.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (((this.CreatedTimestamp != default(System.DateTime)) 
                        || includeDefaultValues)) {
                // Timestamps are written as quoted strings in the "s" pattern
                // (yyyy-MM-ddTHH:mm:ss), which drops fractional seconds and any offset.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "createdTimestamp" : "CreatedTimestamp"), ("\"" 
                            + (this.CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"")));
                includeLeadingComma = true;
            }

            if (((this.LastSchemaUpdate != default(System.DateTime)) 
                        || includeDefaultValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate"), ("\"" 
                            + (this.LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"")));
                includeLeadingComma = true;
            }

            // A collection is written when it is not empty or when empty collections are
            // requested. The comma flag is set before the list, so any field that follows is
            // comma-prefixed.
            if ((includeEmptyCollections 
                        || (this.Dimensions.Count > 0))) {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "dimensions" : "Dimensions"));
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Dimensions);
                // Closes the array and ends the line after the elements written by
                // ProcessJsonPropertyList.
                builder.AppendLine("]");
            }

            if ((includeEmptyCollections 
                        || (this.Aggregations.Count > 0))) {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "aggregations" : "Aggregations"));
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Aggregations);
                builder.AppendLine("]");
            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static global::System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            int childPathStartIndex = input.IndexOf("/", global::System.StringComparison.Ordinal);
            if ((childPathStartIndex < 0)) {
                // Names are matched exactly with ordinal, case-sensitive comparison. A single
                // segment that is not listed falls through to NamedItem.
                if ((input == "EstimatedRows")) {
                    return typeof(AggregationDesign).GetProperty("EstimatedRows");
                }

                if ((input == "CreatedTimestamp")) {
                    return typeof(AggregationDesign).GetProperty("CreatedTimestamp");
                }

                if ((input == "LastSchemaUpdate")) {
                    return typeof(AggregationDesign).GetProperty("LastSchemaUpdate");
                }

                if ((input == "Dimensions")) {
                    return typeof(AggregationDesign).GetProperty("Dimensions");
                }

                if ((input == "Aggregations")) {
                    return typeof(AggregationDesign).GetProperty("Aggregations");
                }

            }
            else {
                // Splits at the first slash only. The rest, which may contain more slashes, is
                // examined per collection below.
                string childName = input.Substring(0, childPathStartIndex);
                string remaining = input.Substring((childPathStartIndex + 1));
                if ((childName == "Dimensions")) {
                    int indexStartPos = remaining.IndexOf("/", global::System.StringComparison.Ordinal);
                    if ((indexStartPos < 0)) {
                        if ((remaining == "Dimension")) {
                            return typeof(AggregationDesignDimension);
                        }

                    }
                    else {
                        // childName is reused for the next segment. Once it becomes "Dimension",
                        // the Aggregations check below no longer matches.
                        childName = remaining.Substring(0, indexStartPos);
                        remaining = remaining.Substring((indexStartPos + 1));
                        if ((childName == "Dimension")) {
                            return AggregationDesignDimension.GetReflectionInfoFromXmlParsePath(remaining);
                        }

                    }

                }

                if ((childName == "Aggregations")) {
                    int indexStartPos = remaining.IndexOf("/", global::System.StringComparison.Ordinal);
                    if ((indexStartPos < 0)) {
                        if ((remaining == "Aggregation")) {
                            return typeof(Aggregation);
                        }

                    }
                    else {
                        childName = remaining.Substring(0, indexStartPos);
                        remaining = remaining.Substring((indexStartPos + 1));
                        if ((childName == "Aggregation")) {
                            return Aggregation.GetReflectionInfoFromXmlParsePath(remaining);
                        }

                    }

                }

            }

            // The fallback receives the original full input, not the remainder, so the base class
            // sees every unmatched path unchanged.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            return new List<System.Reflection.PropertyInfo>(new System.Reflection.PropertyInfo[] {
                        typeof(MeasureGroup).GetProperty("AggregationDesigns"),
                        typeof(MeasureGroupPartition).GetProperty("AggregationDesigns")});
        }

        public override bool StructureEquals(object value) {
            // Uses an "as" cast, so null or an object of another type gives false, while a
            // subclass instance is compared.
            AggregationDesign typedValue = (value as AggregationDesign);
            if ((typedValue == null)) {
                return false;
            }

            return this.StructureEquals(typedValue);
        }

        /// <summary>
        /// Compares the base state, then the three scalars, then both collections by position. The
        /// same items in a different order make the result false.
        /// </summary>
        private bool StructureEquals(AggregationDesign value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }

            if ((this.EstimatedRows != value.EstimatedRows)) {
                return false;
            }

            if ((this.CreatedTimestamp != value.CreatedTimestamp)) {
                return false;
            }

            if ((this.LastSchemaUpdate != value.LastSchemaUpdate)) {
                return false;
            }

            if ((this.Dimensions.Count != value.Dimensions.Count)) {
                return false;
            }

            for (int i = 0; (i < this.Dimensions.Count); i = (i + 1)) {
                // Reference-equal entries, including two nulls, skip the deep comparison. A null
                // on this side only compares unequal.
                if ((object.ReferenceEquals(this.Dimensions[i], value.Dimensions[i]) == false)) {
                    if (((this.Dimensions[i] == null) 
                                || (this.Dimensions[i].StructureEquals(value.Dimensions[i]) == false))) {
                        return false;
                    }

                }

            }

            if ((this.Aggregations.Count != value.Aggregations.Count)) {
                return false;
            }

            for (int i = 0; (i < this.Aggregations.Count); i = (i + 1)) {
                // Aggregations use the same positional rule: same reference, or a non-null entry
                // whose StructureEquals succeeds.
                if ((object.ReferenceEquals(this.Aggregations[i], value.Aggregations[i]) == false)) {
                    if (((this.Aggregations[i] == null) 
                                || (this.Aggregations[i].StructureEquals(value.Aggregations[i]) == false))) {
                        return false;
                    }

                }

            }

            return true;
        }

        /// <summary>
        /// A fixed type label, available without an instance. FriendlyTypeName returns it.
        /// </summary>
        public static string FriendlyTypeNameStatic {
            get {
                return "AggregationDesign";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return AggregationDesign.FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Gathers references into a new list: the base first, then those from each dimension, then
        /// those from each aggregation, in collection order.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> references = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (AggregationDesignDimension item in this.Dimensions) {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (Aggregation item in this.Aggregations) {
                references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            return references;
        }

        /// <summary>
        /// Dispatches on the child element's name in the language's default namespace. Unknown
        /// names go to the base class. Scalar elements that fail to parse leave the property at its
        /// current value without reporting an error.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context) {
            if ((child.Name == XName.Get("Aggregations", context.LanguageSettings.DefaultXmlNamespace))) {
                int i = 0;
                // Only sub-elements named "Aggregation" are parsed, and others are skipped
                // silently. Index counts only the matched elements: Aggregation, Foo, Aggregation
                // gives indexes 0 and 1.
                foreach (XElement subNode in child.Elements()) {
                    if ((subNode.Name == XName.Get("Aggregation", context.LanguageSettings.DefaultXmlNamespace))) {
                        // The item gets this node as parent and its file and mapping data before
                        // ParseInto. It is added to the collection only after it is fully parsed.
                        Aggregation newItem = new Aggregation(this);
                        newItem.BimlFile = context.BimlFile;
                        newItem.XmlMapping.Index = i++;
                        newItem.XmlMapping.PropertyName = "Aggregations";
                        newItem.XmlMapping.FlowFile = ((IFlowFile)(context.BimlFile));
                        newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(subNode, newItem);
                        newItem.ParseInto(subContext);
                        this.Aggregations.Add(newItem);
                    }

                }

            }
            else {
                if ((child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))) {
                    System.DateTime result;
                    // TryParse uses the current culture's date rules. Text it cannot read leaves
                    // CreatedTimestamp unchanged.
                    if (System.DateTime.TryParse(child.Value, out result)) {
                        this.CreatedTimestamp = result;
                    }

                    // Annotations on the XML element point back to this node and the property
                    // name, even when parsing failed.
                    child.AddAnnotation(this);
                    child.AddAnnotation("CreatedTimestamp");
                }
                else {
                    if ((child.Name == XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace))) {
                        int i = 0;
                        // Handles "Dimension" sub-elements the same way as aggregations, with
                        // indexes that count only the matched elements.
                        foreach (XElement subNode in child.Elements()) {
                            if ((subNode.Name == XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace))) {
                                AggregationDesignDimension newItem = new AggregationDesignDimension(this);
                                newItem.BimlFile = context.BimlFile;
                                newItem.XmlMapping.Index = i++;
                                newItem.XmlMapping.PropertyName = "Dimensions";
                                newItem.XmlMapping.FlowFile = ((IFlowFile)(context.BimlFile));
                                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                                ParserContext subContext = context.CreateSubContext(subNode, newItem);
                                newItem.ParseInto(subContext);
                                this.Dimensions.Add(newItem);
                            }

                        }

                    }
                    else {
                        if ((child.Name == XName.Get("EstimatedRows", context.LanguageSettings.DefaultXmlNamespace))) {
                            long result;
                            // Non-numeric text, or a number outside the long range, makes TryParse
                            // fail and leaves EstimatedRows unchanged. For example, "12abc" sets
                            // nothing.
                            if (long.TryParse(child.Value, out result)) {
                                this.EstimatedRows = result;
                            }

                            child.AddAnnotation(this);
                            child.AddAnnotation("EstimatedRows");
                        }
                        else {
                            if ((child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))) {
                                System.DateTime result;
                                // The same culture-dependent parse as CreatedTimestamp; a failure
                                // keeps the previous value.
                                if (System.DateTime.TryParse(child.Value, out result)) {
                                    this.LastSchemaUpdate = result;
                                }

                                child.AddAnnotation(this);
                                child.AddAnnotation("LastSchemaUpdate");
                            }
                            else {
                                base.ParseChild(child, context);
                            }

                        }

                    }

                }

            }

        }

        /// <summary>
        /// Matches the zero that the XML and JSON emitters treat as absent.
        /// </summary>
        public static long EstimatedRowsDefaultValue {
            get {
                return 0L;
            }
        }

        /// <summary>
        /// Returns default(DateTime), the value the emitters skip.
        /// </summary>
        public static System.DateTime CreatedTimestampDefaultValue {
            get {
                return new System.DateTime();
            }
        }

        public static System.DateTime LastSchemaUpdateDefaultValue {
            get {
                return new System.DateTime();
            }
        }

        /// <summary>
        /// Exact name lookup. Names not listed here are passed to NamedItem.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "EstimatedRows")) {
                return EstimatedRowsDefaultValue;
            }

            if ((propertyName == "CreatedTimestamp")) {
                return CreatedTimestampDefaultValue;
            }

            if ((propertyName == "LastSchemaUpdate")) {
                return LastSchemaUpdateDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName) {
            // T must match the boxed type. GetDefaultValue<int>("EstimatedRows") throws
            // InvalidCastException, because a boxed long cannot be unboxed to int.
            return ((T)(GetDefaultValue(propertyName)));
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string localName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount,"</{0}>", localName);
        }

        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            // Output order is the base children, then the Dimensions wrapper, then the
            // Aggregations wrapper, then the scalar elements. Empty collections produce no wrapper
            // element.
            bool builderNotEmpty = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Dimensions.Count > 0)) {
                builderNotEmpty = true;
                builder.AppendLine(indentCount,"<Dimensions>");
                foreach (AggregationDesignDimension item in this.Dimensions) {
                    item.GetBimlFragment(builder, (indentCount + 1), false);
                }

                builder.AppendLine(indentCount,"</Dimensions>");
            }

            if ((this.Aggregations.Count > 0)) {
                builderNotEmpty = true;
                builder.AppendLine(indentCount,"<Aggregations>");
                foreach (Aggregation item in this.Aggregations) {
                    item.GetBimlFragment(builder, (indentCount + 1), false);
                }

                builder.AppendLine(indentCount,"</Aggregations>");
            }

            // This assignment makes the method return true on every path, whatever follows.
            builderNotEmpty = true;
            if ((this.EstimatedRows != 0L)) {
                // Written in invariant culture and XML-escaped, and skipped at zero. For example,
                // 1500 becomes <EstimatedRows>1500</EstimatedRows>.
                builder.AppendLine(indentCount,"<EstimatedRows>{0}</EstimatedRows>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.EstimatedRows.ToString(CultureInfo.InvariantCulture)));
            }

            // Written in the sortable "s" pattern only when it differs from default(DateTime).
            if ((this.CreatedTimestamp != default(System.DateTime))) {
                builder.AppendLine(indentCount,"<CreatedTimestamp>{0}</CreatedTimestamp>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture)));
            }

            if ((this.LastSchemaUpdate != default(System.DateTime))) {
                builder.AppendLine(indentCount,"<LastSchemaUpdate>{0}</LastSchemaUpdate>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture)));
            }

            return builderNotEmpty;
        }

        /// <summary>
        /// Must stay in step with the checks in GetBimlChildFragment. Otherwise GetBimlFragment
        /// could self-close a node that has content, or open a tag for a node that has none.
        /// </summary>
        protected override bool HasAnyBimlChildNodes() {
            return (((this.Dimensions.Count > 0) 
                        || ((this.Aggregations.Count > 0) 
                        || ((this.EstimatedRows != 0L) 
                        || ((this.CreatedTimestamp != default(System.DateTime)) 
                        || ((this.LastSchemaUpdate != default(System.DateTime)) 
                        || base.HasAnyBimlChildNodes()))))));
        }
    }
}
