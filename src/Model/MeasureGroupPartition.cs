/*
 * Holds a node with an ID string and two child lists, Partitions and AggregationDesigns, and moves
 * that data in and out in several forms. XML comes in through ParseChild, which builds each child,
 * parses it, then adds it. Each list change then reaches the handlers through
 * NotifyCollectionPropertyChanged, which define or undefine the children's symbols and pass the
 * event on. Data goes out as markup through GetBimlFragment, as JSON through GetJson, or as a
 * clone through the Duplicate overloads, which use a mapping filled by the symbol table. Validate
 * reports an error unless the ID setter has run at least once, which a counter tracks.
 */
#region Imports

using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using Ixvatro.Utility.Common;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Online;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using System.Reflection;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Tuples;

#endregion

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// A reference for creating a measure group partition
    ///</summary>
    public class MeasureGroupPartition : AstNode
    {
        #region Constructors
        /// <summary>
        /// Builds both child lists before anything else can run, so Partitions and
        /// AggregationDesigns are never null on a constructed node.
        /// </summary>
        public MeasureGroupPartition(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }
        #endregion

        #region Property Methods
        private string _iD = null;
        /// <summary>
        /// Stays false until the first set that raises events. That first set always notifies, even
        /// when the new value equals the current null.
        /// </summary>
        private bool __isNotFirstSet__iD = false;
        /// <summary>
        /// Counts every accepted set, including sets to null. Validate reads it to decide whether
        /// ID was supplied.
        /// </summary>
        private int _countSetID = 0;

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("ID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.NoRole, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string ID
        {
            get
            {
                return _iD;
            }
            set
            {
                // Writes are dropped silently when the node is read-only, unless the global
                // override is on. A dropped write does not raise the counter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetID++;
                    // With event infrastructure off, the value is stored with no event, and the
                    // first-set flag is left false. A later set with events on will then notify
                    // even if the value is unchanged.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _iD = value;
                    }
                    else if (_iD != value || !__isNotFirstSet__iD)
                    {
                        __isNotFirstSet__iD = true;
                        var beforeValue = _iD;
                        _iD = value;
                        // The local change event fires before the outside notification target
                        // hears of it, and carries the old and new values.
                        VulcanOnPropertyChanged("ID", beforeValue, _iD);
                        if(PropertyChangeNotificationTarget!=null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ID"));
                    }
                }
            }
        }

        /// <summary>
        /// Created in InitializeAstNode and exposed read-only. Callers change its contents, never
        /// the reference.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Partition> _partitions = null;

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Partition", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.NoRole, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Partition> Partitions
        {
            get
            {
                return _partitions;
            }
        }

        private Ixvatro.Utility.Collections.VulcanCollection<AggregationDesign> _aggregationDesigns = null;

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("AggregationDesign", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.NoRole, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<AggregationDesign> AggregationDesigns
        {
            get
            {
                return _aggregationDesigns;
            }
        }
        #endregion

        #region Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Matches names exactly. Any name not handled here, including other casings, falls
            // through to the base lookup.
            if (propertyName == "ID")
            {
                return ID;
            }
            
            if (propertyName == "Partitions")
            {
                return Partitions;
            }

            if (propertyName == "AggregationDesigns")
            {
                return AggregationDesigns;
            }

            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Only the two list names are handled here. The base is then called for every name,
            // handled or not.
            if (propertyName == "Partitions")
            {
                _partitions_CollectionChanged(sender, e);
            }

            if (propertyName == "AggregationDesigns")
            {
                _aggregationDesigns_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender,propertyName,e);
        }

        private void _partitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are undefined before new ones are defined. A Replace therefore clears the
            // outgoing symbol before the incoming one is added.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var oldItem in e.OldItems)
                    ((IReferenceableItem)oldItem).Undefine();
            }

            // A Reset or Move action matches neither branch. It only goes on to the notifications
            // below.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Each new item must implement both IReferenceableItem and
                // IXObjectMappingProvider, or the casts throw InvalidCastException.
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    ((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Partitions";

                    newItem.DefineSymbol();
                }
            }

            // The local event fires first. The outside target is told only when one is attached.
            VulcanOnCollectionPropertyChanged("Partitions", e);
            if (PropertyChangeNotificationTarget != null)
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Partitions", e);
        }

        private void _aggregationDesigns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same steps as the Partitions handler, keyed to the AggregationDesigns list name.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var oldItem in e.OldItems)
                    ((IReferenceableItem)oldItem).Undefine();
            }

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    ((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "AggregationDesigns";

                    newItem.DefineSymbol();
                }
            }

            VulcanOnCollectionPropertyChanged("AggregationDesigns", e);
            if (PropertyChangeNotificationTarget != null)
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AggregationDesigns", e);
        }

        /// <summary>
        /// Copying, merging and both incremental XML emit methods throw NotImplementedException for
        /// every input. Use Duplicate to clone instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) 
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) 
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode()
        {
            // ParentItem and PropertyName are set to this node and to the same names
            // NotifyCollectionPropertyChanged dispatches on.
            _partitions = new Ixvatro.Utility.Collections.VulcanCollection<Partition>() { ParentItem = this, PropertyName = "Partitions" };
            _aggregationDesigns = new Ixvatro.Utility.Collections.VulcanCollection<AggregationDesign>() { ParentItem = this, PropertyName = "AggregationDesigns" };
        }

        private bool _isInBrokenLiveBimlScript;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get { return _isInBrokenLiveBimlScript; }
            set
            {
                // Acts only on a real change. Setting the same value twice raises nothing.
                if (_isInBrokenLiveBimlScript != value)
                {
                    var beforeValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", beforeValue, _isInBrokenLiveBimlScript);
                    // The outside target is told of a change to "TemplateIcon16", not to this
                    // property's own name.
                    if (PropertyChangeNotificationTarget != null)
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
		{
            // Base checks are reported first, then the ID check.
            base.Validate(validationReporter);

            // Tests whether the setter ran, not whether the value is non-null. An explicit ID =
            // null, or an ID element parsed from XML, both count as supplied.
            if (_countSetID < 1) { validationReporter.Report(this, "ID", Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.RequiredPropertyNotSuppliedError, "Required property 'ID' was not supplied for '" + ItemLabel + "'.","Supply a value for 'ID'."); }
        }

        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> ret = new VulcanCollection<IFrameworkItem>();
            // The result lists base nodes first, then all partitions, then all aggregation
            // designs, each in list order.
            ret.AddRange(base.DefinedAstNodes());
              
            if (_partitions!=null)
            {
                foreach (var item in _partitions)
                    ret.Add(item);
            }

            if (_aggregationDesigns!=null)
            {
                foreach (var item in _aggregationDesigns)
                    ret.Add(item);
            }
            return ret;
        }

        public override string GetSchemaLocalName()
        {
            // A node with no owning list, or one held under MeasureGroups, writes its element as
            // "MeasureGroup". Any other owner name defers to the base.
            if(XmlMapping.PropertyName == "MeasureGroups" || XmlMapping.PropertyName == null)
                return "MeasureGroup";

            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns only this node's own boundary, in a new list on each call.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }
        #endregion

        #region AstXmlSerializer Methods

        public override IFrameworkItem Duplicate()
        {
            // The overloads below all lead to the two-argument Duplicate. Missing arguments
            // default to the current parent and to an empty mapping.
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills the mapping with a blank target for this node and its descendants. The lookups
            // below need it, and any node left out raises KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied before the type check. A wrong-typed target may already have
            // been changed when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(MeasureGroupPartition).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");

            MeasureGroupPartition duplicateTarget = (MeasureGroupPartition)targetItem;

            // Goes through the ID setter, so the target's set counter rises and its copy passes
            // Validate.
            duplicateTarget.ID= this.ID;

            foreach (var astChildNode in Partitions)
            {
                IFrameworkItem duplicateChildNode = duplicateMapping[astChildNode];
                // Each child is attached to the target list first and filled afterwards. Its own
                // DuplicateInto recurses with the same mapping.
                duplicateTarget.Partitions.Add((Partition)duplicateChildNode);
                astChildNode.DuplicateInto(duplicateChildNode, duplicateMapping);
            }

            foreach (var astChildNode in AggregationDesigns)
            {
                IFrameworkItem duplicateChildNode = duplicateMapping[astChildNode];
                duplicateTarget.AggregationDesigns.Add((AggregationDesign)duplicateChildNode);
                astChildNode.DuplicateInto(duplicateChildNode, duplicateMapping);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Gives an empty node with only the mapping names copied. ID and both lists are left
            // at their initial state.
            return new MeasureGroupPartition(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // includeLeadingComma holds whether a property has been written already. It is passed
            // by ref so the caller sees the final state.
            if (this.ID != null || includeNullValues)
            {
                // Example: ID "P1", camelCaseNames false, no prior property. The output is "ID":
                // "P1" and the flag becomes true. A null ID with includeNullValues set writes the
                // bare null literal.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "iD" : "ID", this.ID == null ? "null" : "\"" + this.ID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            // An empty list is left out unless includeEmptyCollections is set. Each list that is
            // written opens its array on its own line and closes it with "]" and a line break.
            if (includeEmptyCollections || this.Partitions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "partitions" : "Partitions");
                builder.AppendLine();
                includeLeadingComma = true;
                // The false passed here restarts the comma state for the items inside the array,
                // apart from the outer flag.
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Partitions);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || this.AggregationDesigns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "aggregationDesigns" : "AggregationDesigns");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.AggregationDesigns);
                builder.AppendLine("]");
            }
        }
        #endregion

        #region Reflection
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits at the first slash. Example: "Partitions/Partition/Name" gives "Partitions"
            // and "Partition/Name".
            var split = input.IndexOf("/", StringComparison.Ordinal);
            if (split < 0)
            {
                // A path with no slash resolves only to this type's three properties. Any other
                // name falls to the AstNode lookup at the end.
                if (input == "ID")
                {
                    return typeof(MeasureGroupPartition).GetProperty("ID");
                }
                if (input == "Partitions")
                {
                    return typeof(MeasureGroupPartition).GetProperty("Partitions");
                }
                if (input == "AggregationDesigns")
                {
                    return typeof(MeasureGroupPartition).GetProperty("AggregationDesigns");
                }
            }
            else
            {
                var currentSegment = input.Substring(0, split);
                var childSegments = input.Substring(split + 1);
                    if (currentSegment == "Partitions")
                    {
                        split = childSegments.IndexOf("/", StringComparison.Ordinal);
                        if (split < 0)
                        {
                            // "Partitions/Partition" resolves to the Partition type itself, not to
                            // a property.
                            if (childSegments == "Partition") return typeof(Partition);
                        }
                        else
                        {
                            currentSegment = childSegments.Substring(0, split);
                            childSegments = childSegments.Substring(split + 1);
                            // Continuing the example, "Partition" with "Name" passes "Name" to
                            // Partition's own lookup.
                            if (currentSegment == "Partition") return Partition.GetReflectionInfoFromXmlParsePath(childSegments);
                        }
                    }
                    if (currentSegment == "AggregationDesigns")
                    {
                        split = childSegments.IndexOf("/", StringComparison.Ordinal);
                        if (split < 0)
                        {
                            if (childSegments == "AggregationDesign") return typeof(AggregationDesign);
                        }
                        else
                        {
                            currentSegment = childSegments.Substring(0, split);
                            childSegments = childSegments.Substring(split + 1);
                            if (currentSegment == "AggregationDesign") return AggregationDesign.GetReflectionInfoFromXmlParsePath(childSegments);
                        }
                    }
            }
            // Every path not matched above is passed whole, not trimmed, to the AstNode lookup.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Lists CubePartition.MeasureGroups as the only property that can hold this node.
            return new List<PropertyInfo>() { typeof(CubePartition).GetProperty("MeasureGroups") }; 
        }

        public override bool StructureEquals(object value)
        {
            var target = value as MeasureGroupPartition;
            // Anything that is not a MeasureGroupPartition, including null, compares unequal.
            return target != null && StructureEquals(target);
        }

        private bool StructureEquals(MeasureGroupPartition value)
        {
            if (!base.StructureEquals(value)) return false;
            
			// String equality is ordinal and case-sensitive. Two null IDs count as equal.
			if (ID != value.ID) return false;

			if (Partitions.Count != value.Partitions.Count) return false;
			for (var i = 0; i < Partitions.Count; i++)
				if (!ReferenceEquals(Partitions[i], value.Partitions[i]))
					if (Partitions[i] == null || !((AstNode)Partitions[i]).StructureEquals(value.Partitions[i]))
						return false;

			if (AggregationDesigns.Count != value.AggregationDesigns.Count) return false;
			for (var i = 0; i < AggregationDesigns.Count; i++)
				if (!ReferenceEquals(AggregationDesigns[i], value.AggregationDesigns[i]))
					if (AggregationDesigns[i] == null || !((AstNode)AggregationDesigns[i]).StructureEquals(value.AggregationDesigns[i]))
						return false;
            
            return true;
        }
        #endregion

        #region Properties

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "MeasureGroupPartition";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        #endregion

        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> results = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            // Base results come first, then each partition's, then each aggregation design's, so
            // order follows the tree.
            results.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Partition item in this.Partitions)
            {
                results.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (AggregationDesign item in this.AggregationDesigns)
            {
                results.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return results;
        }

        #region Annotation-based Parsing

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Collection Holders
            if (child.Name == XName.Get("AggregationDesigns", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only matching child elements. Example: Partition, Foo,
                // Partition gives indexes 0 and 1, and Foo is skipped silently.
                int idx = 0;
                foreach (XElement xchild in child.Elements())
                {
                    if (xchild.Name == XName.Get("AggregationDesign", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AggregationDesign object_AggregationDesign = new AggregationDesign(this);
                                 object_AggregationDesign.BimlFile = context.BimlFile;
                                 object_AggregationDesign.XmlMapping.Index = idx++;
                                 object_AggregationDesign.XmlMapping.PropertyName = "AggregationDesigns";
                                 object_AggregationDesign.XmlMapping.FlowFile = context.BimlFile;
                                 object_AggregationDesign.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        // The child is parsed fully in its own sub-context before it is added. The
                        // add handler then sees a filled node.
                        ParserContext childContext = context.CreateSubContext(xchild, object_AggregationDesign);
                        ((AggregationDesign)object_AggregationDesign).ParseInto(childContext);
                        this.AggregationDesigns.Add(object_AggregationDesign);
                    }
                }
            }
            // Framework-Specific Physical Properties
            else if (child.Name == XName.Get("ID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Goes through the setter, so a parsed ID counts as supplied for Validate.
                this.ID = child.Value;
                // Both annotations tie the XML element back to this node and to the property name.
                child.AddAnnotation(this);
                child.AddAnnotation("ID");
            }
            else if (child.Name == XName.Get("Partitions", context.LanguageSettings.DefaultXmlNamespace))
            {
                int idx = 0;
                foreach (XElement xchild in child.Elements())
                {
                    if (xchild.Name == XName.Get("Partition", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        Partition object_Partition = new Partition(this);
                                 object_Partition.BimlFile = context.BimlFile;
                                 object_Partition.XmlMapping.Index = idx++;
                                 object_Partition.XmlMapping.PropertyName = "Partitions";
                                 object_Partition.XmlMapping.FlowFile = context.BimlFile;
                                 object_Partition.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(xchild, object_Partition);
                        ((Partition)object_Partition).ParseInto(childContext);
                        this.Partitions.Add(object_Partition);
                    }
                }
            }
            else
            {
                // Any element not handled here, including a Partition outside a Partitions holder,
                // goes to the base parser.
                base.ParseChild(child, context);
            }
        }
        #endregion

        #region Property Default Values
        public static string IDDefaultValue { get { return null; } }
        #endregion

        #region Default Value Methods

        public static object GetDefaultValue(string propertyName)
        {
            // Only ID has a default here, and it is null. Every other name is answered by AstNode.
            if (propertyName == "ID") return IDDefaultValue;
            else return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
		{
			// A null result cast to a value type T throws NullReferenceException. A mismatched
			// type throws InvalidCastException.
			return (T)GetDefaultValue(propertyName);
		}

        #endregion

        #region BimlFragment
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name depends on the owning list, see GetSchemaLocalName.
            string nodeName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", nodeName);
            GetBimlAttributeFragment(builder);
            // The namespace attribute is written only when the caller asks for it. Child fragments
            // are always called with false.
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            
            // Example: null ID, empty lists and no base children give a single self-closing tag.
            // An ID of "P1" forces the open and close form.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                // Children are indented one level deeper. The closing tag reuses the same name as
                // the opening one.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", nodeName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Writes in a fixed order: base children, then Partitions, then AggregationDesigns,
            // then ID.
            bool result = base.GetBimlChildFragment(builder, indentCount);

            // A list holder element is written only when the list has items.
            if (this.Partitions.Count > 0)
            {
                result = true;

                builder.AppendLine(indentCount, "<Partitions>");

                foreach (Partition item in this.Partitions)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</Partitions>");
            }

            if (this.AggregationDesigns.Count > 0)
            {
                result = true;

                builder.AppendLine(indentCount, "<AggregationDesigns>");

                foreach (AggregationDesign item in this.AggregationDesigns)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</AggregationDesigns>");
            }

            // The ID element is always written, so the result is always true. A null ID writes an
            // empty element with escaped empty text.
            result = true;
            builder.AppendLine(indentCount, "<ID>{0}</ID>", UnencodedXml.EscapeXmlText(this.ID == null ? string.Empty : this.ID.ToString()));
            return result;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Decides between the self-closing and the open form in GetBimlFragment. A non-null ID
            // alone makes it true.
            return this.Partitions.Count > 0 || this.AggregationDesigns.Count > 0 || this.ID != null || base.HasAnyBimlChildNodes();
        }
        #endregion
    }
}
