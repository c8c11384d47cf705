#pragma warning disable 1591

namespace Ixvatro.Biml.SsasEmitter.Model
{
	#region Class: HierarchyLevel
	
	public class HierarchyLevel : NamedItem
	{
		#region Constructors

		/// <summary>
		/// The base constructor runs first. InitializeAstNode then creates the translations
		/// collection and sets the HideMemberIf default.
		/// </summary>
		public HierarchyLevel(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
			: base(parentItem)
		{
			
				InitializeAstNode();
		}

		#endregion

		#region Properties

		private string _sourceAttributeID;
		private bool _isSourceAttributeIDExplicitlySet;
		private int _countSetSourceAttributeID = 0;
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("SourceAttributeID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
		public string SourceAttributeID
		{
			get { return _sourceAttributeID; }
			// A write is silently dropped when the node is read-only, unless
			// OverrideReadOnlyFrameworkItems is on. Every accepted write bumps the counter, even
			// one that repeats the current value.
			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetSourceAttributeID++;
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// With change events disabled, the field is always overwritten, but only a
						// differing value marks it as explicitly set. Writing the same value twice
						// leaves the flag unchanged.
						if (_sourceAttributeID != value)
						{
							_isSourceAttributeIDExplicitlySet = true;
						}
						_sourceAttributeID = value;
					}
					else
					{
						// An equal value does nothing here: no flag, no event. The old value is
						// captured before the overwrite so the event carries both old and new.
						if (_sourceAttributeID != value)
						{
							var oldValue = _sourceAttributeID;
							_sourceAttributeID = value;
							_isSourceAttributeIDExplicitlySet = true;
							VulcanOnPropertyChanged("SourceAttributeID", oldValue, _sourceAttributeID);
							var propertyChangeNotificationTarget = PropertyChangeNotificationTarget;
							if (propertyChangeNotificationTarget != null)
							{
								propertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SourceAttributeID"));
							}
						}
					}
				}
			}
		}

