using C = Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Biml.SsasEmitter.Model;
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Markup;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Reflection;

using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

using AttributeCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Attribute>;
using CubeAttributeCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubeAttribute>;
using CubeDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubeDimension>;
using CubeHierarchyCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy>;
using DimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Dimension>;
using HierarchyCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Hierarchy>;
using HierarchyLevelCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel>;
using KpiCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Kpi>;
using MeasureCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Measure>;
using MeasureGroupDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension>;
using PartitionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Partition>;
using PerspectiveDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension>;
using PerspectiveMeasureGroupCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup>;
using AttributeRelationshipCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship>;
using ReportActionParameterCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter>;
using AggregationDesignDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension>;
using AggregationCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Aggregation>;
using AggregationDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AggregationDimension>;
using AttributePermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AttributePermission>;
using TranslationCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation>;
using MeasureGroupCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroup>;
using CubePartitionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubePartition>;
using DataSourcePermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission>;
using RoleMemberCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.RoleMember>;
using AttributeTranslationCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation>;
using DataModelCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataItem>;
using PerspectiveCalculationCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation>;
using PerspectiveActionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction>;
using PerspectiveAttributeCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute>;
using PerspectiveHierarchyCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy>;
using PerspectiveKpiCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi>;
using PerspectiveMeasureCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure>;
using IncrementalNotificationProactiveCachingSourceCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource>;
using QueryNotificationProactiveCachingSourceCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource>;
using TableNotificationProactiveCachingSourceCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource>;
using CubeDimensionPermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission>;
using CubePermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CubePermission>;
using CellPermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.CellPermission>;
using DataMiningModelingFlagCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag>;
using DataMiningClassifiedColumnCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn>;
using MeasureGroupDegenerateDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension>;
using MeasureGroupReferencedDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension>;
using MeasureGroupRegularDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension>;
using MeasureGroupDataMiningDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension>;
using MeasureGroupManyToManyDimensionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension>;
using AggregationDesignAttributeCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute>;
using AggregationAttributeCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute>;
using ColumnBindingCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ColumnBinding>;
using MiningModelCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MiningModel>;
using MiningStructureCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MiningStructure>;
using MiningModelColumnCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn>;
using MiningStructureColumnCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn>;
using DataMiningPermissionCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission>;
using DataSourceViewCollection = Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.DataSourceView>;







namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// This is the model node for a role. It owns a Members collection of RoleMember items and two
    /// timestamps, where DateTime.MinValue means "not set" for emission, JSON output and defaults.
    /// </summary>
    public class Role: NamedItem, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo,  Ixvatro.Utility.Xml.IXObjectMappingProvider,  Ixvatro.Flow.FlowFramework.Validation.IValidationInfo,  Ixvatro.Flow.FlowFramework.Model.IRootItem,  Ixvatro.Flow.FlowFramework.Model.ISymbolTableProvider,  Ixvatro.Flow.FlowFramework.Model.IFrameworkItem
    {
        private DateTime _createdTimestamp;
        /// <summary>
        /// Raised only when a write actually changes the value.
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;
        /// <summary>
        /// Counts accepted writes, including no-op writes; it does not count real changes.
        /// </summary>
        private int _countSetCreatedTimestamp;
        private DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;
        private VulcanCollection<RoleMember> _members;
        private bool _isInBrokenLiveBimlScript;

        public Role(IFrameworkItem parentItem): base(parentItem)
        {
            InitializeAstNode();
        }

    
        public Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable SymbolTable { get; private set; }
        
        public VulcanCollection<IFrameworkItem> Items { get; private set; }
        
        public IBuildSettings BuildSettings { get; set; }
        
        [AstXNameBinding("CreatedTimestamp", PropertyRole.Singleton, SchemaType.Element)]
        public DateTime CreatedTimestamp
        {
            get { return _createdTimestamp; }
            set
            {
				// A write to a read-only node is dropped silently, with no exception, unless the
				// global override is on. The set counter is not touched in that case.
				if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// This counts every accepted write, including writes of the same value and
					// writes made while notifications are disabled. It is not a count of real
					// changes.
					_countSetCreatedTimestamp++;
                    // With the change infrastructure disabled, the value is stored without events.
                    // The explicitly-set flag is still raised, but only when the value actually
                    // differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_createdTimestamp != value)
                        {
                            _isCreatedTimestampExplicitlySet = true;
                        }

        				_createdTimestamp = value;
        				return;
                    }

        		    // Notifications fire only on a real change. The field is updated before the
        		    // events run, so handlers read the new value.
        		    if (_createdTimestamp != value)
        			{
                        var oldValue = _createdTimestamp;
        				_createdTimestamp = value;
                        _isCreatedTimestampExplicitlySet = true;
                        VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
      				    if (PropertyChangeNotificationTarget != null)
						    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CreatedTimestamp"));
                    }
            	}    
            }
        }
            
        [AstXNameBinding("LastSchemaUpdate", PropertyRole.Singleton, SchemaType.Element)]
        public DateTime LastSchemaUpdate
        {
            get { return _lastSchemaUpdate; }
            set
            {
				// Same rules as CreatedTimestamp: read-only writes are dropped silently unless the
				// override is on, and every accepted write is counted.
				if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetLastSchemaUpdate++;
                    // With notifications disabled, the value is stored quietly. The explicitly-set
                    // flag is raised only when the value differs.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_lastSchemaUpdate != value)
                        {
                            _isLastSchemaUpdateExplicitlySet = true;
                        }

        				_lastSchemaUpdate = value;
        				return;
                    }

        		    // Events fire only on a real change, after the field has been updated.
        		    if (_lastSchemaUpdate != value)
        			{
                        var oldValue = _lastSchemaUpdate;
        				_lastSchemaUpdate = value;
                        _isLastSchemaUpdateExplicitlySet = true;
                        VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, _lastSchemaUpdate);
      				    if (PropertyChangeNotificationTarget != null)
						    PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LastSchemaUpdate"));
                    }
            	}    
            }
        }
            
        [AstXNameBinding("Member", PropertyRole.Singleton, SchemaType.Element, true)]
        public VulcanCollection<RoleMember> Members
        {
            get { return _members; }
        }
            
