/*
 * Models one dimension entry of an aggregation design as an AST node holding a cube dimension ID
 * and an ordered collection of aggregation design attributes. ParseChild fills these two members
 * from Biml XML, and GetBimlFragment and GetJson write them back out. DuplicateInto,
 * StructureEquals and DefinedAstNodes walk the same two members, treating the attributes as owned
 * child nodes. Changes to CubeDimensionID or to the attribute collection go through the node's
 * change notification and, when one is set, the PropertyChangeNotificationTarget. Copying, merging
 * and incremental XML emission are not supported and throw NotImplementedException.
 */
#pragma warning disable 1591

namespace Ixvatro.Biml.SsasEmitter.Model
{
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;

    public class AggregationDesignDimension : AstNode
    {

        #region Fields

        /// <summary>
        /// Backing value for CubeDimensionID. Null means unset: the XML output then omits the
        /// element, and the JSON output omits it unless includeNullValues is set.
        /// </summary>
        private string _cubeDimensionID;

        /// <summary>
        /// Becomes true the first time a setter call actually changes the value. It is never reset
        /// here, and it stays false if the setter only ever assigns the current value.
        /// </summary>
        private bool _isCubeDimensionIDExplicitlySet;

        /// <summary>
        /// Counts every setter call that passes the read-only check, including calls that assign
        /// the same value.
        /// </summary>
        private int _countSetCubeDimensionID;

        /// <summary>
        /// Created once in InitializeAstNode with this node as its parent and never replaced, so
        /// the getter does not return null after construction.
        /// </summary>
        private VulcanCollection<AggregationDesignAttribute> _attributes;

        #endregion

        #region Constructors

        public AggregationDesignDimension(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // Must run in the constructor so that Attributes exists before ParseChild or
            // DuplicateInto add items to it.
            InitializeAstNode();
        }

        #endregion