		private Ixvatro.Utility.Collections.VulcanCollection<Translation> _translations;
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Translation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, true)]
		public Ixvatro.Utility.Collections.VulcanCollection<Translation> Translations
		{
			get { return _translations; }
		}

		private HierarchyLevelHideMemberIf _hideMemberIf;
		private bool _isHideMemberIfExplicitlySet;
		private int _countSetHideMemberIf = 0;
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("HideMemberIf", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
		public HierarchyLevelHideMemberIf HideMemberIf
		{
			get { return _hideMemberIf; }
			set
			{
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetHideMemberIf++;
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// Same rule as SourceAttributeID. Writing Never onto a fresh node leaves
						// the explicitly-set flag false, because the value does not differ.
						if (_hideMemberIf != value)
						{
							_isHideMemberIfExplicitlySet = true;
						}
						_hideMemberIf = value;
					}
					else
					{
						if (_hideMemberIf != value)
						{
							var oldValue = _hideMemberIf;
							_hideMemberIf = value;
							_isHideMemberIfExplicitlySet = true;
							VulcanOnPropertyChanged("HideMemberIf", oldValue, _hideMemberIf);
							var propertyChangeNotificationTarget = PropertyChangeNotificationTarget;
							if (propertyChangeNotificationTarget != null)
							{
								propertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HideMemberIf"));
							}
						}
					}
				}
			}
		}

		#endregion

		#region AST Overrides

		/// <summary>
		/// Returns the value of the given AST property. Can be overridden by AST code generation to permit
		/// access to property values by name (important for the proper functioning of the 
		/// INotifyable infrastructure).
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>The property value.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			
			switch (propertyName)
			{
				case "SourceAttributeID": return SourceAttributeID;
				case "Translations": return Translations;
				case "HideMemberIf": return HideMemberIf;
			}
			
			return base.GetPropertyValue(propertyName);
		}

		/// <summary>
		/// Notifies the node of a change to a collection property.
		/// </summary>
		/// <param name="sender">The "sender" object of the change notification.</param>
		/// <param name="propertyName">The name of the collection property.</param>
		/// <param name="e">The collection change notification event argument.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			
			// First determine which collection changed an act on that change.
			switch (propertyName)
			{
				case "Translations": _translations_CollectionChanged(sender, e); break;
			}

			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		private void _translations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace carry NewItems. Each new item is retagged so its XML mapping
			// names this collection. Remove and Reset go straight to the notifications.
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
			{
				foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem item in e.NewItems)
				{
					item.XmlMapping.PropertyName = "Translations";
				}
			}

			VulcanOnCollectionPropertyChanged("Translations", e);
			var propertyChangeNotificationTarget = PropertyChangeNotificationTarget;
			if (propertyChangeNotificationTarget != null)
			{
				propertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
			}
		}
		
		/// <summary>
		/// Replaces the property values on the current instance with the property
		/// values of another instance of the same type. The "Replace" value for "XmlMergeStyle"
		/// of the current instance's "XmlMapping" will determine whether the properties from 
		/// the provided instance will be merged in or will entirely replace, respectively, 
		/// the properties on this instance.
		/// </summary>
		/// <param name="frameworkItem">The AstNode instance from which to merge 
		/// property values onto this instance.</param>
		/// <param name="unboundReferences">A container with references that will
		/// be updated in cases where certain properties are merged into this object.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Always throws, because this language does not support copying. MergeFrom and the
			// incremental emit methods below behave the same way.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
		/// <summary>
		/// Merges the property values from another instance of the same type into
		/// the current instance. The "Merge" value for "XmlMergeStyle"
		/// of the merged instance's "XmlMapping" will determine whether the properties from 
		/// the provided instance will be merged in or will entirely replace, respectively, 
		/// the properties on this instance.
		/// </summary>
		/// <param name="frameworkItem">The AstNode instance from which to merge 
		/// property values onto this instance.</param>
		/// <param name="unboundReferences">A container with references that will
		/// be updated in cases where certain properties are merged into this object.</param>
		/// <param name="mergeBoundXObjects">If set to <code>true</code> bound collections from within 
		/// the provided node to include in the merged result.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// Updates an element within the XmlSource tree with the new value of the designated Biml property.
		/// </summary>
		/// <param name="action">The action that governs what XElement within the XmlSource is to be updated with what values.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		/// <summary>
		/// Updates an element within the XmlSource tree with the new value of the designated Biml property and hierarchy indexer.
		/// </summary>
		/// <param name="propertyName">The Biml property of the AST node for which to update the XmlSource tree with the corresponding XElement value.</param>
		/// <param name="index">The index of where this AST node resides within its parent AST node.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		/// <summary>
		/// Initializes this ast node.
		/// </summary>
		private void InitializeAstNode()
		{
			// The collection knows its owner and property name so that its change notifications
			// route back to this node as "Translations".
			_translations = new Ixvatro.Utility.Collections.VulcanCollection<Translation>() { ParentItem = this, PropertyName = "Translations" };
			// Assigned to the field rather than through the setter, so the default neither marks
			// HideMemberIf as explicitly set nor raises a change event.
			_hideMemberIf = HierarchyLevelHideMemberIf.Never;
		}
		
		/// <summary>
		/// Defines AST nodes that are lexically owned by an instance of this type.
		/// </summary>
		/// <returns>A collection of owned definitions.</returns>
		public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
		{
			Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> definedAstNodes = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			
			// Base definitions come first, then translations in collection order.
			definedAstNodes.AddRange(base.DefinedAstNodes());
			
			if (_translations != null)
			{
				foreach (Translation definedAstNode in _translations)
				{
					definedAstNodes.Add(definedAstNode);
				}
			}

			return definedAstNodes;
		}

		/// <summary>
		/// Returns the schema-declared name for this type, including any degeneracies based upon 
		/// the Biml XML Mapping settings.
		/// </summary>
		/// <returns>The schema-declared name.</returns>
		public override string GetSchemaLocalName()
		{
				// Under a Hierarchy's Levels collection the element is written as "Level".
				// Anywhere else the base name is used. This matches GetPotentialParentProperties.
				if (XmlMapping.PropertyName == "Levels") return "Level";

				return base.GetSchemaLocalName();
		}
		
		/// <summary>
		/// Returns a list of logical boundaries that will not permit any names within
		/// the boundary to be bound to any parent of the boundary.
		/// </summary>
		/// <returns>An enumerable of logical boundaries.</returns>
		public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			// Names bound inside this level cannot be resolved from its parents.
			return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { ScopeBoundary };
		}

		/// <summary>
		/// Returns a duplicate of this AST member with replicated parent and children members.
		/// </summary>
		/// <returns>The duplicate.</returns>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
		{
			return Duplicate(ParentItem);
		}

		/// <summary>
		/// Returns a duplicate of this AST member with replicated parent and children members.
		/// </summary>
		/// <param name="duplicateMapping">The duplicate mapping.</param>
		/// <returns>The duplicate.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		/// <summary>
		/// Returns a duplicate of this AST member with replicated parent and children members.
		/// </summary>
		/// <param name="parentItem">The parent item to use for the duplicate.</param>
		/// <returns>The duplicate.</returns>
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// A fresh mapping per call, so each duplicate of this node is independent of earlier
			// ones.
			return Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
		}

		/// <summary>
		/// Returns a duplicate of this AST member with replicated parent and children members.
		/// </summary>
		/// <param name="parentItem">The parent item to use for the duplicate.</param>
		/// <param name="duplicateMapping">The duplicate mapping.</param>
		/// <returns>The duplicate.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// This call is expected to fill duplicateMapping, including an entry for this node and
			// for each Translation. Both lookups below would throw KeyNotFoundException without
			// those entries.
			Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		/// <summary>
		/// Duplicates this AST member into the provided target.
		/// </summary>
		/// <param name="targetItem">The target object to copy this instance to.</param>
		/// <param name="duplicateMapping">The duplicate mapping.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// The base copy runs before the type check, so a target of the wrong type may already
			// have been partly written when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);

			if (targetItem == null || !typeof(HierarchyLevel).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}

			HierarchyLevel targetNode = (HierarchyLevel)targetItem;

			targetNode.SourceAttributeID = SourceAttributeID;

			foreach (Translation collectionItem in Translations)
			{
				// Each translation's duplicate must already be in the mapping. It is attached to
				// the target before its own properties are copied into it.
				Ixvatro.Flow.FlowFramework.Model.IFrameworkItem newCollectionItem = duplicateMapping[collectionItem];

				targetNode.Translations.Add((Translation)newCollectionItem);

				collectionItem.DuplicateInto(newCollectionItem, duplicateMapping);
			}

			targetNode.HideMemberIf = HideMemberIf;

		}

		/// <summary>
		/// Creates a duplicate of this AST member without child members.
		/// </summary>
		/// <param name="parentItem">The parent item.</param>
		/// <returns>The husk.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// The husk keeps the property name and element name, so GetSchemaLocalName still
			// yields "Level" under a Hierarchy, but no children or values are copied.
			return new HierarchyLevel(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}
		
		/// <summary>
		/// Emits a JSON representation of an AST node.
		/// </summary>
		/// <param name="builder">The builder to write the fragment to.</param>
		/// <param name="includeLeadingComma">If set to <code>true</code> include a leading comma prior to output.</param>	
		/// <param name="includeGuid">Include GUIDs.</param>
		/// <param name="includeScopedName">Include scoped names.</param>
		/// <param name="camelCaseNames">Emit in camel case.</param>
		/// <param name="includeObjectType">Include object type information in the output.</param>
		/// <param name="includeDefaultValues">If set to <code>true</code> include explicitly defined default values.</param>
		/// <param name="includeNullValues">If set to <code>true</code> include explicitly defined null values.</param>
		/// <param name="includeEmptyCollections">If set to <code>true</code> include explicitly empty collections.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
				base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections); 
				
				// includeLeadingComma is shared by reference across all properties. It is set to
				// true after each written property so the next one is preceded by a comma.
				if (SourceAttributeID != null || includeNullValues)
				{
					builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "sourceAttributeID" : "SourceAttributeID"), (SourceAttributeID == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(SourceAttributeID.ToString()) + "\""));
					includeLeadingComma = true; 
				}
				
				if (includeEmptyCollections || Translations.Count > 0)
				{
					builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "translations": "Translations"));
					builder.AppendLine();
					includeLeadingComma = true; 
					// The list is started with no leading comma so its first element is not
					// preceded by one.
					Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
					builder.AppendLine("]");
				}

				// Never is the default, so it is written only when default values are requested.
				if (HideMemberIf != HierarchyLevelHideMemberIf.Never || includeDefaultValues)
				{
					builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, (camelCaseNames ? "hideMemberIf" : "HideMemberIf"), ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(HideMemberIf.ToString()) + "\""));
					includeLeadingComma = true; 
				}
				
		}

		/// <summary>
		/// Returns a System.Reflection.ICustomAttributeProvider object for a given XmlMapping ParentProperty() string.
		/// </summary>
		/// <param name="input">The XmlMapping PropertyName string.</param>
		/// <returns>The corresponding ICustomAttributeProvider.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths are split on "/". For example, "Translations/Translation/Name" hands "Name" to
			// Translation, and "Translations/Translation" returns the Translation type itself.
			// Anything unmatched falls through to NamedItem. A null input throws at IndexOf.
			int firstDelimeterIndex = input.IndexOf("/", System.StringComparison.Ordinal);
			
			if (firstDelimeterIndex < 0)
			{
				switch (input)
				{
					case "SourceAttributeID": return typeof(HierarchyLevel).GetProperty("SourceAttributeID");
					case "Translations": return typeof(HierarchyLevel).GetProperty("Translations");
					case "HideMemberIf": return typeof(HierarchyLevel).GetProperty("HideMemberIf");
				}
			}
			else
			{
				string currentSegment = input.Substring(0, firstDelimeterIndex);
				string remainingSegment = input.Substring(firstDelimeterIndex + 1);

				switch (currentSegment)
				{
					case "Translations": 
					{
						int secondDelimeterIndex = remainingSegment.IndexOf("/", System.StringComparison.Ordinal);

						if (secondDelimeterIndex < 0)
						{
							if (remainingSegment == "Translation") return typeof(Translation);
						}
						else
						{
							currentSegment = remainingSegment.Substring(0, secondDelimeterIndex); 
							remainingSegment = remainingSegment.Substring(secondDelimeterIndex + 1);

							switch (currentSegment)
							{
								case "Translation": return Translation.GetReflectionInfoFromXmlParsePath(remainingSegment);
							}
						}
					}
					break;
				}
			}

			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// Returns a list of potential parent properties that may accept this type of AST element.
		/// </summary>
		/// <returns>An enumerable of potential parent properties.</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// Hierarchy.Levels is the only property that accepts this element.
			return new System.Collections.Generic.List<System.Reflection.PropertyInfo>() { typeof(Hierarchy).GetProperty("Levels") };
		}

		/// <summary>
		/// Checks if this instance is structurally equivalent to provided instance.
		/// </summary>
		/// <param name="value">The instance to compare structural equivalency with.</param>
		/// <returns>True if structurally equivalent.</returns>
		public override bool StructureEquals(object value)
		{
			// ReSharper disable once MergeConditionalExpression
			HierarchyLevel valueAsType = value == null ? null : value as HierarchyLevel;

			if (valueAsType == null)
				return false;
			else
				return this.StructureEquals(valueAsType);
		}
		
		/// <summary>
		/// Checks if this instance is structurally equivalent to provided instance.
		/// </summary>
		/// <param name="value">The instance to compare structural equivalency with.</param>
		/// <returns>True if structurally equivalent.</returns>
		private bool StructureEquals(HierarchyLevel value)
		{
			if (!base.StructureEquals(value))
				return false;

			if (this.SourceAttributeID != value.SourceAttributeID)
				return false;
		
			if (this.Translations.Count != value.Translations.Count)
				return false;

			for(int index = 0; index < this.Translations.Count; index++)
			{
				// Equal references, including two nulls, match without a deeper check. A null on
				// this side against a non-null on the other is unequal. Order matters, so the same
				// translations in a different order compare unequal.
				if (this.Translations[index] != value.Translations[index])
				{
					if (this.Translations[index] == null || !this.Translations[index].StructureEquals(value.Translations[index]))
						return false;				
				}
			}

			if (!this.HideMemberIf.Equals(value.HideMemberIf))
				return false;

			return true;
		}

		#endregion

		#region IAstFriendlyName Implementation
		
		/// <summary>
		/// Returns a user-friendly description of this AST element type.
		/// </summary>
		/// <value>The friendly name of the type.</value>
		public new static string FriendlyTypeNameStatic
		{
			get
			{
				return "HierarchyLevel";
			}
		}
		
		/// <summary>
		/// Returns a user-friendly description of this AST element type.
		/// </summary>
		/// <value>The friendly name of the type.</value>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public override string FriendlyTypeName
		{
			get { return FriendlyTypeNameStatic; }
		}
		
		#endregion

		#region INameReferenceable Implementation

		/// <summary>
		/// Returns the collection of all referenceable items used in the current definition and its dependents.
		/// </summary>
		/// <returns>A collection of referenceable items that contain triplets of child item, relative property path and referenceable item.</returns>
		public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> innerReference = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();

			// Base references come first, then each translation's references in collection order.
			innerReference.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

			foreach(var collectionItem in Translations)
			{
				innerReference.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
			}
		
			return innerReference;
		}

		#endregion
		
		#region IAstXmlNode Implementation

		/// <summary>
		/// Parses a provided child element and performs the appropriate conversion into 
		/// the appropriate AST member or property assignment.
		/// </summary>
		/// <param name="child">An XElement ValueToken representing the STree element name, value and child tokens.</param>
		/// <param name="context">Overall parser settings and state.</param>
		protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			if (child.Name == System.Xml.Linq.XName.Get("HideMemberIf", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
			    {
					// The parse ignores case and the catch swallows any failure. An unrecognised
					// value leaves HideMemberIf at its previous value, which is Never on a fresh
					// node. The annotations below are added either way.
					HierarchyLevelHideMemberIf translatedValue = (HierarchyLevelHideMemberIf)System.Enum.Parse(typeof(HierarchyLevelHideMemberIf), child.Value, true);
					this.HideMemberIf = translatedValue;
				}
				catch(System.Exception)
				{
				}
				child.AddAnnotation(this);
				child.AddAnnotation("HideMemberIf");
			}
			else if (child.Name == System.Xml.Linq.XName.Get("SourceAttributeID", context.LanguageSettings.DefaultXmlNamespace))
			{
				this.SourceAttributeID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("SourceAttributeID");
			}
			else if (child.Name == System.Xml.Linq.XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Only elements named Translation are kept, and the index counts only those. For
				// children Translation, Other, Translation the indexes are 0 and 1.
				int index = 0;
				// This field is a collection so process each child directly, separately and not by recursion.
				foreach (System.Xml.Linq.XElement xChild in child.Elements())
				{
					if (xChild.Name == System.Xml.Linq.XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
					{
						// Parent, file and mapping are set before ParseInto so the child parses
						// with its context in place. It joins the collection only after it has
						// been parsed.
						Translation astChild = new Translation(this);
						astChild.BimlFile = context.BimlFile;
						astChild.XmlMapping.Index = index++;
						astChild.XmlMapping.PropertyName = "Translations";
						astChild.XmlMapping.FlowFile = context.BimlFile;
						astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						Ixvatro.Flow.FlowFramework.Engine.ParserContext childContext = context.CreateSubContext(xChild, astChild);
						astChild.ParseInto(childContext);
						this.Translations.Add(astChild);
					}
				}
			}
			else
			{
				base.ParseChild(child, context);
			}
		}

		#endregion

		#region AST Default Values

		public static string SourceAttributeIDDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static HierarchyLevelHideMemberIf HideMemberIfDefaultValue
		{
			get
			{
				return HierarchyLevelHideMemberIf.Never;
			}
		}
		
		public static object GetDefaultValue(string propertyName)
		{
			switch (propertyName)
			{
				case "SourceAttributeID": return SourceAttributeIDDefaultValue;
				case "HideMemberIf": return HideMemberIfDefaultValue;
			}

			// Names not declared here are resolved by NamedItem.
			return NamedItem.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// Unboxes the untyped default. Asking for a value type on a property whose default is
			// null, such as SourceAttributeID, throws.
			return (T)HierarchyLevel.GetDefaultValue(propertyName);
		}
		
		#endregion

		#region IBimlFragment Implementation
		
		/// <summary>
		/// Generates native Biml representing this AST node.
		/// </summary>
		/// <param name="builder">Buffer in which Biml should be written.</param>
		/// <param name="indentCount">Number of indentations to apply prior to writing.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string elementName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);
			
			// Finish emitting attributes for the open tag.
			this.GetBimlAttributeFragment(builder);

			// The namespace attribute goes after the other attributes and only when requested.
			// Translation children are emitted with false, so only the outermost element carries
			// it.
			if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

			// A node with no child content is written as a single self-closing tag.
			if (!this.HasAnyBimlChildNodes())
			{
				// If there are no children of this node then just open and close the tag together and return.
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");

				this.GetBimlChildFragment(builder, indentCount + 1);

				builder.AppendLine(indentCount, "</{0}>", elementName);
			}
		}
		
		/// <summary>
		/// Generates native Biml for all AST-defined child properties and child AST nodes of this node.
		/// </summary>
		/// <param name="builder">Buffer in which Biml should be written.</param>
		/// <param name="indentCount">Number of indentations to apply prior to writing.</param>
		/// <returns>True if any child Biml was emitted, false if no Biml was emitted because there were no children.</returns>
		protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
		{
			bool hasChildNodes = base.GetBimlChildFragment(builder, indentCount);
			// Generate any AST path child properties here.
			
				
				if (Translations.Count > 0)
				{
					hasChildNodes = true;
					// The wrapper element is written only when there is at least one translation.
					// An empty collection leaves no trace in the output.
					builder.AppendLine(indentCount, "<Translations>");
					foreach (var collectionItem in Translations) collectionItem.GetBimlFragment(builder, indentCount + 1, false);
					builder.AppendLine(indentCount, "</Translations>");
				}
					
				hasChildNodes = true;
				// SourceAttributeID is written only when non-null, and its text is XML-escaped.
				if (SourceAttributeID != null) builder.AppendLine(indentCount, "<SourceAttributeID>{0}</SourceAttributeID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(SourceAttributeID == null ? string.Empty : SourceAttributeID.ToString()));
				// Never is the default and is omitted from the Biml output.
				if (HideMemberIf != HierarchyLevelHideMemberIf.Never) builder.AppendLine(indentCount, "<HideMemberIf>{0}</HideMemberIf>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(HideMemberIf.ToString()));
			

			return hasChildNodes;
		}
		
		/// <summary>
		/// Checks if this instance has any child nodes that should be serialized by Biml.
		/// </summary>
		/// <returns>True if any child nodes exist, otherwise false.</returns>
		protected override bool HasAnyBimlChildNodes()
		{
				// Collection and SourceAttributeID are checked first, and the base is consulted
				// only when neither is present.
				if (this.Translations.Count > 0) return true;
				if (SourceAttributeID != null) return true;
			
			return base.HasAnyBimlChildNodes();
		}
		
		#endregion
	}
	
	#endregion
}
