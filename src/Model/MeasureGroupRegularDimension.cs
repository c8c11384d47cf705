/*
 * Holds a Cardinality value and an ordered collection of MeasureGroupDimensionAttribute children
 * on top of the inherited MeasureGroupDimension state. ParseChild builds the children and the
 * Cardinality value from XML elements. Setters and collection changes raise change events and
 * reach an optional notification target. Duplicate first fills a source-to-copy mapping through
 * the symbol table, then DuplicateInto copies values into the mapped nodes. Biml and JSON output
 * leave out Cardinality when it equals Many, and copy, merge and incremental XML emission throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	/// <summary>
	/// Each override handles only Cardinality and Attributes and passes every other property or
	/// element on to the MeasureGroupDimension base.
	/// </summary>
	public class MeasureGroupRegularDimension : MeasureGroupDimension
	{
		/// <summary>
		/// Set to Many in InitializeAstNode. Many is also the value that the JSON and Biml emitters
		/// skip.
		/// </summary>
		private Cardinality _cardinality;
		/// <summary>
		/// Becomes true only when a setter call actually changes the value, and nothing here resets
		/// it, so setting the old value back leaves it true.
		/// </summary>
		private bool _isCardinalityExplicitlySet;
		/// <summary>
		/// Counts every setter call the read-only guard lets through, whether or not the value
		/// changes.
		/// </summary>
		private int _countSetCardinality;
		/// <summary>
		/// Created once in InitializeAstNode and exposed without a setter, so parsing and
		/// duplication add to this same instance.
		/// </summary>
		private VulcanCollection<MeasureGroupDimensionAttribute> _attributes;

		/// <summary>
		/// Access this constructor at your own risk as this class's state may not be fully initialized depending on the object creation context.
		/// </summary>
		public MeasureGroupRegularDimension (IFrameworkItem parentItem) : base(parentItem) {
			InitializeAstNode();
		}
		
		[AstXNameBinding("Cardinality", PropertyRole.Specified, SchemaType.Xml, false)]
		public Cardinality Cardinality {
			get
			{
				return _cardinality;
			}
			set
			{
				// On a read-only node the write is silently dropped unless the global override
				// flag is set.
				if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
				{
					_countSetCardinality++;

					//When "disable all change tracking" is set, these operations are unneeded.
					//Given there is nothing to do but set the value, just set the value and return.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						//We'll still check if the value is set because we don't want to lose the ability to get the IsDirty functionality working while in this mode.
						if (_cardinality != value)
						{
							_isCardinalityExplicitlySet = true;
						}
						_cardinality = value;
						return;
					}

					//Always set the flag and notify in this situation because we don't have a returned value indicating the set has occurred
					if (_cardinality != value)
					{
						// The old value is captured before the overwrite so the event carries both
						// values. Changing Many to One raises one event, and setting One again
						// raises nothing.
						Cardinality oldValue = _cardinality;
						_cardinality = value;
						_isCardinalityExplicitlySet = true;
						VulcanOnPropertyChanged("Cardinality", oldValue, _cardinality);
						// The notification target is optional. When it is null, only the local
						// property-changed event fires.
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Cardinality"));
						}
					}
				}
			}
		}
		
		[AstXNameBinding("Attribute", PropertyRole.Specified, SchemaType.Xml, true)]
		public VulcanCollection<MeasureGroupDimensionAttribute> Attributes { 
			get
			{
				return _attributes; 
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Unknown names fall through to the base, which resolves the inherited properties.
			switch (propertyName)
			{
				case "Cardinality":
					return Cardinality;
				case "Attributes":
					return Attributes;
				default:
					return base.GetPropertyValue(propertyName);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
			// Only Attributes gets local handling, but the base is always notified afterwards for
			// every property name.
			switch (propertyName)
			{
				case "Attributes":
					_attributes_CollectionChanged(sender, e);
				break;
			}
			
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace carry NewItems. Each new child has its mapping PropertyName
			// stamped, and the foreach cast throws if an item does not implement
			// IXObjectMappingProvider. Remove and Reset skip the loop but are still forwarded.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{				
				foreach(IXObjectMappingProvider childItem in e.NewItems)
				{
					childItem.XmlMapping.PropertyName = "Attributes";
				}
			}
			
			VulcanOnCollectionPropertyChanged("Attributes", e);
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
			// Copying, merging and incremental emission are not available on this node. Duplicate
			// is the supported way to clone it.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action) {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index) {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		private void InitializeAstNode()
		{
			//Property collection init
			//Initialized VulcanCollections even if they will be overwritten during later parsing to insure change tracking is wired up.
			_cardinality = Cardinality.Many;
			// ParentItem and PropertyName tie the collection to this node and to the Attributes
			// property name used in notifications.
			_attributes = new VulcanCollection<MeasureGroupDimensionAttribute> {ParentItem = this, PropertyName = "Attributes"};
		}

		/// <summary>
		/// Returns a new collection with the base nodes first, then every attribute child in
		/// collection order.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
			VulcanCollection<IFrameworkItem> definedNodes = new VulcanCollection<IFrameworkItem>();
			definedNodes.AddRange(base.DefinedAstNodes());
			
			if (_attributes != null)
			{
				foreach (MeasureGroupDimensionAttribute childItem in _attributes)
				{
					definedNodes.Add(childItem);
				}
			}
			return definedNodes;
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
			// A single-element list holding only this node's own ScopeBoundary.
			return new List<IScopeBoundary>() {ScopeBoundary};
		}

		/// <summary>
		/// Each Duplicate overload funnels into the four-argument one. A missing parent defaults to
		/// the current ParentItem, and a missing mapping defaults to a fresh empty dictionary.
		/// </summary>
		public override IFrameworkItem Duplicate() {
			return Duplicate(this.ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			return Duplicate(this.ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			// The symbol table must add an entry for this node and each child. The later
			// dictionary lookups throw KeyNotFoundException for any node it did not map.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base copies the inherited state first, and the type check runs only after that.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || (!typeof(MeasureGroupRegularDimension).IsAssignableFrom(targetItem.GetType()))) {
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			//Shallow copy properties, but intentionally excluding collections
			MeasureGroupRegularDimension part = (MeasureGroupRegularDimension)targetItem;
			// Assigned through the setter, so the target's read-only guard and change events
			// apply.
			part.Cardinality = this.Cardinality;

			foreach (MeasureGroupDimensionAttribute child in this.Attributes)
			{
				// The child's prebuilt copy is appended to the target in source order, then filled
				// recursively with the same mapping.
				IFrameworkItem duplicatedChild = duplicateMapping[child];
				part.Attributes.Add((MeasureGroupDimensionAttribute)duplicatedChild);
				child.DuplicateInto(duplicatedChild, duplicateMapping);
			}
		}
	
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
			// Creates an empty node under the given parent that carries only the XML mapping
			// names. Values and children arrive later through DuplicateInto.
			return new MeasureGroupRegularDimension(parentItem) {XmlMapping =
			{PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
		}
				
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// With Cardinality One, camel-casing and an earlier property already written, this
			// appends ,"cardinality": "One". A Many value is written only when
			// includeDefaultValues is set.
			if ((this.Cardinality != Cardinality.Many || includeDefaultValues)) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cardinality" : "Cardinality", "\"" + this.Cardinality.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			
			if (includeEmptyCollections || this.Attributes.Count > 0) {
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributes" : "Attributes");
				builder.AppendLine();
				// The comma flag is set before the list so that any property written after the
				// array is comma-separated.
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Attributes);
				builder.AppendLine("]");
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// For example, "Attributes/Attribute/Name" splits into "Attributes" and
			// "Attribute/Name", then into "Attribute" and "Name", and "Name" is resolved by
			// MeasureGroupDimensionAttribute. The path "Attributes/Attribute" returns the child
			// type itself.
			int indexSlash = input.IndexOf("/", StringComparison.Ordinal);
			if (indexSlash < 0) {
				if (input == "Cardinality") {
					return typeof(MeasureGroupRegularDimension).GetProperty("Cardinality");
				}
				if (input == "Attributes") {
					return typeof(MeasureGroupRegularDimension).GetProperty("Attributes");
				}
			} else {
				string child = input.Substring(0, indexSlash);
				string restOfTheString = input.Substring(indexSlash + 1);
				
				if (child == "Attributes") {
					int indexSlashMember = restOfTheString.IndexOf("/", StringComparison.Ordinal);
					if (indexSlashMember < 0) {
						if (restOfTheString == "Attribute") {
							return typeof(MeasureGroupDimensionAttribute);
						}
					} else {
						child = restOfTheString.Substring(0, indexSlashMember);
						restOfTheString = restOfTheString.Substring(indexSlashMember + 1);
						if (child == "Attribute") {
							return MeasureGroupDimensionAttribute.GetReflectionInfoFromXmlParsePath(restOfTheString);
						}
					}
				}
			}
			// Every path not matched above, including one under Attributes that does not continue
			// with Attribute, is resolved by the base class.
			return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
			// Returns an empty list.
			return new List<PropertyInfo>();
		}

		/// <summary>
		/// Returns false for null or for any object that is not a MeasureGroupRegularDimension.
		/// </summary>
		public override bool StructureEquals(object value) {
			MeasureGroupRegularDimension typedValue = value as MeasureGroupRegularDimension;
			return typedValue != null && StructureEquals(typedValue);
		}
		
		private bool StructureEquals(MeasureGroupRegularDimension value) {
			// Comparison is order-sensitive. The same attributes in a different order count as
			// unequal. Pairs that are the same reference are skipped, and a null on this side
			// against a different value fails.
			if (!base.StructureEquals(value)) {
				return false;
			}
			
			if (Cardinality != value.Cardinality) {
				return false;
			}
			
			if (Attributes.Count != value.Attributes.Count) {
				return false;
			}
			
			for (int i = 0; i < Attributes.Count; i++) {
				if(!ReferenceEquals(Attributes[i],value.Attributes[i]))
				{
					if((Attributes[i] == null) || !Attributes[i].StructureEquals(value.Attributes[i]))
						return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The plain type name, shared by the instance FriendlyTypeName.
		/// </summary>
		public static string FriendlyTypeNameStatic { get { return "MeasureGroupRegularDimension"; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName {
			get {
				return FriendlyTypeNameStatic;
			}
		}
		
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			// Collects the base references first, then each attribute's references in collection
			// order.
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach(MeasureGroupDimensionAttribute child in Attributes)
			{
				items.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
			}

			return items;
		}

		protected override void ParseChild(XElement child, ParserContext context) {
			// Element names are matched in the language's default namespace. Any other element
			// goes to the base parser.
			if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Only Attribute elements take an index, so the sequence Attribute, Foo, Attribute
				// yields indexes 0 and 1.
				int index = 0;
				foreach (XElement subElement in child.Elements()) {
					if (subElement.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace)) {
						MeasureGroupDimensionAttribute newItem = new MeasureGroupDimensionAttribute(this);
						newItem.BimlFile = context.BimlFile;
						newItem.XmlMapping.Index = index++;
						newItem.XmlMapping.PropertyName = "Attributes";
						newItem.XmlMapping.FlowFile = context.BimlFile;
						// The child is configured before ParseInto so its own parsing sees the
						// file and the tracking flag. It is added only after parsing, so the Add
						// notification sees a complete item.
						newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						ParserContext newContext = context.CreateSubContext(subElement, newItem);
						newItem.ParseInto(newContext);
						Attributes.Add(newItem);
					}					
				}
			}
			else if (child.Name == XName.Get("Cardinality", context.LanguageSettings.DefaultXmlNamespace))
			{
				try {
					// Parsing ignores case. Text that fails to parse is swallowed and leaves the
					// earlier value, which is Many unless set before.
					Cardinality newValue = (Cardinality) Enum.Parse(typeof(Cardinality), child.Value, true);
					Cardinality = newValue;
				}
				catch (Exception) {
					//Exceptions will likely be reported on schema validation before this point
				}
				// The element is annotated with this node and the property name even when parsing
				// failed.
				child.AddAnnotation(this);
				child.AddAnnotation("Cardinality");
			}
			else
			{
				base.ParseChild(child, context);
			}
		}
		
		/// <summary>
		/// Matches the initial value in InitializeAstNode and the value that the emitters omit.
		/// </summary>
		public static Cardinality CardinalityDefaultValue {
			get {
				return Cardinality.Many;
			}
		}
		
		public static object GetDefaultValue(string propertyName) {
			switch (propertyName)
			{
				case "Cardinality":
					return CardinalityDefaultValue;
				default:
					return MeasureGroupDimension.GetDefaultValue(propertyName);
			}
		}

		/// <summary>
		/// This is an unboxing cast, so T must be the exact stored type, as in
		/// GetDefaultValue&lt;Cardinality&gt;("Cardinality"). Any other T throws
		/// InvalidCastException.
		/// </summary>
		public static T GetDefaultValue<T>(string propertyName) {
			return (T) GetDefaultValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string bimlNodeName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", bimlNodeName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			
			// Writes a self-closing element when HasAnyBimlChildNodes finds nothing. That check
			// has to stay in step with what GetBimlChildFragment writes.
			if (!HasAnyBimlChildNodes()) {
				builder.AppendLine(" />");
				return;
			}
		
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", bimlNodeName);
		}
		
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
			bool hasAnyNodes = base.GetBimlChildFragment(builder, indentCount);
			
			// The Attributes wrapper is written only when children exist. Cardinality is written
			// only when it differs from Many.
			if (this.Attributes.Count > 0) {
				hasAnyNodes = true;
				builder.AppendLine(indentCount, "<Attributes>");
				foreach (MeasureGroupDimensionAttribute childItem in this.Attributes)
				{
					childItem.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Attributes>");
			}

			hasAnyNodes = true;
			if (this.Cardinality != Cardinality.Many) {
				builder.AppendLine(indentCount, "<Cardinality>{0}</Cardinality>", this.Cardinality.ToString().EscapeXmlText());
			}
		
			return hasAnyNodes;
		}
		
		protected override bool HasAnyBimlChildNodes() {
			// True when there are attributes, a non-Many cardinality, or any base child content.
			return this.Attributes.Count > 0 || this.Cardinality != Cardinality.Many ||  base.HasAnyBimlChildNodes();
		}
	}
}
