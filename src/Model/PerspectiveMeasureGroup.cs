/*
 * Represents one measure group entry of a perspective as a node in the Biml syntax tree: a single
 * MeasureGroupID value plus an owned, ordered collection of PerspectiveMeasure children. Children
 * are created and attached while parsing Biml, and the node can be written back out as Biml, JSON,
 * or a deep duplicate. The setter and collection-change hook share one notification path, so edits
 * raise the node's own change events and also reach PropertyChangeNotificationTarget when one is
 * attached. Every path that walks children (duplication, reference gathering, defined-node
 * listing, structural comparison) visits Measures in collection order.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using System.Xml.Linq;
	using Ixvatro.Biml;
	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Tuples;
	using Ixvatro.Utility.Xml;

	public class PerspectiveMeasureGroup : AstNode
	{
		/// <summary>
		/// Backing value for MeasureGroupID; null means unset, and null suppresses the Biml and
		/// default JSON output of this property.
		/// </summary>
		string _measureGroupID;
		/// <summary>
		/// Becomes true only when a set actually changes the stored value, and is never reset back
		/// to false here.
		/// </summary>
		bool _isMeasureGroupIDExplicitlySet;
		/// <summary>
		/// Counts every set that gets past the read-only check, including sets that leave the value
		/// unchanged.
		/// </summary>
		int _countSetMeasureGroupID;
		/// <summary>
		/// Created once in InitializeAstNode with this node as its parent, so Measures is non-null
		/// after construction.
		/// </summary>
		VulcanCollection<PerspectiveMeasure> _measures;
		
		public PerspectiveMeasureGroup(IFrameworkItem parentItem)
			: base(parentItem)
		{
			// Must run in the constructor, because Measures, parsing and duplication all
			// dereference _measures without a null check.
			InitializeAstNode();
		}

		#region AstNode Properties

		[AstXNameBinding(@"MeasureGroupID", PropertyRole.ChildObject, SchemaType.Optional, false)]
		public string MeasureGroupID
		{
			get { return _measureGroupID; }
			set
			{
				// A read-only node drops the assignment silently, without counting it or raising
				// events, unless the global override flag is set.
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetMeasureGroupID += 1;
				// With change infrastructure disabled, the value and explicit-set flag still
				// update, but no change events are raised.
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (!(_measureGroupID == value))
					{
						_isMeasureGroupIDExplicitlySet = true;
					}
					
					_measureGroupID = value;
					return;
				}

	// Biml will ignore property settings with the same value as the property already has
				if (!(_measureGroupID == value))
				{
					string oldValue = _measureGroupID;
					_measureGroupID = value;
					_isMeasureGroupIDExplicitlySet = true;
					// The old value is captured before the write so listeners receive both the old
					// and the new value.
					VulcanOnPropertyChanged("MeasureGroupID", oldValue, _measureGroupID);
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MeasureGroupID"));
					}
				}
			}
		}

		[AstXNameBinding(@"Measure", PropertyRole.ChildObject, SchemaType.Optional, true)]
		public VulcanCollection<PerspectiveMeasure> Measures
		{
			get { return _measures; }
		}
		#endregion

		#region Generated Methods
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// The name match is exact and case-sensitive; any other name falls through to the base
			// lookup.
			if (propertyName == "MeasureGroupID") return MeasureGroupID;
			if (propertyName == "Measures") return Measures;

			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			// Measures changes are handled here first, and the base hook then runs for every
			// property name.
			if (propertyName == "Measures") _measures_CollectionChanged(sender, e);
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		void _measures_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace bring in items, so only they retag each new item's XML mapping
			// as belonging to Measures; Remove, Move and Reset skip the loop but still notify.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (var item in e.NewItems)
				{
					((IFrameworkItem)item).XmlMapping.PropertyName = "Measures";
				}
			}
			VulcanOnCollectionPropertyChanged("Measures", e);
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Measures", e);
			}
		}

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
		#endregion

		private void InitializeAstNode()
		{
			// PropertyName must match the string that NotifyCollectionPropertyChanged tests for,
			// or collection edits would bypass _measures_CollectionChanged.
			_measures = new VulcanCollection<PerspectiveMeasure>() { ParentItem = (IVulcanCollectionParent) this, PropertyName = "Measures" };
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Returns a fresh collection, so callers can change it without touching Measures;
			// base-defined nodes come first, then measures in order.
			VulcanCollection<IFrameworkItem> definedItems = new VulcanCollection<IFrameworkItem>();
			definedItems.AddRange(base.DefinedAstNodes());
			if(_measures != null) {
				foreach (PerspectiveMeasure item in _measures) {
					definedItems.Add(item);
				}
			}
			return definedItems;
		}

		public override string GetSchemaLocalName()
		{
			// When this node sits in a parent property named MeasureGroups, it is emitted as a
			// MeasureGroup element; otherwise the base decides the name.
			if(XmlMapping.PropertyName == @"MeasureGroups") return @"MeasureGroup";
			return base.GetSchemaLocalName();
		}

		#region Binding

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> {ScopeBoundary};
		}

		public override IFrameworkItem Duplicate()
		{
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
			// Fills duplicateMapping with a husk for this node and for its defined descendants, so
			// the lookups below and in DuplicateInto find entries.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// The base copy runs before this type check, so a wrong target still receives the base
			// state before the exception is thrown.
			if (targetItem == null || !typeof(PerspectiveMeasureGroup).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			PerspectiveMeasureGroup duplicateNode = (PerspectiveMeasureGroup) targetItem;
			duplicateNode.MeasureGroupID = MeasureGroupID;
			// Each child husk is added to the duplicate's Measures before it is filled. A measure
			// with no entry in duplicateMapping makes the Dictionary indexer throw
			// KeyNotFoundException.
			foreach (PerspectiveMeasure definedItem in Measures)
			{
				IFrameworkItem duplicateItem = duplicateMapping[definedItem];
				duplicateNode.Measures.Add((PerspectiveMeasure) duplicateItem);
				definedItem.DuplicateInto(duplicateItem, duplicateMapping);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk keeps only the XML mapping names; content is copied later by DuplicateInto.
			return new PerspectiveMeasureGroup(parentItem) { XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}
		#endregion

		#region Json

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// A null ID is written as a JSON null only when includeNullValues is set. For example,
			// an ID of A with no earlier property emits "MeasureGroupID": "A" and then sets the
			// comma flag for the next property.
			if (MeasureGroupID != null ||  includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "measureGroupID" : "MeasureGroupID"), MeasureGroupID == null ? "null" : "\"" + MeasureGroupID.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			// An empty Measures collection is skipped unless includeEmptyCollections is set.
			// Otherwise the children are emitted between the brackets by JsonEmitter.
			if (includeEmptyCollections || (Measures.Count > 0))
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "measures" : "Measures"));
				builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Measures);
				builder.AppendLine("]");
			}
		}
		#endregion

		#region Parsing

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Resolves a slash-separated path one segment at a time. Measures returns the
			// property, Measures/Measure returns the PerspectiveMeasure type, and
			// Measures/Measure/X hands X to PerspectiveMeasure. Any unmatched path goes to the
			// base.
			int firstInputSeparatorIndex = input.IndexOf(@"/", StringComparison.Ordinal);
			if (firstInputSeparatorIndex < 0)
			{
				if (input == @"MeasureGroupID") return typeof(PerspectiveMeasureGroup).GetProperty(@"MeasureGroupID");
				if (input == @"Measures") return typeof(PerspectiveMeasureGroup).GetProperty(@"Measures");
			}
			else
			{
				string predicate = input.Substring(0, firstInputSeparatorIndex);
				string parse = input.Substring(firstInputSeparatorIndex + 1);
				if (predicate == @"Measures")
				{
					int secondInputSeparatorIndex = parse.IndexOf(@"/", StringComparison.Ordinal);
					if (secondInputSeparatorIndex < 0)
					{
						if (parse == @"Measure") return typeof(PerspectiveMeasure);
					}
					else
					{
						predicate = parse.Substring(0, secondInputSeparatorIndex);
						parse = parse.Substring(secondInputSeparatorIndex + 1);
						if (predicate == @"Measure") return PerspectiveMeasure.GetReflectionInfoFromXmlParsePath(parse);
					}
				}
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Perspective.MeasureGroups is the only parent property listed for this node type.
			return new List<PropertyInfo>
			{
				typeof(Perspective).GetProperty("MeasureGroups"),
			};
		}
		#endregion

		#region Diffing

		public override bool StructureEquals(object value)
		{
			// Non-PerspectiveMeasureGroup values, including null, are never structurally equal.
			PerspectiveMeasureGroup structuralObject = value as PerspectiveMeasureGroup;
			return (structuralObject != null) && StructureEquals(structuralObject);
		}

		bool StructureEquals(PerspectiveMeasureGroup value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
			if (MeasureGroupID != value.MeasureGroupID)
			{
				return false;
			}
			// Order matters: the same measures in a different order compare unequal.
			if (Measures.Count != value.Measures.Count)
			{
				return false;
			}
			for (int i = 0; i < Measures.Count; i++)
			{
				// Identical references, including two nulls, count as equal. A null here paired
				// with a non-null item there returns false.
				if (!ReferenceEquals(Measures[i], value.Measures[i]))
				{
					if ((Measures[i] == null) || !Measures[i].StructureEquals(value.Measures[i]))
					{
						return false;
					}
				}
			}
			return true;
		}


		#endregion

		#region Properties And Methods

		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "PerspectiveMeasureGroup";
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

		#region SymbolTable

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> referenced = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			referenced.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			// Collects base references first, then each measure's references in collection order.
			foreach (PerspectiveMeasure definedItem in Measures)
			{
				referenced.AddRange(definedItem.GetAllItemsReferencedByDefinedSuccessors());
			}
			return referenced;
		}
		#endregion

		#region Biml Parsing

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Element names are matched in the language's default namespace, so an element with
			// the same local name in another namespace falls through to the base parser.
			if (child.Name == XName.Get("MeasureGroupID", context.LanguageSettings.DefaultXmlNamespace))
			{
				MeasureGroupID = child.Value;
				// The node and the property name are attached as annotations on the source
				// element, tying this XML element to this property.
				child.AddAnnotation(this);
				child.AddAnnotation("MeasureGroupID");
				return;
			}
			
			if (child.Name == XName.Get("Measures", context.LanguageSettings.DefaultXmlNamespace))
			{
				int count = 0;
				// Only Measure elements are parsed, and any other child of Measures is skipped
				// without error. count increases only for Measure elements, so for Measure, Foo,
				// Measure the indexes are 0 and 1.
				foreach (XElement childElement in child.Elements())
				{
					if (childElement.Name == XName.Get("Measure", context.LanguageSettings.DefaultXmlNamespace))
					{
						var definedItem = new PerspectiveMeasure(this);
						definedItem.BimlFile = context.BimlFile;
						definedItem.XmlMapping.Index = count++;
						definedItem.XmlMapping.PropertyName = "Measures";
						definedItem.XmlMapping.FlowFile = context.BimlFile;
						definedItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						ParserContext definedItemContext = context.CreateSubContext(childElement, definedItem);
						// The item is fully parsed before it is added, so the collection-changed
						// path sees a populated measure.
						definedItem.ParseInto(definedItemContext);
						// Adding through Measures raises the collection hook, which retags the
						// item's mapping as Measures again.
						Measures.Add(definedItem);
					}
				}
				return;
			}
			
			base.ParseChild(child, context);
		}
		#endregion

		#region Default Values

		public static string MeasureGroupIDDefaultValue
		{
			get
			{
				return null;
			}
		}

		public static new object GetDefaultValue(string propertyName)
		{
			// The only local default is null, matching the unset state of MeasureGroupID.
			if (propertyName == "MeasureGroupID") return MeasureGroupIDDefaultValue;

			return AstNode.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// The cast throws for a non-null default that is not a T, and throws for a null
			// default when T is a non-nullable value type.
			return (T) GetDefaultValue(propertyName);
		}
		#endregion

		#region Biml Fragment

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string localName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", localName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			}
			// A node with no measures, no ID and no base child content is written as a
			// self-closing element.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", localName);
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			bool emittedData = base.GetBimlChildFragment(builder, indentCount);
			// Measures are emitted before MeasureGroupID, each child one indent level deeper and
			// without the namespace attribute.
			if (Measures.Count > 0)
			{
				emittedData = true;
				builder.AppendLine(indentCount, "<Measures>");
				foreach (PerspectiveMeasure definedItem in Measures)
				{
					definedItem.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Measures>");
			}
			emittedData = true;
			if (MeasureGroupID != null)
			{
				// The ID text is XML-escaped before it is embedded in the element.
				builder.AppendLine(indentCount, "<MeasureGroupID>{0}</MeasureGroupID>", UnencodedXml.EscapeXmlText(MeasureGroupID == null ? string.Empty : MeasureGroupID.ToString()));
			}
			return emittedData;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Must cover the same content that GetBimlChildFragment writes; otherwise a node with
			// content would be closed as an empty element.
			return (Measures.Count > 0) || (MeasureGroupID != null) || base.HasAnyBimlChildNodes();
		}
		#endregion
	}
}
