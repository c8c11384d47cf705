/*
 * Holds one cube dimension as a tree node: a dimension ID, ordered Translation, CubeAttribute and
 * CubeHierarchy children, and four settings with fixed defaults. XML comes in through ParseChild,
 * which builds child nodes and assigns values through the property setters; GetBimlFragment and
 * GetJson write the node back out, leaving out settings that still equal their defaults. Each
 * scalar setter follows one sequence: a read-only guard, a set counter, an explicitly-set flag,
 * then local and forwarded change events. The constructor must run InitializeAstNode before
 * anything else touches the collections, and Duplicate needs SymbolTable to fill the
 * source-to-copy mapping before DuplicateInto copies values into the mapped nodes.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine;

using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Common;


namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// <para type="element">Generated class CubeDimension. AST Node Type: Element, AST XML Name: Dimension (Node).</para>
    /// </summary>
    public class CubeDimension : NamedItem
    {
        /// <summary>
        /// Hands the parent to the base constructor, then builds the three child collections and
        /// the setting defaults. Without that initialization the collection properties would be
        /// null, and Count in GetJson, StructureEquals and the emit methods would throw.
        /// </summary>
        public CubeDimension(IFrameworkItem parentItem) 
            : base(parentItem)
        {
            // Writes the backing fields directly instead of going through the setters, so a
            // freshly built node has zero set counts, no explicitly-set flags and has raised no
            // change events.
            this.InitializeAstNode();
        }

    #region Properties

        /// <summary>
        /// Backing value for DimensionID; it starts as null, which matches DimensionIDDefaultValue.
        /// </summary>
        private string _dimensionID;
        /// <summary>
        /// Becomes true the first time an assignment actually changes the value. Nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _isDimensionIDExplicitlySet;
        /// <summary>
        /// Counts every assignment that gets past the read-only guard, including ones that store
        /// the same value. For example, assigning "D1" twice leaves the count at 2 and the flag
        /// true after the first assignment.
        /// </summary>
        private int _countSetDimensionID;
        /// <summary>
        /// <para type="attribute-string">Property for DimensionID. (No XML Documentation from schema.)</para>
        /// </summary>
        [AstXNameBinding("DimensionID", PropertyRole.Attribute, SchemaType.SsasCore, false)]
        public string DimensionID
        {
            get
            {
                return this._dimensionID;
            }

            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // dropped silently: nothing is counted, flagged, stored or announced.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                // The count goes up before the comparison, so assigning the current value still
                // counts even though it raises no event.
                this._countSetDimensionID++;
                // With the change infrastructure switched off globally, the value is stored
                // directly. The flag is still kept up to date, but no event of either kind is
                // raised.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._dimensionID != value)
                    {
                        this._isDimensionIDExplicitlySet = true;
                    }

                    this._dimensionID = value;
                    return;
                }

                // On the normal path, assigning an equal value is a full no-op, so listeners only
                // ever see real changes. String comparison here is by value, not by reference.
                if (this._dimensionID != value)
                {
                    var oldValue = this._dimensionID;
                    this._dimensionID = value;
                    this._isDimensionIDExplicitlySet = true;
                    // The local notification carries both the old and the new value. The forwarded
                    // notification on the next line carries only the property name.
                    this.VulcanOnPropertyChanged("DimensionID", oldValue, this._dimensionID);
                    if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DimensionID"));
                }
            }
        }
        /// <summary>
        /// Null default. GetJson, GetBimlChildFragment and HasAnyBimlChildNodes test against null
        /// directly instead of reading this property, so the two must stay in step.
        /// </summary>
        public static string DimensionIDDefaultValue => null;

        /// <summary>
        /// This collection is created once in InitializeAstNode and exposed through a get-only
        /// property, so callers add and remove items on this one instance. It is never assigned
        /// anywhere else in the class.
        /// </summary>
        private VulcanCollection<Translation> _translations;
        /// <summary>
        /// <para type="element">Property for CubeDimension/Translations (Translations/Translation).</para>
        /// </summary>
        [AstXNameBindingAttribute("Translation", PropertyRole.Attribute, SchemaType.SsasCore, true)]
        public VulcanCollection<Translation> Translations
        {
            get
            {
                return this._translations;
            }
        }

        /// <summary>
        /// Same set-once pattern as the translations collection. Items added to it get their
        /// XmlMapping.PropertyName stamped as "Attributes" by the change handler below.
        /// </summary>
        private VulcanCollection<CubeAttribute> _attributes;
        /// <summary>
        /// <para type="element">Property for CubeDimension/Attributes (Attributes/Attribute).</para>
        /// </summary>
        [AstXNameBindingAttribute("Attribute", PropertyRole.Attribute, SchemaType.SsasCore, true)]
        public VulcanCollection<CubeAttribute> Attributes
        {
            get
            {
                return this._attributes;
            }
        }

        /// <summary>
        /// Same set-once pattern. The collection's PropertyName "Hierarchies" is the key that
        /// NotifyCollectionPropertyChanged uses to route events back to this node.
        /// </summary>
        private VulcanCollection<CubeHierarchy> _hierarchies;
        /// <summary>
        /// <para type="element">Property for CubeDimension/Hierarchies (Hierarchies/Hierarchy).</para>
        /// </summary>
        [AstXNameBindingAttribute("Hierarchy", PropertyRole.Attribute, SchemaType.SsasCore, true)]
        public VulcanCollection<CubeHierarchy> Hierarchies
        {
            get
            {
                return this._hierarchies;
            }
        }

        /// <summary>
        /// Backing field, flag and counter for AllMemberAggregationUsage. They behave exactly like
        /// the DimensionID trio, with enum equality deciding whether a change happened.
        /// </summary>
        private AggregationUsage _allMemberAggregationUsage;
        private bool _isAllMemberAggregationUsageExplicitlySet;
        private int _countSetAllMemberAggregationUsage;
        /// <summary>
        /// <para type="attribute-simple">Property for AllMemberAggregationUsage. (No XML Documentation from schema.)</para>
        /// </summary>
        [AstXNameBinding("AllMemberAggregationUsage", PropertyRole.Attribute, SchemaType.SsasCore, false)]
        public AggregationUsage AllMemberAggregationUsage
        {
            get
            {
                return this._allMemberAggregationUsage;
            }

            set
            {
                // Same guard, counting and two-path notification sequence as DimensionID. A
                // changed value is what flips the explicitly-set flag.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetAllMemberAggregationUsage++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._allMemberAggregationUsage != value)
                    {
                        this._isAllMemberAggregationUsageExplicitlySet = true;
                    }

                    this._allMemberAggregationUsage = value;
                    return;
                }

                if (this._allMemberAggregationUsage != value)
                {
                    var oldValue = this._allMemberAggregationUsage;
                    this._allMemberAggregationUsage = value;
                    this._isAllMemberAggregationUsageExplicitlySet = true;
                    this.VulcanOnPropertyChanged("AllMemberAggregationUsage", oldValue, this._allMemberAggregationUsage);
                    if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AllMemberAggregationUsage"));
                }
            }
        }
        /// <summary>
        /// AggregationUsage.Default is also hard-coded in InitializeAstNode, GetJson,
        /// GetBimlChildFragment and HasAnyBimlChildNodes. Changing the default here alone would
        /// make emitted output disagree with what a freshly parsed node holds.
        /// </summary>
        public static AggregationUsage AllMemberAggregationUsageDefaultValue => AggregationUsage.Default;

        /// <summary>
        /// Backing field, flag and counter for HierarchyUniqueNameStyle. The field is first set to
        /// IncludeDimensionName in InitializeAstNode.
        /// </summary>
        private HierarchyUniqueNameStyle _hierarchyUniqueNameStyle;
        private bool _isHierarchyUniqueNameStyleExplicitlySet;
        private int _countSetHierarchyUniqueNameStyle;
        /// <summary>
        /// <para type="attribute-simple">Property for HierarchyUniqueNameStyle. (No XML Documentation from schema.)</para>
        /// </summary>
        [AstXNameBinding("HierarchyUniqueNameStyle", PropertyRole.Attribute, SchemaType.SsasCore, false)]
        public HierarchyUniqueNameStyle HierarchyUniqueNameStyle
        {
            get
            {
                return this._hierarchyUniqueNameStyle;
            }

            set
            {
                // Same guard and notification sequence as the other setters. Only a changed value
                // raises events or sets the flag.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetHierarchyUniqueNameStyle++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._hierarchyUniqueNameStyle != value)
                    {
                        this._isHierarchyUniqueNameStyleExplicitlySet = true;
                    }

                    this._hierarchyUniqueNameStyle = value;
                    return;
                }

                if (this._hierarchyUniqueNameStyle != value)
                {
                    var oldValue = this._hierarchyUniqueNameStyle;
                    this._hierarchyUniqueNameStyle = value;
                    this._isHierarchyUniqueNameStyleExplicitlySet = true;
                    this.VulcanOnPropertyChanged("HierarchyUniqueNameStyle", oldValue, this._hierarchyUniqueNameStyle);
                    if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HierarchyUniqueNameStyle"));
                }
            }
        }
        /// <summary>
        /// The IncludeDimensionName default is repeated literally in InitializeAstNode and in the
        /// three output and child-check methods. All of those places must change together.
        /// </summary>
        public static HierarchyUniqueNameStyle HierarchyUniqueNameStyleDefaultValue => HierarchyUniqueNameStyle.IncludeDimensionName;

        /// <summary>
        /// Backing field, flag and counter for MemberUniqueNameStyle. The field is first set to
        /// Native in InitializeAstNode.
        /// </summary>
        private MemberUniqueNameStyle _memberUniqueNameStyle;
        private bool _isMemberUniqueNameStyleExplicitlySet;
        private int _countSetMemberUniqueNameStyle;
        /// <summary>
        /// <para type="attribute-simple">Property for MemberUniqueNameStyle. (No XML Documentation from schema.)</para>
        /// </summary>
        [AstXNameBinding("MemberUniqueNameStyle", PropertyRole.Attribute, SchemaType.SsasCore, false)]
        public MemberUniqueNameStyle MemberUniqueNameStyle
        {
            get
            {
                return this._memberUniqueNameStyle;
            }

            set
            {
                // Same guard and notification sequence as the other setters.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetMemberUniqueNameStyle++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._memberUniqueNameStyle != value)
                    {
                        this._isMemberUniqueNameStyleExplicitlySet = true;
                    }

                    this._memberUniqueNameStyle = value;
                    return;
                }

                if (this._memberUniqueNameStyle != value)
                {
                    var oldValue = this._memberUniqueNameStyle;
                    this._memberUniqueNameStyle = value;
                    this._isMemberUniqueNameStyleExplicitlySet = true;
                    this.VulcanOnPropertyChanged("MemberUniqueNameStyle", oldValue, this._memberUniqueNameStyle);
                    if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberUniqueNameStyle"));
                }
            }
        }
        /// <summary>
        /// The Native default is repeated literally in InitializeAstNode, GetJson,
        /// GetBimlChildFragment and HasAnyBimlChildNodes.
        /// </summary>
        public static MemberUniqueNameStyle MemberUniqueNameStyleDefaultValue => MemberUniqueNameStyle.Native;

        /// <summary>
        /// Backing field, flag and counter for Visible. Because the field is first set to true,
        /// only false ever shows up in the output.
        /// </summary>
        private bool _visible;
        private bool _isVisibleExplicitlySet;
        private int _countSetVisible;
        /// <summary>
        /// <para type="attribute-boolean">Property for Visible. (No XML Documentation from schema.)</para>
        /// </summary>
        [AstXNameBinding("Visible", PropertyRole.Attribute, SchemaType.SsasCore, false)]
        public bool Visible
        {
            get
            {
                return this._visible;
            }

            set
            {
                // Same guard and notification sequence as the other setters. Compared with the
                // other settings, only two values are possible here.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetVisible++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._visible != value)
                    {
                        this._isVisibleExplicitlySet = true;
                    }

                    this._visible = value;
                    return;
                }

                if (this._visible != value)
                {
                    var oldValue = this._visible;
                    this._visible = value;
                    this._isVisibleExplicitlySet = true;
                    this.VulcanOnPropertyChanged("Visible", oldValue, this._visible);
                    if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Visible"));
                }
            }
        }
        /// <summary>
        /// The default is true. GetJson and the XML emit methods compare against the literal true
        /// rather than reading this property.
        /// </summary>
        public static bool VisibleDefaultValue => true;

    #endregion

    #region VulcanNotifyPropertyChanged Glue

        /// <summary>
        /// Looks up a property value by its exact, case-sensitive name, since string.Equals(string)
        /// compares ordinally. Unknown names, including inherited ones, go to the base class. A
        /// null name throws NullReferenceException at the first Equals call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName.Equals("DimensionID"))
            {
                return this.DimensionID;
            }

            if (propertyName.Equals("Translations"))
            {
                return this.Translations;
            }

            if (propertyName.Equals("Attributes"))
            {
                return this.Attributes;
            }

            if (propertyName.Equals("Hierarchies"))
            {
                return this.Hierarchies;
            }

            if (propertyName.Equals("AllMemberAggregationUsage"))
            {
                return this.AllMemberAggregationUsage;
            }

            if (propertyName.Equals("HierarchyUniqueNameStyle"))
            {
                return this.HierarchyUniqueNameStyle;
            }

            if (propertyName.Equals("MemberUniqueNameStyle"))
            {
                return this.MemberUniqueNameStyle;
            }

            if (propertyName.Equals("Visible"))
            {
                return this.Visible;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Sends a collection change to the handler whose name matches, then always passes it on to
        /// the base class as well. The three checks are separate ifs, but because the names are
        /// distinct at most one handler runs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (propertyName.Equals("Translations"))
            {
                _translations_CollectionChanged(sender, e);
            }

            if (propertyName.Equals("Attributes"))
            {
                _attributes_CollectionChanged(sender, e);
            }

            if (propertyName.Equals("Hierarchies"))
            {
                _hierarchies_CollectionChanged(sender, e);
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// For Add and Replace, every incoming item is stamped with the owning collection's name,
        /// so that GetSchemaLocalName and later emission know where the item lives. Remove, Move
        /// and Reset skip the stamping. Either way, the change is then raised locally and forwarded
        /// to the notification target when there is one.
        /// </summary>
        private void _translations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Translations";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Translations", e);
            if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
        }
        /// <summary>
        /// Same handler as for translations, but it stamps new items with "Attributes" and reports
        /// the change under that name.
        /// </summary>
        private void _attributes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Attributes";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Attributes", e);
            if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
        }
        /// <summary>
        /// Same handler as for translations, but it stamps new items with "Hierarchies" and reports
        /// the change under that name.
        /// </summary>
        private void _hierarchies_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IFrameworkItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "Hierarchies";
                }
            }

            this.VulcanOnCollectionPropertyChanged("Hierarchies", e);
            if (this.PropertyChangeNotificationTarget!=null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Hierarchies", e);
        }

    #endregion

    #region AST Glue

        /// <summary>
        /// Throws NotImplementedException whatever the arguments. Copying this node goes through
        /// Duplicate and DuplicateInto instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Throws NotImplementedException whatever the arguments; merging is not available for this
        /// node.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Throws NotImplementedException. Output for this node is produced as a whole by
        /// GetBimlFragment, not action by action.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Throws NotImplementedException whatever property or index is passed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

    #endregion

    #region Run-time Object Initialization

        /// <summary>
        /// Each collection gets this node as its ParentItem and its own property name before any
        /// item can be added. That way the routing in NotifyCollectionPropertyChanged and the
        /// stamping in the handlers have the names they need. The four settings are written
        /// straight to their fields, skipping the setters' counters and events.
        /// </summary>
        private void InitializeAstNode()
        {
            this._translations = new VulcanCollection<Translation>();
            _translations.ParentItem = this;
            _translations.PropertyName = "Translations";
            this._attributes = new VulcanCollection<CubeAttribute>();
            _attributes.ParentItem = this;
            _attributes.PropertyName = "Attributes";
            this._hierarchies = new VulcanCollection<CubeHierarchy>();
            _hierarchies.ParentItem = this;
            _hierarchies.PropertyName = "Hierarchies";
            this._allMemberAggregationUsage = AggregationUsage.Default;
            this._hierarchyUniqueNameStyle = HierarchyUniqueNameStyle.IncludeDimensionName;
            this._memberUniqueNameStyle = MemberUniqueNameStyle.Native;
            this._visible = true;
        }

    #endregion
    
    #region Boundary Logic

        /// <summary>
        /// Unlike the other settings, this setter has no read-only guard, no counter and no
        /// explicitly-set flag. It raises only when the value changes.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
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
                if (this._isInBrokenLiveBimlScript != value)
                {
                    var oldValue = this._isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, this._isInBrokenLiveBimlScript);
                    // The forwarded notification names TemplateIcon16 rather than this property,
                    // so listeners on the target see that name. The local event on the line above
                    // uses IsInBrokenLiveBimlScript.
                    if (this.PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));
                }
            }
        }

	    /// <summary>
		/// Collects a list of all nodes tracked by this node.
		/// </summary>
		public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
		{
			// Starts with whatever the base class defines, then appends translations, attributes
			// and hierarchies in that order. Only direct children are added here, not their own
			// descendants, and the null checks skip any collection that has not been created.
			var astNodes = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			astNodes.AddRange(base.DefinedAstNodes());
	        if(this._translations != null)
	        {
	            foreach(var astNode in this._translations)
	            {
	                astNodes.Add(astNode);
	            }
	        }

	        if(this._attributes != null)
	        {
	            foreach(var astNode in this._attributes)
	            {
	                astNodes.Add(astNode);
	            }
	        }

	        if(this._hierarchies != null)
	        {
	            foreach(var astNode in this._hierarchies)
	            {
	                astNodes.Add(astNode);
	            }
	        }

			return astNodes;
		}

        /// <summary>
        /// Returns the local name expected within the XSD for this node.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // A node stored in a Dimensions collection, or one whose mapping has no property name
            // yet (for example a node built directly), emits as a "Dimension" element. Any other
            // property name lets the base class choose.
            if (XmlMapping.PropertyName == "Dimensions" || XmlMapping.PropertyName == null)
            {
                return "Dimension";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Returns a list of all scope boundaries that are direct children of this object.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a single-item list holding this node's own ScopeBoundary. No boundaries of
            // child nodes are included.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

    #endregion
    
    #region Duplication

        /// <summary>
        /// With no arguments, the copy keeps the source's current ParentItem and starts from a
        /// fresh mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Keeps the current parent but uses the caller's mapping, so several duplications can
        /// share one source-to-copy table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Starts a new, empty mapping for a one-off duplication under the given parent.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // SymbolTable fills the mapping from each source node to its copy, this node included.
            // DuplicateInto then looks those copies up by key. Any source child missing from the
            // mapping makes the dictionary indexer throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping); 
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base class copies the inherited state first. The type check only runs
            // afterwards, so a wrong target can already have been partly written when the
            // ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            // Accepts a CubeDimension or any subclass of it. A null target or any other type is
            // rejected.
            if (targetItem == null || !typeof(CubeDimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var copy = (CubeDimension)targetItem;
            // The copy is assigned through the setter, so the target's read-only guard, counter,
            // flag and events all apply to it.
            copy.DimensionID = DimensionID;
            foreach (var item in Translations)
            {
                // Each child's copy comes from the mapping and is added to the copy's collection
                // in source order. Only after that is it filled by recursing into the child's own
                // DuplicateInto, so the copy keeps the same child order as the source.
                var clone = duplicateMapping[item];
                copy.Translations.Add((Translation)clone);
                item.DuplicateInto(clone, duplicateMapping);
            }

            foreach (var item in Attributes)
            {
                var clone = duplicateMapping[item];
                copy.Attributes.Add((CubeAttribute)clone);
                item.DuplicateInto(clone, duplicateMapping);
            }

            foreach (var item in Hierarchies)
            {
                var clone = duplicateMapping[item];
                copy.Hierarchies.Add((CubeHierarchy)clone);
                item.DuplicateInto(clone, duplicateMapping);
            }

            // The settings are copied last and through the setters. If the source holds a default
            // and the fresh copy already has that default, the setter sees no change and leaves
            // the copy's explicitly-set flag false.
            copy.AllMemberAggregationUsage = AllMemberAggregationUsage;
            copy.HierarchyUniqueNameStyle = HierarchyUniqueNameStyle;
            copy.MemberUniqueNameStyle = MemberUniqueNameStyle;
            copy.Visible = Visible;
        }

        /// <summary>
        /// Makes an empty node under the given parent, carrying over only the mapping's property
        /// name and element name. The nested initializer sets these on the XmlMapping object that
        /// already exists rather than replacing it. Values and children are filled in later by
        /// DuplicateInto.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new CubeDimension(parentItem) 
            { 
                XmlMapping =
                {
                    PropertyName = XmlMapping.PropertyName, 
                    XmlElementName = XmlMapping.XmlElementName
                }
            };
        }

    #endregion
    
    #region JSON Serialization
        
        /// <summary>
        /// Appends this node's JSON members after the base class's members. includeLeadingComma is
        /// passed by reference and set true after each member is written, so the next member knows
        /// to start with a comma. For example, if the base wrote nothing and DimensionID is "D1",
        /// the output is "DimensionID": "D1" with no comma, and the flag turns true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (DimensionID != null || includeNullValues)
            {
                // When the value is null and includeNullValues is set, a bare null literal is
                // written. Otherwise the text is escaped and wrapped in quotes.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensionID" : "DimensionID", DimensionID == null ? "null" : "\"" + DimensionID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // A collection is written as an array when it has items or when
            // includeEmptyCollections asks for empty ones. The items are written by JsonEmitter
            // with the leading-comma flag starting false inside the brackets.
            if (includeEmptyCollections || Translations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                includeLeadingComma = true;
                Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Translations);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || Attributes.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributes" : "Attributes");
                builder.AppendLine();
                includeLeadingComma = true;
                Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Attributes);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || Hierarchies.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchies" : "Hierarchies");
                builder.AppendLine();
                includeLeadingComma = true;
                Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Hierarchies);
                builder.AppendLine("]");
            }

            // Enum settings are written as quoted member names. A setting still equal to its
            // hard-coded default is left out unless includeDefaultValues is set.
            if (AllMemberAggregationUsage != AggregationUsage.Default || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "allMemberAggregationUsage" : "AllMemberAggregationUsage", "\"" + AllMemberAggregationUsage.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (HierarchyUniqueNameStyle != HierarchyUniqueNameStyle.IncludeDimensionName || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchyUniqueNameStyle" : "HierarchyUniqueNameStyle", "\"" + HierarchyUniqueNameStyle.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (MemberUniqueNameStyle != MemberUniqueNameStyle.Native || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberUniqueNameStyle" : "MemberUniqueNameStyle", "\"" + MemberUniqueNameStyle.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // Visible is written unquoted and in lower case, for example false. It is left out
            // while it equals true unless defaults are requested.
            if (Visible != true || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "visible" : "Visible", Visible.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Turns a slash-separated path into reflection info. A single segment maps to this class's
        /// PropertyInfo. For collections, "Attributes/Attribute" yields typeof(CubeAttribute),
        /// while "Attributes/Attribute/X" hands "X" on to
        /// CubeAttribute.GetReflectionInfoFromXmlParsePath. Anything left unmatched is resolved by
        /// NamedItem.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Ordinal search for the first slash. No slash means the input names a property
            // directly.
            var index = input.IndexOf("/", StringComparison.Ordinal);
            if (index < 0)
            {
                if (input.Equals("DimensionID"))
                {
                    return typeof(CubeDimension).GetProperty("DimensionID");
                }

                if (input.Equals("Translations"))
                {
                    return typeof(CubeDimension).GetProperty("Translations");
                }

                if (input.Equals("Attributes"))
                {
                    return typeof(CubeDimension).GetProperty("Attributes");
                }

                if (input.Equals("Hierarchies"))
                {
                    return typeof(CubeDimension).GetProperty("Hierarchies");
                }

                if (input.Equals("AllMemberAggregationUsage"))
                {
                    return typeof(CubeDimension).GetProperty("AllMemberAggregationUsage");
                }

                if (input.Equals("HierarchyUniqueNameStyle"))
                {
                    return typeof(CubeDimension).GetProperty("HierarchyUniqueNameStyle");
                }

                if (input.Equals("MemberUniqueNameStyle"))
                {
                    return typeof(CubeDimension).GetProperty("MemberUniqueNameStyle");
                }

                if (input.Equals("Visible"))
                {
                    return typeof(CubeDimension).GetProperty("Visible");
                }
            }
            else
            {
                // Splits at the first slash. The part before it names the collection and the part
                // after it begins with the item element name.
                var property = input.Substring(0, index);
                var upperPath = input.Substring(index + 1);
                if (property.Equals("Translations"))
                {
                    var subIndex = upperPath.IndexOf("/", StringComparison.Ordinal);
                    if (subIndex < 0)
                    {
                        if (upperPath.Equals("Translation"))
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        property = upperPath.Substring(0, subIndex);
                        upperPath = upperPath.Substring(subIndex + 1);
                        if (property.Equals("Translation"))
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(upperPath);
                        }
                    }
                }

                if (property.Equals("Attributes"))
                {
                    var subIndex = upperPath.IndexOf("/", StringComparison.Ordinal);
                    if (subIndex < 0)
                    {
                        if (upperPath.Equals("Attribute"))
                        {
                            return typeof(CubeAttribute);
                        }
                    }
                    else
                    {
                        property = upperPath.Substring(0, subIndex);
                        upperPath = upperPath.Substring(subIndex + 1);
                        if (property.Equals("Attribute"))
                        {
                            return CubeAttribute.GetReflectionInfoFromXmlParsePath(upperPath);
                        }
                    }
                }

                if (property.Equals("Hierarchies"))
                {
                    var subIndex = upperPath.IndexOf("/", StringComparison.Ordinal);
                    if (subIndex < 0)
                    {
                        if (upperPath.Equals("Hierarchy"))
                        {
                            return typeof(CubeHierarchy);
                        }
                    }
                    else
                    {
                        property = upperPath.Substring(0, subIndex);
                        upperPath = upperPath.Substring(subIndex + 1);
                        if (property.Equals("Hierarchy"))
                        {
                            return CubeHierarchy.GetReflectionInfoFromXmlParsePath(upperPath);
                        }
                    }
                }
            }

            // The fallback gets the original, unsplit input, so inherited property names resolve
            // through NamedItem.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // A CubeDimension is expected only under Cube.Dimensions. The returned list holds just
            // that one PropertyInfo.
            return new List<PropertyInfo>
            {
                typeof(Cube).GetProperty("Dimensions")
            };
        }

    #endregion
    
    #region StructuralEquals
        
        /// <summary>
        /// Returns false for null or for any object that is not a CubeDimension. Otherwise it runs
        /// the typed comparison.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var dependent = value as CubeDimension;
            return (dependent != null) && StructureEquals(dependent);
        }

        /// <summary>
        /// Compares the inherited state first, then the ID, the three collections and the four
        /// settings, and stops at the first difference. Collections are compared by position:
        /// reference-equal items count as equal without recursing, and a null item here fails
        /// unless the other side holds the same reference. The same items in a different order
        /// therefore compare unequal.
        /// </summary>
        private bool StructureEquals(CubeDimension value)
        {
            if (!(base.StructureEquals(value))) 
            {
                return false;
            }

            if (DimensionID != value.DimensionID)
            {
                return false;
            }

            // Checking the counts first keeps the indexed loop below from reading past the end of
            // the other node's collection.
            if (Translations.Count != value.Translations.Count)
            {
                return false;
            }

            for (var i = 0; i < Translations.Count; i++)
            {
                if (!ReferenceEquals(Translations[i], value.Translations[i]))
                {
                    if (Translations[i] == null || !((AstNode)Translations[i]).StructureEquals(value.Translations[i]))
                    {
                        return false;
                    }
                } 
            }

            if (Attributes.Count != value.Attributes.Count)
            {
                return false;
            }

            for (var i = 0; i < Attributes.Count; i++)
            {
                if (!ReferenceEquals(Attributes[i], value.Attributes[i]))
                {
                    if (Attributes[i] == null || !((AstNode)Attributes[i]).StructureEquals(value.Attributes[i]))
                    {
                        return false;
                    }
                } 
            }

            if (Hierarchies.Count != value.Hierarchies.Count)
            {
                return false;
            }

            for (var i = 0; i < Hierarchies.Count; i++)
            {
                if (!ReferenceEquals(Hierarchies[i], value.Hierarchies[i]))
                {
                    if (Hierarchies[i] == null || !((AstNode)Hierarchies[i]).StructureEquals(value.Hierarchies[i]))
                    {
                        return false;
                    }
                } 
            }

            if (AllMemberAggregationUsage != value.AllMemberAggregationUsage)
            {
                return false;
            }

            if (HierarchyUniqueNameStyle != value.HierarchyUniqueNameStyle)
            {
                return false;
            }

            if (MemberUniqueNameStyle != value.MemberUniqueNameStyle)
            {
                return false;
            }

            if (Visible != value.Visible)
            {
                return false;
            }

            // Reached only when every compared part matched.
            return true;
        }

    #endregion
    
    #region Template Specific

        /// <summary>
        /// A fixed display name, returned as a literal rather than taken from the type name at
        /// runtime.
        /// </summary>
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "CubeDimension";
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

    #region Binding
        /// <summary>
        /// <para type="description">Returns a queryable collection of 3-tuples containing references to all objects defined 'down the tree' 
        /// from current object (including nested and child definitions), a string value containing the name of the
        /// property in which the defined object is directly stored, and the actual linked item to which the source
        /// definition was bound (nullable).</para>
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the inherited tuples first, then recurses into each translation, attribute
            // and hierarchy in that order. The result therefore covers the whole subtree, not just
            // direct children.
            var astNodes = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            astNodes.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in Translations)
            {
                astNodes.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            
            foreach (var item in Attributes)
            {
                astNodes.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            
            foreach (var item in Hierarchies)
            {
                astNodes.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            return astNodes;
        }

    #endregion

    #region Parsing and Emission

        /// <summary>
        /// Dispatches on the child element's name in the language's default namespace; a name from
        /// any other namespace falls through to the base class. For the scalar elements, the node
        /// and the property name are added as annotations on the XElement. The annotations are
        /// added even when the value fails to parse, so the element stays tied to this node.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get("AllMemberAggregationUsage", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // The parse ignores case, so "DEFAULT" gives AggregationUsage.Default. If
                    // parsing fails, the exception is swallowed and the earlier value, normally
                    // the default, stays in place. As with any Enum.Parse, a numeric string is
                    // accepted even when no member has that value.
                    var evaluatedValue = (AggregationUsage)Enum.Parse(typeof(AggregationUsage), child.Value, true);
                    this.AllMemberAggregationUsage = evaluatedValue;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("AllMemberAggregationUsage");
            }
            else if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
            {
                // i counts only matching Attribute elements. For Attributes containing Foo,
                // Attribute, Attribute, the two attributes get Index 0 and 1, and Foo is skipped
                // without any message.
                var i = 0;
                foreach (var childNode in child.Elements())
                {
                    if (childNode.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // The child is created with this node as its parent. File, index, property
                        // name and tracking switch are all set before ParseInto so the child's own
                        // parse can see them, and the child is added to the collection only after
                        // it has been parsed.
                        var subObject = new CubeAttribute(this);
                        subObject.BimlFile = context.BimlFile;
                        subObject.XmlMapping.Index = i++;
                        subObject.XmlMapping.PropertyName = "Attributes";
                        subObject.XmlMapping.FlowFile = context.BimlFile;
                        subObject.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(childNode, subObject);
                        subObject.ParseInto(subContext);
                        Attributes.Add(subObject);
                    }
                }
            }
            else if (child.Name == XName.Get("DimensionID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The element's text is stored as it is, through the setter, so the read-only
                // guard and change events apply to it.
                this.DimensionID = child.Value;

                child.AddAnnotation(this);
                child.AddAnnotation("DimensionID");
            }
            else if (child.Name == XName.Get("Hierarchies", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same as Attributes: i counts only Hierarchy elements, and any other element
                // inside Hierarchies is skipped.
                var i = 0;
                foreach (var childNode in child.Elements())
                {
                    if (childNode.Name == XName.Get("Hierarchy", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var subObject = new CubeHierarchy(this);
                        subObject.BimlFile = context.BimlFile;
                        subObject.XmlMapping.Index = i++;
                        subObject.XmlMapping.PropertyName = "Hierarchies";
                        subObject.XmlMapping.FlowFile = context.BimlFile;
                        subObject.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(childNode, subObject);
                        subObject.ParseInto(subContext);
                        Hierarchies.Add(subObject);
                    }
                }
            }
            else if (child.Name == XName.Get("HierarchyUniqueNameStyle", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as AllMemberAggregationUsage: case is ignored and
                    // failures are swallowed, leaving the previous value.
                    var evaluatedValue = (HierarchyUniqueNameStyle)Enum.Parse(typeof(HierarchyUniqueNameStyle), child.Value, true);
                    this.HierarchyUniqueNameStyle = evaluatedValue;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("HierarchyUniqueNameStyle");
            }
            else if (child.Name == XName.Get("MemberUniqueNameStyle", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way: case is ignored, and if parsing fails,
                    // MemberUniqueNameStyle keeps its previous value.
                    var evaluatedValue = (MemberUniqueNameStyle)Enum.Parse(typeof(MemberUniqueNameStyle), child.Value, true);
                    this.MemberUniqueNameStyle = evaluatedValue;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("MemberUniqueNameStyle");
            }
            else if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same as Attributes: i counts only Translation elements, which are added in
                // document order.
                var i = 0;
                foreach (var childNode in child.Elements())
                {
                    if (childNode.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var subObject = new Translation(this);
                        subObject.BimlFile = context.BimlFile;
                        subObject.XmlMapping.Index = i++;
                        subObject.XmlMapping.PropertyName = "Translations";
                        subObject.XmlMapping.FlowFile = context.BimlFile;
                        subObject.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(childNode, subObject);
                        subObject.ParseInto(subContext);
                        Translations.Add(subObject);
                    }
                }
            }
            else if (child.Name == XName.Get("Visible", context.LanguageSettings.DefaultXmlNamespace))
            {
                // bool.TryParse accepts true or false in any case, with surrounding whitespace
                // allowed. Anything else, such as "1", leaves Visible unchanged without an error.
                if (bool.TryParse(child.Value, out var booleanNode))
                {
                    this.Visible = booleanNode;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("Visible");
            }
            else
            {
                // Elements this class does not handle, including inherited ones, are parsed by the
                // base class.
                base.ParseChild(child, context);
            }
        }

        /// <summary>
        /// Static lookup by exact property name. The collections have no entry here, so asking for
        /// them, like asking for an unknown name, falls through to NamedItem.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName.Equals("DimensionID"))
            {
                return DimensionIDDefaultValue;
            }

            if (propertyName.Equals("AllMemberAggregationUsage"))
            {
                return AllMemberAggregationUsageDefaultValue;
            }

            if (propertyName.Equals("HierarchyUniqueNameStyle"))
            {
                return HierarchyUniqueNameStyleDefaultValue;
            }

            if (propertyName.Equals("MemberUniqueNameStyle"))
            {
                return MemberUniqueNameStyleDefaultValue;
            }

            if (propertyName.Equals("Visible"))
            {
                return VisibleDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The boxed default is cast to T, so a type mismatch throws InvalidCastException. For
            // example, GetDefaultValue<int>("Visible") unboxes a bool and throws.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
             // The element name comes from GetSchemaLocalName, so a node stored under Dimensions
             // opens and closes as Dimension.
             var localName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            // Only the outermost call can add the namespace declaration; children are emitted with
            // includeDefaultNamespace false.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // Writes a self-closing element when there is nothing to nest. HasAnyBimlChildNodes
            // has to agree with what GetBimlChildFragment writes; otherwise an empty open and
            // close pair appears, or children are lost behind a self-closing tag.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                // Children are indented one level deeper, and the closing tag goes back to the
                // opening tag's indent.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", localName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Writes the base class's children first, then wrapper elements for non-empty
            // collections, then the scalar elements. Each item inside a wrapper is indented one
            // level below the wrapper.
            var returnValue = base.GetBimlChildFragment(builder, indentCount);
            if (Translations.Count > 0)
            {
                returnValue = true;
                builder.AppendLine(indentCount,"<Translations>");
                foreach (var item in Translations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount,"</Translations>");
            }

            if (Attributes.Count > 0)
            {
                returnValue = true;
                builder.AppendLine(indentCount,"<Attributes>");
                foreach (var item in Attributes)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount,"</Attributes>");
            }

            if (Hierarchies.Count > 0)
            {
                returnValue = true;
                builder.AppendLine(indentCount,"<Hierarchies>");
                foreach (var item in Hierarchies)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount,"</Hierarchies>");
            }

            // From here on the method returns true whatever was written, so a caller cannot tell
            // from the result whether any child element was produced.
            returnValue = true;
            if (DimensionID != null)
            {
                // The text is XML-escaped before being placed between the tags.
                builder.AppendLine(indentCount, "<DimensionID>{0}</DimensionID>", UnencodedXml.EscapeXmlText(DimensionID == null ? string.Empty : DimensionID.ToString()));
            }

            // Settings equal to their defaults are not written. When the node is parsed again they
            // come back from InitializeAstNode, so a round trip keeps the same values.
            if (AllMemberAggregationUsage != AggregationUsage.Default)
            {
                builder.AppendLine(indentCount, "<AllMemberAggregationUsage>{0}</AllMemberAggregationUsage>", UnencodedXml.EscapeXmlText(AllMemberAggregationUsage.ToString()));
            }

            if (HierarchyUniqueNameStyle != HierarchyUniqueNameStyle.IncludeDimensionName)
            {
                builder.AppendLine(indentCount, "<HierarchyUniqueNameStyle>{0}</HierarchyUniqueNameStyle>", UnencodedXml.EscapeXmlText(HierarchyUniqueNameStyle.ToString()));
            }

            if (MemberUniqueNameStyle != MemberUniqueNameStyle.Native)
            {
                builder.AppendLine(indentCount, "<MemberUniqueNameStyle>{0}</MemberUniqueNameStyle>", UnencodedXml.EscapeXmlText(MemberUniqueNameStyle.ToString()));
            }

            if (Visible != true)
            {
                // Only false can reach this line, and it is written in lower case.
                builder.AppendLine(indentCount, "<Visible>{0}</Visible>", Visible.ToString().ToLowerInvariant());
            }

            return returnValue;
        }
        
        /// <summary>
        /// Lists the same conditions that GetBimlChildFragment uses to write children, plus the
        /// base class's own check. It decides between the self-closing and the open-and-close forms
        /// in GetBimlFragment.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return Translations.Count > 0 
            || Attributes.Count > 0 
            || Hierarchies.Count > 0 
            || DimensionID != null
            || AllMemberAggregationUsage != AggregationUsage.Default
            || HierarchyUniqueNameStyle != HierarchyUniqueNameStyle.IncludeDimensionName
            || MemberUniqueNameStyle != MemberUniqueNameStyle.Native
            || Visible != true
            || base.HasAnyBimlChildNodes();
        }
    #endregion
    }
}
