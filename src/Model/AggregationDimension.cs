/*
 * Models one aggregation dimension as a tree node that holds a cube dimension ID string and an
 * ordered list of AggregationAttribute children. ParseChild builds the node from XML,
 * GetBimlFragment and GetJson write it back out, and the Duplicate overloads clone it through a
 * shared source-to-duplicate dictionary that DuplicateInto fills in. The CubeDimensionID setter
 * and the Attributes collection-change handler both raise change notifications. Those
 * notifications go to the node itself and to PropertyChangeNotificationTarget when it is present.
 * CopyFrom, MergeFrom and the incremental XML emission overrides always throw, so Duplicate is the
 * only way this node copies itself.
 */
#pragma warning disable 1591

namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;

    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;

    public class AggregationDimension : AstNode
    {
        /// <summary>
        /// The constructor creates the Attributes collection at once, so every instance has a
        /// non-null collection bound to it before any parsing or duplication touches it.
        /// </summary>
        public AggregationDimension(IFrameworkItem parentItem) : base(parentItem)
        {
            this.InitializeAstNode();
        }

        #region Schema Properties
        private string _cubeDimensionID;
        /// <summary>
        /// Becomes true only when a set actually changes the stored value, so assigning the current
        /// value again leaves it false.
        /// </summary>
        private bool _isCubeDimensionIDExplicitlySet;
        /// <summary>
        /// Counts every setter call that gets past the read-only check, including calls that assign
        /// the same value, so it is a count of attempts and not of changes.
        /// </summary>
        private int _countSetCubeDimensionID;
        [AstXNameBinding("CubeDimensionID", PropertyRole.Attribute, SchemaType.Element, false)]
        public string CubeDimensionID
        {
            get
            {
                return this._cubeDimensionID;
            }
            set
            {
                // When the node is read-only and the override flag is off, the assignment is
                // dropped silently, with no exception and no change to the counter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetCubeDimensionID++;
                    // With the change infrastructure disabled, the value is stored and no events
                    // are raised, but the explicitly-set flag still follows the same changed-value
                    // rule.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._cubeDimensionID != value)
                        {
                            this._isCubeDimensionIDExplicitlySet = true;
                        }
                        this._cubeDimensionID = value;
                        return;
                    }
                    // Example: setting "Dim1" twice in a row raises the change events once and
                    // leaves the counter at 2.
                    if (this._cubeDimensionID != value)
                    {
                        string oldvalue = this._cubeDimensionID;
                        this._cubeDimensionID = value;
                        this._isCubeDimensionIDExplicitlySet = true;
                        VulcanOnPropertyChanged("CubeDimensionID", oldvalue, this._cubeDimensionID);
                        if(this.PropertyChangeNotificationTarget!=null){this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this,new PropertyChangedEventArgs("CubeDimensionID"));}
                    }
                }
            }
        }
        /// <summary>
        /// The backing collection is assigned only in InitializeAstNode and the property has no
        /// setter, so callers change its contents in place and never swap the instance.
        /// </summary>
        private VulcanCollection<AggregationAttribute> _attributes;
        [AstXNameBinding("Attribute", PropertyRole.Attribute, SchemaType.Element, true)]
        public VulcanCollection<AggregationAttribute> Attributes
        {
            get
            {
                return this._attributes;
            }
        }
        #endregion
        #region Framework Item Plumbing
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Name lookup is exact and case-sensitive, and any name other than these two is
            // answered by the base class.
            if (propertyName == "CubeDimensionID") { return this.CubeDimensionID; }
            if (propertyName == "Attributes") { return this.Attributes; }
            return base.GetPropertyValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Attributes changes are handled here first and then also passed to the base, so both
            // levels see every collection event.
            if (propertyName == "Attributes") { this._attributes_CollectionChanged(sender, e); }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added or replacing items are stamped with the "Attributes" property name, so an item
            // moved in from elsewhere reports the right owning property; removals and resets skip
            // this loop.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "Attributes";
                }
            }
            VulcanOnCollectionPropertyChanged("Attributes", e);
            if(this.PropertyChangeNotificationTarget!=null){this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this,"Attributes",e);}
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws; use Duplicate to obtain a copy of this node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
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
            // Called only from the constructor, so this is the single place the collection is
            // created and tied to this node and its property name.
            this._attributes = new VulcanCollection<AggregationAttribute>();
            this._attributes.ParentItem = this;
            this._attributes.PropertyName = "Attributes";
        }
        public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
        {
            // Gathers the base class's defined nodes first and then the direct attribute children
            // in list order; this method does not descend into the children itself.
            VulcanCollection<IFrameworkItem> allDefinedAstNodes = new VulcanCollection<IFrameworkItem>();
            allDefinedAstNodes.AddRange(base.DefinedAstNodes());
            if ((this._attributes != null))
            {
                foreach (Biml.SsasEmitter.Model.AggregationAttribute item in this._attributes)
                {
                    allDefinedAstNodes.Add(item);
                }
            }
            return allDefinedAstNodes;
        }
        public override string GetSchemaLocalName()
        {
            // A dimension held in a parent's "Dimensions" property is written as a "Dimension"
            // element; in any other position the base class picks the name.
            if (this.XmlMapping.PropertyName == "Dimensions") { return "Dimension"; }
            return base.GetSchemaLocalName();
        }
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return  new List<IScopeBoundary>() {ScopeBoundary};
        }
        /// <summary>
        /// The Duplicate overloads all funnel into the four-argument form, defaulting the parent to
        /// the current parent and the mapping to a new empty dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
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
            // This call must leave an entry for this node and for each attribute in
            // duplicateMapping, because the next lines index the dictionary directly and would
            // throw KeyNotFoundException otherwise.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(AggregationDimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            AggregationDimension duplicateTarget = (AggregationDimension)targetItem;
            // The ID is assigned through the public setter, so the target's read-only check and
            // change notifications apply to the copy as well.
            duplicateTarget.CubeDimensionID = this.CubeDimensionID;
            foreach (AggregationAttribute item in this.Attributes)
            {
                // Each child's duplicate is taken from the mapping and added to the target before
                // its own contents are copied, which keeps the children in the same order as the
                // source.
                IFrameworkItem duplicatedChildItem = duplicateMapping[item];
                duplicateTarget.Attributes.Add((AggregationAttribute)duplicatedChildItem);
                item.DuplicateInto(duplicatedChildItem, duplicateMapping);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Returns an empty shell that carries only the XML property and element names; the ID
            // and children are filled in later by DuplicateInto.
            return new AggregationDimension(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The includeLeadingComma flag records whether anything has been written yet. Example:
            // with ID "Sales", the flag true and camelCaseNames on, this writes
            // ,"cubeDimensionID": "Sales".
            if (this.CubeDimensionID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cubeDimensionID" : "CubeDimensionID", this.CubeDimensionID == null ? "null" : "\"" + this.CubeDimensionID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // An empty attribute list is left out unless includeEmptyCollections is set; when it
            // is written, the array items come from the shared JSON emitter, called with a false
            // leading-comma flag.
            if (includeEmptyCollections || this.Attributes.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributes" : "Attributes");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Attributes);
                builder.AppendLine("]");
            }
        }
        #endregion
        #region Parsing Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated path. "CubeDimensionID" gives the property,
            // "Attributes/Attribute" gives the AggregationAttribute type, and
            // "Attributes/Attribute/X" hands "X" to AggregationAttribute.
            int tokenIndex1 = input.IndexOf("/", StringComparison.Ordinal);
            if (tokenIndex1 < 0)
            {
                if (input == "CubeDimensionID") { return typeof(AggregationDimension).GetProperty("CubeDimensionID"); }
                if (input == "Attributes") { return typeof(AggregationDimension).GetProperty("Attributes"); }
            }
            else
            {
                string token1 = input.Substring(0, tokenIndex1);
                string subToken = input.Substring(tokenIndex1 + 1);
                if (token1 == "Attributes") { int subTokenIndex;
                if ((subTokenIndex = subToken.IndexOf("/", StringComparison.Ordinal)) < 0)
                {
                    if (subToken == "Attribute") { return typeof(AggregationAttribute);}}
                else
                {
                    token1 = subToken.Substring(0, subTokenIndex);
                    subToken = subToken.Substring(subTokenIndex + 1);
                    if (token1 == "Attribute") {
                        return AggregationAttribute.GetReflectionInfoFromXmlParsePath(subToken);
                    }
                } }}
            // Every path not matched above, including "Attributes/Other", falls through to the
            // AstNode resolver.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Aggregation.Dimensions is the only parent property listed, which matches the
            // "Dimension" element name chosen in GetSchemaLocalName.
            return  new List<PropertyInfo>() {typeof(Aggregation).GetProperty("Dimensions")};
        }

        public override bool StructureEquals(Object value)
        {
            // Null or any object that is not an AggregationDimension compares as structurally
            // unequal.
            var comparisonValue = value as AggregationDimension;
            return comparisonValue != null && this.StructureEquals(comparisonValue);
        }

        private bool StructureEquals(AggregationDimension value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // The IDs are compared as strings by value, so two null IDs count as equal.
            if (CubeDimensionID != value.CubeDimensionID) return false;
            if (this.Attributes.Count != value.Attributes.Count) return false;
            for (int i0 = 0; i0 < this.Attributes.Count; i0++)
            {
                // Items that are the same reference are skipped; otherwise a null item on this
                // side fails, and a non-null item is compared structurally with its counterpart at
                // the same index, so order matters.
                if (this.Attributes[i0] != value.Attributes[i0])
                {
                    if (this.Attributes[i0] == null || !((Biml.SsasEmitter.Model.AstNode)this.Attributes[i0]).StructureEquals(value.Attributes[i0]))
                        return false;
                }
            }

            return true;
        }
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "AggregationDimension";
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return AggregationDimension.FriendlyTypeNameStatic;
            }
        }
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the references reported by the base class and then by each attribute's
            // subtree, in list order.
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> tuples = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            tuples.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in Attributes)
            {
                tuples.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return tuples;
        }
        protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Only direct "Attribute" grandchildren in the default namespace become items; other
            // elements under <Attributes> are skipped without error.
            if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
            {
                int ix = 0;
                foreach (XElement grandChild in child.Elements())
                {
                    if (grandChild.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        Biml.SsasEmitter.Model.AggregationAttribute newFrameworkItem = new Biml.SsasEmitter.Model.AggregationAttribute(this);
                        newFrameworkItem.BimlFile = context.BimlFile;
                        // The index counts only accepted items. Example:
                        // <Attribute/><Other/><Attribute/> produces indices 0 and 1.
                        newFrameworkItem.XmlMapping.Index = ix++;
                        newFrameworkItem.XmlMapping.PropertyName = "Attributes";
                        newFrameworkItem.XmlMapping.FlowFile = context.BimlFile;
                        newFrameworkItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(grandChild, newFrameworkItem);
                        // The child is fully parsed before it is added, so the collection-change
                        // handler sees a complete item.
                        newFrameworkItem.ParseInto(childContext);
                        this.Attributes.Add(newFrameworkItem);
                    }
                }
                return;
            }
            if (child.Name == XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Value joins all descendant text of the element; the two annotations tie the XML
                // element back to this node and to the property it filled.
                this.CubeDimensionID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeDimensionID");
                return;
            }
            // Elements not recognised here go to the base parser.
            base.ParseChild(child, context);
        }
        #endregion
        #region Default Values
        public static string CubeDimensionIDDefaultValue
        {
            get
            {
                // The default is null, which matches the JSON and Biml writers leaving out a null
                // ID.
                return null;
            }
        }
        public new static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "CubeDimensionID") { return Biml.SsasEmitter.Model.AggregationDimension.CubeDimensionIDDefaultValue; }
            return AstNode.GetDefaultValue(propertyName);
        }
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // Unboxing throws InvalidCastException for the wrong T, and NullReferenceException
            // when the default is null and T is a value type.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion
        #region Emitter
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = this.GetSchemaLocalName();
            // Example: with no attributes and a null ID, the output is <Dimension /> plus any base
            // attributes; otherwise it is an open tag, the child elements one level deeper, and a
            // closing tag at the original indent.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            // The namespace attribute is added only when the caller asks for it; child attributes
            // are written with false, so only the outermost element carries it.
            if (includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\""); }
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool anyChildren = base.GetBimlChildFragment(builder, indentCount);
            if (this.Attributes.Count > 0)
            {
                anyChildren = true;
                // The post-increment writes <Attributes> at the current level and the items one
                // level deeper, and the pre-decrement below restores the level for the closing
                // tag.
                builder.AppendLine(indentCount++, "<Attributes>");
                foreach (AggregationAttribute item in this.Attributes)
                {
                    item.GetBimlFragment(builder, indentCount, false);
                }
                builder.AppendLine(--indentCount, "</Attributes>");
            }
            anyChildren = true;
            // A non-null ID is written as an escaped child element after the attribute list.
            if (this.CubeDimensionID != null) { builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", UnencodedXml.EscapeXmlText(this.CubeDimensionID == null ? string.Empty : this.CubeDimensionID.ToString())); }
            return anyChildren;
        }
        protected override bool HasAnyBimlChildNodes()
        {
            // Mirrors the emitting logic, so an element has an open and close tag only when it has
            // attributes, an ID, or base children.
            return this.Attributes.Count > 0 || (this.CubeDimensionID != null) || base.HasAnyBimlChildNodes();
        }
        #endregion
    }
}

#pragma warning restore 1591
