#pragma warning disable 1591 // disable warnings on missing comments
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using Ixvatro.Utility.Xml;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.Online;
	using Ixvatro.Biml.SsasEmitter.Model;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Validation;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.Collections;
	using System.Reflection;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// Perspective Dimension
	/// </summary>
	public class PerspectiveDimension :
		AstNode
    {
		private string _cubeDimensionID;
		/// <summary>
		/// Set only when an assignment actually changes the value.
		/// </summary>
		private bool _isCubeDimensionIDExplicitlySet;
		/// <summary>
		/// Counts every assignment the setter accepts, changed or not.
		/// </summary>
		private int _countSetCubeDimensionID;
		private VulcanCollection<PerspectiveAttribute> _attributes;
		private VulcanCollection<PerspectiveHierarchy> _hierarchies;
		
        /// <summary>
        /// Initializes a new instance of the PerspectiveDimension class.
        /// </summary>
        public PerspectiveDimension(IFrameworkItem parentItem) : 
                base(parentItem)
        {
			InitializeAstNode();
        }
		
		/// <summary>
		/// Cube Dimension ID
		/// </summary>
		[AstXNameBinding(@"CubeDimensionID", PropertyRole.XmlElement, SchemaType.Md, false)]
		public string CubeDimensionID
		{
			get
			{
				return _cubeDimensionID;
			}
			set
			{
				// Read-only nodes silently drop the assignment unless the global override is on,
				// and the set count is not incremented.
				if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (IsAstNodeReadOnly == false))
				{
					_countSetCubeDimensionID++;
					// If the infrastructure is disabled we need to stop current operations
					if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
					{
						// The explicit-set flag is still tracked while events are disabled, with
						// the same rule as the normal path below.
						if(_cubeDimensionID != value)
						{
							_isCubeDimensionIDExplicitlySet = true;
						}

						_cubeDimensionID = value;
						return;
					}

					// Unlike PerspectiveAction there is no first-set rule. Assigning the value
					// already held, including null on a new node, raises no notification and
					// leaves the explicit-set flag false, though the set count still grows.
					if (_cubeDimensionID != value)
					{
						var oldValue = _cubeDimensionID;
						_cubeDimensionID = value;
						_isCubeDimensionIDExplicitlySet = true;
						VulcanOnPropertyChanged(@"CubeDimensionID", oldValue, _cubeDimensionID);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"CubeDimensionID"));
						}
					}
				}
			}		
		}
		
		/// <summary>
		/// Attributes to be included in the perspective.
		/// </summary>
		[AstXNameBinding(@"Attribute", PropertyRole.XmlElement, SchemaType.Md, true)]
		public VulcanCollection<PerspectiveAttribute> Attributes
		{
			get
			{
				// Has no setter. The collection is created once in InitializeAstNode and edited in
				// place.
				return _attributes;
			}
		}
		
		/// <summary>
		/// Hierarchies to be included in the perspective.
		/// </summary>
		[AstXNameBinding(@"Hierarchy", PropertyRole.XmlElement, SchemaType.Md, true)]
		public VulcanCollection<PerspectiveHierarchy> Hierarchies
		{
			get
			{
				return _hierarchies;
			}
		}
		
		#region Framework Implementation
		
		#region Implemented Biml-Specific Members
		/// <summary>
		/// Returns the value of the property with the specified name.
		/// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if(propertyName == @"CubeDimensionID")
			{
				return this.CubeDimensionID;
			}
			else
			if(propertyName == @"Attributes")
			{
				return this.Attributes;
			}
			else
			if(propertyName == @"Hierarchies")
			{
				return this.Hierarchies;
			}
			return base.GetPropertyValue(propertyName);
		}
		/// <summary>
		/// This routine is commonly used to implement bindings as well as utilities that work against common Biml/BimlExpress 
		/// actions (e.g. adding or inserting a new item into a package).
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			if(propertyName == @"Attributes")
			{
				_attributes_CollectionChanged(sender, e);
			}
			else
			if(propertyName == @"Hierarchies")
			{
				_hierarchies_CollectionChanged(sender, e);
			}
			// The base handler runs for every property name, after the matching collection
			// handler.
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// New items are retagged with the owning property name, so their mapping names the
			// collection they now belong to. Remove, Move and Reset leave mappings alone. The
			// double cast throws InvalidCastException for an item that is not an
			// IXObjectMappingProvider.
			if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach(var item in e.NewItems)
				{
					((IXObjectMappingProvider)(IFrameworkItem)item).XmlMapping.PropertyName = "Attributes";	
				}
			}
			// This node's own event is raised first, then the change is forwarded to the
			// notification target if one is attached.
			VulcanOnCollectionPropertyChanged("Attributes", e);
			if (this.PropertyChangeNotificationTarget != null)
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
			}
		}		
		private void _hierarchies_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if(e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach(var item in e.NewItems)
				{
					((IXObjectMappingProvider)(IFrameworkItem)item).XmlMapping.PropertyName = "Hierarchies";	
				}
			}
			VulcanOnCollectionPropertyChanged("Hierarchies", e);
			if (this.PropertyChangeNotificationTarget != null)
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Hierarchies", e);
			}
		}

		/// <summary>
		/// Copies the values of all supplied properties from the given source item into this item.
		/// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// Merges the non-default values of all supplied properties from the given source item into this item.
		/// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

        /// <summary>
        /// Emits Xml in response to a property action.
        /// </summary>
        /// <param name="action">The action.</param>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Emits the Xml for a given property at the specified index in its collection.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="index">The index.</param>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

		private void InitializeAstNode()
		{
			
			// Both collections exist from construction, so Attributes and Hierarchies are never
			// null on a constructed node.
			_attributes = new VulcanCollection<PerspectiveAttribute>() { ParentItem= this, PropertyName="Attributes"};
			_hierarchies = new VulcanCollection<PerspectiveHierarchy>() { ParentItem= this, PropertyName="Hierarchies"};
		}
		
		/// <summary>
		/// Returns a collection of the direct AST children of this item.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Order is base nodes, then attributes, then hierarchies, and callers walking children
			// see that order.
			var returnCollection = new VulcanCollection<IFrameworkItem>();
			returnCollection.AddRange(base.DefinedAstNodes());
			if(_attributes != null)
			{
				foreach(var item in _attributes)
				{
					returnCollection.Add(item);
				}
			}
			if(_hierarchies != null)
			{
				foreach(var item in _hierarchies)
				{
					returnCollection.Add(item);
				}
			}
			return returnCollection;
		}
		
		/// <summary>
		/// Provides a hook to allow a node to refine the schema local name.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			// Inside a Perspective's Dimensions collection the element is named Dimension.
			if(this.XmlMapping.PropertyName == "Dimensions")
			{
				return "Dimension";
			}
			return base.GetSchemaLocalName();
		}
		
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>() { this.ScopeBoundary };
		}
		#endregion

		#region DuplicateBehavior
		
		/// <summary>
		///  Returns a new instance of the current item that is a duplicate of this item.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			// Keeps the current parent.
			return Duplicate(ParentItem);
		}
		
		/// <summary>
		/// Returns a new instance of the current item that is a duplicate of this item.
		/// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		/// <summary>
		///  Returns a new instance of the current item that is a duplicate of this item.
		/// </summary>
		/// <param name="parentItem">The new parent item for the duplicate.</param>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			// Each top-level duplicate starts with a fresh mapping; pass an existing one to share
			// duplicates across calls.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		/// <summary>
		/// Returns a new instance of the current item that is a duplicate of this item.
		/// Common use cases only need to call this method with the first argument (<paramref name="parentItem"/>), but extenders
		/// have a need to track which new items were created, as the duplication procedure is recursive. In these cases,
		/// each recursion has access to the previously created items, but that mapping needs to be passed back in to the 
		/// recursive call.
		/// </summary>
		/// <param name="parentItem">The new parent item for the duplicate.</param>
		/// <param name="duplicateMapping">A mapping from already duplicated items to the new instances.</param>
		/// <returns>A new item that is a duplicate of the current item.</returns>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The mapping call must add an entry for this node before the indexers below read it.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <summary>
		///  Duplicates all properties from this item into the provided target item.
		/// </summary>
		/// <param name="targetItem">The item to duplicate properties into.</param>
		/// <param name="duplicateMapping">A mapping from already duplicated items to the new instances.</param>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// Null and foreign targets throw here, after base.DuplicateInto has already run.
			if(targetItem == null || !typeof(PerspectiveDimension).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			var newObj = (PerspectiveDimension)targetItem;
			newObj.CubeDimensionID = this.CubeDimensionID;
			foreach(var item in this.Attributes)
			{
				// Each child must already have an entry in duplicateMapping, or the indexer throws
				// KeyNotFoundException. The child is added to the target collection before its own
				// properties are copied, so collection-change handlers see it unfilled.
				var newChild =  (PerspectiveAttribute)duplicateMapping[item];
				newObj.Attributes.Add(newChild);
				item.DuplicateInto(newChild, duplicateMapping);
			}
			foreach(var item in this.Hierarchies)
			{
				var newChild =  (PerspectiveHierarchy)duplicateMapping[item];
				newObj.Hierarchies.Add(newChild);
				item.DuplicateInto(newChild, duplicateMapping);
			}
		}

		/// <summary>
		///  Returns a new instance of the current item that has the same base type as its parents: this method  
		///  creates a new node that takes the name and XML sequencing information but does not take any other properties
		///  and should not be considered a duplicate.
		/// </summary>
		/// <param name="parentItem">The new parent item for the duplicate.</param>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk keeps only the XML mapping names. CubeDimensionID and both collections stay
			// empty.
			return new PerspectiveDimension(parentItem){ XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}
		#endregion

		#region Json Serializers

		/// <summary>
		/// Serializes this <see cref="AstNode"/> to json.
		/// </summary>
		/// <param name="builder">StringBuilder to add the json representation to.</param>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// If the current value is not null, or null values are requested, emit it.
			if (this.CubeDimensionID != null || includeNullValues)
			{
				// With camelCaseNames and no leading comma, a CubeDimensionID of D1 yields
				// "cubeDimensionID": "D1".
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"cubeDimensionID" : @"CubeDimensionID"), (this.CubeDimensionID == null ? "null" : "\"" + this.CubeDimensionID.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
			
			// Empty collections are skipped unless requested. The list call gets false for its own
			// leading comma, so the first element has none. includeLeadingComma is set before the
			// list so the next property gets a comma.
			if (includeEmptyCollections || this.Attributes.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"attributes" : @"Attributes"));
				builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Attributes);
				builder.AppendLine(@"]");
			}
			if (includeEmptyCollections || this.Hierarchies.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? @"," : string.Empty), (camelCaseNames ? @"hierarchies" : @"Hierarchies"));
				builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Hierarchies);
				builder.AppendLine(@"]");
			}
		}
		#endregion

        /// <summary>
        /// Returns a member property whose <see cref="P:Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute.XParsePath"/> equals the specified string.
        /// </summary>
        /// <param name="input">The value of the <see cref="P:Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute.XParsePath"/> to search for.</param>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths split on the first slash. Attributes/Attribute returns the
			// PerspectiveAttribute type, and Hierarchies/Hierarchy/X passes X to
			// PerspectiveHierarchy. Anything unmatched, including a bare Attribute, falls through
			// to AstNode.
			int idx = input.IndexOf("/", System.StringComparison.Ordinal);
			if (idx < 0)
			{
				if(input == "CubeDimensionID")
				{
					return typeof(PerspectiveDimension).GetProperty("CubeDimensionID");
				}
				else
				if(input == "Attributes")
				{
					return typeof(PerspectiveDimension).GetProperty("Attributes");
				}
				else
				if(input == "Hierarchies")
				{
					return typeof(PerspectiveDimension).GetProperty("Hierarchies");
				}
			}
			else
			{
				var parentName = input.Substring(0, idx);
				var descendantXPath = input.Substring(idx+1);
				if(parentName == "Attributes")
				{
					var bottomIdx = descendantXPath.IndexOf("/", System.StringComparison.Ordinal);
					if (bottomIdx < 0)
					{
						if(descendantXPath == "Attribute")
						{
							return  typeof(PerspectiveAttribute);
						}
					}
					else
					{
						// parentName is overwritten here, so the Hierarchies test below cannot
						// match once an Attributes path has descended.
						parentName = descendantXPath.Substring(0, bottomIdx);
						descendantXPath = descendantXPath.Substring(bottomIdx+1);
						if(parentName == "Attribute")
						{
							return PerspectiveAttribute.GetReflectionInfoFromXmlParsePath(descendantXPath);
						}
					}
				}
				if(parentName == "Hierarchies")
				{
					var bottomIdx = descendantXPath.IndexOf("/", System.StringComparison.Ordinal);
					if (bottomIdx < 0)
					{
						if(descendantXPath == "Hierarchy")
						{
							return  typeof(PerspectiveHierarchy);
						}
					}
					else
					{
						parentName = descendantXPath.Substring(0, bottomIdx);
						descendantXPath = descendantXPath.Substring(bottomIdx+1);
						if(parentName == "Hierarchy")
						{
							return PerspectiveHierarchy.GetReflectionInfoFromXmlParsePath(descendantXPath);
						}
					}
				}
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
        /// <summary>
        /// Returns a collection of reflection <see cref="PropertyInfo"/> objects that denote the potential 
        /// parent properties of this type.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Only Perspective.Dimensions is declared as a parent property.
			return new List<PropertyInfo>() { typeof(Perspective).GetProperty(@"Dimensions") };
		}
		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override bool StructureEquals(object value)
		{
			var typedVal = value as PerspectiveDimension;
			return (typedVal != null && StructureEquals(typedVal));
		}
		private bool StructureEquals(PerspectiveDimension value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
			// String equality is ordinal and case-sensitive, and null equals only null.
			if (this.CubeDimensionID != value.CubeDimensionID)
			{
				return false;
			}
			// Collections compare in order, element by element, so the same items in a different
			// order are unequal.
			if (this.Attributes.Count != value.Attributes.Count)
			{
				return false;
			}
			for (int i = 0; i < this.Attributes.Count; i++)
			{
				// Identical references, including two nulls, match without a call. A null on the
				// left against a non-null fails, and a null on the right fails inside
				// StructureEquals(object).
				if (!object.ReferenceEquals(this.Attributes[i], value.Attributes[i]))
				{
					if (this.Attributes[i] == null || !this.Attributes[i].StructureEquals(value.Attributes[i]))
					{
						return false;
					}
				}
			}
			if (this.Hierarchies.Count != value.Hierarchies.Count)
			{
				return false;
			}
			for (int i = 0; i < this.Hierarchies.Count; i++)
			{
				if (!object.ReferenceEquals(this.Hierarchies[i], value.Hierarchies[i]))
				{
					if (this.Hierarchies[i] == null || !this.Hierarchies[i].StructureEquals(value.Hierarchies[i]))
					{
						return false;
					}
				}
			}
			return true;
		}
		#region Static Members
		/// <summary>
		/// Gets the friendly name of the current type.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return @"PerspectiveDimension";
			}
		}
		/// <summary>
		/// Gets the friendly name of the current type.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}
		#endregion
		#region GetAllItemsReferencedBySuccessors
		/// <summary>
		/// This method works on defined child AST nodes only, returning a collection of other objects that the defined child AST nodes
		/// are bound to.  Defined child AST nodes may include the node itself, but should not include the parent nor any objects that
		/// may be bound to the parent or below.
		/// </summary>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var returnList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			// Base results come first, then each attribute's, then each hierarchy's.
			returnList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach(var item in this.Attributes)
			{
				returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			foreach(var item in this.Hierarchies)
			{
				returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			return returnList;
		}
		#endregion
		#endregion
		#region Parser functionality
		/// <summary>
		/// Parses the child.
		/// </summary>
		/// <param name="child">Child.</param>
		/// <param name="context">Context.</param>
		protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
		{
			if(child.Name == System.Xml.Linq.XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The index counts only accepted Attribute elements, and other elements are
				// skipped without error. For Attribute, Note, Attribute the indexes are 0 and 1.
				int indexCount = 0; 
				foreach(var subchild in child.Elements())
				{
					if(subchild.Name == System.Xml.Linq.XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
					{
						var newChild =  new PerspectiveAttribute(this);
						newChild.BimlFile = context.BimlFile;
						newChild.XmlMapping.Index = indexCount++;
						newChild.XmlMapping.PropertyName = "Attributes";
						newChild.XmlMapping.FlowFile = context.BimlFile;
						newChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(subchild, newChild);
						// The child is parsed through its own sub-context before it is added, so
						// the Add notification sees a fully parsed item.
						newChild.ParseInto(newContext);
						this.Attributes.Add(newChild);
					}
				}
			}
			else
			if(child.Name == System.Xml.Linq.XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
			{
				// An empty element yields an empty string, not null.
				this.CubeDimensionID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation(@"CubeDimensionID");
			}
			else
			if(child.Name == System.Xml.Linq.XName.Get("Hierarchies", context.LanguageSettings.DefaultXmlNamespace))
			{
				int indexCount = 0; 
				foreach(var subchild in child.Elements())
				{
					if(subchild.Name == System.Xml.Linq.XName.Get("Hierarchy", context.LanguageSettings.DefaultXmlNamespace))
					{
						var newChild =  new PerspectiveHierarchy(this);
						newChild.BimlFile = context.BimlFile;
						newChild.XmlMapping.Index = indexCount++;
						newChild.XmlMapping.PropertyName = "Hierarchies";
						newChild.XmlMapping.FlowFile = context.BimlFile;
						newChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(subchild, newChild);
						newChild.ParseInto(newContext);
						this.Hierarchies.Add(newChild);
					}
				}
			}
			else
			{
				base.ParseChild(child, context);
			}
		}
		#endregion
		#region Defaults
		/// <summary>
		/// Gets the default value of the CubeDimensionID property.
		/// </summary>
		public static string CubeDimensionIDDefaultValue
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Gets the default value of the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property to get the default value of.</param>
		public new static object GetDefaultValue(string propertyName)
		{
			if(propertyName == "CubeDimensionID")
			{
				return CubeDimensionIDDefaultValue;
			}
			else
			{
				return AstNode.GetDefaultValue(propertyName);
			}
		}
		/// <summary>
		/// Gets the default value of the specified property in the specified language type.
		/// </summary>
		/// <param name="propertyName">The name of the property to get the default value of.</param>
		public new static T GetDefaultValue<T>(string propertyName)
		{
			// Unboxing a null default to a value type T throws NullReferenceException.
			return (T)GetDefaultValue(propertyName);
		}
		#endregion
		
		#region Biml Serializers
		/// <summary>
		/// Emits a string representation of this instance.
		/// </summary>
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var element = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", element);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				// Only the outermost fragment declares the namespace; child fragments are called
				// with false.
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount+1);
			builder.AppendLine(indentCount, "</{0}>", element);
		}
		
		/// <summary>
		/// Emits a string representation of the child nodes of this instance.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var returnBool = base.GetBimlChildFragment(builder, indentCount);
			// Children are written as Attributes, then Hierarchies, then CubeDimensionID;
			// reordering changes the emitted Biml.
			if (this.Attributes.Count > 0)
			{
				returnBool = true;
				builder.AppendLine(indentCount, "<Attributes>");
				foreach (var item in this.Attributes)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Attributes>");
			}
			if (this.Hierarchies.Count > 0)
			{
				returnBool = true;
				builder.AppendLine(indentCount, "<Hierarchies>");
				foreach (var item in this.Hierarchies)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Hierarchies>");
			}
			// Forced true regardless of which elements were written.
			returnBool = true;
			// A null CubeDimensionID is omitted entirely, unlike ActionID in PerspectiveAction,
			// which always writes an element.
			if(this.CubeDimensionID != null)
			{
				builder.AppendLine(indentCount, @"<CubeDimensionID>{0}</CubeDimensionID>", UnencodedXml.EscapeXmlText(this.CubeDimensionID == null ? string.Empty : this.CubeDimensionID.ToString()));
			}
			return returnBool;
		}
		/// <summary>
		/// Implement to determine if given node has any child nodes to serialize to Biml
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{
			// Must agree with GetBimlChildFragment. When this returns false the element is written
			// self-closing and no children are emitted.
			return (
				this.Attributes.Count > 0 || this.Hierarchies.Count > 0 || 
				this.CubeDimensionID != null || base.HasAnyBimlChildNodes());
		}
		#endregion
	}
}
#pragma warning restore 1591 // restore warnings on missing comments
