namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Tuples;
	using Ixvatro.Utility.Xml;
	using System.Xml.Linq;
	
	#region Model Class
	/// <summary>
	/// Model node for one column of a mining model. It holds the source column reference, the
	/// column's usage and an ordered list of modeling flags. It is parsed from Biml and written
	/// back to Biml and JSON, and its only listed parent property is MiningModel.Columns.
	/// </summary>
	public class MiningModelColumn : NamedItem
	{
		private string _sourceColumnID;
		private bool _isSourceColumnIDExplicitlySet;
		private int _countSetSourceColumnID;
		private MiningModelColumnUsage _usage;
		private bool _isUsageExplicitlySet;
		private int _countSetUsage;
		private VulcanCollection<DataMiningModelingFlag> _modelingFlags;

		/// <summary>
		/// Instantiates a new instance of MiningModelColumn.
		/// </summary>
		/// <param name="parentItem">The parent node to which this MiningModelColumn belongs.</param>
		public MiningModelColumn(IFrameworkItem parentItem) : 
				base(parentItem)
		{
			this.InitializeAstNode();
		}

		[AstXNameBinding("SourceColumnID", PropertyRole.Value, SchemaType.Element, false)]
		public string SourceColumnID
		{
			get
			{
				return this._sourceColumnID;
			}
			set
			{
				// Writes to a read-only node are silently ignored unless the global override flag
				// is set. No exception is raised.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || 
                    !this.IsAstNodeReadOnly)
				{
					// The counter rises on every accepted assignment, even one that keeps the same
					// value. The explicit-set flag is raised only by an actual change and is never
					// cleared here.
					this._countSetSourceColumnID++;
					// With change events disabled, the value is stored without any notification.
					// The explicit-set rule stays the same.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._sourceColumnID != value)
						{
							this._isSourceColumnIDExplicitlySet = true;
						}
						this._sourceColumnID = value;
					}
					else
					{
						if (this._sourceColumnID != value)
						{
							// The old value is captured first and the field is updated before
							// notifying, so listeners reading the node see the new value.
							string oldValue = this._sourceColumnID;
							this._sourceColumnID = value;
							this._isSourceColumnIDExplicitlySet = true;
							this.VulcanOnPropertyChanged("SourceColumnID", oldValue, this._sourceColumnID);
							if ((PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SourceColumnID"));
							}
						}
					}
				}
			}
		}
		
		[AstXNameBinding("Usage", PropertyRole.Value, SchemaType.Element, false)]
		public MiningModelColumnUsage Usage
		{
			get
			{
				return this._usage;
			}
			set
			{
				// Usage follows the same rules as SourceColumnID: it is ignored on read-only
				// nodes, the counter rises on every accepted write, and notification happens only
				// on a real change.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || 
                    !this.IsAstNodeReadOnly)
				{
					this._countSetUsage++;
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._usage != value)
						{
							this._isUsageExplicitlySet = true;
						}
						this._usage = value;
					}
					else
					{
						if (this._usage != value)
						{
							MiningModelColumnUsage oldValue = this._usage;
							this._usage = value;
							this._isUsageExplicitlySet = true;
							this.VulcanOnPropertyChanged("Usage", oldValue, this._usage);
							if ((PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Usage"));
							}
						}
					}
				}
			}
		}
		
		[AstXNameBinding("ModelingFlag", PropertyRole.Value, SchemaType.Element, true)]
		public VulcanCollection<DataMiningModelingFlag> ModelingFlags
		{
			get
			{
				return this._modelingFlags;
			}
		}

		/// <summary>
		/// Gets a specified requested internal property value for this particular node.
		/// </summary>
		/// <param name="propertyName">Identifier of property being requested.</param>
		/// <returns>Value of property requested.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "SourceColumnID")
			{
				return this.SourceColumnID;
			}
			if (propertyName == "Usage")
			{
				return this.Usage;
			}
			if (propertyName == "ModelingFlags")
			{
				return this.ModelingFlags;
			}
			// Names not handled here, including inherited ones, are answered by the base.
			return base.GetPropertyValue(propertyName);
		}
		
		/// <summary>
		/// Notifies the required collection property has changed on this node.
		/// </summary>
		/// <param name="sender">Reference to node that is reporting the collection change. Represents the collection that has been changed.</param>
		/// <param name="propertyName">Name of collection property that has changed.</param>
		/// <param name="e">NotifyCollectionChangedEventArgs instance that defines the collection changes made.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (propertyName == "ModelingFlags")
			{
				// The local handler runs before the base notification, so item mappings are
				// already updated when the base is told.
				this._modelingFlags_CollectionChanged(sender, e);
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		/// <summary>
		/// Performs the property changed collection event.
		/// </summary>
		/// <param name="sender">Property changed sending object.</param>
		/// <param name="e">Property changed collection event arguments.</param>
		private void _modelingFlags_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace bring new items, and each must be an IFrameworkItem or the cast
			// throws. Remove, Move and Reset leave the items' mapping untouched.
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
			{
				foreach (object value in e.NewItems)
				{
					((IFrameworkItem)(value)).XmlMapping.PropertyName = "ModelingFlags";
				}
			}
			// Listeners on this node hear of the change before the external notification target
			// does.
			this.VulcanOnCollectionPropertyChanged("ModelingFlags", e);
			if ((PropertyChangeNotificationTarget != null))
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "ModelingFlags", e);
			}
		}
		
		/// <summary>
		/// Copies this node from a similar node type in another structure.
		/// </summary>
		/// <param name="frameworkItem">Framework item from where to copy this MiningModelColumn.</param>
		/// <param name="unboundReferences">Symbol reference dictionary to be used for name binding changes in subsequent pass.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Always throws. Duplicate and DuplicateInto are the copying path for this node.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
		/// <summary>
		/// Copies this node and it's children to specified node type.
		/// </summary>
		/// <param name="frameworkItem">Framework item from where to copy this MiningModelColumn.</param>
		/// <param name="unboundReferences">Symbol reference dictionary to be used for name binding changes in subsequent pass.</param>
		/// <param name="mergeBoundXObjects">Whether to merge bound XObjects as well as unbound XObjects.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		
		/// <summary>
		/// Emits the Biml markup for certain action on a specified node.
		/// </summary>
		/// <param name="action">Definition of change made to node in source language that requires outputting.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		/// <summary>
		/// Emits the Biml markup for an item of a specified collection property.
		/// </summary>
		/// <param name="propertyName">Name of collection property for which to emit item.</param>
		/// <param name="index">Index of item to be updated in given collection.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		/// <summary>
		/// Initializes child nodes for this node.
		/// </summary>
		private void InitializeAstNode()
		{
			this._modelingFlags = new VulcanCollection<DataMiningModelingFlag>();
			this._modelingFlags.ParentItem = this;
			this._modelingFlags.PropertyName = "ModelingFlags";
		}
		
		/// <summary>
		/// Gets an enumerable list of all child nodes defined by this node.
		/// </summary>
		/// <returns>An enumerable list of all child nodes defined by this node.</returns>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			VulcanCollection<IFrameworkItem> list = new VulcanCollection<IFrameworkItem>();
			list.AddRange(base.DefinedAstNodes());
			// Base nodes come first, then the flags in collection order.
			if ((this._modelingFlags != null))
			{
				foreach (IFrameworkItem item in this._modelingFlags)
				{
					list.Add(item);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Retrieves element name
		/// </summary>
		/// <returns>The element name for this object in the Biml schema.</returns>
		public override string GetSchemaLocalName()
		{
            // Under MiningModel.Columns the element is named Column. Everywhere else the base name
            // applies.
            if (this.XmlMapping.PropertyName == "Columns")
            {
                return "Column";
            }

			return base.GetSchemaLocalName();
		}
		
		
		/// <summary>
		/// Retrieve an enumerable list of all legal replacement marker variables available to this node.
		/// </summary>
		/// <returns>An enumerable list of scope boundaries.</returns>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> {this.ScopeBoundary};
		}

		/// <summary>
		/// Creates a duplicate of this node under its current parent.
		/// </summary>
		/// <returns>The newly duplicated node.</returns>
		public override IFrameworkItem Duplicate()
		{
			return this.Duplicate(this.ParentItem);
		}

		/// <summary>
		/// Creates a duplicate of this node under its current parent using the provided duplicate mapping.
		/// </summary>
		/// <param name="duplicateMapping">The symbol table to use for reference substitution during the duplication process.</param>
		/// <returns>The newly duplicated node.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}

		/// <summary>
		/// Creates a duplicate of a specified node type that is parented under a specified parent.
		/// </summary>
		/// <param name="parentItem">The parent node to attach the newly created duplicate.</param>
		/// <returns>The newly duplicated node with the specified parent node.</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem,IFrameworkItem>());
		}

		/// <summary>
		/// Creates a duplicate of this node under a specified parent using the provided duplicate mapping.
		/// </summary>
		/// <param name="parentItem">The parent node to attach the newly created duplicate.</param>
		/// <param name="duplicateMapping">The symbol table to use for reference substitution during the duplication process.</param>
		/// <returns>The newly duplicated node with the specified parent node.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			// This call must leave an entry for this node in duplicateMapping. The two lookups
			// that follow throw KeyNotFoundException otherwise.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <summary>
		/// Used to duplicate this structure into specified caller provided structure.
		/// </summary>
		/// <param name="targetItem">The target item to duplicate this node into.</param>
		/// <param name="duplicateMapping">The symbol table to use for reference substitution during the duplication process..</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// Throws for a null target or one that is not MiningModelColumn or derived from it.
			// The base copy has already run when this check is made.
			if (((targetItem == null) || (typeof(MiningModelColumn).IsAssignableFrom(targetItem.GetType()) == false)))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			MiningModelColumn miningModelColumnTarget = ((MiningModelColumn)(targetItem));
			miningModelColumnTarget.SourceColumnID = this.SourceColumnID;
			miningModelColumnTarget.Usage = this.Usage;
			// Each flag's duplicate must already be in duplicateMapping, or the indexer throws.
			// The duplicate is attached to the target before its own contents are copied into it.
			foreach (IFrameworkItem item in this.ModelingFlags)
			{
				IFrameworkItem child = duplicateMapping[item];
				miningModelColumnTarget.ModelingFlags.Add(((DataMiningModelingFlag)(child)));
				item.DuplicateInto(child, duplicateMapping);
			}
		}
		
		/// <summary>
		/// Creates an empty type of a specified node that can then be filled with existing node type property data.
		/// </summary>
		/// <param name="parentItem">The parent to attach this new node to.</param>
		/// <returns>A husked or empty node without any property information populated.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk keeps the source's XML property and element names, so the duplicate
			// serializes under the same element. Its values are filled in by DuplicateInto.
			return new MiningModelColumn(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
		}
		
		/// <summary>
		/// Gets the JSON representation of this specified node.
		/// </summary>
		/// <param name="builder">The resulting JSON representation of this node.</param>
		/// <param name="includeLeadingComma">Whether or not to include a leading comma.</param>
		/// <param name="includeGuid">Whether or not to include the element's id.</param>
		/// <param name="includeScopedName">Whether or not to include the name with the scope delimiters.</param>
		/// <param name="camelCaseNames">Whether or not to use camelCase for element names.</param>
		/// <param name="includeObjectType">Whether or not to include the object type.</param>
		/// <param name="includeDefaultValues">Whether or not to include properties with the default value.</param>
		/// <param name="includeNullValues">Whether or not to include properties with the null value.</param>
		/// <param name="includeEmptyCollections">Whether or not to include empty collections.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// A null SourceColumnID is written as JSON null only when includeNullValues is set.
			// Otherwise the property is left out.
			if (((this.SourceColumnID != null) 
						| includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma == true) ? "," : string.Empty), ((camelCaseNames == true) ? "sourceColumnID" : "SourceColumnID"), ((this.SourceColumnID == null) ? "null" : ("\"" + (this.SourceColumnID == null ? string.Empty : ((string)(this.SourceColumnID)).JsonEscape()) + "\"")));
				includeLeadingComma = true;
			}
			// Key is the default usage, so it is omitted unless includeDefaultValues is set.
			if (((this.Usage != MiningModelColumnUsage.Key) 
						| includeDefaultValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma == true) ? "," : string.Empty), ((camelCaseNames == true) ? "usage" : "Usage"), ("\"" + this.Usage.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
			// The array is written when non-empty or when empty collections are requested.
			// includeLeadingComma is set before the items so the property after the array gets its
			// separator.
			if ((includeEmptyCollections || (this.ModelingFlags.Count > 0)))
			{
				builder.AppendFormat("{0}\"{1}\": [", ((includeLeadingComma == true) ? "," : string.Empty), ((camelCaseNames == true) ? "modelingFlags" : "ModelingFlags"));
				builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.ModelingFlags);
				builder.AppendLine("]");
			}
		}

		/// <summary>
		/// Gets the specified reflection info from provided XML parse path.
		/// </summary>
		/// <param name="input">The XML parse path to locate the type within.</param>
		/// <returns>The property information pointing to provided XML parse path.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths are slash-separated. "Usage" resolves to the property and
			// "ModelingFlags/ModelingFlag" to the flag type. "ModelingFlags/ModelingFlag/Name"
			// hands "Name" on to DataMiningModelingFlag. A null input throws here.
			int slashPos = input.IndexOf("/", StringComparison.Ordinal);
			if ((slashPos < 0))
			{
				if (input == "SourceColumnID")
				{
                    return typeof(MiningModelColumn).GetProperty("SourceColumnID") as System.Reflection.ICustomAttributeProvider;
				}
				if (input == "Usage")
				{
                    return typeof(MiningModelColumn).GetProperty("Usage") as System.Reflection.ICustomAttributeProvider;
				}
				if (input == "ModelingFlags")
				{
                    return typeof(MiningModelColumn).GetProperty("ModelingFlags") as System.Reflection.ICustomAttributeProvider;
				}
				return NamedItem.GetReflectionInfoFromXmlParsePath(input);
			}
			else
			{
				string firstNamespace = input.Substring(0, slashPos);
				string remainingXPath = input.Substring((slashPos + 1));
				if (firstNamespace == "ModelingFlags")
				{
					int newSlashPos = remainingXPath.IndexOf("/", StringComparison.Ordinal);
					if ((newSlashPos < 0))
					{
						if (remainingXPath == "ModelingFlag")
						{
							return typeof(DataMiningModelingFlag);
						}
					}
					else
					{
						firstNamespace = remainingXPath.Substring(0, newSlashPos);
						remainingXPath = remainingXPath.Substring((newSlashPos + 1));
						if (firstNamespace == "ModelingFlag")
						{
							return DataMiningModelingFlag.GetReflectionInfoFromXmlParsePath(remainingXPath);
						}
					}
				}
				// Anything not matched above falls back to NamedItem with the full, unsplit path.
				return NamedItem.GetReflectionInfoFromXmlParsePath(input);
			}
		}
		
		/// <summary>
		/// Gets the potential parent node property information for this specified node type.
		/// </summary>
		/// <returns>Potential parent node property information for this specified node type.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// MiningModel.Columns is the only parent property reported for this type.
			return new List<PropertyInfo> { typeof(MiningModel).GetProperty("Columns")};		}
		
		/// <summary>
		/// Determines whether a specified structures equal this node and its children.
		/// </summary>
		/// <param name="value">The node to compare with this instance.</param>
		/// <returns>Value indicating whether the specified structures are equal.</returns>
		public override bool StructureEquals(object value)
		{
			MiningModelColumn typedValue = value as MiningModelColumn;
			if ((typedValue == null))
			{
				return false;
			}
			return this.StructureEquals(typedValue);
		}
					
		/// <summary>
		/// Determines whether a specified structures equal this node and its children.
		/// </summary>
		/// <param name="value">The node to compare with this instance.</param>
		/// <returns>Value indicating whether the specified structures are equal.</returns>
		private bool StructureEquals(MiningModelColumn value)
		{
			if (base.StructureEquals(value) == false)
			{
				return false;
			}
			// The string operator compares by value, and null equals only null.
			if ((this.SourceColumnID != value.SourceColumnID))
			{
				return false;
			}
			if ((this.Usage != value.Usage))
			{
				return false;
			}
			// Flags are compared by position, so the same flags in a different order are not
			// equal.
			if ((this.ModelingFlags.Count != value.ModelingFlags.Count))
			{
				return false;
			}
			for (int index = 0; (index < this.ModelingFlags.Count); index = (index + 1))
			{
				// Flags that are the same reference pass without a deep comparison. A null entry
				// on this side against a different entry fails.
				if ((this.ModelingFlags[index] != value.ModelingFlags[index]))
				{
					if (((this.ModelingFlags[index] == null) 
								|| (this.ModelingFlags[index].StructureEquals(value.ModelingFlags[index]) == false)))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Friendly type name.
		/// </summary>
		public new static string FriendlyTypeNameStatic
		{
			get
			{
				return "MiningModelColumn";
			}
		}
				
		/// <summary>
		/// Gets the friendly name of this instance type.
		/// </summary>
		/// <value>The name of the type in a friendly readable format.</value>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return MiningModelColumn.FriendlyTypeNameStatic;
			}
		}

		/// <summary>
		/// Returns an enumerable collection of all items referenced by actually defined successor nodes.
		/// </summary>
		/// <returns>An enumerable collection of all items referenced by actually defined successor nodes.</returns>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			// Base references come first, then those of each flag in collection order.
			items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (DataMiningModelingFlag modelingFlag in this.ModelingFlags)
			{
				items.AddRange(modelingFlag.GetAllItemsReferencedByDefinedSuccessors());
			}
			return items;
		}


		/// <summary>
		/// Processes a child XML fragment passed to the MiningModelColumn.
		/// </summary>
		/// <param name="child">Reference to the child XML node object being parsed.</param>
		/// <param name="context">The parser context for the parsing.</param>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == XName.Get("ModelingFlags", context.LanguageSettings.DefaultXmlNamespace))
			{
				int i = 0;
				foreach (XElement item in child.Elements())
				{
					if ((item.Name == XName.Get("ModelingFlag", context.LanguageSettings.DefaultXmlNamespace)))
					{
						DataMiningModelingFlag parsedItem = new DataMiningModelingFlag(this);
						parsedItem.BimlFile = context.BimlFile;
                        // The index counts only ModelingFlag elements. Other elements inside
                        // ModelingFlags are skipped and use no index, so for Flag, Other, Flag the
                        // two flags get indexes 0 and 1.
                        parsedItem.XmlMapping.Index = i++;
                        parsedItem.XmlMapping.PropertyName = "ModelingFlags";
                        parsedItem.XmlMapping.FlowFile = context.BimlFile;
						parsedItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						ParserContext genericSubContext = context.CreateSubContext(item, parsedItem);
						// The flag is fully parsed before it is added, so the collection-change
						// handling triggered by Add sees a populated item.
						parsedItem.ParseInto(genericSubContext);
						// Adding raises the collection change, which sets XmlMapping.PropertyName
						// on the item again and notifies listeners.
						this.ModelingFlags.Add(parsedItem);
					}
				}
				// Returning here keeps the ModelingFlags wrapper element from also reaching the
				// base parser.
				return;
			}
			if (child.Name == XName.Get("SourceColumnID", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Converting an XElement to string yields its text. An empty element therefore
				// gives an empty string, not null, and is written back out as an empty element
				// later.
				this.SourceColumnID = ((string)(child));
				child.AddAnnotation(this);
				child.AddAnnotation("SourceColumnID");
				return;
			}
			if (child.Name == XName.Get("Usage", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					// Parsing ignores case, so "predict" binds the same as "Predict". Text that
					// names no member throws here and is swallowed below, which leaves Usage at
					// the value it already held.
					MiningModelColumnUsage childEnumValue = ((MiningModelColumnUsage)(Enum.Parse(typeof(MiningModelColumnUsage), child.Value, true)));
					this.Usage = childEnumValue;
				}
				catch (Exception)
				{
				}
				// The element is annotated even when its text failed to parse, so it is still
				// recorded as bound to this node and to the Usage property.
				child.AddAnnotation(this);
				child.AddAnnotation("Usage");
				return;
			}
			base.ParseChild(child, context);
		}
		
		public static string SourceColumnIDDefaultValue
		{
			get
			{
                return null;
			}
		}
		public static MiningModelColumnUsage UsageDefaultValue
		{
			get
			{
				return MiningModelColumnUsage.Key;
			}
		}
		/// <summary>
		/// Gets the default value for the property name.
		/// </summary>
		/// <param name="propertyName">The name of the property to retrieve the default value for.</param>
		/// <returns>The default value.</returns>
		public static object GetDefaultValue(string propertyName)
		{
			if ((propertyName == "SourceColumnID"))
			{
				return MiningModelColumn.SourceColumnIDDefaultValue;
			}
			if ((propertyName == "Usage"))
			{
				return MiningModelColumn.UsageDefaultValue;
			}
			return NamedItem.GetDefaultValue(propertyName);
		}
		
		/// <summary>
		/// Gets the default value for the property name.
		/// </summary>
		/// <typeparam name="T">Type of object being requested.</typeparam>
		/// <param name="propertyName">The name of the property to retrieve the default value for.</param>
		/// <returns>The default value.</returns>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			// T must match the property's type. Unboxing a null default, such as the one for
			// SourceColumnID, into a value type throws.
			return ((T)(MiningModelColumn.GetDefaultValue(propertyName)));
		}

		/// <summary>
		/// Gets the native Biml fragment for this specified node.
		/// </summary>
		/// <param name="builder">The resulting native Biml fragment for this node.</param>
		/// <param name="indentCount">The number of tab indentations to use when creating a representation of this node.</param>
		/// <param name="includeDefaultNamespace">Determines whether to include the default namespace.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{

			string localName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", localName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			if ((this.HasAnyBimlChildNodes() == false))
			{
				builder.AppendLine(" />");
				return;
			}
			else
			{
				builder.AppendLine(">");
				this.GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", localName);
				return;
			}
		}
		
		/// <summary>
		/// Gets the Biml markup for all of the child nodes that belong to this specified node.
		/// </summary>
		/// <param name="builder">The resulting string with the Biml markup of the child nodes for this node.</param>
		/// <param name="indentCount">The number of tab indentations to use when creating a representation of this node.</param>
		/// <returns>Whether Biml markup was appended as a child for this node.</returns>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			bool markupAppended = base.GetBimlChildFragment(builder, indentCount);
			// The wrapper element is written only when at least one flag exists, so an empty
			// collection leaves nothing in the markup.
			if ((this.ModelingFlags.Count > 0))
			{
				markupAppended = true;
				builder.AppendLine(indentCount, "<ModelingFlags>");
				foreach (DataMiningModelingFlag item in this.ModelingFlags)
				{
					item.GetBimlFragment(builder, (indentCount + 1), false);
				}
				builder.AppendLine(indentCount, "</ModelingFlags>");
			}
			markupAppended = true;
			// A null SourceColumnID is omitted, while an empty string still produces an empty
			// element. The text is escaped so characters such as < and & survive.
			if ((this.SourceColumnID != null))
			{
				builder.AppendLine(indentCount, "<SourceColumnID>{0}</SourceColumnID>", UnencodedXml.EscapeXmlText(((this.SourceColumnID == null) ? string.Empty : this.SourceColumnID.ToString())));
			}
			// Key is the default usage and is never written as an element. The same default
			// appears in UsageDefaultValue, the JSON check and HasAnyBimlChildNodes, and all four
			// must change together.
			if ((this.Usage != MiningModelColumnUsage.Key))
			{
				builder.AppendLine(indentCount, "<Usage>{0}</Usage>", UnencodedXml.EscapeXmlText(this.Usage.ToString()));
			}
			return markupAppended;
		}
		
		/// <summary>
		/// Determines whether this node type has any child nodes that must be rendered as Biml child elements.
		/// </summary>
		/// <returns>Value indicating whether this node has any child nodes that must be rendered as Biml child elements.</returns>
		protected override bool HasAnyBimlChildNodes()
		{
			// This must be true exactly when GetBimlChildFragment or the base would write
			// something. Otherwise GetBimlFragment either self-closes and drops children, or
			// writes an empty open and close pair.
			return (((this.ModelingFlags.Count > 0) 
						|| ((this.SourceColumnID != null) 
						|| (this.Usage != MiningModelColumnUsage.Key)
						|| base.HasAnyBimlChildNodes())));
		}
	}
	#endregion
}
