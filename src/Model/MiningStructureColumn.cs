using Ixvatro.Biml.SsasEmitter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Common;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public class MiningStructureColumn : NamedItem
    {
		private DataMiningType _miningColumnType;
		private bool _isMiningColumnTypeExplicitlySet;
		private int _countSetMiningColumnType;
		private DataMiningContent _content;
		private bool _isContentExplicitlySet;
		private int _countSetContent;
		private DataMiningDiscretizationMethod _discretizationMethod;
		private bool _isDiscretizationMethodExplicitlySet;
		private int _countSetDiscretizationMethod;
		private int _discretizationBucketCount;
		private bool _isDiscretizationBucketCountExplicitlySet;
		private int _countSetDiscretizationBucketCount;
		private VulcanCollection<ColumnSource> _keyColumns;
		private XsiDataMiningColumnBindingType _xsiDataMiningColumnBindingType;
		private bool _isXsiDataMiningColumnBindingTypeExplicitlySet;
		private int _countSetXsiDataMiningColumnBindingType;
		private bool _isKey;
		private bool _isIsKeyExplicitlySet;
		private int _countSetIsKey;
		private DataMiningDistribution _distribution;
		private bool _isDistributionExplicitlySet;
		private int _countSetDistribution;
		private VulcanCollection<DataMiningModelingFlag> _modelingFlags;
		private VulcanCollection<DataMiningClassifiedColumn> _classifiedColumns;
		private ColumnSource _nameColumn;
        private bool _isInBrokenLiveBimlScript;

        /// <summary> Creates and initializes a new instance of MiningStructureColumn. </summary>
        public MiningStructureColumn(IFrameworkItem parentItem)
            : base(parentItem)
        {
			// The collections must exist before any parsing, copying or emission touches them.
			InitializeAstNode();
        }
		
		/// <summary> The type of this content column. </summary>
		[AstXNameBinding("Type", PropertyRole.Input, SchemaType.Element, false)]
		public DataMiningType MiningColumnType 
		{
 			get
            {
                return _miningColumnType;
            }
            
			set
            {
                // Writes to a read-only node are dropped unless OverrideReadOnlyFrameworkItems is
                // set globally.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Every accepted write is counted, including one that stores the current
                    // value.
                    _countSetMiningColumnType++;
                    // With change events disabled the value is stored with no notification. The
                    // explicit-set flag is still raised only when the value differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_miningColumnType != value)
                            _isMiningColumnTypeExplicitlySet = true;
                            
                        _miningColumnType = value;
                        return;
                    }
                    
                    // Assigning the current value again raises no event and leaves the
                    // explicit-set flag as it was.
                    if (_miningColumnType != value)
                    {
                        var original = _miningColumnType;
						
					    _miningColumnType = value;
                        _isMiningColumnTypeExplicitlySet = true;
						
						// The field is updated before notification, so handlers read the new
						// value.
						VulcanOnPropertyChanged("MiningColumnType", original, _miningColumnType);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MiningColumnType"));
						}
                    }
                }
            }
        }

		/// <summary> If the content is either 'Discrete' or 'Discretized,' the Usage property can be set. </summary>
		[AstXNameBinding("Content", PropertyRole.Input, SchemaType.Element, false)]
		public DataMiningContent Content 
		{
 			get
            {
                return _content;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetContent++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_content != value)
                            _isContentExplicitlySet = true;
                            
                        _content = value;
                        return;
                    }
                    
                    if (_content != value)
                    {
                        var original = _content;
						
					    _content = value;
                        _isContentExplicitlySet = true;
						
						VulcanOnPropertyChanged("Content", original, _content);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Content"));
						}
                    }
                }
            }
        }

		/// <summary> Reference column for discretization. Handles the method used to discretize this column. Automatic looks at the shape of the data to determine if the EqualAreas or the Clusters method should be used. </summary>
		[AstXNameBinding("DiscretizationMethod", PropertyRole.Input, SchemaType.Element, false)]
		public DataMiningDiscretizationMethod DiscretizationMethod 
		{
 			get
            {
                return _discretizationMethod;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDiscretizationMethod++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_discretizationMethod != value)
                            _isDiscretizationMethodExplicitlySet = true;
                            
                        _discretizationMethod = value;
                        return;
                    }
                    
                    if (_discretizationMethod != value)
                    {
                        var original = _discretizationMethod;
						
					    _discretizationMethod = value;
                        _isDiscretizationMethodExplicitlySet = true;
						
						VulcanOnPropertyChanged("DiscretizationMethod", original, _discretizationMethod);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DiscretizationMethod"));
						}
                    }
                }
            }
        }

		/// <summary> Reference column for discretization. Handles the number of buckets to be used when DiscretizationMethod is set to either EqualAreas or Clusters. </summary>
		[AstXNameBinding("DiscretizationBucketCount", PropertyRole.Input, SchemaType.Element, false)]
		public int DiscretizationBucketCount 
		{
 			get
            {
                return _discretizationBucketCount;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType. Any int is
                // accepted, including negatives.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDiscretizationBucketCount++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_discretizationBucketCount != value)
                            _isDiscretizationBucketCountExplicitlySet = true;
                            
                        _discretizationBucketCount = value;
                        return;
                    }
                    
                    if (_discretizationBucketCount != value)
                    {
                        var original = _discretizationBucketCount;
						
					    _discretizationBucketCount = value;
                        _isDiscretizationBucketCountExplicitlySet = true;
						
						VulcanOnPropertyChanged("DiscretizationBucketCount", original, _discretizationBucketCount);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DiscretizationBucketCount"));
						}
                    }
                }
            }
        }

		/// <summary> Reference columns that make up the key column for the mining structure column. List of 0 or more columns. </summary>
		[AstXNameBinding("KeyColumn", PropertyRole.Input, SchemaType.Element, true)]
		public VulcanCollection<ColumnSource> KeyColumns 
		{
 			get
            {
                return _keyColumns;
            }
        }

		/// <summary> Xsi type. </summary>
		[AstXNameBinding("xsi:type", PropertyRole.Input, SchemaType.Attribute, false)]
		public XsiDataMiningColumnBindingType XsiDataMiningColumnBindingType 
		{
 			get
            {
                return _xsiDataMiningColumnBindingType;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetXsiDataMiningColumnBindingType++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_xsiDataMiningColumnBindingType != value)
                            _isXsiDataMiningColumnBindingTypeExplicitlySet = true;
                            
                        _xsiDataMiningColumnBindingType = value;
                        return;
                    }
                    
                    if (_xsiDataMiningColumnBindingType != value)
                    {
                        var original = _xsiDataMiningColumnBindingType;
						
					    _xsiDataMiningColumnBindingType = value;
                        _isXsiDataMiningColumnBindingTypeExplicitlySet = true;
						
						VulcanOnPropertyChanged("XsiDataMiningColumnBindingType", original, _xsiDataMiningColumnBindingType);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiDataMiningColumnBindingType"));
						}
                    }
                }
            }
        }

		/// <summary> Boolean that flags this column as the key column for the containing mining structure. Only necessary if the key column is not explicitly set. </summary>
		[AstXNameBinding("IsKey", PropertyRole.Input, SchemaType.Element, false)]
		public bool IsKey 
		{
 			get
            {
                return _isKey;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetIsKey++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_isKey != value)
                            _isIsKeyExplicitlySet = true;
                            
                        _isKey = value;
                        return;
                    }
                    
                    if (_isKey != value)
                    {
                        var original = _isKey;
						
					    _isKey = value;
                        _isIsKeyExplicitlySet = true;
						
						VulcanOnPropertyChanged("IsKey", original, _isKey);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsKey"));
						}
                    }
                }
            }
        }

		/// <summary> String specifying how the model will interpret this column. </summary>
		[AstXNameBinding("Distribution", PropertyRole.Input, SchemaType.Element, false)]
		public DataMiningDistribution Distribution 
		{
 			get
            {
                return _distribution;
            }
            
			set
            {
                // Same write, count and notification rules as MiningColumnType.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDistribution++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_distribution != value)
                            _isDistributionExplicitlySet = true;
                            
                        _distribution = value;
                        return;
                    }
                    
                    if (_distribution != value)
                    {
                        var original = _distribution;
						
					    _distribution = value;
                        _isDistributionExplicitlySet = true;
						
						VulcanOnPropertyChanged("Distribution", original, _distribution);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Distribution"));
						}
                    }
                }
            }
        }

		/// <summary> Column indicating anything about the modeling intentions of this column. List of 0 or more modeling flags. </summary>
		[AstXNameBinding("ModelingFlag", PropertyRole.Input, SchemaType.Element, true)]
		public VulcanCollection<DataMiningModelingFlag> ModelingFlags 
		{
 			get
            {
                return _modelingFlags;
            }
        }

		/// <summary> Used for specifying classified columns. Only 1 allow with classified since we need to expose the inner key attribute. </summary>
		[AstXNameBinding("ClassifiedColumnID", PropertyRole.Input, SchemaType.Element, true)]
		public VulcanCollection<DataMiningClassifiedColumn> ClassifiedColumns 
		{
 			get
            {
                return _classifiedColumns;
            }
        }

		/// <summary> Reference to the field in this column that should be used to interpret values in this column. </summary>
		[AstXNameBinding("NameColumn", PropertyRole.Input, SchemaType.Element, false)]
		public ColumnSource NameColumn 
		{
 			get
            {
                return _nameColumn;
            }
            
			set
            {
                // NameColumn keeps no set count and no explicit-set flag, unlike the scalar
                // properties.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
					    // With change events disabled the column is stored without its
					    // XmlMapping.PropertyName being stamped.
					    _nameColumn = value;
                        return;
                    }
                    
					// Compared by reference, so an equal but separate ColumnSource still replaces
					// the old one and notifies.
					if (!ReferenceEquals(_nameColumn, value))
                    {
                        var original = _nameColumn;
						
					    _nameColumn = value;
                        if (_nameColumn != null)
                        {
                            // Tags the column with its owning property name, as the collection
                            // handlers do for their items. A null assignment tags nothing.
                            _nameColumn.XmlMapping.PropertyName = "NameColumn";
                        }
						
						VulcanOnPropertyChanged("NameColumn", original, _nameColumn);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("NameColumn"));
						}
                    }
                }
            }
        }


        /// <summary> Gets the value of a property by property name. </summary>
        /// <param name="propertyName"> The name of the property to reflect </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
			// These are C# property names, not XML names. "Type" is not matched here, only
			// "MiningColumnType". Unknown names go to the base.
			if (propertyName == "MiningColumnType")
				return MiningColumnType;
			if (propertyName == "Content")
				return Content;
			if (propertyName == "DiscretizationMethod")
				return DiscretizationMethod;
			if (propertyName == "DiscretizationBucketCount")
				return DiscretizationBucketCount;
			if (propertyName == "KeyColumns")
				return KeyColumns;
			if (propertyName == "XsiDataMiningColumnBindingType")
				return XsiDataMiningColumnBindingType;
			if (propertyName == "IsKey")
				return IsKey;
			if (propertyName == "Distribution")
				return Distribution;
			if (propertyName == "ModelingFlags")
				return ModelingFlags;
			if (propertyName == "ClassifiedColumns")
				return ClassifiedColumns;
			if (propertyName == "NameColumn")
				return NameColumn;

			return base.GetPropertyValue(propertyName);
        }

        /// <summary> Notifies a parent item that a property changed whose value was an IEnumerable. </summary>
        /// <param name="sender"> The collection whose change prompted the notification. </param>
        /// <param name="propertyName"> The name of the property whose value is changing. </param>
        /// <param name="e"> The collection change event information. </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
			// The checks are independent, and the base is always notified afterwards, including
			// for names this class does not own.
			if (propertyName == "KeyColumns")
			{
				this._keyColumns_CollectionChanged(sender, e);
			}
			if (propertyName == "ModelingFlags")
			{
				this._modelingFlags_CollectionChanged(sender, e);
			}
			if (propertyName == "ClassifiedColumns")
			{
				this._classifiedColumns_CollectionChanged(sender, e);
			}

			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
		
		private void _keyColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace tag items. Remove, Move and Reset leave items untouched, and
			// NewItems is not read for them.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach(ColumnSource newItem in e.NewItems)
				{
					newItem.XmlMapping.PropertyName = "KeyColumns";
				}
			}
			
			// Raised for every action, after any new items have been tagged.
			VulcanOnCollectionPropertyChanged("KeyColumns", e);
			
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "KeyColumns", e);
			}
		}
		
		private void _modelingFlags_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach(DataMiningModelingFlag newItem in e.NewItems)
				{
					newItem.XmlMapping.PropertyName = "ModelingFlags";
				}
			}
			
			VulcanOnCollectionPropertyChanged("ModelingFlags", e);
			
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "ModelingFlags", e);
			}
		}
		
		private void _classifiedColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach(DataMiningClassifiedColumn newItem in e.NewItems)
				{
					newItem.XmlMapping.PropertyName = "ClassifiedColumns";
				}
			}
			
			VulcanOnCollectionPropertyChanged("ClassifiedColumns", e);
			
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "ClassifiedColumns", e);
			}
		}


        /// <summary> Copies configurations from an existing item </summary>
        /// <param name="frameworkItem"> The source Biml element containing the values to copy. </param>
        /// <param name="unboundReferences"> The unbound references information used to copy unbound references. </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws. Duplicate is the way to copy this item.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary> Merges configurations from an existing item </summary>
		/// <param name="frameworkItem"> The source Biml element containing the values to copy. </param>
        /// <param name="unboundReferences"> The unbound references information used to copy unbound references. </param>
        /// <param name="mergeBoundXObjects"> Indicates if child Xobjects should be merged or replaced. </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, whatever mergeBoundXObjects says.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

		/// <summary> Emits XML only for the provided action. </summary>
		/// <param name="action"> The action representing the attribute being emitted. </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Always throws. Whole-fragment emission through GetBimlFragment is the only XML
            // output.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

		/// <summary> Emits XML only for the provided action. </summary>
		/// <param name="propertyName"> The name of the property. </param>
		/// <param name="index"> 
		/// The index into the collection if propertyName names a collection property.  Otherwise ignored.
		/// Specify -1 if the corresponding Xml element is expected to be uncreated, 0 to create a new Xml element for the first item in the collection, etc.
	    /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, whatever the index.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode()
        {
			// The collections are created only here and have no setter, so they are never null
			// after construction. Other members dereference them without checks.
			_keyColumns = new VulcanCollection<ColumnSource>{ParentItem = this, PropertyName = "KeyColumns"};
			_modelingFlags = new VulcanCollection<DataMiningModelingFlag>{ParentItem = this, PropertyName = "ModelingFlags"};
			_classifiedColumns = new VulcanCollection<DataMiningClassifiedColumn>{ParentItem = this, PropertyName = "ClassifiedColumns"};
        }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsInBrokenLiveBimlScript
		{
			get
			{
                return this._isInBrokenLiveBimlScript;
			}
			set
			{
				// Not gated by IsAstNodeReadOnly, unlike the other setters.
				if (this._isInBrokenLiveBimlScript != value)
				{
					var original = this._isInBrokenLiveBimlScript;
					this._isInBrokenLiveBimlScript = value;
					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", original, this._isInBrokenLiveBimlScript);
					
					if (this.PropertyChangeNotificationTarget != null)
					{
						// The target is told that TemplateIcon16 changed, not
						// IsInBrokenLiveBimlScript, so listeners keyed on that name refresh.
						this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
					}
				}
			}
		}
        
		/// <summary> Returns all AST nodes that are directly defined by this instance. </summary>
        /// <remarks> Overridden to add potential child items. </remarks>
        /// <returns> All AST nodes that are directly defined by this instance. </returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() 
        {
            // Order is base nodes, then KeyColumns, ModelingFlags, ClassifiedColumns, and finally
            // NameColumn when set.
            VulcanCollection<IFrameworkItem> returnList = new VulcanCollection<IFrameworkItem>();
            returnList.AddRange(base.DefinedAstNodes());

			if (_keyColumns != null)
			{
				foreach(var item in _keyColumns)
				{
					returnList.Add(item);
				}
			}
			if (_modelingFlags != null)
			{
				foreach(var item in _modelingFlags)
				{
					returnList.Add(item);
				}
			}
			if (_classifiedColumns != null)
			{
				foreach(var item in _classifiedColumns)
				{
					returnList.Add(item);
				}
			}
			if (_nameColumn != null)
			{
				returnList.Add(_nameColumn);
			}

			return returnList; 
		}
		        
        public override string GetSchemaLocalName()
        {
            // Under Columns, or while no property name has been assigned, the element is named
            // "Column". Otherwise the base decides.
            if (XmlMapping.PropertyName == "Columns" || XmlMapping.PropertyName == null)
			{
				return "Column";
			}
			
			return base.GetSchemaLocalName();
        }
        
        /// <summary> Returns the list of scope boundaries where the scope in which we are consuming is located. </summary>
        /// <returns> The scope boundary this binding can be seen in. </returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The list holds exactly one entry, this item's ScopeBoundary.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary> Duplicates the current object and children. </summary>
        public override IFrameworkItem Duplicate()
		{
		    return Duplicate(ParentItem);
		}

        /// <summary> Duplicates the current object under its current parent using the specified duplicate mapping. </summary>
        /// <param name="duplicateMapping"> The dictionary of mappings from original definition to duplicate definition.  This may be empty but cannot be null .</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        ///<summary> Duplicates the current object using the specified parent information from the provided parent using the specified duplicate mapping. </summary>
        /// <param name="parentItem"> The parent object to use to duplicate the current object. </param>
        /// <param name="duplicateMapping"> The dictionary of mappings from original definition to duplicate definition.  This may be empty but cannot be null .</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
			// This call must leave an entry for this item and for every collection child.
			// DuplicateInto and the return below index the mapping directly, so a missing entry
			// throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
        }

        ///<summary> Duplicates the current object using the specified parent information from the provided parent. </summary>
        /// <param name="parentItem"> The parent object to use to duplicate the current object. </param>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
			// A fresh mapping means nothing is redirected to an earlier duplicate.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary> Duplicates the current object and children into another object. </summary>
        ///<param name="targetItem"> The object that receives the duplicated values. </param>
        ///<param name="duplicateMapping"> The dictionary of mappings from original definition to duplicate definition.  This may be empty but cannot be null. </param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
		    // The base copy runs before the type check, so the ArgumentException for a wrong
		    // target type is raised only after base.DuplicateInto has returned.
		    base.DuplicateInto(targetItem, duplicateMapping);
			
            if (targetItem == null || !typeof(MiningStructureColumn).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
			
            var typedTargetItem = (MiningStructureColumn)targetItem;
            
            // Values go through the target's setters, so a read-only target ignores them unless
            // OverrideReadOnlyFrameworkItems is set. Each copied value also counts as a set on the
            // target.
            typedTargetItem.MiningColumnType = MiningColumnType;
            typedTargetItem.Content = Content;
            typedTargetItem.DiscretizationMethod = DiscretizationMethod;
            typedTargetItem.DiscretizationBucketCount = DiscretizationBucketCount;
			foreach(var item in KeyColumns)
			{
			    // Each duplicate child is added to the target collection before it is filled, so
			    // it is already in that collection when its own DuplicateInto runs.
			    var newItem = duplicateMapping[item];
				
				typedTargetItem.KeyColumns.Add((ColumnSource)newItem);
				item.DuplicateInto(newItem, duplicateMapping);
			}
			typedTargetItem.XsiDataMiningColumnBindingType = XsiDataMiningColumnBindingType;
            typedTargetItem.IsKey = IsKey;
            typedTargetItem.Distribution = Distribution;
			foreach(var item in ModelingFlags)
			{
			    var newItem = duplicateMapping[item];
				
				typedTargetItem.ModelingFlags.Add((DataMiningModelingFlag)newItem);
				item.DuplicateInto(newItem, duplicateMapping);
			}
			foreach(var item in ClassifiedColumns)
			{
			    var newItem = duplicateMapping[item];
				
				typedTargetItem.ClassifiedColumns.Add((DataMiningClassifiedColumn)newItem);
				item.DuplicateInto(newItem, duplicateMapping);
			}
			if (NameColumn == null)
			{
				// An explicit null clears any NameColumn the target already held, so it cannot
				// survive into the copy.
				typedTargetItem.NameColumn = (ColumnSource)null;
			}
			else
			{
				// With no mapping entry, the target refers to the very same ColumnSource instance
				// rather than to a copy.
				if (duplicateMapping.ContainsKey(NameColumn))
				{
					typedTargetItem.NameColumn = (ColumnSource)duplicateMapping[NameColumn];
					
					NameColumn.DuplicateInto(duplicateMapping[NameColumn], duplicateMapping);
				}
				else
				{
					typedTargetItem.NameColumn = NameColumn;
				}
			}
		}

		/// <summary>Duplicates the elements and attributes for the current object</summary>
        ///<param name="parentItem"> The parent object to use to assign the duplicated item. </param>
		/// The current XML mapping is duplicated to the returned instance.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML mapping's property and element names are carried over, so the husk
            // emits under the same element name. All other values are left for DuplicateInto.
            return new MiningStructureColumn(parentItem)
                {
                    XmlMapping =
                        {
                            PropertyName = XmlMapping.PropertyName,
							XmlElementName = XmlMapping.XmlElementName
                        }
                };
        }

		/// <summary>Generates a JSON representation of the item and appends it to the provided builder</summary>
        /// <param name="builder">StringBuilder to output to.</param>
        /// <param name="includeLeadingComma">Indicates that a comma should be emitted if needed before the first property.</param>
        /// <param name="includeGuid">Indicates that a Guid should be emitted.</param>
        /// <param name="includeScopedName">Indicates that a ScopedName should be emitted.</param>
        /// <param name="camelCaseNames">Indicates that names should be emitted in camel casing.</param>
        /// <param name="includeObjectType">Indicates that object type names should be emitted.</param>
        /// <param name="includeDefaultValues">Indicates that properties holding their default values should be emitted.</param>
        /// <param name="includeNullValues">Indicates that values null values should be emitted.</param>
        /// <param name="includeEmptyCollections">Indicates that empty collections should be emitted.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// Each scalar is skipped while at its default unless includeDefaultValues is set. The
			// defaults match the *DefaultValue properties.
			if (MiningColumnType != DataMiningType.Text || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "miningColumnType" : "MiningColumnType", "\"" + MiningColumnType.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (Content != DataMiningContent.Discrete || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "content" : "Content", "\"" + Content.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (DiscretizationMethod != DataMiningDiscretizationMethod.Automatic || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "discretizationMethod" : "DiscretizationMethod", "\"" + DiscretizationMethod.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (DiscretizationBucketCount != 0 || includeDefaultValues)
			{
				// Invariant culture keeps the number formatted the same whatever the current
				// culture.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "discretizationBucketCount" : "DiscretizationBucketCount", DiscretizationBucketCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			// A collection is written when it is non-empty or includeEmptyCollections is set. The
			// comma flag is set before the items, so the next property is preceded by a comma. The
			// items themselves start without a leading comma.
			if (includeEmptyCollections || KeyColumns.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyColumns" : "KeyColumns");
				builder.AppendLine();
				includeLeadingComma = true;
				
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, KeyColumns);
				builder.AppendLine("]");
			}
			if (XsiDataMiningColumnBindingType != XsiDataMiningColumnBindingType.ScalarMiningStructureColumn || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiDataMiningColumnBindingType" : "XsiDataMiningColumnBindingType", "\"" + XsiDataMiningColumnBindingType.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (IsKey || includeDefaultValues)
			{
				// Lowercasing turns "True"/"False" into the JSON literals true/false.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isKey" : "IsKey", IsKey.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (Distribution != DataMiningDistribution.Normal || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "distribution" : "Distribution", "\"" + Distribution.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (includeEmptyCollections || ModelingFlags.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "modelingFlags" : "ModelingFlags");
				builder.AppendLine();
				includeLeadingComma = true;
				
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, ModelingFlags);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || ClassifiedColumns.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "classifiedColumns" : "ClassifiedColumns");
				builder.AppendLine();
				includeLeadingComma = true;
				
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, ClassifiedColumns);
				builder.AppendLine("]");
			}
			if (this.NameColumn == null)
			{
				if (includeNullValues)
				{
					// A null NameColumn is written as an explicit null only when includeNullValues
					// is set. Otherwise it is omitted and the comma flag is left alone.
					builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nameColumn" : "NameColumn");
					includeLeadingComma = true;
				}
			}
			else
			{
				builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nameColumn" : "NameColumn");
				// NameColumn opens its own object, so its first property takes no comma. The outer
				// flag is set only after the object closes.
				bool innerIncludeLeadingComma = false;
				NameColumn.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
			// Paths are "/"-separated. A bare name maps to a property of this class, and
			// "KeyColumns/KeyColumn" maps to the item type. Deeper paths are handed on, so
			// "KeyColumns/KeyColumn/X" resolves "X" against ColumnSource.
			var index = input.IndexOf("/", StringComparison.Ordinal);
			if (index < 0)
			{
				// The XML name "Type" differs from the property name MiningColumnType.
				if (input == "Type")
				{
					return typeof(MiningStructureColumn).GetProperty("MiningColumnType");
				}
				
				if (input == "Content")
				{
					return typeof(MiningStructureColumn).GetProperty("Content");
				}
				
				if (input == "DiscretizationMethod")
				{
					return typeof(MiningStructureColumn).GetProperty("DiscretizationMethod");
				}
				
				if (input == "DiscretizationBucketCount")
				{
					return typeof(MiningStructureColumn).GetProperty("DiscretizationBucketCount");
				}
				
				if (input == "KeyColumns")
				{
					return typeof(MiningStructureColumn).GetProperty("KeyColumns");
				}
				
				// This is an attribute name, not an element name.
				if (input == "xsi:type")
				{
					return typeof(MiningStructureColumn).GetProperty("XsiDataMiningColumnBindingType");
				}
				
				if (input == "IsKey")
				{
					return typeof(MiningStructureColumn).GetProperty("IsKey");
				}
				
				if (input == "Distribution")
				{
					return typeof(MiningStructureColumn).GetProperty("Distribution");
				}
				
				if (input == "ModelingFlags")
				{
					return typeof(MiningStructureColumn).GetProperty("ModelingFlags");
				}
				
				if (input == "ClassifiedColumns")
				{
					return typeof(MiningStructureColumn).GetProperty("ClassifiedColumns");
				}
				
				if (input == "NameColumn")
				{
					return typeof(MiningStructureColumn).GetProperty("NameColumn");
				}
			}
			else
			{
				var parent = input.Substring(0, index);
				var remainder = input.Substring(index + 1);
				
				if (parent == "KeyColumns")
				{
					var nextIndex = remainder.IndexOf("/", StringComparison.Ordinal);
					if (nextIndex < 0)
					{
						if (remainder == "KeyColumn")
						{
							return typeof(ColumnSource);
						}
					}
					else
					{
						parent = remainder.Substring(0, nextIndex);
						remainder = remainder.Substring(nextIndex + 1);
						
						if (parent == "KeyColumn")
						{
							return ColumnSource.GetReflectionInfoFromXmlParsePath(remainder);
						}
					}
				}
				
				if (parent == "ModelingFlags")
				{
					var nextIndex = remainder.IndexOf("/", StringComparison.Ordinal);
					if (nextIndex < 0)
					{
						if (remainder == "ModelingFlag")
						{
							return typeof(DataMiningModelingFlag);
						}
					}
					else
					{
						parent = remainder.Substring(0, nextIndex);
						remainder = remainder.Substring(nextIndex + 1);
						
						if (parent == "ModelingFlag")
						{
							return DataMiningModelingFlag.GetReflectionInfoFromXmlParsePath(remainder);
						}
					}
				}
				
				if (parent == "ClassifiedColumns")
				{
					var nextIndex = remainder.IndexOf("/", StringComparison.Ordinal);
					if (nextIndex < 0)
					{
						if (remainder == "ClassifiedColumnID")
						{
							return typeof(DataMiningClassifiedColumn);
						}
					}
					else
					{
						parent = remainder.Substring(0, nextIndex);
						remainder = remainder.Substring(nextIndex + 1);
						
						if (parent == "ClassifiedColumnID")
						{
							return DataMiningClassifiedColumn.GetReflectionInfoFromXmlParsePath(remainder);
						}
					}
				}
				
				// NameColumn has no item-element segment, so "NameColumn/X" passes "X" straight to
				// ColumnSource.
				if (parent == "NameColumn")
				{
					return ColumnSource.GetReflectionInfoFromXmlParsePath(remainder);
				}
			}

			// Reached for an unmatched bare name or an unmatched parent segment, always with the
			// full input. A nested lookup that reached a child type returns that type's answer,
			// even null, and never falls back here.
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// MiningStructure.Columns is the only parent property. This matches the "Columns"
			// check in GetSchemaLocalName.
			return new List<PropertyInfo>
			{
				typeof(MiningStructure).GetProperty("Columns")
			};
		}
		
        /// <summary> Returns true if this instance is structurally identical to the provided object. </summary>
        /// <param name="value"> The value to test against. </param>
        /// <returns> True if this instance is structurally identical to the provided object, false otherwise. </returns>
        public override bool StructureEquals(object value)
        {
            var item = value as MiningStructureColumn;
            // Only a MiningStructureColumn or a subclass can compare equal. Any other type, or
            // null, gives false.
            return item != null && StructureEquals(item);
        }

        private bool StructureEquals(MiningStructureColumn value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            
			if (MiningColumnType != value.MiningColumnType)
			{
				return false;
			}
			if (Content != value.Content)
			{
				return false;
			}
			if (DiscretizationMethod != value.DiscretizationMethod)
			{
				return false;
			}
			if (DiscretizationBucketCount != value.DiscretizationBucketCount)
			{
				return false;
			}
			if (KeyColumns.Count != value.KeyColumns.Count)
			{
				return false;
			}
			for(var i = 0; i < KeyColumns.Count; i++)
			{
				// The same instance, including both being null, counts as equal. A null here
				// against a non-null item fails. Order matters, so identical items in a different
				// order are unequal.
				if (!ReferenceEquals(KeyColumns[i], value.KeyColumns[i]))
                {
					if (KeyColumns[i] == null || !KeyColumns[i].StructureEquals(value.KeyColumns[i]))
                    {
					    return false;
					}
				}
			}
			if (XsiDataMiningColumnBindingType != value.XsiDataMiningColumnBindingType)
			{
				return false;
			}
			if (IsKey != value.IsKey)
			{
				return false;
			}
			if (Distribution != value.Distribution)
			{
				return false;
			}
			if (ModelingFlags.Count != value.ModelingFlags.Count)
			{
				return false;
			}
			for(var i = 0; i < ModelingFlags.Count; i++)
			{
				if (!ReferenceEquals(ModelingFlags[i], value.ModelingFlags[i]))
                {
					if (ModelingFlags[i] == null || !ModelingFlags[i].StructureEquals(value.ModelingFlags[i]))
                    {
					    return false;
					}
				}
			}
			if (ClassifiedColumns.Count != value.ClassifiedColumns.Count)
			{
				return false;
			}
			for(var i = 0; i < ClassifiedColumns.Count; i++)
			{
				if (!ReferenceEquals(ClassifiedColumns[i], value.ClassifiedColumns[i]))
                {
					if (ClassifiedColumns[i] == null || !ClassifiedColumns[i].StructureEquals(value.ClassifiedColumns[i]))
                    {
					    return false;
					}
				}
			}
			// Same rule as the collections: null on this side only matches null on the other.
			if (!ReferenceEquals(NameColumn, value.NameColumn))
            {
				if (NameColumn == null || !NameColumn.StructureEquals(value.NameColumn))
                {
				    return false;
				}
			}
			
            return true;
        }
        
        /// <summary> Gets a user friendly type name for the current instance. </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
			    return "MiningStructureColumn";
			}
		}
        
        /// <summary> Gets a user friendly type name for the current instance. </summary>
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }
        
        ///<summary> Gets all child AST items referenced by the current item </summary>
        ///<remarks> Overridden to add potential child items. </remarks>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var returnList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            
			returnList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			
			// Collection items are not null-checked here, while NameColumn is.
			foreach (var item in KeyColumns)
			{
				returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			foreach (var item in ModelingFlags)
			{
				returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			foreach (var item in ClassifiedColumns)
			{
				returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
            if (NameColumn != null)
			{
                returnList.AddRange(NameColumn.GetAllItemsReferencedByDefinedSuccessors());
			}
            

            return returnList;
        }

		/// <summary>
		/// Parses the specified attribute.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		/// <param name="context">The parser context for holding on to state and resources.</param>
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			// The attribute is matched by its namespace-qualified name, so "xsi:type" counts only
			// when the xsi prefix is bound to the XML Schema instance namespace.
			if (attribute.Name == "{http://www.w3.org/2001/XMLSchema-instance}type")
			{
				try
				{
					// The parse is case-insensitive and also accepts numeric text, even numbers
					// that name no member. Text that parses to nothing throws, the exception is
					// swallowed, and the property keeps its previous value.
					var value = (XsiDataMiningColumnBindingType)Enum.Parse(typeof(XsiDataMiningColumnBindingType), attribute.Value, true);
					
					XsiDataMiningColumnBindingType = value;
				}
				catch(Exception)
				{
				}
				
				// The attribute is annotated even when parsing failed, so it stays linked to this
				// item and property name.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("XsiDataMiningColumnBindingType");
				
				return;
			}	
			
			base.ParseAttribute(attribute, context);
		}
		
		/// <summary>
		/// Parses the specified child element.
		/// </summary>
		/// <param name="child">The child element.</param>
		/// <param name="context">The parser context for holding on to state and resources.</param>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if(child.Name == XName.Get("ClassifiedColumns", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The index counts only ClassifiedColumnID elements. Other children are skipped
				// without advancing it, so Index is the position in the collection, not in the
				// XML.
				int index = 0;
				foreach(XElement element in child.Elements())
				{
					if (element.Name == XName.Get("ClassifiedColumnID", context.LanguageSettings.DefaultXmlNamespace))
					{
						var typedItem = new DataMiningClassifiedColumn(this);
						typedItem.BimlFile = context.BimlFile;
						typedItem.XmlMapping.Index = index++;
                        typedItem.XmlMapping.PropertyName = "ClassifiedColumns";
                        typedItem.XmlMapping.FlowFile = context.BimlFile;
						typedItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var subContext = context.CreateSubContext(element, typedItem);
						// The item is fully parsed before Add, so the collection change already
						// carries its final values.
						typedItem.ParseInto(subContext);
						ClassifiedColumns.Add(typedItem);
					}
				}
			}
			else if(child.Name == XName.Get("Content", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					var result = (DataMiningContent)Enum.Parse(typeof(DataMiningContent), child.Value, true);
					Content = result;
				}
				catch(Exception)
				{
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("Content");
			}
			else if(child.Name == XName.Get("DiscretizationBucketCount", context.LanguageSettings.DefaultXmlNamespace))
			{
				int value;
				// int.TryParse uses the current culture. Text that is not an integer, or that
				// overflows Int32, leaves the previous count in place while the element is still
				// annotated.
				if (int.TryParse(child.Value, out value))
				{
				    DiscretizationBucketCount = value;
				}
				child.AddAnnotation(this);
				child.AddAnnotation("DiscretizationBucketCount");
			}
			else if(child.Name == XName.Get("DiscretizationMethod", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					var result = (DataMiningDiscretizationMethod)Enum.Parse(typeof(DataMiningDiscretizationMethod), child.Value, true);
					DiscretizationMethod = result;
				}
				catch(Exception)
				{
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("DiscretizationMethod");
			}
			else if(child.Name == XName.Get("Distribution", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					var result = (DataMiningDistribution)Enum.Parse(typeof(DataMiningDistribution), child.Value, true);
					Distribution = result;
				}
				catch(Exception)
				{
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("Distribution");
			}
			else if(child.Name == XName.Get("IsKey", context.LanguageSettings.DefaultXmlNamespace))
			{
				bool value;
				// Only "true" or "false" are accepted, in any case and with surrounding whitespace
				// allowed. "1" or "yes" leaves IsKey unchanged.
				if (bool.TryParse(child.Value, out value))
				{
				    IsKey = value;
				}
				child.AddAnnotation(this);
				child.AddAnnotation("IsKey");
			}
			else if(child.Name == XName.Get("KeyColumns", context.LanguageSettings.DefaultXmlNamespace))
			{
				int index = 0;
				foreach(XElement element in child.Elements())
				{
					if (element.Name == XName.Get("KeyColumn", context.LanguageSettings.DefaultXmlNamespace))
					{
						var typedItem = new ColumnSource(this);
						typedItem.BimlFile = context.BimlFile;
						typedItem.XmlMapping.Index = index++;
                        typedItem.XmlMapping.PropertyName = "KeyColumns";
                        typedItem.XmlMapping.FlowFile = context.BimlFile;
						typedItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var subContext = context.CreateSubContext(element, typedItem);
						typedItem.ParseInto(subContext);
						KeyColumns.Add(typedItem);
					}
				}
			}
			else if(child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					// The XML element "Type" feeds MiningColumnType. Invalid text is swallowed
					// here just as for Content.
					var result = (DataMiningType)Enum.Parse(typeof(DataMiningType), child.Value, true);
					MiningColumnType = result;
				}
				catch(Exception)
				{
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("MiningColumnType");
			}
			else if(child.Name == XName.Get("ModelingFlags", context.LanguageSettings.DefaultXmlNamespace))
			{
				int index = 0;
				foreach(XElement element in child.Elements())
				{
					if (element.Name == XName.Get("ModelingFlag", context.LanguageSettings.DefaultXmlNamespace))
					{
						var typedItem = new DataMiningModelingFlag(this);
						typedItem.BimlFile = context.BimlFile;
						typedItem.XmlMapping.Index = index++;
                        typedItem.XmlMapping.PropertyName = "ModelingFlags";
                        typedItem.XmlMapping.FlowFile = context.BimlFile;
						typedItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var subContext = context.CreateSubContext(element, typedItem);
						typedItem.ParseInto(subContext);
						ModelingFlags.Add(typedItem);
					}
				}
			}
			else if(child.Name == XName.Get("NameColumn", context.LanguageSettings.DefaultXmlNamespace))
			{
				var newColumn = new ColumnSource(this);
				newColumn.BimlFile = context.BimlFile;
				// No Index is set because NameColumn holds a single value, not a collection entry.
				newColumn.XmlMapping.PropertyName = "NameColumn";
				newColumn.XmlMapping.FlowFile = context.BimlFile;
				newColumn.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
				var subContext = context.CreateSubContext(child, newColumn);
				newColumn.ParseInto(subContext);
				// Assigned through the setter, so a second NameColumn element replaces the first
				// rather than adding to it.
				NameColumn = newColumn;
			}
			else
			{
			    // Children not named above are handed to the NamedItem parser.
			    base.ParseChild(child, context);
			}
		}

		/// <summary> Gets the default property Type. </summary>
		public static DataMiningType MiningColumnTypeDefaultValue
		{
			get { return DataMiningType.Text; }
		}

		/// <summary> Gets the default property Content. </summary>
		public static DataMiningContent ContentDefaultValue
		{
			get { return DataMiningContent.Discrete; }
		}

		/// <summary> Gets the default property DiscretizationMethod. </summary>
		public static DataMiningDiscretizationMethod DiscretizationMethodDefaultValue
		{
			get { return DataMiningDiscretizationMethod.Automatic; }
		}

		/// <summary> Gets the default property DiscretizationBucketCount. </summary>
		public static int DiscretizationBucketCountDefaultValue
		{
			get { return 0; }
		}

		/// <summary> Gets the default property xsiType. </summary>
		public static XsiDataMiningColumnBindingType XsiDataMiningColumnBindingTypeDefaultValue
		{
			get { return XsiDataMiningColumnBindingType.ScalarMiningStructureColumn; }
		}

		/// <summary> Gets the default property IsKey. </summary>
		public static bool IsKeyDefaultValue
		{
			get { return false; }
		}

		/// <summary> Gets the default property Distribution. </summary>
		public static DataMiningDistribution DistributionDefaultValue
		{
			get { return DataMiningDistribution.Normal; }
		}

		public static new object GetDefaultValue(string propertyName)
        {
			// Only scalar properties have defaults here. KeyColumns, ModelingFlags,
			// ClassifiedColumns and NameColumn fall through to NamedItem.
			if (propertyName == "MiningColumnType")
			{
				return MiningColumnTypeDefaultValue;
			}
			if (propertyName == "Content")
			{
				return ContentDefaultValue;
			}
			if (propertyName == "DiscretizationMethod")
			{
				return DiscretizationMethodDefaultValue;
			}
			if (propertyName == "DiscretizationBucketCount")
			{
				return DiscretizationBucketCountDefaultValue;
			}
			if (propertyName == "XsiDataMiningColumnBindingType")
			{
				return XsiDataMiningColumnBindingTypeDefaultValue;
			}
			if (propertyName == "IsKey")
			{
				return IsKeyDefaultValue;
			}
			if (propertyName == "Distribution")
			{
				return DistributionDefaultValue;
			}

			return NamedItem.GetDefaultValue(propertyName);
		}

		/// <summary> Gets the specified generic default property value. </summary>
		/// <param name="propertyName">Name of the property.</param>
		public static new T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes, so T must be the exact property type.
            // GetDefaultValue<int>("DiscretizationBucketCount") returns 0, but
            // GetDefaultValue<long> throws InvalidCastException.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Generates the Biml representation of this TreeNode
        /// </summary>
        /// <param name="builder">String builder to append output to</param>
		/// <param name="indentCount">Indicates the indent level to use for the current fragment</param>
        /// <param name="includeDefaultNamespace">
        /// Indicates whether to be explicit qualifying xml namespaces when emitting.
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
			string elementName = GetSchemaLocalName();
			
            builder.Append(indentCount, "<{0}", elementName);

			GetBimlAttributeFragment(builder);
			
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}

			// The self-closing form depends on HasAnyBimlChildNodes. Its conditions must match the
			// ones GetBimlChildFragment writes with, or child content is dropped or an empty
			// open/close pair is produced.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        /// <summary>
        /// Fills attributes for the Biml representation of this element
        /// </summary>
        /// <param name="builder">String builder to append output to</param>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
            base.GetBimlAttributeFragment(builder);
			// xsi:type is written only when it is not ScalarMiningStructureColumn. An absent
			// attribute leaves the parsed value at its default, so the default round-trips.
			if (XsiDataMiningColumnBindingType != XsiDataMiningColumnBindingType.ScalarMiningStructureColumn)
			{
				builder.Append(" xsi:type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(XsiDataMiningColumnBindingType.ToString()));
			}
		}
		
        /// <summary>
        /// Fills child nodes for the Biml representation of this element
        /// </summary>
        /// <param name="builder">String builder to append output to</param>
		/// <param name="indentCount">Indicates the indent level to use for the current fragment</param>
        /// <returns>Indicates whether any child nodes were rendered</returns>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var output = base.GetBimlChildFragment(builder, indentCount);
			
			if (KeyColumns.Count > 0)
			{
				output = true;
				
				builder.AppendLine(indentCount, "<KeyColumns>");
				foreach (var item in KeyColumns)
				{
					// Children pass false, so the namespace declaration appears only on the
					// outermost fragment.
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</KeyColumns>");
			}
			if (ModelingFlags.Count > 0)
			{
				output = true;
				
				builder.AppendLine(indentCount, "<ModelingFlags>");
				foreach (var item in ModelingFlags)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</ModelingFlags>");
			}
			if (ClassifiedColumns.Count > 0)
			{
				output = true;
				
				builder.AppendLine(indentCount, "<ClassifiedColumns>");
				foreach (var item in ClassifiedColumns)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</ClassifiedColumns>");
			}
			if (NameColumn != null)
			{
				output = true;
				
				// Unlike the collections, NameColumn has no wrapper element and is written at the
				// current indent.
				NameColumn.GetBimlFragment(builder, indentCount, false);
			}
			// From this point the method reports output as true, whatever the scalar checks below
			// decide.
			output = true;
			// Scalars are written only when they differ from their defaults. Example: a
			// DiscretizationBucketCount of 0 produces no element.
			if (MiningColumnType != DataMiningType.Text)
			{
				builder.AppendLine(indentCount, "<Type>{0}</Type>", UnencodedXml.EscapeXmlText(MiningColumnType.ToString()));
			}
			if (Content != DataMiningContent.Discrete)
			{
				builder.AppendLine(indentCount, "<Content>{0}</Content>", UnencodedXml.EscapeXmlText(Content.ToString()));
			}
			if (DiscretizationMethod != DataMiningDiscretizationMethod.Automatic)
			{
				builder.AppendLine(indentCount, "<DiscretizationMethod>{0}</DiscretizationMethod>", UnencodedXml.EscapeXmlText(DiscretizationMethod.ToString()));
			}
			if (DiscretizationBucketCount != 0)
			{
				builder.AppendLine(indentCount, "<DiscretizationBucketCount>{0}</DiscretizationBucketCount>", UnencodedXml.EscapeXmlText(DiscretizationBucketCount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			}
			if (IsKey)
			{
				// bool.ToString gives "True"/"False". Lowercasing gives "true"/"false", which
				// bool.TryParse reads back.
				builder.AppendLine(indentCount, "<IsKey>{0}</IsKey>", IsKey.ToString().ToLowerInvariant());
			}
			if (Distribution != DataMiningDistribution.Normal)
			{
				builder.AppendLine(indentCount, "<Distribution>{0}</Distribution>", UnencodedXml.EscapeXmlText(Distribution.ToString()));
			}
			
			return output;
		}
		
		/// <summary> Indicates if any supported Biml child nodes exist. </summary>
        /// <returns> Indicates whether any supported Biml child nodes exist. </returns>
		protected override bool HasAnyBimlChildNodes()
		{
			// Every default tested here mirrors a check in GetBimlChildFragment and a
			// *DefaultValue property. Change all three together.
			return KeyColumns.Count > 0 || ModelingFlags.Count > 0 || ClassifiedColumns.Count > 0 || NameColumn != null
				|| MiningColumnType != DataMiningType.Text || Content != DataMiningContent.Discrete
				|| DiscretizationMethod != DataMiningDiscretizationMethod.Automatic || DiscretizationBucketCount != 0
				|| IsKey || Distribution != DataMiningDistribution.Normal || base.HasAnyBimlChildNodes();
		}
	}
}
