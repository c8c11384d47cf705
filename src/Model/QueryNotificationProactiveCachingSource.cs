/*
 * Models a proactive caching source node that holds an ordered collection of query notification
 * child nodes and a refresh interval, on top of the members its base type supplies. ParseChild
 * fills both properties from XML child elements, while GetBimlFragment, GetBimlChildFragment and
 * GetJson write them back out, leaving out an empty collection and a zero interval unless the
 * caller asks otherwise. Every Duplicate overload funnels into one that has the symbol table fill
 * a map from source nodes to their duplicates, after which DuplicateInto walks the tree and fills
 * each mapped duplicate. Changes to the interval or the collection raise change notifications
 * locally and, when one is attached, on a notification target. Copying, merging and incremental
 * XML emission are not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Tuples;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public  class QueryNotificationProactiveCachingSource : ProactiveCachingSource
    {
        
        /// <summary>
        /// Created once in InitializeAstNode and never replaced, so the getter always returns the
        /// same instance, which records this node and the property name "QueryNotifications".
        /// </summary>
        private VulcanCollection<ProactiveCachingQueryNotification> _queryNotifications;

        
        /// <summary>
        /// Starts at default(TimeSpan), which is zero; zero also serves as the value that markup
        /// and JSON output treat as absent.
        /// </summary>
        private TimeSpan _refreshInterval;
        /// <summary>
        /// Set only by a setter call that actually changes the value, whether or not change events
        /// are enabled; assigning the current value leaves it untouched.
        /// </summary>
        private bool _isRefreshIntervalExplicitlySet;
        /// <summary>
        /// Counts every setter call that gets past the read-only check, including calls that assign
        /// the value already held.
        /// </summary>
        private int _countSetRefreshInterval;
        public QueryNotificationProactiveCachingSource(IFrameworkItem parentItem) : base(parentItem)
        {
            // The collection must exist before any parsing, duplication or output runs, since
            // those paths read QueryNotifications without a null check.
            InitializeAstNode();
        }

        /// <summary>
        /// Collection containing description of queries to run to receive notifications about data source updates.
        /// </summary>
        [AstXNameBinding("QueryNotification", PropertyRole.Normal, SchemaType.Xsd, zeroOrOne: true)]
        public VulcanCollection<ProactiveCachingQueryNotification> QueryNotifications
        {
            get { return _queryNotifications; }
        }

               
        /// <summary>
        /// Rate at which the polling queries are performed.
        /// </summary>
        [AstXNameBinding("RefreshInterval", PropertyRole.Normal, SchemaType.Xsd, zeroOrOne: false)]
        public TimeSpan RefreshInterval
        {
            get
            {
                return _refreshInterval;
            }
            set
            {
                // A read-only node silently ignores the assignment unless the global override flag
                // is set; in that case nothing is counted or changed.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;
                // Incremented before the equality test, so assigning the same value twice still
                // counts as two calls.
                _countSetRefreshInterval++;
                if (!VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // With events enabled, an unchanged value returns early, so no event fires and
                    // the explicit-set flag is left as it was.
                    if (_refreshInterval == value) return;
                    TimeSpan originalValue = _refreshInterval;
                    _refreshInterval = value;
                    _isRefreshIntervalExplicitlySet = true;
                    // The local event gets both old and new values, while the optional
                    // notification target only learns the property name.
                    VulcanOnPropertyChanged("RefreshInterval", originalValue, _refreshInterval);
                    if (PropertyChangeNotificationTarget != null)
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RefreshInterval"));
                }
                else
                {
                    // With the event infrastructure disabled the value is stored with no
                    // notifications, but the explicit-set flag still only flips when the value
                    // differs.
                    if (_refreshInterval != value)
                    {
                        _isRefreshIntervalExplicitlySet = true;
                    }
                    _refreshInterval = value;
                    return;
                }   
            }      
        }   
           
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Object GetPropertyValue(string propertyName)
        {
            // Resolves the two properties declared here by name; any other name goes to the base
            // type, which handles inherited properties.
            if (propertyName == "QueryNotifications") return QueryNotifications;
            if (propertyName == "RefreshInterval") return RefreshInterval;
            return base.GetPropertyValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName,
         System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only changes tagged "QueryNotifications" get local handling; the base handler runs
            // for every property name, this one included.
            if (propertyName == "QueryNotifications") _queryNotifications_CollectionChanged(sender, e);
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
                   
        private void _queryNotifications_CollectionChanged(object sender, 
         System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items to stamp; Remove, Move and Reset just pass
            // through to the notifications below.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add ||
             e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                // Each incoming item gets its XML mapping pointed at this collection, so a node
                // added from code is tagged the same way as one made by ParseChild.
                foreach ( Object newItem in e.NewItems )
                {
                    ((IFrameworkItem)newItem).XmlMapping.PropertyName = "QueryNotifications";
                }
            }
            // The local collection event fires before the optional notification target is told.
            VulcanOnCollectionPropertyChanged("QueryNotifications", e);
            if (PropertyChangeNotificationTarget != null)
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "QueryNotifications", e);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, Boolean mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(String propertyName, Int32 index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode()
        {
            // Setting ParentItem and PropertyName at creation ties the collection to this node and
            // to the property name used by the change routing above.
            _queryNotifications = new VulcanCollection<ProactiveCachingQueryNotification>() { ParentItem = this, PropertyName = "QueryNotifications" };
        }

        /// <summary>
        /// List all AST nodes that are children of this AST node.
        /// </summary>
        /// <returns>Collection containing all child AST nodes.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> definedNodes = new VulcanCollection<IFrameworkItem>();
            // Base-defined nodes come first, then the query notifications in collection order.
            definedNodes.AddRange(base.DefinedAstNodes());
            if (_queryNotifications != null)
            {
                foreach (ProactiveCachingQueryNotification queryNotification in _queryNotifications)
                {
                    definedNodes.Add(queryNotification);
                }
            }

            return definedNodes;
        }

        /// <summary>
        /// Optional method available to all node instances.
        /// </summary>
        /// <returns>Enumerable list of scope boundary objects. This object only has a single ScopeBoundary.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Scoping for this node is the single ScopeBoundary supplied by the base type, wrapped
            // in a one-element list.
            return new List<IScopeBoundary> { ScopeBoundary };
        }
        
        /// <summary>
        /// Clones the current IFrameworkItem object instance and all nested IFrameworkItem object references to produce a tree of IFrameworkItem objects.
        /// </summary>
        /// <returns> A deep copy of the current instance of an IFrameworkItem object that can be added to a new IFrameworkItem object tree.</returns>
        public override IFrameworkItem Duplicate()
        {
            // Keeps the current parent, so the copy is meant to sit beside the original in the
            // same tree.
            return Duplicate(ParentItem);
        }
        
        /// <summary>
        /// Clones the current IFrameworkItem object instance and all nested IFrameworkItem object references to produce a tree of IFrameworkItem objects.
        /// </summary>
        /// <returns> A deep copy of the current instance of an IFrameworkItem object that can be added to a new IFrameworkItem object tree.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
          
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh map means this call starts a new duplication rather than joining one already
            // in progress.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills the map with an entry for this node and its descendants; the indexers below
            // and in DuplicateInto need those entries and throw KeyNotFoundException if any is
            // missing.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Populates the mapped duplicate in place, so the object returned is the one the
            // symbol table put into the map.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return (duplicateMapping[this]);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied first; the type check follows, so a wrong target type only
            // fails after the base copy has run.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(QueryNotificationProactiveCachingSource).IsAssignableFrom(targetItem.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");
            QueryNotificationProactiveCachingSource targetQueryNotificationProactiveCachingSource = (QueryNotificationProactiveCachingSource)targetItem;
            foreach (ProactiveCachingQueryNotification queryNotification in QueryNotifications)
            {
                // Child duplicates come from the map rather than being built here, so references
                // elsewhere in the tree that point at a source child resolve to this same copy.
                IFrameworkItem duplicate = (duplicateMapping[queryNotification]);
                // The child is added to the target before it is filled, so the collection change
                // handler stamps its XML mapping while it is still empty.
                targetQueryNotificationProactiveCachingSource.QueryNotifications.Add((ProactiveCachingQueryNotification)duplicate);
                queryNotification.DuplicateInto(duplicate, duplicateMapping);
            }
            // Goes through the setter, so a read-only target ignores the value and a changed value
            // raises the usual notifications.
            targetQueryNotificationProactiveCachingSource.RefreshInterval = RefreshInterval;
         }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk copies only the XML property and element names; its collection is empty and
            // its interval is zero until DuplicateInto fills them.
            QueryNotificationProactiveCachingSource target = new QueryNotificationProactiveCachingSource(parentItem)
            {
                XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}
            };
            return target;
        }
              
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref Boolean includeLeadingComma, Boolean includeGuid, Boolean includeScopedName, Boolean camelCaseNames, Boolean includeObjectType, Boolean includeDefaultValues, Boolean includeNullValues, Boolean includeEmptyCollections)
        {
            // The base writes its members first and updates includeLeadingComma, which decides
            // whether the next member here needs a comma in front.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // An empty collection is written only when includeEmptyCollections is set; otherwise
            // the key is left out entirely.
            if (includeEmptyCollections || QueryNotifications.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty,camelCaseNames ? "queryNotifications" : "QueryNotifications");
                builder.AppendLine();
                // Set before the items are written, so any member after the array gets a
                // separating comma.
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, QueryNotifications);
                builder.AppendLine("]");
            }
            // A zero interval is left out unless includeDefaultValues is set.
            if (RefreshInterval != (default(TimeSpan)) || includeDefaultValues)
            {
                // The interval is written as a quoted XML duration string, so 90 seconds becomes
                // "PT1M30S" rather than a number.
                builder.AppendFormat("{0}\"{1}\": {2}",includeLeadingComma ? "," : string.Empty,camelCaseNames ? "refreshInterval" : "RefreshInterval", "\"" + XmlConvert.ToString(RefreshInterval) + "\"");
                includeLeadingComma = true;
            }
        }
                
        [EditorBrowsable(EditorBrowsableState.Advanced)] 
        static new public System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(String input)
        {
            // Splits the path on its first slash: a bare name names a property declared here,
            // while a longer path may reach into a query notification.
            Int32 index = input.IndexOf("/", StringComparison.Ordinal);
            if (index < 0)
            {
                // For example "RefreshInterval" returns its PropertyInfo, and "QueryNotifications"
                // returns the collection property.
                if (input == "QueryNotifications") return typeof(QueryNotificationProactiveCachingSource).GetProperty("QueryNotifications");
                if (input == "RefreshInterval") return typeof(QueryNotificationProactiveCachingSource).GetProperty("RefreshInterval");
            }
            else
            {                
                String nodeName = input.Substring(0, index);
                String remainder = input.Substring(index + 1);
                if (nodeName == "QueryNotifications")
                {
                    Int32 remainderIndex = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (remainderIndex < 0)
                    {
                        // "QueryNotifications/QueryNotification" resolves to the child node type
                        // itself rather than a property.
                        if (remainder == "QueryNotification") return typeof(ProactiveCachingQueryNotification);
                    }
                    else
                    {
                        nodeName = remainder.Substring(0, remainderIndex);
                        remainder = remainder.Substring(remainderIndex + 1);
                        // For "QueryNotifications/QueryNotification/X" only "X" is handed to the
                        // child type to resolve.
                        if (nodeName == "QueryNotification") return ProactiveCachingQueryNotification.GetReflectionInfoFromXmlParsePath(remainder);
                    }
                }
            }
            // Any path not matched above, including unknown names under QueryNotifications, is
            // resolved by the base type.
            return ProactiveCachingSource.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        static public IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Returns an empty list, so no parent properties are reported for this type.
            return new List<PropertyInfo>();
        }
        
        public override bool StructureEquals(object value)
        {
            QueryNotificationProactiveCachingSource other = value as QueryNotificationProactiveCachingSource;
            // A null or a value of another type is never structurally equal; a matching type goes
            // to the typed comparison.
            return other != null && StructureEquals(other);
        }
        private bool StructureEquals(QueryNotificationProactiveCachingSource value)
        {
            if (!base.StructureEquals(value))
            {
                        return false;
            }
            // The comparison is order-sensitive: same counts, then item by item at the same index.
            if (QueryNotifications.Count != value.QueryNotifications.Count)
            {
                return false;
            }
            for (int i = 0; i < QueryNotifications.Count; i++)
            {
                // Identical references count as equal without a deep comparison.
                if (!ReferenceEquals(QueryNotifications[i], value.QueryNotifications[i]))
                {
                    // A null entry on this side that is not matched by a null on the other side
                    // makes the nodes unequal instead of throwing.
                    if (QueryNotifications[i] == null
                    || !QueryNotifications[i].StructureEquals(value.QueryNotifications[i]))
                    {
                                return false;
                    }
                }
            }
            // The interval is compared last, after the cheaper count check and the child
            // comparisons.
            if (RefreshInterval != value.RefreshInterval)
            {
                return false;
            }
            return true;
        }

        static public string FriendlyTypeNameStatic { 
            get
            {
                return  "QueryNotificationProactiveCachingSource";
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
          
        
        /// <summary>
        /// Collects the items referenced by this node and by all of its defined child nodes.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>> resultList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, String, IReferenceableItem>>();
            resultList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // Base references come first, then each child's references in collection order;
            // duplicates are not removed.
            foreach (ProactiveCachingQueryNotification tempItem in QueryNotifications)
            {
                resultList.AddRange(tempItem.GetAllItemsReferencedByDefinedSuccessors());
            }

            return resultList;
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get("QueryNotifications", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Counts only matching QueryNotification elements, so for children
                // [QueryNotification, Other, QueryNotification] the two items get indexes 0 and 1.
                Int32 index = 0;
                foreach (var subChild in child.Elements())
                {
                    if (subChild.Name == XName.Get("QueryNotification", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // The child is created with this node as parent and fully parsed through
                        // its own sub-context before it is added to the collection.
                        ProactiveCachingQueryNotification subItem  = new ProactiveCachingQueryNotification(this);
                        subItem.BimlFile = context.BimlFile;
                        subItem.XmlMapping.Index = index;
                        subItem.XmlMapping.PropertyName = "QueryNotifications";
                        subItem.XmlMapping.FlowFile = context.BimlFile;
                        subItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(subChild, subItem);
                        subItem.ParseInto(subContext);
                        QueryNotifications.Add(subItem);
                        index++;
                    }
                } 
            }
            else if (child.Name == XName.Get("RefreshInterval", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // XmlConvert.ToTimeSpan expects an XML duration such as "PT5M"; input it
                    // rejects leaves the previous interval in place.
                    RefreshInterval  = XmlConvert.ToTimeSpan(child.Value);
                }
                catch (Exception)
                {
                    // values that cannot be parsed are ignored
                }
                // The element is annotated with this node and the property name even when parsing
                // failed, linking the source XML back to the property.
                child.AddAnnotation(this);
                child.AddAnnotation("RefreshInterval");
            }
            else { base.ParseChild(child, context); }
        }
        
        /// <summary>
        /// A zero TimeSpan, matching the value that markup and JSON output treat as unset.
        /// </summary>
        public static System.TimeSpan RefreshIntervalDefaultValue { get {return default (System.TimeSpan);}}
        public new static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "RefreshInterval")
            return RefreshIntervalDefaultValue;
            // Names not declared here fall back to the base type's defaults.
            return ProactiveCachingSource.GetDefaultValue(propertyName);
            }
        public new static T GetDefaultValue<T>(string propertyName)
        {
        // Unboxes the result, so T must match the stored type exactly; asking for a
        // RefreshInterval default with a type other than TimeSpan throws InvalidCastException.
        return (T)GetDefaultValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, Boolean includeDefaultNamespace)
        {
            // The element name comes from the schema rather than the class name.
            String localName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            // Attributes are appended inside the opening tag before it is closed below.
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            // This check must agree with GetBimlChildFragment: with no child content the element
            // is written self-closing.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                // Children are indented one level deeper than the element, and the closing tag
                // goes back to the element's own indent.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", localName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written first, so they come before QueryNotifications and
            // RefreshInterval in the output.
            bool hasNestedItems = base.GetBimlChildFragment(builder, indentCount);
            if (QueryNotifications.Count > 0){
                hasNestedItems = true;
                builder.AppendLine(indentCount, "<QueryNotifications>");
                // Each child is written without the namespace attribute; only the outermost
                // element may carry it.
                foreach (ProactiveCachingQueryNotification Item in QueryNotifications){ Item.GetBimlFragment(builder, indentCount + 1, false); }
                builder.AppendLine(indentCount, "</QueryNotifications>");
            }
            hasNestedItems = true;
            // A zero interval writes no element, so for example 90 seconds becomes
            // <RefreshInterval>PT1M30S</RefreshInterval> while zero writes nothing.
            if (RefreshInterval != default (System.TimeSpan))
            {
                builder.AppendLine(indentCount, "<RefreshInterval>{0}</RefreshInterval>", UnencodedXml.EscapeXmlText(XmlConvert.ToString(RefreshInterval)));
            }
            return hasNestedItems;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // The checks match what GetBimlChildFragment writes here; anything else is left to the
            // base type.
            return (QueryNotifications.Count > 0) || RefreshInterval != default(System.TimeSpan) || base.HasAnyBimlChildNodes();
        }
        }
}
