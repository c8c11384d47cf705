/*
 * Model node for a measure-group dimension that holds a Cardinality value and an ordered
 * collection of MeasureGroupDimensionAttribute children on top of the MeasureGroupDimension base.
 * ParseChild reads both from XML child elements, and GetBimlFragment, GetJson, DuplicateInto,
 * StructureEquals and the reference walks each combine the base results with these two members.
 * Both fields are shared by every path: the constructor must create _attributes before anything
 * reads Attributes, and Cardinality.Many is the default that markup output leaves out. Duplication
 * runs in two phases: a mapping from each source node to an empty copy is built first, then
 * DuplicateInto fills the copies recursively. Copying, merging and incremental XML emission all
 * throw NotImplementedException.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Utility;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Extends MeasureGroupDimension with one enum property and one child collection; every
    /// override below calls the base first or last so inherited state is handled as well.
    /// </summary>
    public class MeasureGroupDegenerateDimension : MeasureGroupDimension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureGroupDegenerateDimension" /> class.
        /// </summary>
        /// <param name="parentItem">
        /// The parent framework item.
        /// </param>
        public MeasureGroupDegenerateDimension(IFrameworkItem parentItem) : base(parentItem) 
        {
            // Creates the Attributes collection here, so parsing, output and duplication can read
            // Attributes.Count without a null check.
            InitializeAstNode();
        }

        /// <summary>
        /// Backing field for Cardinality, written only through the setter so change tracking and
        /// the explicit-set flag stay consistent.
        /// </summary>
        private Cardinality _cardinality;
        /// <summary>
        /// Becomes true the first time the setter stores a value that differs from the current one,
        /// and stays true after that.
        /// </summary>
        private bool _isCardinalityExplicitlySet;
        /// <summary>
        /// Binds the property to a complex child element named Cardinality for XML mapping.
        /// </summary>
        [AstXNameBinding("Cardinality", PropertyRole.Element, SchemaType.Complex)]
        public Cardinality Cardinality 
        {    
            get
            {
                return _cardinality;
            }
            // Ignores the assignment when the node is read-only, unless the global override flag
            // is set.
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts every accepted assignment, including ones that store the same value.
                    this._countSetCardinality++;
                    // Captures the notification target before the field changes, so the same
                    // target is used for the notification below.
                    IPropertyChangeNotificationTarget tempTarget = this.PropertyChangeNotificationTarget;
                    // When all change infrastructure is disabled, the value is stored without
                    // raising any event, but the explicit-set flag is still kept.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_cardinality != value)
                        {
                            this._isCardinalityExplicitlySet = true;
                        }

                        _cardinality = value;
                        return;
                    }

                    // Assigning the current value again raises no events and leaves the
                    // explicit-set flag unchanged.
                    if (_cardinality != value)
                    {
                        // Keeps the old value so the change event can report both old and new
                        // values.
                        Cardinality tempOldValue = _cardinality;
                        _cardinality = value;
                        this._isCardinalityExplicitlySet = true;
                        // Raises the node's own change event first, then forwards a singleton
                        // change to the target when there is one.
                        VulcanOnPropertyChanged("Cardinality", tempOldValue, _cardinality); 
                        
                        if (tempTarget != null)
                        {
                            tempTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Cardinality"));
                        }
                    }
                }
            }
        }

        private int _countSetCardinality;
        #region Children
        /// <summary>
        /// Ordered child collection; its ParentItem and PropertyName are set once in
        /// InitializeAstNode and are never replaced, because the property has no setter.
        /// </summary>
        private VulcanCollection<MeasureGroupDimensionAttribute> _attributes;
        /// <summary>
        /// The final true marks this binding as a collection of Attribute elements.
        /// </summary>
        [AstXNameBinding("Attribute", PropertyRole.Element, SchemaType.Complex, true)]
        public VulcanCollection<MeasureGroupDimensionAttribute> Attributes
        {
            get
            {
                return this._attributes;
            }
        }

        #endregion Children

        #region Generic Property Handling
        /// <summary>
        /// GetPropertyValue
        /// </summary>
        /// <param name="propertyName">
        /// The property Name.
        /// </param>
        /// <returns> The <see cref="object"/>.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Resolves the two local property names by string, and passes any other name to the
            // base class, which handles inherited properties.
            switch (propertyName)
            {
                case "Cardinality":
                    return this.Cardinality;
                case "Attributes":
                    return Attributes;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// NotifyCollectionPropertyChanged
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="propertyName">
        /// The property Name.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Only Attributes changes need local handling; the base is called afterwards for every
            // property name, including Attributes.
            switch (propertyName)
            {
                case "Attributes":
                    _attributes_CollectionChanged(sender, e);
                    break;
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Handles a change in the Attributes collection. For Add and Replace, each new item's XML
        /// mapping is stamped with the Attributes property name before listeners are told of the
        /// change.
        /// </summary>
        private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Each new item is cast to IXObjectMappingProvider, so an item that does not
                // implement it throws InvalidCastException.
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    ((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Attributes";
                }
            }

            // Notifies local listeners first, then the notification target if one is attached.
            VulcanOnCollectionPropertyChanged("Attributes", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
            }
        }
        #endregion Generic Property Handling
        #region Standard Clone

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="frameworkItem">
        /// The framework Item.
        /// </param>
        /// <param name="unboundReferences">
        /// The unbound References.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is not supported for this node; use Duplicate to make a copy instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        #endregion Standard Clone
        #region Merge

        /// <summary>
        /// Merges from.
        /// </summary>
        /// <param name="frameworkItem">The source item.</param>
        /// <param name="unboundReferences">The unbound references.</param>
        /// <param name="mergeBoundXObjects">The linearized BoundXObjects.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
                    // Merging is not supported for this node and always throws.
                    throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        #endregion Merge

        /// <summary>
        /// EmitXmlForAction
        /// </summary>
        /// <param name="action">
        /// The action.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Incremental XML emission is not supported; full markup comes from GetBimlFragment.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// EmitXmlForProperty
        /// </summary>
        /// <param name="propertyName">
        /// The property Name.
        /// </param>
        /// <param name="index">
        /// The index.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, like EmitXmlForAction.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

		/// <summary>
        /// Initializes the astnode.
        /// </summary>
        private void InitializeAstNode()
        {
            // Setting ParentItem and PropertyName on the collection links added children to this
            // node under the Attributes property.
            this._attributes = new VulcanCollection<MeasureGroupDimensionAttribute>() {ParentItem = this, PropertyName = "Attributes"};
        }

        #region IFrameworkItem Members

        /// <summary>
        /// Gets the defined ast nodes.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Builds a new list on each call, with the base nodes first and then the attribute
            // children in collection order; grandchildren are not included.
            var definedNodes = new VulcanCollection<IFrameworkItem>();
            definedNodes.AddRange(base.DefinedAstNodes());
            if (this._attributes != null)
            {
                foreach (MeasureGroupDimensionAttribute childNode in this._attributes)
                {
                    definedNodes.Add(childNode);
                }
            }

            return definedNodes;
        }

        /// <summary>
        /// Returns a list of scope boundaries associable with this binding context.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a one-element list containing only this node's scope boundary.
            return new List<IScopeBoundary>()
            {
            this.ScopeBoundary
            };
        }

        /// <summary>
        /// Duplicates the ast node.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            // The Duplicate overloads all end in Duplicate(parentItem, mapping); this one keeps
            // the current parent and starts with an empty mapping.
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Duplicates the ast node.
        /// </summary>
        /// <param name="duplicateMapping">The duplicate mapping.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Reuses a caller's mapping, so nodes that have already been duplicated are reused
            // instead of copied again.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates the specified parent item.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping means the whole subtree is mapped from scratch.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Duplicates the specified parent item.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="duplicateMapping">The duplicate mapping.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills duplicateMapping with source-to-copy entries; the indexers below throw
            // KeyNotFoundException if this node or a child has no entry.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Second phase: copies the property values and child links from this node into the
            // mapped copy.
            this.DuplicateInto(
            duplicateMapping[this],
            duplicateMapping);
            // Returns the copy from the mapping, not a newly built node.
            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates the into.
        /// </summary>
        /// <param name="targetItem">The target item.</param>
        /// <param name="duplicateMapping">The duplicate mapping.</param>        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copies inherited state before the type check, so a target of the wrong type
            // may already be partly written when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(MeasureGroupDegenerateDimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
    
            var typedAstNode = (MeasureGroupDegenerateDimension)targetItem;
            // Uses the public setter, so the copy's explicit-set flag and change events follow the
            // same rules as any other assignment.
            typedAstNode.Cardinality = this.Cardinality;
            if (this.Attributes != null)
            {
                foreach (MeasureGroupDimensionAttribute attributesChildNode in this.Attributes)
                {
                    // The child's copy comes from the mapping built earlier; this method does not
                    // create children.
                    var targetChildNode = duplicateMapping[attributesChildNode];
                    // The copy is added to the target collection before it is filled, so children
                    // keep the source order.
                    typedAstNode.Attributes.Add((MeasureGroupDimensionAttribute)targetChildNode);
                    // Recurses into each child so the whole subtree is copied with the shared
                    // mapping.
                    attributesChildNode.DuplicateInto(targetChildNode, duplicateMapping);
                }
            }
        }

        /// <summary>
        /// Duplicates the husk.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node of the same type under the given parent; only the XML mapping
            // names are copied, and DuplicateInto later fills in the values.
            var target = new global::Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension(parentItem);
            target.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            target.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return target;
        }

        /// <summary>
        /// Gets the json for the object.
        /// </summary>
        /// <param name="builder">The json builder.</param>
        /// <param name="includeLeadingComma">True to include the leading comma.</param>
        /// <param name="includeGuid">True to include the item Guid</param>
        /// <param name="includeScopedName">True to include the scoped name.</param>
        /// <param name="camelCaseNames">True to camel case property names.</param>
        /// <param name="includeObjectType">True to include the object type if applicable.</param>
        /// <param name="includeDefaultValues">Include elements representing properties of their default value.</param>
        /// <param name="includeNullValues">True to include properties that would emit null values.</param>
        /// <param name="includeEmptyCollections">True to include collection properties that would emit an empty collection.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Cardinality is written only when it differs from the default Many or when defaults
            // are requested. For example, with camelCaseNames and a leading comma, a non-default
            // value is written as ,"cardinality": "Value".
            if (this.Cardinality.ToString() != "Many" || includeDefaultValues)
            {
                builder.AppendFormat
                ("{0}\"{1}\": {2}", 
                includeLeadingComma ? "," : string.Empty,
                camelCaseNames ? "cardinality" : "Cardinality",
                "\"" + this.Cardinality.ToString().JsonEscape() + "\"");
                // Any later property in this object must be preceded by a comma.
                includeLeadingComma = true;
            }

            // An empty collection is written as an empty array only when includeEmptyCollections
            // is true; otherwise the key is left out.
            if (includeEmptyCollections || this.Attributes.Count > 0)
            {
                builder.AppendFormat
                ("{0}\"{1}\": [", 
                includeLeadingComma ? "," : string.Empty,
                camelCaseNames ? "attributes" : "Attributes");
                builder.AppendLine();
                includeLeadingComma = true;
                // The false argument stops a comma from being written before the first element
                // inside the array.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Attributes);
                builder.AppendLine("]");
            }
        }

        /// <summary>
        /// Gets the reflection info from [XmlMapping] parse path.
        /// </summary>
        /// <param name="input">The input.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated XML parse path to a PropertyInfo or Type using ordinal
            // matching. For example, "Attributes/Attribute/Name" splits into "Attributes", then
            // "Attribute", and "Name" is passed to MeasureGroupDimensionAttribute.
            var indexOfDelimiter = input.IndexOf(@"/", System.StringComparison.Ordinal);
            if (indexOfDelimiter < 0) 
            {
                if (input == "Cardinality")
                {
                    // A single segment that names a local property resolves to that property's
                    // PropertyInfo.
                    return typeof(global::Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension).GetProperty("Cardinality");
                }
                else if (input == "Attributes")
                {
                    return typeof(global::Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension).GetProperty("Attributes");
                }
            }
            else
            {
                // Splits at the first slash only; the rest of the path is matched one level at a
                // time below.
                var currentElement = input.Substring(0, indexOfDelimiter);
                var parsedPath = input.Substring(indexOfDelimiter + 1);
                if (currentElement == "Attributes")
                {
                    var parsedPath1 = parsedPath;
                    indexOfDelimiter = parsedPath1.IndexOf(@"/", System.StringComparison.Ordinal);
                    if (indexOfDelimiter < 0) 
                    {
                        if (parsedPath1 == "Attribute")
                        {
                            // A path ending in "Attributes/Attribute" resolves to the child Type,
                            // which is itself an ICustomAttributeProvider.
                            return typeof(MeasureGroupDimensionAttribute);
                        }
                    }
                    else
                    {
                        var currentElement1 = parsedPath1.Substring(0, indexOfDelimiter);
                        var parsedPath2 = parsedPath1.Substring(indexOfDelimiter + 1);
                        if (currentElement1 == "Attribute")
                        {
                            // Anything deeper than the Attribute element is resolved by the child
                            // type itself.
                            return MeasureGroupDimensionAttribute.GetReflectionInfoFromXmlParsePath(parsedPath2);
                        }
                    }
                }
            }

            // Every path not matched above, including partial matches such as "Attributes/Other",
            // is passed to the base type.
            return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets a collection of properties that can be considered parents to this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Always returns an empty list.
            return new global::System.Collections.Generic.List<global::System.Reflection.PropertyInfo>() {};
        }

        /// <summary>
        /// Determines whether the specified value is equal to the original.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool StructureEquals(object value)
        {
            var typedItem = value as MeasureGroupDegenerateDimension;
            // Returns false for null or for any object that is not this type; otherwise the typed
            // comparison runs.
            return typedItem != null && StructureEquals(typedItem);
        }

        /// <summary>
        /// Determines whether the specified value is equal to the original.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is equal; otherwise, <c>false</c>.
        /// </returns>
        private bool StructureEquals(MeasureGroupDegenerateDimension value)
        {
            // Inherited state is compared first, and any difference ends the comparison early.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (this.Cardinality != value.Cardinality)
            {
                return false;
            }
            // A different child count means the nodes are not equal, without checking the
            // children.
            if (this.Attributes.Count != value.Attributes.Count) 
            {
                return false;
            }

            for (var i = 0; i < this.Attributes.Count; i++)
            {
                // Children are compared in order; the same reference at a position counts as equal
                // without a deep comparison.
                if (this.Attributes[i] != value.Attributes[i])
                {
                    // A null child on this side is unequal when the other side holds a different
                    // reference; otherwise the child's own structural comparison decides.
                    if (this.Attributes[i] == null || !this.Attributes[i].StructureEquals(value.Attributes[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Static name that the instance FriendlyTypeName property returns.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "MeasureGroupDegenerateDimension"; } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        /// Gets all items referenced by defined successors.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the base results first, then those of each attribute child, so the result
            // follows tree order.
            var returnItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (this.Attributes != null)
            {
                foreach (MeasureGroupDimensionAttribute childNode in this.Attributes)
                {         
                    returnItems.AddRange (childNode.GetAllItemsReferencedByDefinedSuccessors());
                }   
            }
            return returnItems;
        }

        /// <summary>
        /// Dispatches one XML child element by name in the language's default namespace; any
        /// unrecognized name goes to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
             if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Counts only Attribute elements. For example, three Attribute elements get
                // indexes 0, 1 and 2 even if other elements sit between them, and those other
                // elements are skipped silently.
                var i = 0;
                var bindingGroupParent = this;
                foreach (var childElement in child.Elements())
                {
                    if (childElement.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
                    {
                // Each child is created with this node as its parent and its file, mapping index
                // and change-tracking setting taken from the context before any of its content is
                // parsed.
                var bindingGroupItem = new MeasureGroupDimensionAttribute(bindingGroupParent)
                {
                BimlFile = context.BimlFile, 
                XmlMapping =
                    {
                        Index = i++,
                        PropertyName = "Attributes",
                        FlowFile = context.BimlFile
                    },
                ForceDisableIncrementalChangeTracking =                            context.LanguageSettings.ForceDisableIncrementalChangeTracking                            
                };

                // Each child is parsed in a sub-context tied to its own element and item.
                var bindingGroupContext = context.CreateSubContext(childElement, bindingGroupItem);
                bindingGroupItem.ParseInto(bindingGroupContext);
                // The child is added only after it is fully parsed, so the collection-changed
                // handler sees a complete item.
                bindingGroupParent.Attributes.Add(bindingGroupItem);
                }
            }
}
            else if (child.Name == XName.Get("Cardinality", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Case-insensitive parse, so "many" matches Many. If the text does not parse,
                    // the exception is swallowed and Cardinality keeps its previous value.
                    var tempValue = global::System.Enum.Parse(typeof(global::Ixvatro.Biml.SsasEmitter.Model.Cardinality), child.Value, true);
                    this.Cardinality = (global::Ixvatro.Biml.SsasEmitter.Model.Cardinality)tempValue;
                }
                catch (Exception) {}

                // Annotations recording this node and the property name are added whether or not
                // the parse succeeded.
                child.AddAnnotation(this);
                child.AddAnnotation("Cardinality");
            }
    
            else
            {
                base.ParseChild(child, context);
            }
        }
        #endregion IFrameworkItem Members


        /// <summary>
        /// Many is the default. Markup output leaves it out, and JSON output leaves it out unless
        /// defaults are requested.
        /// </summary>
        public static Cardinality CardinalityDefaultValue { get { return global::Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many; } }

        public static object GetDefaultValue(string propertyName)
        {
            // Only Cardinality has a local default; every other name goes to the base type.
            if (propertyName == "Cardinality")
            {
                return CardinalityDefaultValue;
            }
        
            return MeasureGroupDimension.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws InvalidCastException if T does not match the stored default, and
            // NullReferenceException if T is a value type and the lookup returns null.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes this node as an element: its attributes, an optional default namespace
            // declaration, then either a self-closing tag or its children with one more level of
            // indentation.
            string elementName = this.GetSchemaLocalName();  
            builder.Append(indentCount, "<{0}", elementName);
            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace) 
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }

            // Must agree with GetBimlChildFragment; if it reported no children while children
            // exist, those children would be lost from the output.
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

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hasElements = base.GetBimlChildFragment(builder, indentCount);
            
            // The Attributes wrapper is written only when the collection is non-empty, with each
            // child indented one level deeper and without a namespace declaration.
            if (this.Attributes.Count > 0)
            {
                hasElements = true;
                builder.AppendLine(indentCount, "<Attributes>");
                foreach (MeasureGroupDimensionAttribute childItem in this.Attributes) 
                {
                    childItem.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Attributes>");
            }

            hasElements = true;
            // Cardinality is written only when it is not the default Many, and its text is
            // XML-escaped.
            if (this.Cardinality != Cardinality.Many)
            {
                builder.AppendLine(indentCount, "<Cardinality>{0}</Cardinality>", this.Cardinality.ToString().EscapeXmlText());
            }

            return hasElements;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Has the same conditions as GetBimlChildFragment: non-empty Attributes, a non-default
            // Cardinality, or children from the base.
            return this.Attributes.Count > 0 || this.Cardinality != Cardinality.Many || base.HasAnyBimlChildNodes();
        }

    }
}