#region Overridden AstNode methods




        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Object GetPropertyValue(string propertyName)
        {
			if (propertyName == "CreatedTimestamp")
				return this.CreatedTimestamp;
            
			if (propertyName == "LastSchemaUpdate")
				return this.LastSchemaUpdate;
            
			if (propertyName == "Members")
				return this.Members;
            
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
	        // The Members handler runs before the base notification.
	        if (propertyName == "Members")
			    _members_CollectionChanged(sender, e);
            
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
                    
        #region Attribute-Specific CollectionChanged handlers

		/// <summary>
		/// Respond to changes in the collection called Members.
		/// </summary>
        private void _members_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
			// Only Add and Replace supply NewItems. Remove, Move and Reset leave the items'
			// mappings untouched. Every new item must implement IXObjectMappingProvider, or the
			// foreach cast throws InvalidCastException.
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add ||
                e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IXObjectMappingProvider item in e.NewItems)
                {
                    // This stamps each added item with the collection it now sits in, so later
                    // emission and path lookups know its property name.
                    item.XmlMapping.PropertyName = "Members";
                }
            }
            
			VulcanOnCollectionPropertyChanged("Members", e);
 			if (PropertyChangeNotificationTarget != null)
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Members", e);
        }
        #endregion

    
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Role does not support copying; every call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is not supported; every call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Incremental emission is not supported; every call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Incremental emission per property is not supported; every call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }


        private void InitializeAstNode()
        {
            //Symbol Table
            SymbolTable = new Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable(this);
            
            //Collections
            _members = new VulcanCollection<RoleMember>{ ParentItem = this, PropertyName = "Members" };
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get { return _isInBrokenLiveBimlScript; }
            set 
            { 
        	    if (_isInBrokenLiveBimlScript != value)
        	    {
        	    	var oldValue = _isInBrokenLiveBimlScript;
        		    _isInBrokenLiveBimlScript = value;
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
                    // The internal event carries the real property name, while the notification
                    // target is told that "TemplateIcon16" changed.
                    if (PropertyChangeNotificationTarget != null)
        				PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));
        	    }
            }
        }
        

        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var items = new VulcanCollection<IFrameworkItem>();
            // Base nodes come first, followed by members in collection order.
            items.AddRange(base.DefinedAstNodes());
            
            if (Members != null)
                foreach (var item in Members)
                    items.Add(item);
            
            return items;
        }

        public override string GetSchemaLocalName()
        {
            // An unparented node, a node with no mapped property name, and a node mapped under
            // "Roles" all emit as "Role". Any other property name defers to the base.
            if (ParentItem == null || XmlMapping.PropertyName == null)
                return "Role";
                
            else if (XmlMapping.PropertyName == "Roles" || XmlMapping.PropertyName == null)
                return "Role";
            else
                return base.GetSchemaLocalName();
        }

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ ScopeBoundary };
		}

        #endregion

        #region Duplication

        /// <summary>
        /// Creates a duplicate of this framework node.
        /// </summary>
        /// <returns>A child-containing duplicate of this framework node.</returns>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Creates a duplicate of this framework node while maintaining a mapping from original to duplicated items.
        /// </summary>
        /// <param name="duplicateMapping">A dictionary mapping the original child-containing items in this tree to their duplicated counterparts.</param>
        /// <returns>A child-containing duplicate of this framework node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates this framework node within the context of a new parent item. A mapping from all child-containing items in this tree to their duplicated counterparts will be generated and returned.
        /// </summary>
        /// <param name="parentItem">The parent item for the duplicated item. This is used by the symbol table to ensure proper symbol resolution.</param>
        /// <returns>A child-containing duplicate of this framework node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping is created, so nodes duplicated here never share entries with
            // another duplication run.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        } 

        /// <summary>
        /// Duplicates this framework node within the context of a new parent item while maintaining a mapping from original to duplicated items.
        /// </summary>
        /// <param name="parentItem">The parent item for the duplicated item. This is used by the symbol table to ensure proper symbol resolution.</param>
        /// <param name="duplicateMapping">A dictionary mapping the original child-containing items in this tree to their duplicated counterparts.</param>
        /// <returns>A child-containing duplicate of this framework node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The mapping must already hold a duplicate for this node and for every member;
            // GetSourceToDuplicateDefinitionMappings is expected to fill it first. Without that,
            // the dictionary lookups here and in DuplicateInto throw KeyNotFoundException.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

            /// <summary>
            /// Duplicates the contents of this framework node into the provided target item while maintaining references to the specified duplicated items.
            /// </summary>
            /// <param name="targetItem">The target item into which this node will be duplicated.</param>
            /// <param name="duplicateMapping">A dictionary mapping the original child-containing items in this tree to their duplicated counterparts.</param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
            {
                // The base contents are copied before the target's type is checked.
                base.DuplicateInto(targetItem, duplicateMapping);
                if (targetItem == null || !(typeof(Role).IsAssignableFrom(targetItem.GetType())))
                    throw new ArgumentException("Provided target node is not of the correct type.");

                var castTargetItem = (Role)targetItem;
                
                // The timestamps are copied through the public setters. They are subject to the
                // same read-only gate, so a read-only target keeps its old values unless
                // OverrideReadOnlyFrameworkItems is on, and a change raises the usual
                // notifications.
                castTargetItem.CreatedTimestamp = this.CreatedTimestamp;
                
                castTargetItem.LastSchemaUpdate = this.LastSchemaUpdate;
                
                //Collections
                foreach (var item in Members)
                {
                    // Each member's duplicate comes from the mapping built earlier, not from a new
                    // allocation. It is added to the target before its contents are copied, so
                    // members keep their original order.
                    var duplicatedItem = duplicateMapping[item];
                    castTargetItem.Members.Add((RoleMember)duplicatedItem);
                    item.DuplicateInto(duplicatedItem, duplicateMapping);
                }
            }

        /// <summary>
        /// Creates a hollow duplicate of this AST node.
        /// </summary>
        /// <param name="parentItem">The parent item for the new node.</param>
        /// <returns>An emtpy duplicate of this node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries only the XML property and element names. It has no timestamps, no
            // members and no symbol-table mappings; DuplicateInto fills those later.
            return new Role(parentItem){ XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

        #endregion

		#region Json

        /// <summary>
        /// Appends JSON object syntax to the provided string builder to represent the current node.
        /// </summary>
        /// <param name="builder">The string being used to build up the JSON representation of the current object tree. This method will append an object literal representing the current object.</param>
        /// <param name="includeLeadingComma">A boolean determining whether to emit a leading comma for the current object literal.</param>
        /// <param name="includeGuid">A boolean determining whether to include any ForeignKeys or Guid properties in the generated JSON.</param>
        /// <param name="includeScopedName">A boolean determining whether to include both the scopedName and name properties in the generated JSON.</param>
        /// <param name="camelCaseNames">A boolean determining whether all emitted properties will be emitted in camel-cased form.</param>
        /// <param name="includeObjectType">A boolean determining whether the NodeObjectType ActiveX property will be included on all objects emitted within the document.</param>
        /// <param name="includeDefaultValues">A boolean determining whether properties which are set to their defined defaults will be included. If omitted, only set (or explicitly set) properties will be included.</param>
        /// <param name="includeNullValues">A boolean determining whether properties which are set to nulls will be emitted.</param>
        /// <param name="includeEmptyCollections">A boolean determining whether empty collection properties will be included in the generated JSON.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// MinValue counts as unset, so the pair is written only when the value differs from it
			// or defaults are requested.
			if(CreatedTimestamp != DateTime.MinValue || includeDefaultValues)
			{
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                // Once anything has been written, the flag is set so that each following pair gets
                // a leading comma.
                includeLeadingComma = true;
            }
            
			if(LastSchemaUpdate != DateTime.MinValue || includeDefaultValues)
			{
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
            // With includeEmptyCollections set, an empty "Members": [] array is still written.
            if (includeEmptyCollections || Members.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "members" : "Members");
                builder.AppendLine();
                includeLeadingComma = true;
                // false is passed so the first array element carries no leading comma.
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Members);
                builder.AppendLine("]");
            }
        }

		#endregion






        #region Parsing

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path must start with "Biml/"; any other root returns null. For example,
            // "Biml/Members/Member/Name" strips 5 characters to "Members/Member/Name". That splits
            // into "Members" and "Member/Name", and then "Name" is resolved by RoleMember. A null
            // input throws from StartsWith.
            if (input.StartsWith("Biml/", StringComparison.Ordinal))
            {
                input = input.Substring(5);
            }
            else if (input == "Biml")
            {
                // The bare root "Biml" maps to the Role type itself.
                return typeof(Role);
            }
            else
            {
                return null;
            }

            var childSplitIndex = input.IndexOf("/", StringComparison.Ordinal);

            // A single segment resolves to one of Role's own properties. Anything unmatched falls
            // through to NamedItem with the stripped path.
            if (childSplitIndex < 0)
            {
                if (input == "CreatedTimestamp")
                    return typeof(Role).GetProperty("CreatedTimestamp");
                else if (input == "LastSchemaUpdate")
                    return typeof(Role).GetProperty("LastSchemaUpdate");
                else if (input == "Members")
                    return typeof(Role).GetProperty("Members");
            }
            else
            {
                var currentNodeName = input.Substring(0, childSplitIndex);
                var remainingTree = input.Substring(childSplitIndex + 1);

                if (currentNodeName == "Members")
                {
                    var grandChildSplitIndex = remainingTree.IndexOf("/", StringComparison.Ordinal);

                    if (grandChildSplitIndex < 0)
                    {
                        // "Members/Member" with nothing after it names the item type, not a
                        // property.
                        if (remainingTree == "Member")
                            return typeof(RoleMember);
                    }
                    else
                    {
                        currentNodeName = remainingTree.Substring(0, grandChildSplitIndex);
                        remainingTree = remainingTree.Substring(grandChildSplitIndex + 1);

                        if (currentNodeName == "Member")
                            return RoleMember.GetReflectionInfoFromXmlParsePath(remainingTree);
                    }
                }
            }
            // Paths that match nothing here are handed to NamedItem after the "Biml/" prefix has
            // been removed.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Database.Roles is the only property that can hold a Role.
            return new List<PropertyInfo> {
                                              typeof(Database).GetProperty("Roles"),
                                          };
        }
        #endregion

        #region Structure Equality

		public override Boolean StructureEquals(Object value)
		{
			var castValue = value as Role;
            
            return castValue != null && this.StructureEquals(castValue);
		}
		
		/// <summary>
		/// The base comparison runs first, and any difference there ends the check.
		/// </summary>
		private Boolean StructureEquals(Role value)
		{
       		if (!base.StructureEquals(value))
				return false;
            
            // DateTime equality compares ticks only, so two values that differ only in Kind count
            // as equal.
            if (!(this.CreatedTimestamp == value.CreatedTimestamp))
                return false;
            if (!(this.LastSchemaUpdate == value.LastSchemaUpdate))
                return false;
            
            // The comparison is order-sensitive: the same members in a different order are not
            // equal. Two nulls at the same index match. A null against a non-null fails.
            if (Members.Count != value.Members.Count)
				return false;
			else
				for(var i = 0; i < Members.Count; i++)
					if (Members[i] != value.Members[i] && (Members[i] == null || !Members[i].StructureEquals(value.Members[i])))
						return false;
                
       		return true;
        }
        
        #endregion
        
        #region Friendly Type Name
        
        public static string FriendlyTypeNameStatic 
        { 
            get { return "Role"; } 
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName 
        { 
            get { return FriendlyTypeNameStatic; } 
        }
        #endregion

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem,string,IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
            var list = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem,string,IReferenceableItem>>();
            // Base references come first, followed by the references reported by each member in
            // order.
            list.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            
            foreach (var item in this.Members)
                list.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
                
			return list;
		}

        #region IRootItem Implementation

        /// <summary>
        /// Determines the Type whose tree the current object falls under.
        /// </summary>
        /// <value>The mapped type of the relevant root item.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Type TierFilteredRootItemType
        {
            // Always null; Role does not report a filtered root type.
            get { return null; }
        }

        /// <summary>
        /// Adds the node provided to the appropriate root item collection.
        /// </summary>
        /// <param name="frameworkItem">The framework item to be added to the appropriate collection.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AddRootNode(IFrameworkItem frameworkItem)
        {
            var castItem = frameworkItem as RoleMember;
            // Items of any other type are ignored without an error.
            if (castItem != null) { this.Members.Add(castItem); return; }
        }

        /// <summary>
        /// Removes the root item provided from its relevant collection property as appropriate.
        /// </summary>
        /// <param name="frameworkItem">The framework item to be removed.</param>
        /// <returns>True if its successful; false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool RemoveRootNode(IFrameworkItem frameworkItem)
        {
            var castItem = frameworkItem as RoleMember;
            // Returns false for any item that is not a RoleMember, and also when the member is not
            // in the collection.
            if (castItem != null) return this.Members.Remove(castItem);

            return false;
        }

        /// <summary>
        /// Determines which root item collection the current object lives under.
        /// </summary>
        /// <param name="collection">The collection object to examine.</param>
        /// <returns>True if the collection passed is a root item collection; false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollection(object collection)
        {
            // This is a reference comparison against the one Members instance created at
            // construction.
            return (collection == this.Members);
        }

        /// <summary>
        /// Determines if the type passed can exist as a root item on the current node.
        /// </summary>
        /// <param name="type">The candidate type.</param>
        /// <returns>True of the object is a root object; false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsRootCollectionObjectType(Type type)
        {
            return typeof(RoleMember).IsAssignableFrom(type);
        }

        /// <summary>
        /// Determines if the current framework item is a root node based upon its current parent.
        /// </summary>
        /// <param name="frameworkItem">The framework item to examine.</param>
        /// <returns>True if it is a root item; false otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
        {
            return (GetRootCollectionName(frameworkItem) != null);
        }

        /// <summary>
        /// Determines the name of the collection on this instance the current object sits within.
        /// </summary>
        /// <param name="frameworkItem">The framework node to be examined.</param>
        /// <returns>The name of the collection property the passed item sits within; null if not a collection object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(IFrameworkItem frameworkItem)
        {
		    // The check is an "is" test, so RoleMember and any derived type map to "Members".
		    if (frameworkItem is RoleMember) return "Members";
            return null;
        }

        /// <summary>
        /// Determines which root collection property name the type provided maps to.
        /// </summary>
        /// <param name="type">The candidate type.</param>
        /// <returns>The root collection property name the item maps to; null otherwise.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(Type type)
        {
		    // This needs an exact type match. A type derived from RoleMember returns null here,
		    // even though IsRootCollectionObjectType accepts it.
		    if (type == typeof(RoleMember)) return "Members";
            return null;
        }

        /// <summary>
        /// Determines which object type maps to the provided collection and element name inside the current instance.
        /// </summary>
        /// <param name="collectionName">The candidate collection name to examine.</param>
        /// <param name="elementName">The element name to examine.</param>
        /// <returns>The type of item corresponding to the provided collection and element names; null otherwise.</returns>
        public Type GetRootItemType(string collectionName, string elementName)
        {
            if (collectionName == "Members" && elementName == "Member") return typeof(RoleMember);
            
            return null;
        }

        /// <summary>
        /// Generates the XSD root item element name given an input type of Role.
        /// </summary>
        /// <returns>The string XSD root item name.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string RootItemXsdName
        {
            get { return "Role"; }
        }

        #endregion

        #region Static Friendly Type Methods

        /// <summary>
        /// Lookup keys are the friendly names used in markup. A few keys resolve to a class with a
        /// different name: "MiningModelPermission" maps to DataMiningPermission,
        /// "CubeMeasureSource" to ColumnSource and "DataModel" to DataItem.
        /// </summary>
        private static readonly Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string>
        {
            { "AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode"},
            { "NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem"},
            { "Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube"},
            { "CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension"},
            { "Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective"},
            { "MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup"},
            { "Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure"},
            { "MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript"},
            { "Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi"},
            { "Action", "Ixvatro.Biml.SsasEmitter.Model.Action"},
            { "StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction"},
            { "DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction"},
            { "ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction"},
            { "Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension"},
            { "Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute"},
            { "Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy"},
            { "HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel"},
            { "Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition"},
            { "AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign"},
            { "Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation"},
            { "NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission"},
            { "DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission"},
            { "CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission"},
            { "DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission"},
            { "DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission"},
            { "DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource"},
            { "Role", "Ixvatro.Biml.SsasEmitter.Model.Role"},
            { "MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure"},
            { "MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel"},
            { "MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn"},
            { "MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn"},
            { "MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission"},
            { "Database", "Ixvatro.Biml.SsasEmitter.Model.Database"},
            { "DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView"},
            { "Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation"},
            { "AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation"},
            { "CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute"},
            { "CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy"},
            { "PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension"},
            { "PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup"},
            { "PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure"},
            { "PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation"},
            { "PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi"},
            { "PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction"},
            { "DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference"},
            { "CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource"},
            { "DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding"},
            { "MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding"},
            { "CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding"},
            { "ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding"},
            { "RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding"},
            { "CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding"},
            { "MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension"},
            { "MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension"},
            { "MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension"},
            { "MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension"},
            { "MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension"},
            { "MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension"},
            { "MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand"},
            { "MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty"},
            { "ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration"},
            { "AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship"},
            { "ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching"},
            { "ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter"},
            { "PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource"},
            { "QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource"},
            { "DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource"},
            { "DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource"},
            { "AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension"},
            { "AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute"},
            { "AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension"},
            { "AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute"},
            { "AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission"},
            { "CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission"},
            { "ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo"},
            { "RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember"},
            { "ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource"},
            { "TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource"},
            { "QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource"},
            { "IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource"},
            { "ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification"},
            { "ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification"},
            { "ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification"},
            { "DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag"},
            { "DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn"},
            { "MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters"},
            { "MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter"},
            { "MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue"},
            { "MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute"},
            { "MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition"},
            { "CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition"},
            { "PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute"},
            { "PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy"},
            { "DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem"},
            { "CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission"},
        };


        /// <summary>
        /// Resolves the class name for a friendly class name or name in a dedicated language syntax.
        /// </summary>
        /// <param name="friendlyTypeName">A friendly type name or name to resolve against.</param>
        /// <returns>The resolved friendly type name.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static string ResolveFriendlyTypeName(string friendlyTypeName)
        {
            string result;
            // Unknown names come back unchanged. A null name throws ArgumentNullException from the
            // dictionary lookup.
            return _friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out result) ? result : friendlyTypeName;
        }

        /// <summary>
        /// Returns a dictionary containing all valid friendly type names mapped to their respective class names. The list does contain multiple entries which result in same type names.
        /// </summary>
        /// <returns>A dictionary containing all valid friendly type names mapped to their respective class names.</returns>
        public static Dictionary<string, string> GetFriendlyTypeNames()
        {
            // Callers receive the same static instance used by ResolveFriendlyTypeName, so any
            // change they make alters resolution everywhere.
            return _friendlyTypeNameMapping;
        }

        #endregion

        #region Full Parsing

        /// <summary>
        /// Parses all of the child nodes from the XElement provided within the supplied context into this node.
        /// </summary>
        /// <param name="context">The context generated from parsing the Biml document.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Parse(ParserContext context)
        {
            // A context built for a different framework item is ignored.
            if (context.FrameworkItem != this) return;
            
            Parse(context.XElement, context);

            return;
        }

        protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
	        {
			    DateTime createdTimestampTempValue;
                // DateTime.TryParse uses the current culture. Unparsable text is ignored without
                // any error, and the property keeps its previous value. The element is still
                // annotated below either way.
                if (DateTime.TryParse(child.Value, out createdTimestampTempValue))
                    this.CreatedTimestamp = createdTimestampTempValue;

                // The element is annotated with this node and the property name, whether or not
                // the parse succeeded.
                child.AddAnnotation(this);
			    child.AddAnnotation("CreatedTimestamp");
            }
            else if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
	        {
			    DateTime lastSchemaUpdateTempValue;
                // The same rule as CreatedTimestamp applies: text that does not parse is skipped
                // silently and leaves the old value in place.
                if (DateTime.TryParse(child.Value, out lastSchemaUpdateTempValue))
                    this.LastSchemaUpdate = lastSchemaUpdateTempValue;

                child.AddAnnotation(this);
			    child.AddAnnotation("LastSchemaUpdate");
            }
            else if (child.Name == XName.Get("Members", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index counts only <Member> elements, so mappings are numbered 0, 1, 2… in
                // document order. Any other child element under <Members> is skipped without an
                // error.
                int index = 0;

                // Process all child elements for the Members property.
                foreach (var memberItem in child.Elements())
                {
                    // Member element.
                    if (memberItem.Name == XName.Get("Member", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var newMemberItem = new RoleMember(this);
                        newMemberItem.BimlFile = context.BimlFile;
                        newMemberItem.XmlMapping.Index = index++;
                        newMemberItem.XmlMapping.PropertyName = "Members";
                        newMemberItem.XmlMapping.FlowFile = context.BimlFile;
                        newMemberItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        // Each member is fully parsed in its own sub-context before it is added.
                        // Adding it then raises the collection-changed path, which stamps
                        // PropertyName as "Members" again.
                        var newChildContext = context.CreateSubContext(memberItem, newMemberItem);
                        newMemberItem.ParseInto(newChildContext);
                        this.Members.Add(newMemberItem);
                    }
                }
			}
			else
				base.ParseChild(child, context);
        }

		#endregion

		#region Default Values

        public static DateTime CreatedTimestampDefaultValue
        {
            // MinValue is the same sentinel that emission and JSON output treat as "not set".
            get { return DateTime.MinValue; }
        }
        
        public static DateTime LastSchemaUpdateDefaultValue
        {
            get { return DateTime.MinValue; }
        }
        
        /// <summary>
        /// Returns the default value of the provided property.
        /// </summary>
        /// <param name="propertyName">The name of the property for which to return the default.</param>
        /// <returns>An object representing the default value of the given property.</returns>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "CreatedTimestamp")
				return CreatedTimestampDefaultValue;
			else if (propertyName == "LastSchemaUpdate")
				return LastSchemaUpdateDefaultValue;
            
			// Names not owned by Role are resolved by NamedItem.
			return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Returns the default value of the provided property.
        /// </summary>
        /// <param name="propertyName">The name of the property for which to return the default.</param>
        /// <returns>An object representing the default value of the given property of the appropriate type.</returns>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // This unboxes the stored object, so T must be the exact type, for example DateTime
            // for the timestamps. Any other T throws InvalidCastException.
            return (T) GetDefaultValue(propertyName);
        }
        #endregion

		#region XML Emitting
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var schemaLocalName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", schemaLocalName);
            
            GetBimlAttributeFragment(builder);

            // The namespace attribute is only written when asked for. Members are emitted with
            // false, so only the outermost element carries it.
            if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

            // With no children, the element is closed inline as "<Role ... />" and
            // GetBimlChildFragment is never called.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            
            GetBimlChildFragment(builder, indentCount + 1);
            
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hasChildNodes = base.GetBimlChildFragment(builder, indentCount);
            
            // Members are written before the timestamps. An empty collection produces no <Members>
            // wrapper at all.
            if (Members.Count > 0)
            {
                hasChildNodes = true;
                builder.AppendLine(indentCount, "<Members>");
                foreach (var item in Members)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Members>");
            }

            
            // This flag is set to true whether or not either timestamp is written below.
            hasChildNodes = true;
			// DateTime.MinValue stands for "not set", so the element is left out. The invariant
			// "s" format has the shape yyyy-MM-ddTHH:mm:ss, with no offset or fractional seconds,
			// so sub-second precision and Kind are lost on output.
			if (CreatedTimestamp != DateTime.MinValue)
		        builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
                
			if (LastSchemaUpdate != DateTime.MinValue)
		        builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());

            return hasChildNodes;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
        	// This check must match the conditions used in GetBimlChildFragment. If they disagree,
        	// the element is either self-closed while it has content, or written as an empty
        	// open/close pair.
        	return Members.Count > 0 || CreatedTimestamp != DateTime.MinValue || LastSchemaUpdate != DateTime.MinValue || base.HasAnyBimlChildNodes();
        }

        #endregion

        #region IFrameworkItem implementations for BreakOnChange

        /// <summary>
        /// External access interface for ForceNotifyPropertyChanged - for calls from other classes.
        /// </summary>
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            ForceNotifyPropertyChanged(propertyName);
        }
        #endregion
    }
}
