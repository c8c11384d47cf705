using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Files;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Collections;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Flow.FlowFramework.Markup;
using System.Globalization;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using System.Text;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	/// <summary>
	/// AstNode
	/// </summary>
	[AstDoNotEmitXmlSchemaType()]
	public abstract class AstNode : VulcanNotifyPropertyChanged, IBindableItem, IXObjectMappingProvider, IFrameworkItem
	{
		private BimlFile _bimlFile;
		private IFrameworkItem _parentItem;
		private IScopeBoundary _scopeBoundary;
		/// <summary>
		/// This maps each property name to its counts per severity. It is created lazily and set to
		/// null again once every count reaches zero.
		/// </summary>
		private Dictionary<string, Dictionary<Severity, int>> _errorDictionary;
		/// <summary>
		/// These are totals across all properties, kept alongside the dictionary by the increment
		/// and decrement methods. They do not include child items.
		/// </summary>
		private int _errorCount;
		private int _warningCount;
		private int _messageCount;
		/// <summary>
		/// Listener wrappers are kept so the matching Remove method can pass the same instance to
		/// the event manager. Each list is created on first registration.
		/// </summary>
		private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _parseableChangedListeners;
		private List<Ixvatro.Utility.EventListener.WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>> _scopeBoundaryChangedListeners;
		private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _parsePendingChangedListeners;
		private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _fromTemplateChangedListeners;
		private Dictionary<string, object> _objectTag;

		/// <summary>
		/// Indicates that the scope boundary of this node has been imported and must not be recomputed when the parent changes.
		/// </summary>
		protected bool IsScopeImported;

		private object _errorDictionaryLockObject;

		/*
		 * Constructors 
		 */
		/// <summary>
		/// Initializes a new AstNode
		/// </summary>
		protected AstNode(IFrameworkItem parentItem)
		{
			// This must run before ParentItem is assigned, so the Guid and UserDefinedItems exist
			// before any change notification is raised.
			InitializeAstNode();

			// The mapping starts with index -1. In derived nodes, ParseChild later overwrites
			// Index with the element's position among its siblings.
			this.XmlMapping = new XmlMapping(this, null, -1);
			// The setter also computes ScopeBoundary from the nearest enclosing boundary.
			// IsScopeImported is still false at this point, so the scope is always computed here.
			this.ParentItem = parentItem;

			// The node inherits its parent's file. With a null parent, BimlFile stays null and the
			// node is never read-only.
			if (parentItem != null)
			{
				this.BimlFile = parentItem.BimlFile;
			}
		}
				
		/// <summary>
		/// This method is called in a late binding pass prior to binding to insert virtual references. For instance, we use it in the
		/// dimension usage of a virtual cube, to insert the measure group references. It can also be used to ensure that user-defined
		/// collections (such as an implicit set of translations created for every measure group in a cube) are properly populated
		/// so that they are then duplicated and included in the duplicated node. After the virtual references are injected, this method
		/// is not expected to make any changes to user-defined items.
		/// </summary>
		/// <param name="currentDefinedNode">The framework item whose virtual references should be inserted.</param>
		public virtual void EnsureUserDefinedItemsArePopulatedForDuplication(IFrameworkItem currentDefinedNode) { }

		/// <summary>
		/// This method is called before a whole collection of framework items is replaced with a new collection. This is used to perform
		/// late binding on items that are part of the new collection (for instance, on a calculated member that is included in the new 
		/// collection).
		/// </summary>
		/// <param name="newItems">The new framework collection that will replace the current collection (the current framework collection will contain the
		/// old items.)</param>
		public virtual void PreviewRebindReplacementToCollection(IEnumerable<IFrameworkItem> newItems) { }

		/// <summary>
		/// This method can be overridden to take special late binding action when an item (or, typically, a collection of items) is replaced within the
		/// object model.
		/// </summary>
		/// <param name="newItems">New items that will be added to this node.</param>
		public virtual void RebindReplacementToCollection(IEnumerable<IFrameworkItem> newItems) { }
		
		/// <summary>
		/// This method is notified when a transformer is performing a local merge against a transformer base file. This gives the node
		/// class an oportunity to add common user-defined items to the merge target.
		/// </summary>
		/// <param name="addToHeadOfCollections">Whether collections that have been built to support the transformer function will have items added to the top (head) or to the bottom (tail) of the collections.</param>
		/// <param name="automaticallyCreatePaths">Whether or not Biml runtime should attempt to automatically (and aggressively) create paths when locally merging items that do not exist.</param>
		public virtual void TransformerNotifyLocalMerging(bool addToHeadOfCollections, bool automaticallyCreatePaths) { }

		/// <summary>
		/// This method is notified after a templated file is locally merged. This gives the called the opportunity to run additional procedures on
		/// the framework item after the merge, in case fixup to the item is required.
		/// </summary>
		/// <param name="transformerPath">The physical path to the transformer file that was merged.</param>
		/// <param name="addToHeadOfCollections">Whether collections that have been built to support the transformer function will have items added to the top (head) or to the bottom (tail) of the collections.</param>
		/// <param name="automaticallyCreatePaths">Whether or not Biml runtime should attempt to automatically (and aggressively) create paths when locally merging items that do not exist.</param>
		public virtual void TransformerNotifyLocalMerged(string transformerPath, bool addToHeadOfCollections, bool automaticallyCreatePaths) { }

		/// <summary>
		/// The Guid of the current item. This Guid is generated during construction and should never change. It can be used to track the identity of an
		/// object across duplication events.
		/// </summary>
		public Guid Guid { get; private set; }
        
		/// <summary>
		/// This method can be overridden in computed property-based derived classes to provide values when queried by the parent language. The returned
		/// value for a defined property does not set the underlying property value, but instead gets the expected value for export purposes (for instance, determining
		/// what the BIML one-click formatter would have typed).
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual object GetPropertyValue(string propertyName)
		{
			return null;
		}

		/// <summary>
		/// (Internal library use) Indicates that a property value on this object has changed.
		/// </summary>
		/// <param name="sender">The object for which the property has changed.</param>
		/// <param name="e">The event arguments associated with the change.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void NotifySingletonPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{}

		/// <summary>
		/// (Internal library use) Indicates that a collection-bound property value on this object has changed.
		/// </summary>
		/// <param name="sender">The object for which the property has changed.</param>
		/// <param name="propertyName">The name of the property that has change.</param>
		/// <param name="e">The event arguments associated with the change.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void NotifyCollectionPropertyChanged(Object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{}

		/// <summary>
		/// This method populates a framework item, including the bound XObject graph, from a source framework item using the XObject copying pattern.
		/// In a typical application, CopyFrom would be used to transmogrify a framework item into a different type, while XTransform would be
		/// more frequently used to convert one element into another, more similar element. (An XBoundAttribute to XBoundElement transition
		/// is a good example of CopyFrom vs a more typical XTransform.) This method must be overridden on AST node elements that are
		/// required to instantiate "fake" framework items of the target type (for instance, AstEngineDrop and AstEngineDropAction use these
		/// methods to ensure that a recently-removed item can be reconstituted).
		/// </summary>
		/// <param name="frameworkItem">The framework element whose contents serve as the copy source.</param>
		/// <param name="unboundReferences">A list of unbound references unique to the current copy and bind operation.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// This method populates a framework item, including the bound XObject graph, from a source framework item using the XObject copying pattern, where
		/// the source framework item is being merged into an existing target framework item (rather than overwriting the target framework item entirely). This
		/// method must be overridden on AST node elements that support merging behavior, such as AST node itself or AstAnnotation.
		/// </summary>
		/// <param name="frameworkItem">The framework element whose contents serve as the merge source.</param>
		/// <param name="unboundReferences">A list of unbound references unique to the current merge and bind operation.</param>
		/// <param name="mergeBoundXObjects">A flag that controls whether or not to include bound XObjects in the resulting merge operation.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// This method handles an incremental update action for an AstEngine of type AstEnginePropertyAction (or derived, for instance AstEngineDrop.
		/// Primary uses of this type of notification include collection-binding actions and property settings actions).
		/// </summary>
		/// <param name="action">The action, which includes property name, collection index, and (in the case of AstEngineIndexedCollectionAction) bound XObject)
		/// of the update request.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		/// <summary>
		/// This method handles an incremental update property notification for an AstEngine of type AstEngineProperty. This is a fall back for the more common
		/// AstEnginePropertyAction.
		/// </summary>
		/// <param name="propertyName">The name of the property that needs updating.</param>
		/// <param name="index">The collection index of the property, if the associated AstEngineProperty was bound directly to a collection.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void EmitXmlForProperty(String propertyName, int index)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		/// <summary>
		/// Initializes the AST node.
		/// </summary>
		private void InitializeAstNode()
		{
			this.UserDefinedItems = new List<IFrameworkItem>();
			// Every construction draws a new Guid, including husks made during duplication, so a
			// duplicate never shares its source's Guid.
			this.Guid = Guid.NewGuid();
		}

		/// <summary>
		/// This method creates a new instance of the provided type with the provided parent. Typically the only parameter that
		/// should be supplied to this method should be the a derivative
		/// of ast node. Each AST node type has a different instantiation pattern, so the specific constructor to use
		/// (for bound nodes) is always determined based on the supplied type parameter.
		/// </summary>
		/// <param name="type">The type of the node that the caller would like to instantiate.</param>
		/// <param name="parentItem">The parent node.</param>
		/// <returns>A newly-instantiated node appropriate for the specified type.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static AstNode Instantiate(Type type, IFrameworkItem parentItem)
    	{
            // Each check compares the exact type, so a subclass of a listed type never matches its
            // base's branch and reaches the reflection fallback.
            if (type == typeof(Cube))
            {
                return new Cube(parentItem);
            }
            if (type == typeof(CubeDimension))
            {
                return new CubeDimension(parentItem);
            }
            if (type == typeof(Perspective))
            {
                return new Perspective(parentItem);
            }
            if (type == typeof(MeasureGroup))
            {
                return new MeasureGroup(parentItem);
            }
            if (type == typeof(Measure))
            {
                return new Measure(parentItem);
            }
            if (type == typeof(MdxScript))
            {
                return new MdxScript(parentItem);
            }
            if (type == typeof(Kpi))
            {
                return new Kpi(parentItem);
            }
            if (type == typeof(StandardAction))
            {
                return new StandardAction(parentItem);
            }
            if (type == typeof(DrillthroughAction))
            {
                return new DrillthroughAction(parentItem);
            }
            if (type == typeof(ReportAction))
            {
                return new ReportAction(parentItem);
            }
            if (type == typeof(Dimension))
            {
                return new Dimension(parentItem);
            }
            if (type == typeof(Attribute))
            {
                return new Attribute(parentItem);
            }
            if (type == typeof(Hierarchy))
            {
                return new Hierarchy(parentItem);
            }
            if (type == typeof(HierarchyLevel))
            {
                return new HierarchyLevel(parentItem);
            }
            if (type == typeof(Partition))
            {
                return new Partition(parentItem);
            }
            if (type == typeof(AggregationDesign))
            {
                return new AggregationDesign(parentItem);
            }
            if (type == typeof(Aggregation))
            {
                return new Aggregation(parentItem);
            }
            if (type == typeof(DimensionPermission))
            {
                return new DimensionPermission(parentItem);
            }
            if (type == typeof(CubePermission))
            {
                return new CubePermission(parentItem);
            }
            if (type == typeof(DataSourcePermission))
            {
                return new DataSourcePermission(parentItem);
            }
            if (type == typeof(DatabasePermission))
            {
                return new DatabasePermission(parentItem);
            }
            if (type == typeof(DataSource))
            {
                return new DataSource(parentItem);
            }
            if (type == typeof(Role))
            {
                return new Role(parentItem);
            }
            if (type == typeof(MiningStructure))
            {
                return new MiningStructure(parentItem);
            }
            if (type == typeof(MiningModel))
            {
                return new MiningModel(parentItem);
            }
            if (type == typeof(MiningStructureColumn))
            {
                return new MiningStructureColumn(parentItem);
            }
            if (type == typeof(MiningModelColumn))
            {
                return new MiningModelColumn(parentItem);
            }
            if (type == typeof(DataMiningPermission))
            {
                return new DataMiningPermission(parentItem);
            }
            if (type == typeof(Database))
            {
                return new Database(parentItem);
            }
            if (type == typeof(DataSourceView))
            {
                return new DataSourceView(parentItem);
            }
            if (type == typeof(Translation))
            {
                return new Translation(parentItem);
            }
            if (type == typeof(AttributeTranslation))
            {
                return new AttributeTranslation(parentItem);
            }
            if (type == typeof(CubeAttribute))
            {
                return new CubeAttribute(parentItem);
            }
            if (type == typeof(CubeHierarchy))
            {
                return new CubeHierarchy(parentItem);
            }
            if (type == typeof(PerspectiveDimension))
            {
                return new PerspectiveDimension(parentItem);
            }
            if (type == typeof(PerspectiveMeasureGroup))
            {
                return new PerspectiveMeasureGroup(parentItem);
            }
            if (type == typeof(PerspectiveMeasure))
            {
                return new PerspectiveMeasure(parentItem);
            }
            if (type == typeof(PerspectiveCalculation))
            {
                return new PerspectiveCalculation(parentItem);
            }
            if (type == typeof(PerspectiveKpi))
            {
                return new PerspectiveKpi(parentItem);
            }
            if (type == typeof(PerspectiveAction))
            {
                return new PerspectiveAction(parentItem);
            }
            if (type == typeof(DataSourceReference))
            {
                return new DataSourceReference(parentItem);
            }
            if (type == typeof(ColumnSource))
            {
                return new ColumnSource(parentItem);
            }
            if (type == typeof(DataBinding))
            {
                return new DataBinding(parentItem);
            }
            if (type == typeof(MeasureBinding))
            {
                return new MeasureBinding(parentItem);
            }
            if (type == typeof(CubeAttributeBinding))
            {
                return new CubeAttributeBinding(parentItem);
            }
            if (type == typeof(ColumnBinding))
            {
                return new ColumnBinding(parentItem);
            }
            if (type == typeof(RowBinding))
            {
                return new RowBinding(parentItem);
            }
            if (type == typeof(CubeDimensionBinding))
            {
                return new CubeDimensionBinding(parentItem);
            }
            if (type == typeof(MeasureGroupRegularDimension))
            {
                return new MeasureGroupRegularDimension(parentItem);
            }
            if (type == typeof(MeasureGroupDegenerateDimension))
            {
                return new MeasureGroupDegenerateDimension(parentItem);
            }
            if (type == typeof(MeasureGroupManyToManyDimension))
            {
                return new MeasureGroupManyToManyDimension(parentItem);
            }
            if (type == typeof(MeasureGroupReferencedDimension))
            {
                return new MeasureGroupReferencedDimension(parentItem);
            }
            if (type == typeof(MeasureGroupDataMiningDimension))
            {
                return new MeasureGroupDataMiningDimension(parentItem);
            }
            if (type == typeof(MdxScriptCommand))
            {
                return new MdxScriptCommand(parentItem);
            }
            if (type == typeof(MdxScriptCalculationProperty))
            {
                return new MdxScriptCalculationProperty(parentItem);
            }
            if (type == typeof(ErrorConfiguration))
            {
                return new ErrorConfiguration(parentItem);
            }
            if (type == typeof(AttributeRelationship))
            {
                return new AttributeRelationship(parentItem);
            }
            if (type == typeof(ProactiveCaching))
            {
                return new ProactiveCaching(parentItem);
            }
            if (type == typeof(ReportActionParameter))
            {
                return new ReportActionParameter(parentItem);
            }
            if (type == typeof(PartitionSource))
            {
                return new PartitionSource(parentItem);
            }
            if (type == typeof(QueryPartitionSource))
            {
                return new QueryPartitionSource(parentItem);
            }
            if (type == typeof(DatabaseTablePartitionSource))
            {
                return new DatabaseTablePartitionSource(parentItem);
            }
            if (type == typeof(DsvTablePartitionSource))
            {
                return new DsvTablePartitionSource(parentItem);
            }
            if (type == typeof(AggregationDesignDimension))
            {
                return new AggregationDesignDimension(parentItem);
            }
            if (type == typeof(AggregationDesignAttribute))
            {
                return new AggregationDesignAttribute(parentItem);
            }
            if (type == typeof(AggregationDimension))
            {
                return new AggregationDimension(parentItem);
            }
            if (type == typeof(AggregationAttribute))
            {
                return new AggregationAttribute(parentItem);
            }
            if (type == typeof(AttributePermission))
            {
                return new AttributePermission(parentItem);
            }
            if (type == typeof(CellPermission))
            {
                return new CellPermission(parentItem);
            }
            if (type == typeof(ImpersonationInfo))
            {
                return new ImpersonationInfo(parentItem);
            }
            if (type == typeof(RoleMember))
            {
                return new RoleMember(parentItem);
            }
            if (type == typeof(ProactiveCachingSource))
            {
                return new ProactiveCachingSource(parentItem);
            }
            if (type == typeof(TableNotificationProactiveCachingSource))
            {
                return new TableNotificationProactiveCachingSource(parentItem);
            }
            if (type == typeof(QueryNotificationProactiveCachingSource))
            {
                return new QueryNotificationProactiveCachingSource(parentItem);
            }
            if (type == typeof(IncrementalNotificationProactiveCachingSource))
            {
                return new IncrementalNotificationProactiveCachingSource(parentItem);
            }
            if (type == typeof(ProactiveCachingTableNotification))
            {
                return new ProactiveCachingTableNotification(parentItem);
            }
            if (type == typeof(ProactiveCachingQueryNotification))
            {
                return new ProactiveCachingQueryNotification(parentItem);
            }
            if (type == typeof(ProactiveCachingIncrementalNotification))
            {
                return new ProactiveCachingIncrementalNotification(parentItem);
            }
            if (type == typeof(DataMiningModelingFlag))
            {
                return new DataMiningModelingFlag(parentItem);
            }
            if (type == typeof(DataMiningClassifiedColumn))
            {
                return new DataMiningClassifiedColumn(parentItem);
            }
            if (type == typeof(MiningModelFoldingParameters))
            {
                return new MiningModelFoldingParameters(parentItem);
            }
            if (type == typeof(MiningModelAlgorithmParameter))
            {
                return new MiningModelAlgorithmParameter(parentItem);
            }
            if (type == typeof(MiningModelAlgorithmParameterValue))
            {
                return new MiningModelAlgorithmParameterValue(parentItem);
            }
            if (type == typeof(MeasureGroupDimensionAttribute))
            {
                return new MeasureGroupDimensionAttribute(parentItem);
            }
            if (type == typeof(MeasureGroupPartition))
            {
                return new MeasureGroupPartition(parentItem);
            }
            if (type == typeof(CubePartition))
            {
                return new CubePartition(parentItem);
            }
            if (type == typeof(PerspectiveAttribute))
            {
                return new PerspectiveAttribute(parentItem);
            }
            if (type == typeof(PerspectiveHierarchy))
            {
                return new PerspectiveHierarchy(parentItem);
            }
            if (type == typeof(DataItem))
            {
                return new DataItem(parentItem);
            }
            if (type == typeof(CubeDimensionPermission))
            {
                return new CubeDimensionPermission(parentItem);
            }

            // GetConstructor with a type array finds only public instance constructors that take
            // exactly one IFrameworkItem.
            System.Reflection.ConstructorInfo constructor = type.GetConstructor(new System.Type[] { typeof(IFrameworkItem) });
            if (constructor != null)
            {
                // If the type is not an AstNode, this cast throws InvalidCastException.
                return (AstNode)constructor.Invoke(new object[] { parentItem });
            }

            // This returns null when no matching public constructor exists, including for types
            // whose constructor is protected, such as AstNode itself.
            return null;
		}
		
		/// <summary>
		/// This specialized variant of Instantiate is used when merging XObjects to handle their initialization.
		/// </summary>
		/// <param name="type">The type of the node that the caller would like to instantiate.</param>
		/// <param name="parentItem">The parent node.</param>
		/// <param name="bimlFile">A reference to the calling BIML file.</param>
		/// <param name="forceDisableIncrementalChangeTracking">Whether to disable incremental emission (IncEm) on the target item.</param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected static AstNode InstantiateForMerge(System.Type type, IFrameworkItem parentItem, BimlFile bimlFile, bool forceDisableIncrementalChangeTracking)
		{
			AstNode newInstance = Instantiate(type, parentItem);
			// A null from Instantiate is passed back unchanged, with no further setup.
			if (newInstance != null)
			{
				newInstance.ForceDisableIncrementalChangeTracking = forceDisableIncrementalChangeTracking;
				if (bimlFile != null)
				{
					// The XPath is cleared when the file cannot emit XML incrementally, so no
					// later incremental write relies on it.
					if (!bimlFile.SupportIncrementalXmlEmission)
					{
						newInstance.XmlMapping.XPath = null;
					}

					// This replaces the file the constructor copied from the parent with the file
					// given for the merge.
					newInstance.BimlFile = bimlFile;
					IEmittableAstNode emittableItem = newInstance as IEmittableAstNode;
					if (emittableItem != null)
					{
						// Only Normal documents emit. The other three known types suppress
						// emission, and an unknown type throws.
						switch (bimlFile.EmitType)
						{
							case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.Normal:
								emittableItem.Emit = true;
								break;
							case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.NormalWithoutAnnotations:
								emittableItem.Emit = false;
								break;
							case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.ChangesOnly:
							case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.ObjectSerialization:
								emittableItem.Emit = false;
								break;
							default:
								// The message is formatted with the invariant culture, so its text
								// does not depend on the current culture.
								throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "Document Type {0} is not supported.", bimlFile.EmitType));
						}
					}
				}
			}
			return newInstance;
		}
		
		/// <summary>
		/// In certain languages, this method is used to validate the element. However, in Biml
		/// this method is merely an early method for setting up validation-related context. The
		/// useful validation work is performed in AstValidationNode's Validate method.
		/// </summary>
		/// <param name="validationReporter"></param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void Validate(ValidationReporter validationReporter) { }

		/// <summary>
		/// This method returns a collection of defined successors, for the purpose of allowing
		/// the caller to act upon defined (e.g. non-virtual) successors in the ast model.
		/// </summary>
		/// <returns></returns>
		public virtual VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();

            // The base returns only UserDefinedItems. Derived nodes append their own children
            // after these.
            foreach (IFrameworkItem item in this.UserDefinedItems)
            {
                nodes.Add(item);
            }
			
			return nodes;
		}

		/// <summary>
		/// C# does not include primitive type in their list of defined types. This method allows the BimlFile class to find out
		/// what type a given AstNode maps two.
		/// </summary>
		/// <returns></returns>
		public virtual string GetSchemaLocalName()
		{
			return "AstNode";
		}

		/// <summary>
		/// In the case where the provided framework item is a scope boundary, this method identifies the other scope boundaries
		/// that
		/// are defined as children of the provided scope boundary. That is, the method identifies those scope boundaries that are
		/// defined in the scope group of the provided node (since basically everything is defined in the scope group of a scope
		/// boundary that it directly, or recursivly, defines). However, it "stops" if it encounters a foreign scope boundary, since
		/// that boundary is the first scope boundary in a new scope group. (E.g., when considering the section that binds boundaries,
		/// we don't want to consider package boundaries when the provided scope boundary is a project boundary. Binding behavior is
		/// context aware, making sure that child scope boundaries are bound before parent scope boundaries later in the documents
		/// processing--the same way that the parser ensures that packages are loaded before projects are loaded.
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>() { this.ScopeBoundary };
		}
		
		/// <summary>
		/// Allows the parent language to create a duplicate of the current object. This method is
		/// required for nodes that can be bound into collections. Consequetitly, this returned
		/// duplicate is not a "husk" -- it contains all of the information that the current
		/// (provided) node contains--including the Bimlness of that information, if the node is
		/// framework Biml.
		/// </summary>
		/// <returns>The duplicated AST node</returns>
		public virtual IFrameworkItem Duplicate()
		{
			// Every concrete derived type must override all Duplicate overloads and DuplicateHusk.
			// Otherwise these base versions throw.
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		
		/// <summary>
		/// Allows the parent language to create a duplicate of the current object with an extra parameter
		/// to support control or private behavior. This method is
		/// required for nodes that can be bound into collections. Consequentitly, this returned
		/// duplicate is not a "husk" -- it contains all of the information that the current
		/// (provided) node contains--including the Bimlness of that information, if the node is
		/// framework Biml.
		/// </summary>
		/// <param name="duplicateMapping">A dictionary that will map original objects to duplicated objects in case of circular references. Pass null if circular referece handling is not required.</param>
		/// <returns>The duplicated AST node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// Allows the parent language to create a duplicate of the current object. This method is
		/// required for nodes that can be bound into collections. Consequetitly, this returned
		/// duplicate is not a "husk" -- it contains all of the information that the current
		/// (provided) node contains--including the Bimlness of that information, if the node is
		/// framework Biml.
		/// </summary>
		/// <returns>The duplicated AST node</returns>
		public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// Allows the parent language to create a duplicate of the current object with an extra parameter
		/// to support control or private behavior. This method is
		/// required for nodes that can be bound into collections. Consequentitly, this returned
		/// duplicate is not a "husk" -- it contains all of the information that the current
		/// (provided) node contains--including the Bimlness of that information, if the node is
		/// framework Biml.
		/// </summary>
		/// <param name="duplicateMapping">A dictionary that will map original objects to duplicated objects in case of circular references. Pass null if circular referece handling is not required.</param>
		/// <returns>The duplicated AST node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// Allows the parent language to create a duplicate of the current object. This method is
		/// required for nodes that can be bound into collections. Consequetitly, this returned
		/// duplicate is not a "husk" -- it contains all of the information that the current
		/// (provided) node contains--including the Bimlness of that information, if the node is
		/// framework Biml.
		/// </summary>
		/// <returns>The duplicated AST node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Any AstNode is accepted here. Derived overrides call this first and then check their
			// own concrete type.
			if (targetItem == null || !typeof(AstNode).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			// Duplicates are detached from any file. With BimlFile null, IsAstNodeReadOnly is
			// false, so derived DuplicateInto code can set properties on the target.
			targetItem.BimlFile = null;
		}

		/// <summary>
		/// Allows the parent language to create a duplicate of the current object. This method is
		/// required for nodes that can be bound into collections. Consequetitly, this returned
		/// duplicate should not contain any children nodes, but should contain any Biml properties
		/// that are equivilant to XML attributes.
		/// </summary>
		/// <returns>The duplicated AST node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// This method emits the current Framework Item as JSON (JavaScript Object Notation)
		/// </summary>
		/// <returns>A string containig the JSON representation of select properties of the       
		/// <paramref name="object"/>
		/// </returns>
		public string GetJson()
		{
			// All five flags are false: PascalCase names, no type name, no defaults, no nulls, no
			// empty collections. The overload used here also forces Guid and scoped name on.
			return GetJson(false, false, false, false, false);
		}

		/// <summary>
		/// This method emits the current Framework Item as External JSON (JavaScript Object Notation)
		/// This method is for the Biml UI rendering and it should include all properties, including as XContent elements.
		/// </summary>
		/// <returns>A string containig the JSON representation of select properties of the       
		/// <paramref name="object"/>
		/// </returns>
		public string GetExternalJson()
		{
			StringBuilder builder = new StringBuilder();
			bool includeLeadingComma = false;
			// External JSON uses camel case and turns off Guid and scoped name, so at this base
			// level nothing is written unless an override adds members.
			GetJson(builder, ref includeLeadingComma, false, false, true, false, false, false, false);
			return builder.ToString();
		}

		/// <summary>
		/// This method emits the current Framework Item as JSON (JavaScript Object Notation)
		/// </summary>
		/// <param name="camelCaseNames">If true, property names will be in camelCase. If false, property names will be in PascalCase.</param>
		/// <param name="includeObjectType">If true, the JSON will include an additional property with its type name.</param>
		/// <param name="includeDefaultValues">If true, properties that are set to their default values will be included in the output. If false, only non-default values will be included.</param>
		/// <param name="includeNullValues">If true, properties that are set to null values will be included in the output. If false, only non-null values will be included.</param>
		/// <param name="includeEmptyCollections">If true, properties that are collections that do not contain children will be included in the output. If false, empty         
		/// <paramref name="collection"/>
		/// properties will be omitted from the output.</param>
		/// <returns>A string containig the JSON representation of select properties of the       
		/// <paramref name="object"/>
		/// </returns>
		public string GetJson(bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
			StringBuilder builder = new StringBuilder();
			bool includeLeadingComma = false;
			GetJson(builder, ref includeLeadingComma, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			return builder.ToString();
		}

		/// <summary>
		/// This method emits the current Framework Item as JSON (JavaScript Object Notation)
		/// </summary>
		/// <param name="builder">A string builder that will contain the JSON representation of select properties of the project</param>
		/// <param name="includeLeadingComma">A flag that instructs encapsulating code whether the include a leading comma or not.</param>
		/// <param name="camelCaseNames">If true, property names will be in camelCase. If false, property names will be in PascalCase.</param>
		/// <param name="includeObjectType">If true, the JSON will include an additional property with its type name.</param>
		/// <param name="includeDefaultValues">If true, properties that are set to their default values will be included in the output. If false, only non-default values will be included.</param>
		/// <param name="includeNullValues">If true, properties that are set to null values will be included in the output. If false, only non-null values will be included.</param>
		/// <param name="includeEmptyCollections">If true, properties that are collections that do not contain children will be included in the output. If false, empty       
		/// <paramref name="collection"/>
		/// properties will be omitted from the output.</param>
		/// <returns>A string containig the JSON representation of select properties of the       
		/// <paramref name="object"/>
		/// </returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// This overload always includes Guid and scoped name. It returns the whole builder,
			// including any text the caller put in before.
			bool includeGuid = true;
			bool includeScopedName = true;
			GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			return builder.ToString();
		}

		/// <summary>
		/// This method emits the current Framework Item as JSON (JavaScript Object Notation)
		/// </summary>
		/// <param name="builder">A string builder that will contain the JSON representation of select properties of the project</param>
		/// <param name="includeLeadingComma">A flag that instructs encapsulating code whether the include a leading comma or not.</param>
		/// <param name="camelCaseNames">If true, property names will be in camelCase. If false, property names will be in PascalCase.</param>
		/// <param name="includeObjectType">If true, the JSON will include an additional property with its type name.</param>
		/// <param name="includeDefaultValues">If true, properties that are set to their default values will be included in the output. If false, only non-default values will be included.</param>
		/// <param name="includeNullValues">If true, properties that are set to null values will be included in the output. If false, only non-null values will be included.</param>
		/// <param name="includeEmptyCollections">If true, properties that are collections that do not contain children will be included in the output. If false, empty       
		/// <paramref name="collection"/>
		/// properties will be omitted from the output.</param>
		public virtual void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// No override properties are passed. At this level only the type name and Guid are
			// written.
			GetJson(builder, null, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
		}

		/// <summary>
		/// This method emits the current Framework Item as JSON (JavaScript Object Notation)
		/// </summary>
		/// <param name="builder">A string builder that will contain the JSON representation of select properties of the project</param>
		/// <param name="overrideProperties">A dictionary of custom properties and their values to be included in the export.</param>
		/// <param name="includeLeadingComma">A flag that instructs encapsulating code whether the include a leading comma or not.</param>
		/// <param name="camelCaseNames">If true, property names will be in camelCase. If false, property names will be in PascalCase.</param>
		/// <param name="includeObjectType">If true, the JSON will include an additional property with its type name.</param>
		/// <param name="includeDefaultValues">If true, properties that are set to their default values will be included in the output. If false, only non-default values will be included.</param>
		/// <param name="includeNullValues">If true, properties that are set to null values will be included in the output. If false, only non-null values will be included.</param>
		/// <param name="includeEmptyCollections">If true, properties that are collections that do not contain children will be included in the output. If false, empty       
		/// <paramref name="collection"/>
		/// properties will be omitted from the output.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The type name is written without a leading comma, so it must be the first member.
			// Later members then get a comma.
			if (includeObjectType)
			{
				string labelValue = camelCaseNames ? "bimlObjectType" : "BimlObjectType";					
				builder.AppendFormat("\"{0}\": \"{1}\"", labelValue, this.GetType().Name);
				includeLeadingComma = true;
			}

			if (includeGuid)
			{
				string labelValue = camelCaseNames ? "guid" : "Guid";
				// A space follows the comma slot. Without a type name, the first member starts
				// with a space, as in  "Guid": "…".
				builder.AppendFormat("{0} \"{1}\": \"{2}\"", includeLeadingComma ? "," : string.Empty, labelValue, this.Guid);
				includeLeadingComma = true;
			}
		}

		/// <summary>
		/// Resolves reflection information for an XML parse path. This base implementation does not resolve any path and returns null.
		/// </summary>
		/// <param name="input">The XML parse path.</param>
		/// <returns>Always null.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			int indexOfSeparator = input.IndexOf("/", StringComparison.Ordinal);

			// The base never resolves a path. Derived parsers fall back here, so unmatched paths
			// always end as null.
			return null;
		}

		/// <summary>
		/// This method returns a potential list of properties that can be used to resolve the parent of this element. In most cases this involves marking properties
		/// that store node that can parent the current node. For example, the Parameters collection of a package could potentially be used to determine the package parent
		/// of a given parameter (depending on context). This method will use that information to return the PropertyInfo to that property.
		/// </summary>
		/// <returns>An enumeration of potential properties that could be used to resolve the parent of this element.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			return new List<System.Reflection.PropertyInfo>();
		}

		/// <summary>
		/// This method takes two objects of generic type and returns a bool that represents whether or not they are structurally equal to each other. However, in ast nodes the object type will always be converted to generic nodes first.
		/// </summary>
		/// <param name="value">Generic object to be compared.</param>
		/// <returns>An boolean representing if the two objects are structurally equal.</returns>
		public virtual System.Boolean StructureEquals(Object value)
		{
			// Null or any non-AstNode value compares unequal.
			var astNode = value as AstNode;

			if (astNode == null)
			{
				return false;
			}

			return StructureEquals(astNode);
		}

		private System.Boolean StructureEquals(AstNode value)
		{
			// The base holds no compared state, so any two AstNodes are equal here. Derived
			// overrides call the base first and then compare their own members.
			return true;
		}

		/// <summary>
		/// Gets the qualified XML name of this node, built from its schema local name and the Biml namespace.
		/// </summary>
		/// <returns>The XML name of this node.</returns>
		public XName GetXObjectName()
		{
			// This uses the fixed Biml schema namespace, not the one GetBimlFragment writes when
			// includeDefaultNamespace is true.
			return XName.Get(GetSchemaLocalName(), "http://schemas.ixvatro.com/biml.xsd");
		}

		/// <summary>
		/// Indicates that a scope boundary for this object has been changed.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public event EventHandler<VulcanPropertyChangedEventArgs> ScopeBoundaryChanged;

		/// <summary>
		/// Gets or sets the target that is additionally notified of property changes on this object.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public IPropertyChangeNotificationTarget PropertyChangeNotificationTarget { get; set; }

		/// <summary>
		/// Gets a value indicating whether this object is read-only. This is the case for nodes that belong to a file which is not
		/// in memory only and which is not parseable, has a pending parse, or has a template.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override bool IsAstNodeReadOnly
		{
			get
			{
				// A node with no file is never read-only, and neither is a node whose file is in
				// memory only. Otherwise it is read-only when the file is not parseable, has a
				// pending parse, or has a template.
				return this.BimlFile != null && !this.BimlFile.IsInMemoryOnly && (!this.BimlFile.IsParseable || this.BimlFile.IsParsePending || this.BimlFile.HasTemplate);
			}
		}
		
		/// <summary>
		/// This method is called after the built in validation on the framework performed. Additional language specific or contextual validation
		/// can be performed at this location.
		/// </summary>
		/// <param name="validationReporter">A user defined data dictionary</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void CustomValidate(ValidationReporter validationReporter) { }
		
		/// <summary>
		/// Gets an empty object dictionary that can be used to attach metadata to a node. Note that binding and
		/// compilation, plus node duplication, create new objects that are expected to maintain their basis at the level of the AstNode. However,
		/// annotations (and therefore metadata for annotation) are expected to persist across expansion, compilation, and most other
		/// engine level copying and binding events.
		/// </summary>
		public Dictionary<string, object> ObjectTag
		{
			get
			{
				// The first read allocates the dictionary, so ObjectTag never returns null.
				if (_objectTag == null)
				{
					_objectTag = new Dictionary<String, Object>();
				}
				return _objectTag;
			}
		}

		/// <summary>
		/// Gets the bimlFile where this object has been parsed from or null in the case of an image created in code.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public BimlFile BimlFile
		{
			get
			{
				return _bimlFile;
			}
			set
			{
				// Only a change of reference raises the notice. Setting the same file again raises
				// nothing.
				if (_bimlFile != value)
				{
					var oldValue = _bimlFile;
					_bimlFile = value;
					this.VulcanOnPropertyChanged("BimlFile", oldValue, _bimlFile);
				}
			}
		}

		/// <summary>
		/// Gets a string representation of full name/path of this object in this node's object model that can be used in
		/// error messages. Top-level objects within a project are not included in the path.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string ItemLabel
		{
			get
			{
				StringBuilder labelBuilder = new StringBuilder();
				IFrameworkItem currentItem = this;
				// The walk stops at the nearest node with a non-empty ScopedName, and that node's
				// name becomes the prefix. An unnamed AggregationDimension under a node named P
				// gives "P.<Unnamed AggregationDimension>".
				while (currentItem != null)
				{
					IReferenceableItem referenceableItem = currentItem as IReferenceableItem;
					if (referenceableItem != null && !string.IsNullOrEmpty(referenceableItem.ScopedName))
					{
						if (labelBuilder.Length > 0)
						{
							return referenceableItem.ScopedName + "." + labelBuilder.ToString();
						}

						return referenceableItem.ScopedName;
					}

					if (labelBuilder.Length > 0)
					{
						labelBuilder.Insert(0, '.');
					}

					// Each unnamed node is inserted at the front, so labels read from root to
					// leaf. If no named ancestor exists, the label is the full chain of unnamed
					// parts.
					labelBuilder.Insert(0, string.Format(CultureInfo.InvariantCulture, "<Unnamed {0}>", currentItem.FriendlyTypeName));

					currentItem = currentItem.ParentItem;
				}

				return labelBuilder.ToString();
			}
		}

		/// <summary>
		/// Gets or sets meta-data bound to this node so that it can perform incremental writes.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[AstUndoIneligibleProperty()]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public XmlMapping XmlMapping { get; set; }

		/// <summary>
		/// Turns off incremental change tracking to support concerns where a XML parse occurs outside of the normal Biml compilation flow (IntelliSense),
		/// where incremental change assertions may be called spuriously. This property should generally not be set directly, but instead set via call to
		/// an innocuous method such as GetXsd. This sets the DisableIncrementalChangeTracking flag to true until the GetXsd call is complete.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[AstUndoIneligibleProperty()]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool ForceDisableIncrementalChangeTracking { get; set; }

		/// <summary>
		/// Provides a list of user-defined items that are associated with this item. This list enables features such as
		/// round-trip programmatic access to underlying framework language objects. Additionally this list
		/// provides support for features such as transformer local merge that can be indexed off of framework items.
		/// Many of these objects, like a mounted @Script, will exist in another list (for instance, the ImportedFiles
		/// list). However, the UserDefinedItems lets the parent language quickly identify items that are "special"
		/// within the context of the selected item, and thus need special consideration for operations
		/// such as duplication, explicit late-bound reference injection, or other advanced framework
		/// supported operations.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public IList<IFrameworkItem> UserDefinedItems { get; private set; }

		/// <summary>
		/// In the event that a node is not necessairly a Biml object, but could have one as a parent, that property should return the parent. In the case of a Biml column it would return the parent table or view.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public IXObjectMappingProvider ParentXObjectMappingProvider
		{
			get 
			{ 
				return this.ParentItem; 
			}
		}
        
		/// <summary>
		/// Indicates the flow file that contains this item. Together with the concept of scope exports, this property is key to the
		/// binding process--it defines the basic identity of a unique Biml item.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public Ixvatro.Utility.Files.IFlowFile FlowFile
		{
			get
			{
				return this.BimlFile;
			}
		}

		/// <summary>
		/// Gets or sets the parent item. Parent items are the normal framework tree parent.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IFrameworkItem ParentItem
		{
			get
			{
				return _parentItem;
			}
			set
			{
				// Assigning the same parent again raises no notice and does not recompute the
				// scope.
				if (_parentItem != value)
				{
					var oldValue = _parentItem;
					_parentItem = value;
					this.VulcanOnPropertyChanged("ParentItem", oldValue, _parentItem);
					// An imported scope is kept as it is. Otherwise the scope is recomputed from
					// the first IScopeBoundary strictly above this node, so the node itself is
					// never its own boundary.
					if (!this.IsScopeImported)
					{
						this.ScopeBoundary = this.FirstParent<IScopeBoundary>();
					}
				}
			}
		}
		
		/// <summary>
		/// Indicates the scope boundary that is directly responsible for defining this item. This property is used
		/// heavily during the binding process to help pump virtual items at the required scope.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual IScopeBoundary ScopeBoundary
		{
			get
			{
				return _scopeBoundary;
			}
			protected set
			{
				// The order is: store the field, raise the generic change notice, then raise
				// ScopeBoundaryChanged. Handlers of either notice already see the new value.
				if (_scopeBoundary != value)
				{
					var oldValue = _scopeBoundary;
					_scopeBoundary = value;
					this.VulcanOnPropertyChanged("ScopeBoundary", oldValue, _scopeBoundary);
					OnScopeBoundaryChanged(oldValue, _scopeBoundary);
				}
			}
		}
		
		/// <summary>
		/// Gets the closest symbol table provider to this object in the object model. Tables, Databases, ExpressionColumns, and Target Tables all provide symbol tables so this method
		/// could for example return the containing table for a column as its symbol table.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public ISymbolTableProvider SymbolTableProvider
		{
			get
			{
				// Unlike FirstParent, this includes the node itself, so a node that provides a
				// symbol table returns itself.
				return this.FirstThisOrParent<ISymbolTableProvider>();
			}
		}
		
		/// <summary>
		/// This method walks the parent chain starting at the parent of this node. The first node that matches the type
		/// provided is returned. If no node matches the type provided, null is returned.
		/// </summary>
		/// <returns></returns>
		public TAstNode FirstParent<TAstNode>() where TAstNode : class
		{
			// The search starts at the parent, so this node is skipped even if it matches
			// TAstNode. Use FirstThisOrParent to include it.
			return ParentItem != null ? ParentItem.FirstThisOrParent<TAstNode>(null) : default(TAstNode);
		}

		/// <summary>
		/// This method walks the parent chain starting at the parent of this node. The first node that matches the type
		/// provided (and, if given, has the provided attribute) is returned. If no node matches, null is returned.
		/// </summary>
		/// <returns></returns>
		public TAstNode FirstParent<TAstNode>(System.Type attributeType) where TAstNode : class
		{
			return ParentItem != null ? ParentItem.FirstThisOrParent<TAstNode>(attributeType) : default(TAstNode);
		}

		/// <summary>
		/// This method walks the parent chain starting at this node. The first node that matches the type
		/// provided is returned. If no node matches the type provided, null is returned.
		/// </summary>
		/// <returns></returns>
		public TAstNode FirstThisOrParent<TAstNode>() where TAstNode : class
		{
			return FirstThisOrParent<TAstNode>(null);
		}

		/// <summary>
		/// This property returns the number of tree hops between the current item and the root item.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public int TreeDepth
		{
			get
			{
				// Depth counts this node, so a root is 1 and its direct child is 2.
				int depth = 0;
				IFrameworkItem currentItem = this;
				while (currentItem != null)
				{
					depth++;
					currentItem = currentItem.ParentItem;
				}
				return depth;
			}
		}

		/// <summary>
		/// Indicates whether the provided node is this node or one of its ancestors in the framework tree.
		/// </summary>
		public bool IsDirectAncestor(IFrameworkItem ancestor)
		{
			// The walk starts at this node, so passing this node returns true. Passing null walks
			// to the root and returns false.
			IFrameworkItem currentItem = this;
			while (currentItem != null)
			{
				if (currentItem == ancestor)
				{
					// If we hit the given origin, then we've inherited higher (at least as high)
					// as our client expected.
					return true;
				}

				currentItem = currentItem.ParentItem;
			}

			return false;
		}
		
		/// <summary>
		/// Returns the number of steps that this item and the provided item, once brought to the same tree depth,
		/// have to take upwards until they meet.
		/// </summary>
		public int AncestorDistance(IFrameworkItem relative)
		{
			// relative must not be null, because its TreeDepth is read at once. Alignment steps
			// made by the deeper side are not counted.
			int stepCount = 0;
			int currentTreeDepth = this.TreeDepth;
			int relativeTreeDepth = relative.TreeDepth;

			IFrameworkItem currentItem = this;
			IFrameworkItem relativeItem = relative;

			while (currentTreeDepth > relativeTreeDepth)
			{
				currentTreeDepth--;
				currentItem = currentItem.ParentItem;
			}

			while (relativeTreeDepth > currentTreeDepth)
			{
				relativeTreeDepth--;
				relativeItem = relativeItem.ParentItem;
			}

			// Both sides climb together until they meet. For siblings the result is 1, and when
			// one is an ancestor of the other it is 0. For two separate trees, both reach null and
			// the result is the common aligned depth.
			while (currentItem != relativeItem)
			{
				stepCount++;

				currentItem = currentItem.ParentItem;
				relativeItem = relativeItem.ParentItem;
			}

			return stepCount;
		}

		/// <summary>
		/// This method walks the parent chain starting at this node. The first node that matches the type provided
		/// (and, if given, has the provided attribute) is returned. If no node matches, null is returned.
		/// </summary>
		/// <returns></returns>
		public TAstNode FirstThisOrParent<TAstNode>(System.Type attributeType) where TAstNode : class
		{
			// Restarting search from the current node allows the core engine to ask a particular extended declaration to locate it's containing declaration.
			IFrameworkItem currentItem = this;

			while (currentItem != null)
			{
				TAstNode node = currentItem as TAstNode;
				if (node != null)
				{
					// With an attributeType, a type match must also pass
					// CommonUtility.HasProperty. Otherwise the walk continues upward.
					if (attributeType == null || Ixvatro.Utility.Common.CommonUtility.HasProperty(node.GetType(), attributeType))
					{       
						return node;
					}
				}
				
				currentItem = currentItem.ParentItem;
			}

			return default(TAstNode);
		}

		/// <summary>
		/// Returns an enumerable variable of all the defined successors of the item.
		/// </summary>
		/// <returns>An IEnumerable of IFrameworkItem of all the defined successors of the item.</returns>
		public IEnumerable<IFrameworkItem> AllDefinedSuccessors()
		{
			return AllDefinedSuccessors(true);
		}
		
		/// <summary>
		/// Returns an enumerable variable of all the defined successors of the item, with an optional flag to include the current node. 
		/// This method has the added benefit that it does not use an internal symbol table.
		/// </summary>
		/// <param name="includeCurrentNode">A flag to include the current node who belongs to the current item.</param>
		/// <returns>An IEnumerable of IFrameworkItem of all the defined successors of the item, also optionally including the original node.</returns>
		public IEnumerable<IFrameworkItem> AllDefinedSuccessors(bool includeCurrentNode)
        {
            // The search is breadth-first over DefinedAstNodes. When includeCurrentNode is set,
            // this node comes first.
            return new GraphEnumerable<IFrameworkItem, IFrameworkItem>(this, GraphSearchAlgorithm.BreadthFirst, (item) => { return item.DefinedAstNodes(); }, includeCurrentNode);
        }	    	

		/// <summary>
		/// This method emits a complete object graph as XML.
		/// </summary>
		/// <returns>The object graph as a XML string.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string EmitAllXml()
		{
			CulturedStringBuilder builder = new CulturedStringBuilder();

			// The whole tree is emitted starting at indent 0, without a namespace attribute.
			this.GetBimlFragment(builder, 0, false);

			return builder.ToString();
		}

		/// <summary>
		/// Raises a property changed event on the property change notification target. This is required in some high security
		/// environments.
		/// </summary>
		/// <param name="propertyName"></param>
		protected void OnNotificationTargetPropertyChanged(string propertyName)
		{
			if (this.PropertyChangeNotificationTarget != null)
			{
				this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Raises an event indicating an object's ScopeBoundary has changed.
		/// </summary>
		protected void OnScopeBoundaryChanged(IScopeBoundary oldValue, IScopeBoundary newValue)
		{
			// The event reports the old and new boundary under the name ScopeBoundary.
			if (this.ScopeBoundaryChanged != null)
			{
				this.ScopeBoundaryChanged(this, new VulcanPropertyChangedEventArgs("ScopeBoundary", oldValue, newValue));
			}
		}

		/// <summary>
		/// This property should only be true if a file is in a broken state as part of the active development of a Live BimlScript file.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual bool IsInBrokenLiveBimlScript
		{
			get
			{
				return false;
			}
			set
			{}
		}
		
		/// <summary>
		/// Listens to an event.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void AddParseableChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			// While change infrastructure is disabled, nothing is registered or recorded. The
			// matching Remove also does nothing then.
			if (!DisableAllChangedEventInfrastructure)
			{
				if (_parseableChangedListeners == null)
				{
				 _parseableChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>>();
				}

				var args = new Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>(source, handler);
				_parseableChangedListeners.Add(args);

				EventManager.ParseableChangedEventManager.AddListener(source, args);
			}
		}
              
		/// <summary>
		/// Removes an event listener.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void RemoveParseableChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			if (!DisableAllChangedEventInfrastructure && _parseableChangedListeners != null)
			{
				// The most recently added matching wrapper is removed. Registering the same source
				// and handler twice needs two removals.
				var listener = _parseableChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);

				if (listener != null)
				{
					_parseableChangedListeners.Remove(listener);
					EventManager.ParseableChangedEventManager.RemoveListener(source, listener);
				}
			}
		}
		
		/// <summary>
		/// Listens to an event.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void AddScopeBoundaryChangedEventListener(IFrameworkItem source, EventHandler<VulcanPropertyChangedEventArgs> handler)
		{
			// Same add pattern as the parseable listeners, against the scope-boundary event
			// manager.
			if (!DisableAllChangedEventInfrastructure)
			{
				if (_scopeBoundaryChangedListeners == null)
				{
				 _scopeBoundaryChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<Flow.FlowFramework.Model.IFrameworkItem, VulcanPropertyChangedEventArgs>>();
				}

				var args = new Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, VulcanPropertyChangedEventArgs>(source, handler);
				_scopeBoundaryChangedListeners.Add(args);

				EventManager.ScopeBoundaryChangedEventManager.AddListener(source, args);
			}
		}
              
		/// <summary>
		/// Removes an event listener.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void RemoveScopeBoundaryChangedEventListener(IFrameworkItem source, EventHandler<VulcanPropertyChangedEventArgs> handler)
		{
			if (!DisableAllChangedEventInfrastructure && _scopeBoundaryChangedListeners != null)
			{
				var listener = _scopeBoundaryChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);

				if (listener != null)
				{
					_scopeBoundaryChangedListeners.Remove(listener);
					EventManager.ScopeBoundaryChangedEventManager.RemoveListener(source, listener);
				}
			}
		}
		
		/// <summary>
		/// Listens to an event.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void AddParsePendingChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			// Same add pattern, against the parse-pending event manager.
			if (!DisableAllChangedEventInfrastructure)
			{
				if (_parsePendingChangedListeners == null)
				{
				 _parsePendingChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>>();
				}

				var args = new Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>(source, handler);
				_parsePendingChangedListeners.Add(args);

				EventManager.ParsePendingChangedEventManager.AddListener(source, args);
			}
		}
              
		/// <summary>
		/// Removes an event listener.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void RemoveParsePendingChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			if (!DisableAllChangedEventInfrastructure && _parsePendingChangedListeners != null)
			{
				var listener = _parsePendingChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);

				if (listener != null)
				{
					_parsePendingChangedListeners.Remove(listener);
					EventManager.ParsePendingChangedEventManager.RemoveListener(source, listener);
				}
			}
		}
		
		/// <summary>
		/// Listens to an event.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void AddFromTemplateChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			// Same add pattern, against the from-template event manager.
			if (!DisableAllChangedEventInfrastructure)
			{
				if (_fromTemplateChangedListeners == null)
				{
				 _fromTemplateChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>>();
				}

				var args = new Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IFlowFileChanged, EventArgs>(source, handler);
				_fromTemplateChangedListeners.Add(args);

				EventManager.FromTemplateChangedEventManager.AddListener(source, args);
			}
		}
              
		/// <summary>
		/// Removes an event listener.
		/// </summary>
		/// <param name="source">The property change source for the notification.</param>
		/// <param name="handler">The callback event handler invoked on notification of a property change.</param>
		protected void RemoveFromTemplateChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler)
		{
			if (!DisableAllChangedEventInfrastructure && _fromTemplateChangedListeners != null)
			{
				var listener = _fromTemplateChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);

				if (listener != null)
				{
					_fromTemplateChangedListeners.Remove(listener);
					EventManager.FromTemplateChangedEventManager.RemoveListener(source, listener);
				}
			}
		}

		/// <summary>
		/// This method represents the element notifying that it now has an error/warning/message. It will tidy up the many issues involved with clearing out errors (i.e. no errors, no messages, no warnings)
		/// </summary>
		/// <param name="propertyName">Which property the message is associated with.</param>
		/// <param name="severity">The severity of the issue</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void IncrementValidationSeverityCount(string propertyName, Severity severity)
		{
			// A null or empty property name is ignored completely, and no total changes.
			if (string.IsNullOrEmpty(propertyName)) return;
			// The lock object is created on first use. Until then, the indexer skips locking and
			// reports no issues.
			if (_errorDictionaryLockObject == null) _errorDictionaryLockObject = new object();
			lock (_errorDictionaryLockObject)
			{
				if (_errorDictionary == null)
				{
					_errorDictionary = new Dictionary<string, Dictionary<Severity, int>>();
				}

				if (!_errorDictionary.ContainsKey(propertyName))
				{
					// All three severities are seeded at zero, so TryCleanupDictionary and the
					// indexer can read each key without a lookup check.
					Dictionary<Severity, int> severityValues = new Dictionary<Severity, int>() { { Severity.Error, 0 }, { Severity.Warning, 0 }, { Severity.Message, 0 } };
					_errorDictionary.Add(propertyName, severityValues);
				}

				// Only the three seeded severities are counted. Any other value changes nothing.
				if (_errorDictionary[propertyName].ContainsKey(severity))
				{
					int preIncrementCount = _errorDictionary[propertyName][severity];
					_errorDictionary[propertyName][severity]++;
					switch (severity)
					{
						case Severity.Error:
							ErrorCount++;
							break;
						case Severity.Warning:
							WarningCount++;
							break;
						case Severity.Message:
							MessageCount++;
							break;
					}
					
					// A notice is raised only when a property goes from 0 to 1 for a severity.
					// Three errors logged on Name raise one notice.
					if (preIncrementCount == 0)
					{
						// If this is the first error/warning notification for this property,
						// we have to tell property consumers (including potentially the presentation layer) that the property has an error so that it can evaluate
						// whether or not it needs to present error status information and
						// otherwise act accordingly.
						var value = GetPropertyValue(propertyName);
						// The same value is passed as old and new. Listeners are told the error
						// state changed, not the value.
						this.VulcanOnPropertyChanged(propertyName, value, value);
						OnNotificationTargetPropertyChanged(propertyName);
					}
				}
			}
		}

		/// <summary>
		/// This method represents the element notifying that it needs to decrement its error/warning/message count. It will tidy up the many issues involved with clearing out errors (i.e. no errors, no messages, no warnings)
		/// </summary>
		/// <param name="propertyName">Which property the message is associated with.</param>
		/// <param name="severity">The severity of the issue</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void DecrementValidationSeverityCount(string propertyName, Severity severity)
		{
			if (_errorDictionaryLockObject == null) _errorDictionaryLockObject = new object();
			lock (_errorDictionaryLockObject)
			{
				// Only pairs that were incremented before are decremented. Unknown properties or
				// an already cleaned dictionary change nothing.
				if (_errorDictionary != null && !string.IsNullOrEmpty(propertyName) && _errorDictionary.ContainsKey(propertyName) && _errorDictionary[propertyName].ContainsKey(severity))
				{
					int preDecrementLevel = _errorDictionary[propertyName][severity];
					_errorDictionary[propertyName][severity]--;
					switch (severity)
					{
						case Severity.Error:
							ErrorCount--;
							break;
						case Severity.Warning:
							WarningCount--;
							break;
						case Severity.Message:
							MessageCount--;
							break;
					}
					// The mirror of the increment: a notice is raised only on the step from 1 to
					// 0.
					if (preDecrementLevel == 1)
					{
						// Notify subscribers that the property on the element has changed.
						object value = GetPropertyValue(propertyName);
						this.VulcanOnPropertyChanged(propertyName, value, value);
						OnNotificationTargetPropertyChanged(propertyName);
					}
					// Cleanup runs after every counted decrement and removes the entry only when
					// all three counts are zero.
					this.TryCleanupDictionary(propertyName);
				}
			}
		}

		/// <summary>
		/// Private method to remove keys from the dictionary pertaining to a non-existing or cleared out key
		/// </summary>
		/// <param name="propertyName">The property(dictionary entry) to be examined for deletion</param>	
		private void TryCleanupDictionary(string propertyName)
		{
			// If we're at 0 errors/warnings/messages, go ahead and just clear
			// the temporary errors table to save memory.  It'll be re-created as
			// needed when validation runs again.
			if (_errorDictionary[propertyName][Severity.Error] == 0 && _errorDictionary[propertyName][Severity.Warning] == 0 && _errorDictionary[propertyName][Severity.Message] == 0)
			{
				// Removing the last property also drops the dictionary, so null means no
				// outstanding issues anywhere on the node.
				_errorDictionary.Remove(propertyName);
			   
				if (_errorDictionary.Count == 0)
				{
					_errorDictionary = null;
				}
			}
		}

		/// <summary>
		/// A property to indicate how many error exist on this item, without taking into account error counts from child items.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public int ErrorCount
		{
			get
			{
				return _errorCount;
			}
			protected set
			{
				// The count always updates. Only the notifications are suppressed while
				// ForceDisableIncrementalChangeTracking is set.
				if (_errorCount != value)
				{
					int oldError = _errorCount;
					_errorCount = value;

					if (!this.ForceDisableIncrementalChangeTracking)
					{
						this.VulcanOnPropertyChanged("ErrorCount", oldError, _errorCount);
						OnNotificationTargetPropertyChanged("ErrorCount");
					}
				}
			}
		}

		/// <summary>
		/// A property to indicate how many warnings exist on this item, without taking into account error counts from child items.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public int WarningCount
		{
			get
			{
				return _warningCount;
			}
			protected set
			{
				if (_warningCount != value)
				{
					int oldWarning = _warningCount;
					_warningCount = value;

					if (!this.ForceDisableIncrementalChangeTracking)
					{
						this.VulcanOnPropertyChanged("WarningCount", oldWarning, _warningCount);
						OnNotificationTargetPropertyChanged("WarningCount");
					}
				}
			}
		}

		/// <summary>
		/// A property to indicate how many messages exist on this item, without taking into account error counts from child items.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public int MessageCount
		{
			get
			{
				return _messageCount;
			}
			protected set
			{
				if (_messageCount != value)
				{
					int oldMessage = _messageCount;
					_messageCount = value;

					if (!this.ForceDisableIncrementalChangeTracking)
					{
						this.VulcanOnPropertyChanged("MessageCount", oldMessage, _messageCount);
						OnNotificationTargetPropertyChanged("MessageCount");
					}
				}
			}
		}

		#region IDataErrorInfo Members
        
        /// <summary>
        /// IDataErrorInfo property to get validation information to support property grid level IDataErrorInfo validation.
        /// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string this[string propertyName]
		{
			get 
			{ 			   
				// With tracking forced off, this always returns an empty string, even when issues
				// are recorded.
				if (this.ForceDisableIncrementalChangeTracking)
				{
					return string.Empty;
				}

				if (!string.IsNullOrEmpty(propertyName) && _errorDictionaryLockObject != null)
				{
					lock (_errorDictionaryLockObject)
					{
						if (_errorDictionary != null && _errorDictionary.ContainsKey(propertyName))
						{
							// Error takes precedence over Warning, and a property with only
							// messages reports an empty string.
							if (_errorDictionary[propertyName][Severity.Error] > 0)
							{
								return Enum.GetName(typeof(Severity), Severity.Error);
							}
							if (_errorDictionary[propertyName][Severity.Warning] > 0)
							{
								return Enum.GetName(typeof(Severity), Severity.Warning);
							}
						}
					}
				}

				return string.Empty; 
			}
		}

		/// <summary>
		/// IDataErrorInfo property defined to return an empty string - all validation information is deferred to the indexer.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string Error
		{
			get { return string.Empty; }
		}

		#endregion
		
		/// <summary>
		/// Provides the generic friendly type name for XObject. This should not simply repeat what can be done in a filter or a type resolver. This should
		/// return the XObject specialized friendly type name, which may be more descriptive than a generic construct used by the framework. For instance, this
		/// method might be used to return friendly names for an attribute versus measure--while a filter is used host-side to determine whether a given
		/// objects are congruent.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			// Derived types hide this with their own static name, and FriendlyTypeName returns
			// that name.
			get { return "AstNode"; }
		}
        
		/// <summary>
		/// Provides the generic friendly type name for XObject. This should not simply repeat what can be done in a filter or a type resolver. This should
		/// return the XObject specialized friendly type name, which may be more descriptive than a generic construct used by the framework. For instance, this
		/// method might be used to return friendly names for an attribute versus measure--while a filter is used host-side to determine whether a given
		/// objects are congruent.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual string FriendlyTypeName
		{
			get { return FriendlyTypeNameStatic; }
		}

		/// <summary>
		/// This method returns an enumeration of tuples of AstNode and bound reference names. For instance, when doing automatic project linking, we
		/// need to be able to walk through all the measures. While these measures might appear in a specific set in EmbeddedTabularCube, they
		/// would appear under different lists in a Dimension--this method helps us handle enumerating the items without enumerating differently
		/// for each possible parent. In this instance, this method would return measures as tuples (current node, measure value, measure object).
		/// </summary>
		public virtual IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			return new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
		}


		
		/// <summary>
		/// Parse this AstNode into a framework item, including bound properties and unbound attributes and elements and creates any defined successors (such as child ast nodes) found in the element.
		/// </summary>
		/// <param name="element">LINQ to XML document to create the framework item representation of.</param>
		/// <param name="context">Current parser context.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal void Parse(XElement element, ParserContext context)
		{
			// The order is fixed: emit state, name-value mapping, attributes, self, then children.
			// Child parsing therefore sees this node's attributes already applied.
			this.UpdateEmittableNode();

			ParseNameValueMapping(element);

			foreach (XAttribute attribute in element.Attributes())
			{
				ParseAttribute(attribute, context);
			}

			this.ParseSelf(element, context);

			foreach (XElement child in element.Elements())
			{
				ParseChild(child, context);
			}
		}

		/// <summary>
		/// Parse this element into this AstNode (useful when part of the engine level parsing has already been initialized).
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public void ParseInto(ParserContext context)
		{
			// A context built for a different item is ignored without error.
			if (context.FrameworkItem != this)
			{
				return;
			}

			Parse(context.XElement, context);
		}

		/// <summary>
		/// Called during binding of this object's XObject properties.
		/// </summary>
		/// <param name="symbolTable">Symbol table to use for the name resolution.</param>
		/// <param name="bindingItem">BindingItem with bind information</param>
		/// <returns>True on success, false if there is no matching property name or it isn't bindable.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool BindReference(SymbolTable symbolTable, BindingItem bindingItem)
		{
			// This unpacks the binding item into the protected overload, which returns false at
			// this level.
			return BindReference(symbolTable, bindingItem.PropertyName, bindingItem.AddToHeadOfCollectionByDefault, bindingItem.XValue, bindingItem.CollectionIndex, bindingItem.DisableXObjectRebinding);
		}
        
		/// <summary>
		/// Check the file's emit status of the node and update the node's Emit state if needed
		/// </summary>
		private void UpdateEmittableNode()
		{
			if (this.BimlFile != null)
			{
				IEmittableAstNode emittableItem = this as IEmittableAstNode;
				if (emittableItem != null)
				{
					// emittableItem is this node, so this reads the same file checked above. The
					// mapping matches InstantiateForMerge: only Normal emits.
					switch (emittableItem.BimlFile.EmitType)
					{
						case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.Normal:
							emittableItem.Emit = true;
							break;
						case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.NormalWithoutAnnotations:
						case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.ChangesOnly:
						case Ixvatro.Flow.FlowFramework.Files.XmlIRDocumentType.ObjectSerialization:
							emittableItem.Emit = false;
							break;
						default:
							throw new NotImplementedException("Unknown Emit Type");
					}
				}
			}
		}

		/// <summary>
		/// Parses an attribute
		/// </summary>
		/// <param name="attribute">xml attribute to parse.</param>
		protected virtual void ParseAttribute(XAttribute attribute, ParserContext context)
		{}

		/// <summary>
		/// Parse this node, including bound properties and unbound attributes, into a framework item.
		/// </summary>
		/// <param name="selfElement">The XElement that was used to search for this item's definition.</param>
		protected virtual void ParseSelf(XElement selfElement, ParserContext context)
		{}

		/// <summary>
		/// Parse child XElement node into an appropriate type of AstNode and add it to this node, possibly creating new
		/// collections if necessary
		/// </summary>
		/// <param name="child">Child XML element to parse into a AstNode object.</param>
		protected virtual void ParseChild(XElement child, ParserContext context)
		{}

		/// <summary>
		/// Parses the name value map.
		/// </summary>
		/// <param name="element">An XML element.</param>
		protected virtual void ParseNameValueMapping(XElement element)
		{}

		/// <summary>
		/// Binds bindable reference that was stored as text to actual object reference.
		/// </summary>
		protected virtual bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
		{
			return false;
		}

		/// <summary>
		/// Returns the default object for the property with the given name.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void ForceNull(string propertyName, int collectionIndex)
		{}

		/// <summary>
	    /// Gets the default value of a property.
	    /// </summary>
	    /// <param name="propertyName">The name of the property to retrieve the default value for.</param>
	    /// <returns>The default value of the specified property.</returns>
		public static object GetDefaultValue(string propertyName)
		{
            // The base has no defaults and returns null for every name. Derived types hide this
            // with new static methods, so a call through AstNode always returns null.
            return null;
		}

	    /// <summary>
	    /// Gets the default value of a property.
	    /// </summary>
	    /// <param name="propertyName">The name of the property to retrieve the default value for.</param>
	    /// <returns>The default value of the specified property.</returns>
		public static T GetDefaultValue<T>(string propertyName)
        {
            // This cast throws InvalidCastException for a mismatched T. For a value-type T, a null
            // result throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

		/// <summary>
		/// Builds a XML document fragment that represents this object's transition into native format.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public virtual void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string elementName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);

			GetBimlAttributeFragment(builder); 

			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}

			// With no child content the element self-closes, and GetBimlChildFragment is never
			// called.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			// Children are indented one level deeper, and the closing tag returns to the element's
			// own indent.
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
		}

		/// <summary>
		/// This method set up the XML Node object editor fragment for creating new Node through editor
		/// </summary>
		/// <param name="builder">string builder to build XMl fragment</param>
		protected virtual void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{}

		/// <summary>
		/// This method set up the XML Child Node object editor fragment for creating new Node through editor
		/// </summary>
		/// <param name="builder">string builder to build XMl fragment</param>
		/// <param name="indentCount">Indent count for child node.</param>
		/// <returns>True if there is any child fragments</returns>
		protected virtual bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			return false;
		}

		/// <summary>
		/// This method determines if a framework element has any XML Child nodes by checking for children in the collections. 
		/// </summary>
		/// <returns>A determination of whether or not any child nodes exist.</returns>
		protected virtual bool HasAnyBimlChildNodes()
		{
			return false;
		}

		/// <summary>
		/// Forces basic property change notification for a singleton property regardless of its value.
		/// </summary>
		/// <param name="propertyName">The name of the property that has changed.</param>
		void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
		{
			// The explicit interface member routes to the base class method, which raises the
			// notice whatever the current value is.
			base.ForceNotifyPropertyChanged(propertyName);
		}
	}
}
