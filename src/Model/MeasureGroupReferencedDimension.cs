/*
 * Models a measure-group dimension that is reached through an intermediate cube dimension and
 * granularity attribute. It holds a cardinality, a materialization mode, two intermediate IDs and
 * an ordered collection of child attributes. XML parsing fills these through the property setters.
 * The setters guard against read-only nodes, count every accepted assignment and raise change
 * notifications. Validation, duplication, JSON output and XML fragment output all read the same
 * fields, so the defaults in InitializeAstNode, the JSON default checks and the default-value
 * accessors must be kept in step when any of them changes.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

#endregion

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class MeasureGroupReferencedDimension : MeasureGroupDimension
    {
        /// <summary>
        /// Starts as Cardinality.Many from InitializeAstNode; that default is written straight to
        /// the field, so it does not raise the set counter.
        /// </summary>
        private Cardinality _cardinality;
        /// <summary>
        /// Becomes true only when a set actually changes the value; setting the current value again
        /// leaves it false.
        /// </summary>
        private bool _isCardinalityExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only check, including calls that pass the
        /// current value.
        /// </summary>
        private int _countSetCardinality;
        /// <summary>
        /// No initializer assigns this field, so it keeps the enum's default value until a setter
        /// call, a parse or a duplication writes it.
        /// </summary>
        private ReferenceMeasureGroupDimensionMaterialization _materialization;
        /// <summary>
        /// Stays false until the first notifying set, so that first assignment raises a change
        /// event even when the value is unchanged.
        /// </summary>
        private bool __isNotFirstSet__materialization;
        /// <summary>
        /// Validate reads this counter: a value of zero means Materialization was never assigned,
        /// and a recommendation is reported.
        /// </summary>
        private int _countSetMaterialization;
        private string _intermediateCubeDimensionID;
        private bool _isIntermediateCubeDimensionIDExplicitlySet;
        private int _countSetIntermediateCubeDimensionID;
        private string _intermediateGranularityAttributeID;
        private bool _isIntermediateGranularityAttributeIDExplicitlySet;
        private int _countSetIntermediateGranularityAttributeID;
        /// <summary>
        /// Created once in InitializeAstNode with this item as its parent, and never replaced,
        /// because Attributes has no setter.
        /// </summary>
        private VulcanCollection<MeasureGroupDimensionAttribute> _attributes;

        /// <summary>
        /// The base constructor runs first, then the fields get their defaults; parsing or callers
        /// overwrite them later.
        /// </summary>
        public MeasureGroupReferencedDimension(IFrameworkItem parentItem)
            : base(parentItem)
        {
            InitializeAstNode();
        }

        #region Properties
        [AstXNameBinding("Cardinality", PropertyRole.Default, SchemaType.Element, false)]
        public Cardinality Cardinality
        {
            get { return _cardinality; }
            // A set is dropped silently when the node is read-only, unless the global override
            // flag is on; the counter and the flags are then left untouched as well.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetCardinality++;
                    // With the change infrastructure off, the value is stored and the explicit
                    // flag is updated, but no event is raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_cardinality != value) {_isCardinalityExplicitlySet = true;}
                        _cardinality = value;
                        return;
                    }

                    // An equal value changes nothing here; only the counter above has moved.
                    if (_cardinality != value)
                    {
                        var oldValue = _cardinality;
                        _cardinality = value;
                        _isCardinalityExplicitlySet = true;
                        // The local event is raised before the external notification target is
                        // told, so local handlers see the new value first.
                        VulcanOnPropertyChanged("Cardinality", oldValue, _cardinality);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Cardinality"));
                        }
                    }
                }
            }
        }

        [AstXNameBinding("Materialization", PropertyRole.Default, SchemaType.Element, false)]
        public ReferenceMeasureGroupDimensionMaterialization Materialization
        {
            get { return _materialization; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetMaterialization++;
                    // Unlike the other setters, this fast path does not touch the first-set flag.
                    // A later notifying set of the same value will therefore still raise an event.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _materialization = value;
                        return;
                    }

                    // Example: the first notifying set of a value equal to the current one still
                    // passes because the first-set flag is false. A second equal set is then
                    // ignored.
                    if (_materialization != value || !__isNotFirstSet__materialization)
                    {
                        __isNotFirstSet__materialization = true;
                        var oldValue = _materialization;
                        _materialization = value;
                        VulcanOnPropertyChanged("Materialization", oldValue, _materialization);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Materialization"));
                        }
                    }
                }
            }
        }

        [AstXNameBinding("IntermediateCubeDimensionID", PropertyRole.Default, SchemaType.Element, false)]
        public string IntermediateCubeDimensionID
        {
            get { return _intermediateCubeDimensionID; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetIntermediateCubeDimensionID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Uses string value equality, so assigning a different instance with the
                        // same text does not mark the property as set.
                        if (_intermediateCubeDimensionID != value) {_isIntermediateCubeDimensionIDExplicitlySet = true;}
                        _intermediateCubeDimensionID = value;
                        return;
                    }

                    // Null and empty string count as different here, so going from null to ""
                    // marks the ID as set and raises an event.
                    if (_intermediateCubeDimensionID != value)
                    {
                        var oldValue = _intermediateCubeDimensionID;
                        _intermediateCubeDimensionID = value;
                        _isIntermediateCubeDimensionIDExplicitlySet = true;
                        VulcanOnPropertyChanged("IntermediateCubeDimensionID", oldValue, _intermediateCubeDimensionID);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IntermediateCubeDimensionID"));
                        }
                    }
                }
            }
        }

        [AstXNameBinding("IntermediateGranularityAttributeID", PropertyRole.Default, SchemaType.Element, false)]
        public string IntermediateGranularityAttributeID
        {
            get { return _intermediateGranularityAttributeID; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetIntermediateGranularityAttributeID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Same pattern as the cube-dimension ID: the flag changes only on a real
                        // change of text.
                        if (_intermediateGranularityAttributeID != value) {_isIntermediateGranularityAttributeIDExplicitlySet = true;}
                        _intermediateGranularityAttributeID = value;
                        return;
                    }

                    // Each changed value raises the local event and then the target notification,
                    // in that order.
                    if (_intermediateGranularityAttributeID != value)
                    {
                        var oldValue = _intermediateGranularityAttributeID;
                        _intermediateGranularityAttributeID = value;
                        _isIntermediateGranularityAttributeIDExplicitlySet = true;
                        VulcanOnPropertyChanged("IntermediateGranularityAttributeID", oldValue, _intermediateGranularityAttributeID);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IntermediateGranularityAttributeID"));
                        }
                    }
                }
            }
        }

        [AstXNameBinding("Attribute", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<MeasureGroupDimensionAttribute> Attributes
        {
            // Membership changes reach this item through NotifyCollectionPropertyChanged and are
            // then handled by _attributes_CollectionChanged.
            get { return _attributes; }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Maps property names to values by exact, case-sensitive comparison; any other name
            // goes to the base class.
            if (propertyName == "Cardinality") {return Cardinality;}
            if (propertyName == "Materialization") {return Materialization;}
            if (propertyName == "IntermediateCubeDimensionID") {return IntermediateCubeDimensionID;}
            if (propertyName == "IntermediateGranularityAttributeID") {return IntermediateGranularityAttributeID;}
            if (propertyName == "Attributes") {return Attributes;}
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // The local handler runs before the base class sees the change, so the new items
            // already carry their property name when base handlers read them.
            if (propertyName == "Attributes") {_attributes_CollectionChanged(sender, e);}
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items; for Remove, Move and Reset only the events
            // below are raised.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Each new item is cast to IFrameworkItem and then to IXObjectMappingProvider. An
                // item that does not implement these throws InvalidCastException.
                foreach (object item in e.NewItems)
                {
                    ((IXObjectMappingProvider)(IFrameworkItem)item).XmlMapping.PropertyName = "Attributes";
                }
            }

            // Raised for every action, after the new items have been tagged.
            VulcanOnCollectionPropertyChanged("Attributes", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
            }
        }
        #endregion

        #region Non-Interactive Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Each member in this region throws NotImplementedException, so callers must not copy,
            // merge or emit this item incrementally.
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
        #endregion

        #region Frozen Implementation

        #region Constructor / Initializer

        private void InitializeAstNode()
        {
            // Writes the field rather than the property, so no notification fires and the set
            // counter stays zero.
            _cardinality = Cardinality.Many;
            // The collection knows its parent and property name, so the items added to it can be
            // linked back to this node.
            _attributes = new VulcanCollection<MeasureGroupDimensionAttribute>{ParentItem = this, PropertyName = "Attributes"};
        }
        #endregion

        #region Validator
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // Base checks run first, so their reports come before this class's own report.
            base.Validate(validationReporter);

            // Any accepted Materialization set counts, even one that assigns the current value.
            // Parsing a valid Materialization element or duplicating from a source therefore
            // satisfies this check, while an unparsable value leaves the counter at zero.
            if (_countSetMaterialization < 1)
            {
                // Reported at Recommendation severity only, so a missing value does not stop the
                // item from being used.
                validationReporter.Report(this, "Materialization", Severity.Recommendation, ValidationCode.ItemRequired, "Required property 'Materialization' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Materialization'.");
            }
        }
        #endregion

        #region Child Enumeration
        /// <summary>
        /// Returns a new list each call: the base nodes first, then every attribute in collection
        /// order.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var childNodes = new VulcanCollection<IFrameworkItem>();
            childNodes.AddRange(base.DefinedAstNodes());
            
            // The null check is defensive; InitializeAstNode always assigns the collection in the
            // constructor.
            if (_attributes != null) {foreach (var item in _attributes){childNodes.Add(item);}}
            
            return childNodes;
        }
        #endregion
        #region Scope Boundary
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Always a single-element list holding this item's own scope boundary.
            return new List<IScopeBoundary>(){ScopeBoundary};
        }
        #endregion
        #region Duplication

        public override IFrameworkItem Duplicate()
        {
            // Keeps the same parent and starts with an empty mapping.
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
            // This call must add an entry for this item to the mapping; otherwise the indexer on
            // the next line throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The returned duplicate is the same object that DuplicateInto fills, so
            // duplicateMapping[this] is read once before and once after the copy.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base fields are copied before the target type is checked, so a target of the
            // wrong type may already be partly filled when the exception is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !typeof (MeasureGroupReferencedDimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var targetASTNode = (MeasureGroupReferencedDimension) targetItem;

            // Assigned through the target's setters, so the target's counters, flags and change
            // events update just as they would for a user assignment; this also satisfies the
            // target's Materialization validation.
            targetASTNode.Cardinality = Cardinality;
            targetASTNode.Materialization = Materialization;
            targetASTNode.IntermediateCubeDimensionID = IntermediateCubeDimensionID;
            targetASTNode.IntermediateGranularityAttributeID = IntermediateGranularityAttributeID;
            
            // Each attribute's duplicate must already be in the mapping. It is added to the target
            // before it is filled, so it is attached to the target's collection while its own
            // fields are still empty.
            foreach (MeasureGroupDimensionAttribute original in Attributes)
            {
                IFrameworkItem dup = duplicateMapping[original];
                targetASTNode.Attributes.Add((MeasureGroupDimensionAttribute) dup);
                original.DuplicateInto(dup, duplicateMapping);
            }
            
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            
            // Builds an empty instance with constructor defaults that copies only the XML property
            // and element names; DuplicateInto fills in the rest later.
            return new MeasureGroupReferencedDimension(parentItem) {XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}};
        }
        #endregion
        #region Serialization
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base class writes its members first and updates includeLeadingComma, so the
            // first member written here knows whether it needs a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Skipped when Cardinality is the default Many, unless defaults are requested.
            // Example: Many with includeDefaultValues false writes nothing, while any other value
            // writes "Cardinality": "<value>" (or "cardinality" when camelCaseNames is set).
            if (Cardinality != Cardinality.Many || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cardinality" : "Cardinality", "\"" + Cardinality.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            // Regular counts as the default here, matching MaterializationDefaultValue.
            if (Materialization != ReferenceMeasureGroupDimensionMaterialization.Regular || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "materialization" : "Materialization", "\"" + Materialization.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            // A null ID is written as a bare JSON null only when includeNullValues is set; an
            // empty string is still written as "".
            if (IntermediateCubeDimensionID != null||includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "intermediateCubeDimensionID" : "IntermediateCubeDimensionID", IntermediateCubeDimensionID == null ? "null" : "\"" + IntermediateCubeDimensionID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            if (IntermediateGranularityAttributeID != null||includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "intermediateGranularityAttributeID" : "IntermediateGranularityAttributeID", IntermediateGranularityAttributeID == null ? "null" : "\"" + IntermediateGranularityAttributeID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            // The array is opened here and closed with "]" after the shared emitter has written
            // the items; no item-level leading comma is passed in.
            if (includeEmptyCollections || Attributes.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributes" : "Attributes");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Attributes);
                builder.AppendLine("]");
            }
        }
        #endregion
        #region Xml Reflection
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Paths are split on the first "/" only, using ordinal comparison. A name with no
            // separator is matched against this class's properties.
            var separatorPosition = input.IndexOf("/", StringComparison.Ordinal);
            if (separatorPosition < 0)
            {
                if (input == "Cardinality")    {return typeof (MeasureGroupReferencedDimension).GetProperty("Cardinality");}
                if (input == "Materialization")    {return typeof (MeasureGroupReferencedDimension).GetProperty("Materialization");}
                if (input == "IntermediateCubeDimensionID")    {return typeof (MeasureGroupReferencedDimension).GetProperty("IntermediateCubeDimensionID");}
                if (input == "IntermediateGranularityAttributeID")    {return typeof (MeasureGroupReferencedDimension).GetProperty("IntermediateGranularityAttributeID");}
                if (input == "Attributes")    {return typeof (MeasureGroupReferencedDimension).GetProperty("Attributes");}
            }
            else
            {
                string parseNodeName = input.Substring(0, separatorPosition);
                string childParsePath = input.Substring(separatorPosition + 1);
                
                // Example: "Attributes/Attribute/Name" splits into "Attributes" and
                // "Attribute/Name", then into "Attribute" and "Name", and "Name" is resolved by
                // the attribute class. The path "Attributes/Attribute" returns the attribute type
                // itself.
                if (parseNodeName == "Attributes")
                {
                    var nextSeparatorPosition = childParsePath.IndexOf("/", StringComparison.Ordinal);
                    if (nextSeparatorPosition < 0)
                    {
                        if (childParsePath == "Attribute")  {return typeof (MeasureGroupDimensionAttribute);}
                    }
                    else
                    {
                        parseNodeName = childParsePath.Substring(0, nextSeparatorPosition);
                        childParsePath = childParsePath.Substring(nextSeparatorPosition + 1);
                        if (parseNodeName == "Attribute")   {return MeasureGroupDimensionAttribute.GetReflectionInfoFromXmlParsePath(childParsePath);}
                    }
                }
            }
            // Any path not matched above, including "Attributes/Other", is passed whole to the
            // base class.
            return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(input);
        }
        #endregion
        #region Bound Schema Reflection
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Always an empty list: no parent property is listed for this type.
            return new List<PropertyInfo>();
        }
        #endregion
        #region Structural Equality
        public override bool StructureEquals(object value)
        {
            MeasureGroupReferencedDimension objMeasureGroupReferencedDimension = value as MeasureGroupReferencedDimension;
            // Null and objects of other types compare unequal, so an item is never structurally
            // equal to null.
            return (objMeasureGroupReferencedDimension != null && StructureEquals(objMeasureGroupReferencedDimension));
        }

        private bool StructureEquals(MeasureGroupReferencedDimension value)
        {
            // Checks run cheapest-first and stop at the first difference; the base comparison
            // comes first.
            if (!base.StructureEquals(value)) {return false;}
            if (Cardinality != value.Cardinality) {return false;}
            if (Materialization != value.Materialization) {return false;}
            if (IntermediateCubeDimensionID != value.IntermediateCubeDimensionID) {return false;}
            if (IntermediateGranularityAttributeID != value.IntermediateGranularityAttributeID) {return false;}
            // Attributes are compared in order, so the same attributes in a different order are
            // not equal.
            if (Attributes.Count != value.Attributes.Count) {return false;}
            for (var i = 0; i < Attributes.Count; i++)
            {
                // Reference-equal entries, including two nulls, are skipped. A null on the left
                // against a non-null on the right returns false.
                if (Attributes[i] != value.Attributes[i])
                {
                    if (Attributes[i] == null || !Attributes[i].StructureEquals(value.Attributes[i])) {return false;}
                }
            }
            return true;
        }

        #endregion
        #region Implementation of IFrameworkItem

        /// <summary>
        /// Gets the name of the code construct and is usually shown in editors, error messages and in visualizations.
        /// </summary>
        /// <value>
        /// The name of the code construct and is usually shown in editors, error messages and in visualizations.
        /// </value>
        public static string FriendlyTypeNameStatic
        {
            get { return "MeasureGroupReferencedDimension"; }
        }

        /// <summary>
        /// The name of the code construct and is usually shown in editors, error messages and in visualizations.
        /// </summary>
        /// <value>
        /// The name of the code construct and is usually shown in editors, error messages and in visualizations.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Gets all elements of type <code><see cref="T:Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolReference" /></code> nested beneath the current item (not including any children that will expand against a different scope.)
        /// </summary>
        /// <returns>
        /// A tuple containing the <code><see cref="T:Ixvatro.Flow.FlowFramework.Model.IFrameworkItem" /></code> container of the <code><see cref="T:Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolReference" /></code>, the <code><see cref="T:System.String" /></code> bound XsAttributeGroup reference property, and the bound XsAttributeGroup target for the reference.
        /// </returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // The base references come first, then each attribute's references in collection
            // order.
            var items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            
            foreach (MeasureGroupDimensionAttribute item in Attributes) {items.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());}
            
            return items;
        }

        #endregion

        #region Implementation of IXmlParse
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Element names are matched in the language's default XML namespace. Children in any
            // other namespace fall through to the base parser.
            if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Counts only the Attribute elements, so the XML indexes stay 0, 1, 2 even when
                // other elements are mixed in. Those other elements are ignored.
                int count = 0;
                foreach (XElement grandchild in child.Elements())
                {
                    if (grandchild.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // The attribute gets its file, index and mapping before ParseInto runs,
                        // and is added to the collection only after it is fully parsed.
                        var x = new MeasureGroupDimensionAttribute(this);
                        x.BimlFile = context.BimlFile;
                        x.XmlMapping.Index = count++;
                        x.XmlMapping.PropertyName = "Attributes";
                        x.XmlMapping.FlowFile = context.BimlFile;
                        x.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var xContext = context.CreateSubContext(grandchild, x);
                        x.ParseInto(xContext);
                        Attributes.Add(x);
                    }
                }
            }
            else if (child.Name == XName.Get("Cardinality", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Enum.Parse ignores case here, so "many" or "MANY" both map to Many. An
                    // unknown value throws, and the exception is swallowed, so the property keeps
                    // its previous value and its set counter does not move.
                    Cardinality enumCardinality = (Cardinality)Enum.Parse(typeof(Cardinality), child.Value, true);
                    Cardinality = enumCardinality;
                }
                catch (Exception ex)
                {
                    // Do nothing
                }
                // The annotations are added even when parsing failed, linking the element back to
                // this item and the property name.
                child.AddAnnotation(this);
                child.AddAnnotation("Cardinality");
            }
            else if (child.Name == XName.Get("IntermediateCubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The raw element text is stored unchanged, so an empty element gives "" rather
                // than null.
                IntermediateCubeDimensionID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("IntermediateCubeDimensionID");
            }
            else if (child.Name == XName.Get("IntermediateGranularityAttributeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                IntermediateGranularityAttributeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("IntermediateGranularityAttributeID");
            }
            else if (child.Name == XName.Get("Materialization", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as Cardinality. Because a failed parse skips the setter,
                    // the set counter stays at zero and Validate will then report that
                    // Materialization is missing.
                    ReferenceMeasureGroupDimensionMaterialization enumMaterialization = (ReferenceMeasureGroupDimensionMaterialization)Enum.Parse(typeof(ReferenceMeasureGroupDimensionMaterialization), child.Value, true);
                    Materialization = enumMaterialization;
                }
                catch (Exception ex)
                {
                    // Do nothing
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Materialization");
            }
            else
            {
            
                // Anything not handled here, such as base-class elements, is parsed by the base
                // class.
                base.ParseChild(child, context);
            }
        }
        #endregion

        #region Default Values
        public static Cardinality CardinalityDefaultValue
        {
            get { return Cardinality.Many; }
        }

        public static ReferenceMeasureGroupDimensionMaterialization MaterializationDefaultValue
        {
            get { return ReferenceMeasureGroupDimensionMaterialization.Regular; }
        }

        public static string IntermediateCubeDimensionIDDefaultValue
        {
            get { return null; }
        }

        public static string IntermediateGranularityAttributeIDDefaultValue
        {
            get { return null; }
        }

        /// <summary>
        /// Returns this class's defaults by exact name, and otherwise delegates to the base class.
        /// Attributes has no default entry here.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Cardinality") {return CardinalityDefaultValue;}
            if (propertyName == "Materialization") {return MaterializationDefaultValue;}
            if (propertyName == "IntermediateCubeDimensionID") {return IntermediateCubeDimensionIDDefaultValue;}
            if (propertyName == "IntermediateGranularityAttributeID") {return IntermediateGranularityAttributeIDDefaultValue;}
            return MeasureGroupDimension.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // Unboxes the result; a mismatched T throws InvalidCastException. Example:
            // GetDefaultValue<Cardinality>("Cardinality") returns Many, while asking for a value
            // type where the default is null throws.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion

        #endregion

        #region Default GetBimlFragment Implementation
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Because HasAnyBimlChildNodes always returns true in this class, the self-closing
            // branch below is never taken for this type, and the element always gets a separate
            // closing tag.
            var frontendName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", frontendName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");}

            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Children are indented one level deeper than the opening tag, and the closing tag
            // returns to the caller's level.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", frontendName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written first, before the Attributes block.
            bool hasChildNodes = base.GetBimlChildFragment(builder, indentCount);

            // An empty collection writes no Attributes wrapper at all, not an empty one.
            if (Attributes.Count > 0)
            {
                hasChildNodes = true;

                builder.AppendLine(indentCount, "<Attributes>");
                foreach (MeasureGroupDimensionAttribute item in Attributes) {item.GetBimlFragment(builder, indentCount + 1, false);}
                builder.AppendLine(indentCount, "</Attributes>");
            }

            // Set unconditionally because the Materialization line below is always written, so
            // this fragment always has children.
            hasChildNodes = true;

            // Unlike Materialization, Cardinality is left out when it equals the default Many. The
            // Materialization line is written every time, including when it holds Regular, which
            // JSON output would omit.
            if (Cardinality != Cardinality.Many) {builder.AppendLine(indentCount, "<Cardinality>{0}</Cardinality>", UnencodedXml.EscapeXmlText(Cardinality.ToString()));}
            builder.AppendLine(indentCount, "<Materialization>{0}</Materialization>", UnencodedXml.EscapeXmlText(Materialization.ToString()));
            // Left out only when null; an empty string writes an empty element. The inner null
            // check never takes its empty-string branch, because the outer condition has already
            // excluded null.
            if (IntermediateCubeDimensionID != null) {builder.AppendLine(indentCount, "<IntermediateCubeDimensionID>{0}</IntermediateCubeDimensionID>", UnencodedXml.EscapeXmlText(IntermediateCubeDimensionID == null ? string.Empty : IntermediateCubeDimensionID.ToString()));}
            if (IntermediateGranularityAttributeID != null) {builder.AppendLine(indentCount, "<IntermediateGranularityAttributeID>{0}</IntermediateGranularityAttributeID>", UnencodedXml.EscapeXmlText(IntermediateGranularityAttributeID == null ? string.Empty : IntermediateGranularityAttributeID.ToString()));}
            return hasChildNodes;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }
        #endregion
    }
}