        [AstXNameBinding("CubeDimensionID", PropertyRole.Property, SchemaType.Element, false)]
        public string CubeDimensionID
        {
            get
            {
                return _cubeDimensionID;
            }
            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // silently dropped: no exception is thrown and the count does not change.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly == false)))
                {
                    _countSetCubeDimensionID = (_countSetCubeDimensionID + 1);
                    // With the event infrastructure disabled, the value is stored unconditionally
                    // and no change events fire. Only the explicit-set flag still depends on a
                    // real change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((_cubeDimensionID != value))
                        {
                            _isCubeDimensionIDExplicitlySet = true;
                        }
                        _cubeDimensionID = value;
                    }
                    else
                    {
                        // Notifications fire only on a real change, so setting "D1" when the value
                        // is already "D1" raises nothing. The old value is captured before the
                        // overwrite so the event can report both values.
                        if ((_cubeDimensionID != value))
                        {
                            string __oldValue = _cubeDimensionID;
                            _cubeDimensionID = value;
                            _isCubeDimensionIDExplicitlySet = true;
                            VulcanOnPropertyChanged("CubeDimensionID", __oldValue, _cubeDimensionID);
                            if ((PropertyChangeNotificationTarget != null))
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CubeDimensionID"));
                            }
                        }
                    }
                }
            }
        }

        [AstXNameBinding("Attribute", PropertyRole.Property, SchemaType.Element, true)]
        public VulcanCollection<AggregationDesignAttribute> Attributes
        {
            get
            {
                return _attributes;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Matches property names with exact, case-sensitive comparisons, so a name such as
            // "cubeDimensionID" falls through to the base lookup.
            if ((propertyName == "CubeDimensionID"))
            {
                return CubeDimensionID;
            }
            if ((propertyName == "Attributes"))
            {
                return Attributes;
            }
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Changes to the attribute collection are handled locally first, and the base class is
            // still told about every collection change.
            if ((propertyName == "Attributes"))
            {
                _attributes_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added or replacing items get "Attributes" as their mapping property name so their
            // XML mapping records where they sit. Remove, Move and Reset leave items untouched but
            // still raise the notifications below.
            if (((e.Action == NotifyCollectionChangedAction.Add) || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (AggregationDesignAttribute _item in e.NewItems)
                {
                    ((IXObjectMappingProvider)(_item)).XmlMapping.PropertyName = "Attributes";
                }
            }
            VulcanOnCollectionPropertyChanged("Attributes", e);
            if ((PropertyChangeNotificationTarget != null))
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode()
        {
            // The collection carries its own parent and property name, so items added through it
            // can be tied back to this node's Attributes property.
            _attributes = new VulcanCollection<AggregationDesignAttribute>()
            {
                ParentItem = this,
                PropertyName = "Attributes",
            };
        }

        /// <summary>
        /// Returns the base nodes followed by every attribute in collection order. The result is a
        /// new collection, so changing it does not alter Attributes.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            if ((_attributes != null))
            {
                foreach (AggregationDesignAttribute _item in _attributes)
                {
                    nodes.Add(_item);
                }
            }
            return nodes;
        }

        public override string GetSchemaLocalName()
        {
            // Under an aggregation design's Dimensions property the element is named "Dimension"
            // rather than the type-based name. GetBimlFragment uses this name for both the opening
            // and the closing tag.
            if ((XmlMapping.PropertyName == "Dimensions"))
            {
                return "Dimension";
            }
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The node's only binding scope boundary is its own ScopeBoundary.
            return new List<IScopeBoundary>()
            {
                ScopeBoundary
            };
        }

        public override IFrameworkItem Duplicate()
        {
            // Each Duplicate overload supplies defaults (the current parent, a fresh mapping) and
            // ends in the four-argument overload.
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
            // The symbol table call must leave entries for this node and for each attribute in
            // duplicateMapping. The indexer lookups here and in DuplicateInto throw
            // KeyNotFoundException for any missing entry.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base members are copied before the type check, so a target of the wrong type may
            // already be partly written when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(AggregationDesignDimension).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            AggregationDesignDimension typedTargetItem = ((AggregationDesignDimension)(targetItem));
            typedTargetItem.CubeDimensionID = CubeDimensionID;
            // Each duplicate attribute is added to the target collection before its own contents
            // are copied into it, so it is already parented when its DuplicateInto runs. Source
            // order is kept.
            foreach (AggregationDesignAttribute _item in Attributes)
            {
                AggregationDesignAttribute newItem = ((AggregationDesignAttribute)(duplicateMapping[_item]));
                typedTargetItem.Attributes.Add(newItem);
                _item.DuplicateInto(newItem, duplicateMapping);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Produces an empty node of the same type under the given parent that carries only the
            // XML mapping's property name and element name. DuplicateInto fills in CubeDimensionID
            // and Attributes later.
            return new AggregationDesignDimension(parentItem)
            {
                XmlMapping = 
                {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName,
                },
            };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is passed by reference through each write, so a comma precedes a
            // property only when something was written before it. Each branch sets it true after
            // writing.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The non-short-circuit or evaluates both sides. For example, with ID "Dim A", camel
            // casing and a prior property, this writes ,"cubeDimensionID": "Dim A". A null ID is
            // written as null only when includeNullValues is set.
            if (((CubeDimensionID != null) 
                        | includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? ("cubeDimensionID") : ("CubeDimensionID")), (CubeDimensionID == null ? "null" : ("\"" + CubeDimensionID.ToString().JsonEscape()) + "\""));
                includeLeadingComma = true;
            }
            // An empty attribute list is written as an empty array only when
            // includeEmptyCollections is set; otherwise the key is left out entirely.
            if ((includeEmptyCollections 
                        || (this.Attributes.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? ("attributes") : ("Attributes")));
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Attributes);
                builder.AppendLine("]");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        new public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated parse path to reflection info. For
            // "Attributes/Attribute/X", head is "Attributes" and tail is "Attribute/X"; the inner
            // split then gives "Attribute" and "X", and "X" is resolved by
            // AggregationDesignAttribute. Exactly "Attributes/Attribute" returns the attribute
            // type itself.
            int delimIndex = input.IndexOf("/", StringComparison.Ordinal);
            if ((delimIndex < 0))
            {
                if ((input == "CubeDimensionID"))
                {
                    return typeof(AggregationDesignDimension).GetProperty("CubeDimensionID");
                }
                if ((input == "Attributes"))
                {
                    return typeof(AggregationDesignDimension).GetProperty("Attributes");
                }
            }
            else
            {
                string head = input.Substring(0, delimIndex);
                string tail = input.Substring((delimIndex + 1));
                if ((head == "Attributes"))
                {
                    int innerDelimIndex = tail.IndexOf("/", StringComparison.Ordinal);
                    if ((innerDelimIndex < 0))
                    {
                        if ((tail == "Attribute"))
                        {
                            return typeof(AggregationDesignAttribute);
                        }
                    }
                    else
                    {
                        head = tail.Substring(0, innerDelimIndex);
                        tail = tail.Substring((innerDelimIndex + 1));
                        if ((head == "Attribute"))
                        {
                            return AggregationDesignAttribute.GetReflectionInfoFromXmlParsePath(tail);
                        }
                    }
                }
            }
            // Any path not matched above, including "Attributes/Other" or an unknown single name,
            // falls back to AstNode's resolver.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        new public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // AggregationDesign.Dimensions is the only parent property listed for this node.
            return new List<PropertyInfo>()
            {
                typeof(AggregationDesign).GetProperty("Dimensions"),
            };
        }

        public override bool StructureEquals(object value)
        {
            // Returns false for null and for any object that is not this type or a subtype.
            AggregationDesignDimension instanceValue = (value as AggregationDesignDimension);
            if ((instanceValue != null))
            {
                return StructureEquals(instanceValue);
            }
            return false;
        }

        private bool StructureEquals(AggregationDesignDimension value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((CubeDimensionID != value.CubeDimensionID))
            {
                return false;
            }
            // Attributes are compared position by position, so the same items in a different order
            // count as unequal.
            if ((Attributes.Count != value.Attributes.Count))
            {
                return false;
            }
            for (int i = 0; (i < Attributes.Count); i = (i + 1))
            {
                // Identical references, including two nulls, count as equal without a deep
                // compare. A null on this side against a non-null item on the other side fails.
                if ((Attributes[i] != value.Attributes[i]))
                {
                    if (((Attributes[i] == null) 
                                || (Attributes[i].StructureEquals(value.Attributes[i]) == false)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "AggregationDesignDimension";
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

        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects referenced items from the base first, then recursively from each attribute
            // in collection order.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> successors = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            successors.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (AggregationDesignAttribute _item in Attributes)
            {
                successors.AddRange(_item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return successors;
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Child elements are matched by name in the language's default namespace. Anything
            // other than Attributes or CubeDimensionID goes to the base parser.
            if ((child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace)))
            {
                // The index counts only Attribute elements, and other elements inside Attributes
                // are skipped without using an index. For example, Attribute, Foo, Attribute gives
                // indexes 0 and 1.
                int _propertyIndex = 0;
                foreach (XElement _xElement in child.Elements())
                {
                    if ((_xElement.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        AggregationDesignAttribute _item = new AggregationDesignAttribute(this);
                        _item.BimlFile = context.BimlFile;
                        _item.XmlMapping.Index = _propertyIndex++;
                        _item.XmlMapping.PropertyName = "Attributes";
                        _item.XmlMapping.FlowFile = context.BimlFile;
                        _item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        // Each item is parsed in a sub-context rooted at its own element and is
                        // added to Attributes only after its parsing finishes.
                        ParserContext _context = context.CreateSubContext(_xElement, _item);
                        _item.ParseInto(_context);
                        Attributes.Add(_item);
                    }
                }
                return;
            }
            if ((child.Name == XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                // The element text is taken as-is, so an empty element yields an empty string
                // rather than null. The annotations link the XML element to this node and to the
                // property it filled.
                CubeDimensionID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeDimensionID");
                return;
            }
            base.ParseChild(child, context);
        }

        public static string CubeDimensionIDDefaultValue
        {
            get
            {
                // Null default, which matches the "unset" meaning used by HasAnyBimlChildNodes and
                // the emitters.
                return null;
            }
        }

        public new static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "CubeDimensionID"))
            {
                return (CubeDimensionIDDefaultValue);
            }
            // Names other than CubeDimensionID are resolved by AstNode's defaults.
            return AstNode.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the untyped default. For CubeDimensionID the default is null, so T must be a
            // reference type or a nullable type, or the unboxing cast throws.
            return ((T)(GetDefaultValue(propertyName)));
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            // The default namespace declaration is added only when the caller asks for it; nested
            // attribute fragments are always written with false.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // With no attributes, no CubeDimensionID and no base children, the element is written
            // self-closing, for example <Dimension />.
            if ((HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children come first, then an Attributes wrapper holding each attribute one
            // indent deeper, then CubeDimensionID last. This order sets the layout of the emitted
            // XML.
            bool childEmitted = base.GetBimlChildFragment(builder, indentCount);
            if ((Attributes.Count > 0))
            {
                childEmitted = true;
                builder.AppendLine(indentCount, "<Attributes>");
                foreach (AggregationDesignAttribute _item in Attributes)
                {
                    _item.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Attributes>");
            }
            childEmitted = true;
            // A null ID writes no element; otherwise the text is XML-escaped before it is written.
            if ((CubeDimensionID != null))
            {
                builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", UnencodedXml.EscapeXmlText(CubeDimensionID == null ? string.Empty : CubeDimensionID.ToString()));
            }
            return childEmitted;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Must agree with what GetBimlChildFragment writes. Otherwise GetBimlFragment would
            // either emit an empty open/close pair or drop children behind a self-closing tag.
            return ((Attributes.Count > 0) 
                        || ((CubeDimensionID != null) 
                        || base.HasAnyBimlChildNodes()));
        }

    }

}
#pragma warning restore 1591
