/*
 * Models a proactive caching source that holds an ordered list of incremental processing
 * notifications and a refresh interval, and moves them between Biml XML, JSON, duplicates and
 * structural comparison. ParseChild fills both members from XML child elements, while
 * GetBimlFragment and GetJson write them back out after the base class's own content. Duplicate
 * first has the symbol table map this node and its successors to fresh husks, then DuplicateInto
 * fills each husk. The RefreshInterval setter and the collection change handler share the
 * read-only and event flags of VulcanNotifyPropertyChanged, so changes raise events only when that
 * infrastructure is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Collections.Specialized;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class IncrementalNotificationProactiveCachingSource : ProactiveCachingSource
    {

        /// <summary>
        /// Created once by InitializeAstNode with this node as its parent, and never replaced
        /// afterwards, so callers can hold on to the reference.
        /// </summary>
        private VulcanCollection<ProactiveCachingIncrementalNotification> _incrementalProcessingNotifications;
        private global::System.TimeSpan _refreshInterval;
        /// <summary>
        /// Set only when a write actually changes the value; writing the current value again leaves
        /// it false.
        /// </summary>
        private bool _isRefreshIntervalExplicitlySet;
        /// <summary>
        /// Counts every permitted write to RefreshInterval, including writes of the value it
        /// already holds.
        /// </summary>
        private int _countSetRefreshInterval;


        /// <summary>
        /// The collection must exist before any parsing or duplication touches it, which is why it
        /// is created in the constructor.
        /// </summary>
        public IncrementalNotificationProactiveCachingSource(IFrameworkItem parentItem) : base(parentItem)
		{
            InitializeAstNode();
		}

  
        [AstXNameBinding("IncrementalProcessingNotification", PropertyRole.Content, SchemaType.BimlNamespace, true)]
        public VulcanCollection<ProactiveCachingIncrementalNotification> IncrementalProcessingNotifications
        {
            get  { return _incrementalProcessingNotifications; }
        }
        [AstXNameBinding("RefreshInterval", PropertyRole.Content, SchemaType.BimlNamespace, false)]
        public global::System.TimeSpan RefreshInterval
        {
            get  { return _refreshInterval; }
            set
            {
                // Writes to a read-only node are dropped silently unless the global override flag
                // is on.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems ||!this.IsAstNodeReadOnly))
                {
                    _countSetRefreshInterval++;
                    // With the change infrastructure disabled, the value and the explicit-set flag
                    // are still updated, but no events are raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_refreshInterval != value)
                        {
                            _isRefreshIntervalExplicitlySet = true;
                        }
                        _refreshInterval = value;
                        return;
                    }
                    // Events fire only on a real change, so assigning 5 minutes over 5 minutes
                    // raises nothing but still bumps the counter.
                    if (_refreshInterval != value)
                    {
                        var oldValue = _refreshInterval;
                        _refreshInterval = value;
                        _isRefreshIntervalExplicitlySet = true;
                        this.VulcanOnPropertyChanged("RefreshInterval",oldValue,_refreshInterval);
                        if (PropertyChangeNotificationTarget != null)
                        {
							// The singleton notification follows the local
							// VulcanOnPropertyChanged, so listeners on the target see the value
							// after it has been stored.
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RefreshInterval"));
                        }
                    }
                }
            }
        }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names not handled here, including misspelled ones, fall through to the base class
            // lookup.
            switch (propertyName)
            {
                case "IncrementalProcessingNotifications":
                return IncrementalProcessingNotifications;
            case "RefreshInterval":
                return RefreshInterval;
            }
            return base.GetPropertyValue(propertyName);
        }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            switch (propertyName)
            {
                case "IncrementalProcessingNotifications":
				// The local handler runs before the base class sees the change, so child items
				// already carry their property name when base listeners run.
				_incrementalProcessingNotifications_CollectionChanged(sender, e);
                break;
            }
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

		private void _incrementalProcessingNotifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items to tag; NewItems is not read for Remove, Move
            // or Reset.
            if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem child in e.NewItems)
                {
                    // Children added from code get the same property name that ParseChild gives to
                    // parsed children, so emission and lookup treat them alike.
                    child.XmlMapping.PropertyName = "IncrementalProcessingNotifications";
                }
            }
            VulcanOnCollectionPropertyChanged("IncrementalProcessingNotifications", e);
            if(PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "IncrementalProcessingNotifications", e);
            }
        }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Always throws; this type copies only through the Duplicate overloads and
			// DuplicateInto.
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
		
		/// <summary>
		/// Wiring ParentItem and PropertyName on the collection lets its change events be routed
		/// back through NotifyCollectionPropertyChanged under the right name.
		/// </summary>
		private void InitializeAstNode()
		{
            _incrementalProcessingNotifications = new VulcanCollection<ProactiveCachingIncrementalNotification>();
            _incrementalProcessingNotifications.ParentItem = this;
            _incrementalProcessingNotifications.PropertyName = "IncrementalProcessingNotifications";
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Base nodes come first, then the notifications in collection order, giving a stable
			// order for callers that walk defined nodes.
			VulcanCollection<IFrameworkItem> hostList = new VulcanCollection<IFrameworkItem>();
			hostList.AddRange(base.DefinedAstNodes());
             if (_incrementalProcessingNotifications != null)
            {
                foreach (object collectionItem in _incrementalProcessingNotifications)
                {
                    hostList.Add((IFrameworkItem)collectionItem);
                }
            }

			return hostList;
		}

      
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns only this node's own scope boundary and does not add the base class's
            // boundaries.
            return new List<IScopeBoundary> {ScopeBoundary};
        }

		public override IFrameworkItem Duplicate()
		{
			// Keeps the current parent; the overload taking a parent lets a copy be placed
			// elsewhere.
			return Duplicate(ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem,duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem,IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			// After this call the mapping must hold an entry for this node and for every
			// notification child, or the dictionary indexers below throw KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
        {
            // Base members are copied before the type check, so a target of the wrong type can
            // already have received base state when the exception is thrown.
            base.DuplicateInto(targetItem,duplicateMapping);

            if (targetItem == null || !typeof(IncrementalNotificationProactiveCachingSource).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			IncrementalNotificationProactiveCachingSource target = (IncrementalNotificationProactiveCachingSource)targetItem;
			
			foreach (ProactiveCachingIncrementalNotification child in IncrementalProcessingNotifications)
			{
			    IFrameworkItem duplicate = duplicateMapping[child];
				// Each duplicate child is added to the target before it is filled, so it already
				// sits in its parent collection while its own DuplicateInto runs.
				target.IncrementalProcessingNotifications.Add((ProactiveCachingIncrementalNotification)duplicate);
				child.DuplicateInto(duplicate, duplicateMapping);
			}
			
			// Assignment goes through the setter, so a read-only target keeps its old interval
			// unless the override flag is on, and change events may fire.
			target.RefreshInterval = this.RefreshInterval;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk carries only the XML property and element names; its content is filled
			// later by DuplicateInto.
			return new IncrementalNotificationProactiveCachingSource(parentItem){XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName }};
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // The comma flag is passed by reference so each emitted member knows whether a comma
            // must come before it; here it is set true after the array opens.
            if(includeEmptyCollections || IncrementalProcessingNotifications.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "incrementalProcessingNotifications" : "IncrementalProcessingNotifications");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, IncrementalProcessingNotifications);
                builder.AppendLine("]");
            }

            // A zero interval is skipped unless defaults are requested; a 90-minute interval is
            // written as "PT1H30M", the XML duration form from XmlConvert.
            if(RefreshInterval != default(global::System.TimeSpan) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",includeLeadingComma ? "," : String.Empty, camelCaseNames ? "refreshInterval" : "RefreshInterval", "\"" + System.Xml.XmlConvert.ToString(RefreshInterval) + "\"");
                includeLeadingComma = true;
            }

        }
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths are split on the first slash only; for example
			// "IncrementalProcessingNotifications/IncrementalProcessingNotification/X" passes "X"
			// on to the notification type.
			int idx = input.IndexOf("/", StringComparison.Ordinal);
			if (idx < 0) 
			{
				if(input == "IncrementalProcessingNotifications")
				{
					return typeof(IncrementalNotificationProactiveCachingSource).GetProperty("IncrementalProcessingNotifications");
				}
				if(input == "RefreshInterval")
				{
					return typeof(IncrementalNotificationProactiveCachingSource).GetProperty("RefreshInterval");
				}
			}
			else
			{
				string current = input.Substring(0, idx);
				string remainder = input.Substring(idx + 1);
				if(current == "IncrementalProcessingNotifications")
				{
					idx = remainder.IndexOf("/", StringComparison.Ordinal);
					if (idx < 0) 
					{
						if(remainder == "IncrementalProcessingNotification")
						{
							// A path ending at the item element returns the notification Type
							// itself, which serves as the attribute provider.
							return typeof(ProactiveCachingIncrementalNotification);
						}
					}
					else
					{
						current = remainder.Substring(0, idx);
						remainder = remainder.Substring(idx + 1);
						if(current == "IncrementalProcessingNotification")
						{
							return ProactiveCachingIncrementalNotification.GetReflectionInfoFromXmlParsePath(remainder);
						}
					}
				}
			}
			// Any path not matched above, including a partly matching one, is resolved by the base
			// class using the full original input.
			return ProactiveCachingSource.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// Always returns an empty list, so no parent property is reported for this type.
			return new List<System.Reflection.PropertyInfo>();
		}

		public override bool StructureEquals(object value)
		{
			IncrementalNotificationProactiveCachingSource other = value as IncrementalNotificationProactiveCachingSource;
			// Values of any other type, or null, compare unequal without reaching the base
			// comparison.
			return other != null && StructureEquals(other);
		}

		private bool StructureEquals(IncrementalNotificationProactiveCachingSource value)
		{
			
			if (!base.StructureEquals(value))
			{
				return false;
			}
			// Notifications are compared pairwise by position, so the same items in a different
			// order make the two nodes unequal.
			if (IncrementalProcessingNotifications.Count != value.IncrementalProcessingNotifications.Count)
			{
				return false;
			}
			for (int i = 0; i < IncrementalProcessingNotifications.Count; i++)
			{
				// Identical references, including two nulls, count as equal; a null on this side
				// paired with a different item makes the comparison fail.
				if (IncrementalProcessingNotifications[i] != value.IncrementalProcessingNotifications[i])
				{
					if (IncrementalProcessingNotifications[i] == null || !IncrementalProcessingNotifications[i].StructureEquals(value.IncrementalProcessingNotifications[i]))
					{
						return false;
					}
				}
			}
			if (RefreshInterval != value.RefreshInterval)
			{
				return false;
			}

			return true;
		}

		public static string FriendlyTypeNameStatic
		{
			get{return "IncrementalNotificationProactiveCachingSource";}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get{return FriendlyTypeNameStatic;}
		}



		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem,string,IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> result = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			result.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (ProactiveCachingIncrementalNotification child in IncrementalProcessingNotifications)
			{
			    result.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
			}
			return result;
		}

		protected override void ParseChild(global::System.Xml.Linq.XElement child, ParserContext context)
		{
	    	if (child.Name == global::System.Xml.Linq.XName.Get("IncrementalProcessingNotifications", context.LanguageSettings.DefaultXmlNamespace))
			{
				int index = 0;
				
				// Elements under the wrapper that are not IncrementalProcessingNotification are
				// skipped, and index counts only the matching ones.
				foreach (XElement collectionItem in child.Elements())
				{
					if (collectionItem.Name == global::System.Xml.Linq.XName.Get("IncrementalProcessingNotification", context.LanguageSettings.DefaultXmlNamespace))
					{
                        ProactiveCachingIncrementalNotification nodeToAdd = new ProactiveCachingIncrementalNotification(this);
						nodeToAdd.BimlFile = context.BimlFile;
						// Index records the item's position among the parsed items, so a wrapper
						// holding three notifications gives indices 0, 1 and 2.
						nodeToAdd.XmlMapping.Index = index++;

						nodeToAdd.XmlMapping.PropertyName = "IncrementalProcessingNotifications";
						nodeToAdd.XmlMapping.FlowFile = context.BimlFile;
                        nodeToAdd.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						// Each item is parsed into its own sub-context before it is added, so the
						// collection change handler sees a fully parsed child.
						ParserContext childContext = context.CreateSubContext(collectionItem, nodeToAdd);
						nodeToAdd.ParseInto(childContext);
						IncrementalProcessingNotifications.Add(nodeToAdd);
					}
				}
			}
			else if (child.Name == global::System.Xml.Linq.XName.Get("RefreshInterval", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					// Text that XmlConvert cannot read as an xs:duration leaves RefreshInterval
					// unchanged, and parsing of later elements goes on.
					RefreshInterval = global::System.Xml.XmlConvert.ToTimeSpan(child.Value);
				}
				catch (Exception)
				{
				}
				// The annotations link the XML element to this node and to the property name,
				// whether or not the value was read.
				child.AddAnnotation(this);
				child.AddAnnotation("RefreshInterval");
			}
			else
			{
		    	base.ParseChild(child, context);
			}
		}

		public static global::System.TimeSpan RefreshIntervalDefaultValue
		{
			// The default is TimeSpan.Zero; emission and JSON both treat zero as unset and omit
			// it.
			get{return default(global::System.TimeSpan);}
		}

	
		public new static object GetDefaultValue(string propertyName)
		{
			switch (propertyName)
			{
					case "RefreshInterval":
					return RefreshIntervalDefaultValue;
			}
			
			return ProactiveCachingSource.GetDefaultValue(propertyName);
		}
	 
		/// <summary>
		/// The cast throws InvalidCastException when T does not match the stored default, such as
		/// asking for a string for "RefreshInterval".
		/// </summary>
		public new static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace) {
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			// A node with no notifications, a zero interval and no base children is written as a
			// single self-closing element.
			if (!HasAnyBimlChildNodes()) 
			{
                  builder.AppendLine(" />");
                  return;
			}
			builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}
	
		protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool hasItems = base.GetBimlChildFragment(builder, indentCount);
            // The wrapper element is written only when at least one notification exists, and each
            // item is indented one level deeper than the wrapper.
            if(IncrementalProcessingNotifications.Count > 0)
            {
                hasItems = true;
                builder.AppendLine(indentCount, "<IncrementalProcessingNotifications>");
                foreach (ProactiveCachingIncrementalNotification incrementalProcessingNotification in IncrementalProcessingNotifications)
                {
                    incrementalProcessingNotification.GetBimlFragment(builder, indentCount + 1, false);           
                }
                builder.AppendLine(indentCount, "</IncrementalProcessingNotifications>");     
            }
            hasItems = true;
            // The interval is escaped as XML text after being converted to the xs:duration form,
            // the same string that ParseChild reads back.
            if(RefreshInterval != default(global::System.TimeSpan)) 
            {
                builder.AppendLine(indentCount, "<RefreshInterval>{0}</RefreshInterval>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(System.Xml.XmlConvert.ToString(RefreshInterval)));
            }
            
            
            return hasItems;
        }

		protected override bool HasAnyBimlChildNodes()
		{

			// This check must agree with GetBimlChildFragment: a member that GetBimlChildFragment
			// writes but that is missing here would be lost to the self-closing form.
			return IncrementalProcessingNotifications.Count > 0 || RefreshInterval != default(global::System.TimeSpan) || base.HasAnyBimlChildNodes();
		}

	}
}
