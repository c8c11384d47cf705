/*
 * Defines an Aggregation node in the model tree that owns an ordered collection of
 * AggregationDimension children and builds on NamedItem for everything else. Children enter
 * through ParseChild from a Dimensions/Dimension XML pair. They leave through Biml text
 * (GetBimlFragment), JSON (GetJson) and duplication (Duplicate, then DuplicateInto). Changes to
 * the collection arrive through NotifyCollectionPropertyChanged, which stamps the "Dimensions"
 * property name on new items and passes the change on to the notification target. Copying, merging
 * and incremental XML emission are not supported and throw.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System.Collections.Generic;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Collections;
    using System.Xml.Linq;
    using System.Collections.Specialized;
    using Ixvatro.Utility.Xml;
    using System.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Tuples;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using Ixvatro.Utility.Common;
    
    /// <summary>
    /// Each override here handles only the Dimensions collection and hands all other properties,
    /// children and output to NamedItem.
    /// </summary>
    public class Aggregation : NamedItem
    {
        /// <summary>
        /// This field is created once in InitializeAstNode and is never reassigned in this class,
        /// so members that read Dimensions.Count without a null check depend on the constructor
        /// having run.
        /// </summary>
        private VulcanCollection<AggregationDimension> _dimensions;
        
        public Aggregation(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // This must run in the constructor because GetJson, StructureEquals and the Biml
            // methods call Dimensions.Count without checking for null.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// This binds the child collection to repeated "Dimension" elements, the same name
        /// ParseChild and GetReflectionInfoFromXmlParsePath look for under a "Dimensions" wrapper.
        /// </summary>
        [AstXNameBindingAttribute("Dimension", PropertyRole.ChildCollection, SchemaType.Element, true)]
        public VulcanCollection<AggregationDimension> Dimensions
        {
            get
            {
                return this._dimensions;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup is by exact, case-sensitive name; any other name, including "dimensions",
            // falls through to NamedItem.
            if ((propertyName == "Dimensions"))
            {
                return this.Dimensions;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Dimensions changes go through the local handler first and then still reach the base,
            // so both layers see every change to this collection.
            if ((propertyName == "Dimensions"))
            {
                this._dimensions_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        private void _dimensions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace bring new items, so only those are stamped; Remove, Move and
            // Reset are forwarded unchanged. The foreach casts each new item to
            // IXObjectMappingProvider, so an item that does not implement it throws
            // InvalidCastException.
            if (((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) || 
                                    (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)))
            {
                foreach (IXObjectMappingProvider item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "Dimensions";
                }
            }
            // The change is raised locally first and then forwarded to the parent-side target, so
            // listeners on this node run before listeners higher up.
            this.VulcanOnCollectionPropertyChanged("Dimensions", e);
            // If no notification target is set, the change stops at this node.
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions", e);
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // This always throws, whatever the arguments; use Duplicate to get a copy.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode()
        {
            // ParentItem and PropertyName are set once here, so every dimension added later sits
            // in a collection that already knows its owner and property.
            this._dimensions = new VulcanCollection<AggregationDimension>();
            this._dimensions.ParentItem = this;
            this._dimensions.PropertyName = "Dimensions";
        }
        
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Base nodes come first, then the dimensions in collection order.
            VulcanCollection<IFrameworkItem> node = new VulcanCollection<IFrameworkItem>();
            node.AddRange(base.DefinedAstNodes());
            if ((this._dimensions != null))
            {
                foreach (IFrameworkItem frameworkItem in this._dimensions)
                {
                    node.Add(frameworkItem);
                }
            }
            return node;
        }
        
        public override string GetSchemaLocalName()
        {
            // The element name "Aggregation" is chosen only when the node sits under an
            // "Aggregations" property; otherwise the base rule decides. DuplicateHusk copies
            // PropertyName, so a duplicate keeps the same element name.
            if ((this.XmlMapping.PropertyName == "Aggregations"))
            {
                return "Aggregation";
            }
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // This node is a single binding scope boundary.
            return new List<IScopeBoundary>
            {
                ScopeBoundary
            };
        }
        
        public override IFrameworkItem Duplicate()
        {
            // The current parent is reused, so the duplicate is attached where the original is.
            return this.Duplicate(this.ParentItem);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping means nothing is shared with any earlier duplication.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // After this call the mapping must contain this node and each dimension, because both
            // the line below and DuplicateInto index it directly and would throw
            // KeyNotFoundException for a missing entry.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base contents are copied before the target type is checked, so a wrong target
            // still receives the base part before the exception.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(Aggregation).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            Aggregation duplicatedItem = ((Aggregation)(targetItem));
            foreach (AggregationDimension item in this.Dimensions)
            {
                // Each child's duplicate is added to the target before it is filled in, so
                // children are attached in source order and then completed one by one.
                IFrameworkItem duplicatedChild = duplicateMapping[item];
                duplicatedItem.Dimensions.Add(((AggregationDimension)(duplicatedChild)));
                item.DuplicateInto(duplicatedChild, duplicateMapping);
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk has the same XmlMapping names but no dimensions; DuplicateInto adds those
            // later.
            return new Aggregation(parentItem) { XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The array is written when it has items or when empty collections are requested. For
            // example, with includeLeadingComma true and camelCaseNames true, the output starts
            // `,"dimensions": [` followed by a line break.
            if ((includeEmptyCollections || (this.Dimensions.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "dimensions" : "Dimensions"));
                builder.AppendLine();
                // The flag is set so the next property written after this array starts with a
                // comma.
                includeLeadingComma = true;
                // false is passed as the leading-comma flag so the first array element does not
                // start with a comma.
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Dimensions);
                builder.AppendLine("]");
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only the first two path segments are examined here. "Dimensions" gives the
            // PropertyInfo, "Dimensions/Dimension" gives the AggregationDimension type, and
            // "Dimensions/Dimension/Name" hands "Name" to AggregationDimension.
            int index = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((index < 0))
            {
                if ((input == "Dimensions"))
                {
                    return typeof(Aggregation).GetProperty("Dimensions");
                }
            }
            else
            {
                string head = input.Substring(0, index);
                string tail = input.Substring((index + 1));
                if ((head == "Dimensions"))
                {
                    int subIndex = tail.IndexOf("/", System.StringComparison.Ordinal);
                    if ((subIndex < 0))
                    {
                        if ((tail == "Dimension"))
                        {
                            return typeof(AggregationDimension);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, subIndex);
                        tail = tail.Substring((subIndex + 1));
                        if ((head == "Dimension"))
                        {
                            return AggregationDimension.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }
            }
            // Any path that does not match, such as "Dimensions/Other", is resolved by NamedItem
            // using the full, unchanged input.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only parent property listed is AggregationDesign.Aggregations.
            return new List<PropertyInfo>{
                        typeof(AggregationDesign).GetProperty("Aggregations")
                    };
        }
        
        public override bool StructureEquals(object value)
        {
            // A null value or a value of another type gives false and is never passed to the typed
            // overload.
            Aggregation valueAsType = (value as Aggregation);
            if ((valueAsType == null))
            {
                return false;
            }
            return this.StructureEquals(valueAsType);
        }
        
        private bool StructureEquals(Aggregation value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // Dimensions are compared by position, so the same items in a different order count as
            // different.
            if ((this.Dimensions.Count != value.Dimensions.Count))
            {
                return false;
            }
            for (int index = 0; (index < this.Dimensions.Count); index = (index + 1))
            {
                // A pair that the == operator reports as equal is accepted without a deeper check.
                // If this side's item is null and the other side's is not, the result is false;
                // otherwise the items are compared recursively.
                if ((this.Dimensions[index] != value.Dimensions[index]))
                {
                    if (((this.Dimensions[index] == null) 
                                || (this.Dimensions[index].StructureEquals(value.Dimensions[index]) == false)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Aggregation";
            }
        }
        
        [System.ComponentModel.BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return Aggregation.FriendlyTypeNameStatic;
            }
        }
        
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Base references come first, then each dimension's references in collection order.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> reachableItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            reachableItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (AggregationDimension item in this.Dimensions)
            {
                reachableItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return reachableItems;
        }
        
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Only a "Dimensions" element in the default XML namespace is handled here; every
            // other child goes to the base.
            if ((child.Name == System.Xml.Linq.XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace)))
            {
                int index = 0;
                foreach (XElement grandChild in child.Elements())
                {
                    // Grandchildren that are not "Dimension" are skipped without any message.
                    if ((grandChild.Name == System.Xml.Linq.XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        AggregationDimension instance = new AggregationDimension(this);
                        instance.BimlFile = context.BimlFile;
                        // The index counts only recognized Dimension elements. For example,
                        // Dimension, Other, Dimension gives indexes 0 and 1.
                        instance.XmlMapping.Index = index++;
                        instance.XmlMapping.PropertyName = "Dimensions";
                        instance.XmlMapping.FlowFile = ((IFlowFile)(context.BimlFile));
                        instance.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext grandChildContext = context.CreateSubContext(grandChild, instance);
                        // The instance is parsed fully before it is added, so the collection only
                        // ever holds parsed dimensions.
                        instance.ParseInto(grandChildContext);
                        this.Dimensions.Add(instance);
                    }
                }
            }
            else
            {
                base.ParseChild(child, context);
            }
        }
        
        public static new object GetDefaultValue(string propertyName)
        {
            // No property of this class has its own default; every default comes from NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // This is a plain cast, so asking for a type that does not match the stored default
            // throws InvalidCastException.
            return ((T)(Aggregation.GetDefaultValue(propertyName)));
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so the tag depends on
            // XmlMapping.PropertyName.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // A node with no child content is written as one self-closing tag.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than this element's own tags.
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written before the Dimensions wrapper. The result is true if
            // either the base or the dimensions wrote anything.
            bool base_result = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Dimensions.Count > 0))
            {
                base_result = true;
                builder.AppendLine(indentCount, "<Dimensions>");
                foreach (AggregationDimension item in this.Dimensions)
                {
                    // false is passed so that child elements do not repeat the xmlns attribute.
                    item.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Dimensions>");
            }
            return base_result;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
            // This must agree with GetBimlChildFragment. Any dimension forces an opening and
            // closing tag pair, and with no dimensions the base decides.
            return ((this.Dimensions.Count > 0) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
