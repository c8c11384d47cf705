/*
 * Holds four optional text values (a data source ID, a cube ID, a cube dimension ID and a filter)
 * on top of the DataBinding base, and moves them between XML input, in-memory properties, JSON
 * text and markup output. ParseChild fills the properties from matching child elements. Each
 * setter counts writes, records that the value was set explicitly, and raises change notifications
 * unless a global switch turns them off. GetBimlFragment writes the element: HasAnyBimlChildNodes
 * decides between a self-closing tag and a full one, and GetBimlChildFragment writes the child
 * elements. Duplicate gets its target from the symbol table's mapping, then DuplicateInto copies
 * the base state and after it the four values. Copying, merging and incremental emission all
 * throw.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using Ixvatro.Biml;
    using Ixvatro.Biml;
    using System;
    using System.Linq;
    using System.Data;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    using System.ComponentModel;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Utility.ComponentModel;
    using Ast = Ixvatro.Flow.FlowFramework.Markup;
    using System.Xml.Linq;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Online;
    using Ixvatro.Biml.SsasEmitter;
    
    
    /// <summary>
    /// Null means absent for every string property here. A null value is left out of the markup,
    /// and out of the JSON unless includeNullValues is set. An empty string is not null, so it is
    /// written as an empty element or an empty JSON string.
    /// </summary>
    public class CubeDimensionBinding : DataBinding
    {
        
        /// <summary>
        /// Backing store for DataSourceID. It starts null, which matches DataSourceIDDefaultValue.
        /// </summary>
        private string _dataSourceID;
        
        /// <summary>
        /// Set to true by the setter only when a write changes the stored value. Nothing in this
        /// class sets it back to false, so it stays true even if the value is later set back to
        /// null.
        /// </summary>
        private bool _isDataSourceIDExplicitlySet;
        
        /// <summary>
        /// This property is for Ixvatro use and only indicates the number of times the property's set
        /// accessor has been invoked.
        /// </summary>
        private int _countSetDataSourceID;
        
        /// <summary>
        /// Backing store for CubeID. It starts null, which matches CubeIDDefaultValue.
        /// </summary>
        private string _cubeID;
        
        /// <summary>
        /// Becomes true on the first write that changes CubeID, and nothing here clears it.
        /// </summary>
        private bool _isCubeIDExplicitlySet;
        
        /// <summary>
        /// This property is for Ixvatro use and only indicates the number of times the property's set
        /// accessor has been invoked.
        /// </summary>
        private int _countSetCubeID;
        
        /// <summary>
        /// Backing store for CubeDimensionID. It starts null, which matches
        /// CubeDimensionIDDefaultValue.
        /// </summary>
        private string _cubeDimensionID;
        
        /// <summary>
        /// Becomes true on the first write that changes CubeDimensionID, and nothing here clears
        /// it.
        /// </summary>
        private bool _isCubeDimensionIDExplicitlySet;
        
        /// <summary>
        /// This property is for Ixvatro use and only indicates the number of times the property's set
        /// accessor has been invoked.
        /// </summary>
        private int _countSetCubeDimensionID;
        
        /// <summary>
        /// Backing store for Filter. It starts null, which matches FilterDefaultValue.
        /// </summary>
        private string _filter;
        
        /// <summary>
        /// Becomes true on the first write that changes Filter, and nothing here clears it.
        /// </summary>
        private bool _isFilterExplicitlySet;
        
        /// <summary>
        /// This property is for Ixvatro use and only indicates the number of times the property's set
        /// accessor has been invoked.
        /// </summary>
        private int _countSetFilter;
        
        /// <summary>
        /// Creates a node with parent parameter object.
        /// </summary>
        /// <param name="parentItem">Value to set parent's object.</param>
        public CubeDimensionBinding(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // InitializeAstNode has an empty body, so a new node holds only base state and four
            // null values.
            this.InitializeAstNode();
        }
        
        #region Regular Properties
        [Ast.AstXNameBindingAttribute("DataSourceID", Ast.PropertyRole.Data, Ast.SchemaType.XsdNameField, false)]
        public string DataSourceID
        {
            get
            {
                return this._dataSourceID;
            }
            set
            {
                // A write to a read-only node is dropped without any error, unless the global
                // override flag is on. A dropped write does not advance the set count either.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The count goes up on every accepted write, including one that stores the
                    // same value. Setting "A" over "A" therefore adds 1 to the count but changes
                    // nothing else.
                    this._countSetDataSourceID = (this._countSetDataSourceID + 1);
                    // When change events are switched off globally, the value is stored and the
                    // explicit flag is set only if the value differs, and no notification is sent.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._dataSourceID != value))
                        {
                            this._isDataSourceIDExplicitlySet = true;
                        }
                        this._dataSourceID = value;
                        return;
                    }
                    // String == compares contents, so an equal value causes no store, no flag and
                    // no event. Null compared with null is equal, while null compared with "" is
                    // not.
                    if ((this._dataSourceID != value))
                    {
                        // The old value is captured before the assignment so that the change event
                        // can report both the old and the new value.
                        string __oldValue = this._dataSourceID;
                        this._dataSourceID = value;
                        this._isDataSourceIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DataSourceID", __oldValue, this._dataSourceID);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            // After the general property-changed call, a notification target, if
                            // one is attached, also gets a standard PropertyChangedEventArgs that
                            // carries only the property name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DataSourceID"));
                        }
                    }
                }
            }
        }
        
        [Ast.AstXNameBindingAttribute("CubeID", Ast.PropertyRole.Data, Ast.SchemaType.XsdNameField, false)]
        public string CubeID
        {
            get
            {
                return this._cubeID;
            }
            set
            {
                // Same write protocol as DataSourceID: read-only guard, write count, a silent path
                // when events are off, and otherwise a notification only on a real change.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    this._countSetCubeID = (this._countSetCubeID + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._cubeID != value))
                        {
                            this._isCubeIDExplicitlySet = true;
                        }
                        this._cubeID = value;
                        return;
                    }
                    if ((this._cubeID != value))
                    {
                        string __oldValue = this._cubeID;
                        this._cubeID = value;
                        this._isCubeIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CubeID", __oldValue, this._cubeID);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CubeID"));
                        }
                    }
                }
            }
        }
        
        [Ast.AstXNameBindingAttribute("CubeDimensionID", Ast.PropertyRole.Data, Ast.SchemaType.XsdNameField, false)]
        public string CubeDimensionID
        {
            get
            {
                return this._cubeDimensionID;
            }
            set
            {
                // Same write protocol as DataSourceID, applied to CubeDimensionID.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    this._countSetCubeDimensionID = (this._countSetCubeDimensionID + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._cubeDimensionID != value))
                        {
                            this._isCubeDimensionIDExplicitlySet = true;
                        }
                        this._cubeDimensionID = value;
                        return;
                    }
                    if ((this._cubeDimensionID != value))
                    {
                        string __oldValue = this._cubeDimensionID;
                        this._cubeDimensionID = value;
                        this._isCubeDimensionIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CubeDimensionID", __oldValue, this._cubeDimensionID);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CubeDimensionID"));
                        }
                    }
                }
            }
        }
        
        [Ast.AstXNameBindingAttribute("Filter", Ast.PropertyRole.Data, Ast.SchemaType.XsdNameField, false)]
        public string Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                // Same write protocol as DataSourceID, applied to Filter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    this._countSetFilter = (this._countSetFilter + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._filter != value))
                        {
                            this._isFilterExplicitlySet = true;
                        }
                        this._filter = value;
                        return;
                    }
                    if ((this._filter != value))
                    {
                        string __oldValue = this._filter;
                        this._filter = value;
                        this._isFilterExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Filter", __oldValue, this._filter);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Filter"));
                        }
                    }
                }
            }
        }
        #endregion
        #region XmlObject Node Interface Methods
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched exactly and case-sensitively. "cubeID", for example, does not
            // match here and falls through to the base lookup.
            if ((propertyName == "DataSourceID"))
            {
                return this.DataSourceID;
            }
            if ((propertyName == "CubeID"))
            {
                return this.CubeID;
            }
            if ((propertyName == "CubeDimensionID"))
            {
                return this.CubeDimensionID;
            }
            if ((propertyName == "Filter"))
            {
                return this.Filter;
            }
            return base.GetPropertyValue(propertyName);
        }

        #endregion


        #region XmlObject Node Copy & Merge

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem,
                    Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // This always throws. Duplicate and DuplicateInto are the supported ways to copy this
            // node's values.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem,
                    Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences,
                    bool mergeBoundXObjects)
        {
            // This always throws, whatever arguments are passed.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        #endregion

        #region XmlObject Node Incremental Emission Methods
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // This always throws. Output is produced whole, through GetBimlFragment or GetJson.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // This always throws, whatever property name or index is passed.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        #endregion

        void InitializeAstNode()
        {

        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new single-item list that holds only this node's own ScopeBoundary.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        #region XmlObject Node Duplication Methods

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // The overloads chain together. No argument keeps the current parent, a parent alone
            // gets a fresh empty mapping, and all of them end in the two-argument overload.
            return Duplicate(this.ParentItem);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // This call must add an entry for this node to duplicateMapping. The indexer on the
            // next lines throws KeyNotFoundException if it does not.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The mapped target is filled from this node, and the same mapped instance is then
            // returned.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return  duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Base state is written into the target before the type check runs. A target of the
            // wrong type may therefore already hold the base values when the ArgumentException is
            // thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if ((targetItem == null) || (!(typeof(CubeDimensionBinding).IsAssignableFrom(targetItem.GetType()))))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
			CubeDimensionBinding target = ((CubeDimensionBinding)(targetItem));
			// The values are copied through the public setters. The target's read-only guard,
			// write counts, explicit-set flags and change notifications therefore all apply to the
			// copy.
			target.DataSourceID = this.DataSourceID; 
			target.CubeID = this.CubeID; 
			target.CubeDimensionID = this.CubeDimensionID; 
			target.Filter = this.Filter;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The husk is a new node under the given parent with only the XmlMapping names copied.
            // Its four values stay null until DuplicateInto fills them.
            return new CubeDimensionBinding(parentItem)
            {
                XmlMapping = 
                {
                           PropertyName = this.XmlMapping.PropertyName, 
                           XmlElementName = this.XmlMapping.XmlElementName
                }
            };
        }
        #endregion

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid,
                bool includeScopedName, bool camelCaseNames,
                    bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base members are written first and update includeLeadingComma by reference. The
            // first property here is therefore prefixed with a comma only if something came before
            // it.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // DataSourceID
            if ((this.DataSourceID != null) | includeNullValues)
            {
                // The | operator evaluates both operands. With DataSourceID "DS1", camelCaseNames
                // true and a leading comma pending, this appends ,"dataSourceID": "DS1". With a
                // null value and includeNullValues set, it appends "DataSourceID": null.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "dataSourceID" : "DataSourceID"), (this.DataSourceID == null ? "null" : "\"" + (this.DataSourceID.ToString()).JsonEscape() + "\""));
                // Once any value has been written, every later property in this method and in the
                // caller is separated by a comma.
                includeLeadingComma = true;
            }
            
            
            // CubeID
            if ((this.CubeID != null) | includeNullValues)
            {
                // Same pattern as DataSourceID, with "cubeID" as the camel-case key.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "cubeID" : "CubeID"), (this.CubeID == null ? "null" : "\"" + (this.CubeID.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            
            
            // CubeDimensionID
            if ((this.CubeDimensionID != null) | includeNullValues)
            {
                // Same pattern as DataSourceID, with "cubeDimensionID" as the camel-case key.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "cubeDimensionID" : "CubeDimensionID"), (this.CubeDimensionID == null ? "null" : "\"" + (this.CubeDimensionID.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            
            
            // Filter
            if ((this.Filter != null) | includeNullValues)
            {
                // Same pattern as DataSourceID, with "filter" as the camel-case key.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "filter" : "Filter"), (this.Filter == null ? "null" : "\"" + (this.Filter.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            
            
            
            
            
        }
        
        #region Introspection Information
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are checked against this type's properties. Any path that
            // contains "/" goes straight to the DataBinding lookup.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0))
            {
                if ((input == "DataSourceID"))
                {
                    // A PropertyInfo is returned as the attribute provider, so callers can read
                    // the AstXNameBinding attribute on the property.
                    return typeof(CubeDimensionBinding).GetProperty("DataSourceID");
                }
                if ((input == "CubeID"))
                {
                    return typeof(CubeDimensionBinding).GetProperty("CubeID");
                }
                if ((input == "CubeDimensionID"))
                {
                    return typeof(CubeDimensionBinding).GetProperty("CubeDimensionID");
                }
                if ((input == "Filter"))
                {
                    return typeof(CubeDimensionBinding).GetProperty("Filter");
                }
            }
            return DataBinding.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // No property is added to the list, so this type reports an empty sequence of
            // potential parent properties.
            System.Collections.Generic.List<System.Reflection.PropertyInfo> propertyList = new System.Collections.Generic.List<System.Reflection.PropertyInfo>();

            return (System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo>)propertyList;
        }


        #endregion

        #region Structural Equality Methods

        public override bool StructureEquals(System.Object value)
        {
            // A null value or any other type gives false before any field is compared.
            CubeDimensionBinding node = (value as CubeDimensionBinding);
            if ((node != null))
            {
                return (this.StructureEquals(node));
            }
            return false;
        }
        
        private bool StructureEquals(CubeDimensionBinding value)
        {
            // Base structure must match first. Each string is then compared with ==, so two nulls
            // are equal but null and "" are not.
            if (base.StructureEquals((object)value) == false)
            {
                return false;
            }
            if ((this.DataSourceID != value.DataSourceID))
            {
                return false;
            }
            if ((this.CubeID != value.CubeID))
            {
                return false;
            }
            if ((this.CubeDimensionID != value.CubeDimensionID))
            {
                return false;
            }
            if ((this.Filter != value.Filter))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Generic Properties
        
        /// <summary>
        /// Gets a friendly type name for the node class.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // A fixed literal that FriendlyTypeName also returns, so it does not follow
                // renames of the class.
                return "CubeDimensionBinding";
            }
        }

        /// <summary>
        /// Gets a friendly type name for this type instance. Should be replaced with FriendlyTypeNameStatic.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return CubeDimensionBinding.FriendlyTypeNameStatic;
            }
        }
        #endregion

        /// <summary>
        /// Parses an AST from an XElement.
        /// </summary>
        /// <param name="child">The source XML node.</param>
        /// <param name="context">An object that holds the parser context.</param>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Element names are resolved in the parser's default XML namespace. An element with
            // the same local name in another namespace is not matched and falls through to the
            // base parser.
            if (child.Name == System.Xml.Linq.XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // child.Value joins all the descendant text of the element, and the assignment
                // goes through the setter, so a parsed value counts as explicitly set and raises a
                // change.
                this.CubeDimensionID = child.Value;
                // The two annotations link the XML element back to this node and to the property
                // name it filled.
                child.AddAnnotation(this);
                child.AddAnnotation("CubeDimensionID");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("CubeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.CubeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("CubeID");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("DataSourceID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DataSourceID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("DataSourceID");
                return;
            }
            if (child.Name == System.Xml.Linq.XName.Get("Filter", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.Filter = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Filter");
                return;
            }
            // Any element not matched here is handed to the DataBinding parser.
            base.ParseChild(child, context);
        }

        /// <summary>
        /// All four defaults are null, which is also the state of a newly constructed node.
        /// </summary>
        public static string DataSourceIDDefaultValue { get { return null; } }

        public static string CubeIDDefaultValue { get { return null; } }

        public static string CubeDimensionIDDefaultValue { get { return null; } }

        public static string FilterDefaultValue { get { return null; } }
        
        public new static object GetDefaultValue(string propertyName)
        {
            // The names are matched exactly. A name that is not recognized here is looked up in
            // the DataBinding defaults.
            if ((propertyName == "DataSourceID"))
            {
                return CubeDimensionBinding.DataSourceIDDefaultValue;
            }

            if ((propertyName == "CubeID"))
            {
                return CubeDimensionBinding.CubeIDDefaultValue;
            }

            if ((propertyName == "CubeDimensionID"))
            {
                return CubeDimensionBinding.CubeDimensionIDDefaultValue;
            }

            if ((propertyName == "Filter"))
            {
                return CubeDimensionBinding.FilterDefaultValue;
            }
            return DataBinding.GetDefaultValue(propertyName);
        }


        public new static T GetDefaultValue<T>(string propertyName)
        {
            // For a reference type T a null default casts without error. For a non-nullable value
            // type T, a null result throws when it is unboxed.
            return (T)CubeDimensionBinding.GetDefaultValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The same local name is used for the opening tag and the closing tag.
            var schemaLocalName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", schemaLocalName);

            // Attributes are written into the open tag before it is closed with either " />" or
            // ">".
            GetBimlAttributeFragment(builder);

            if ((includeDefaultNamespace))
            {
                // A default namespace declaration is added only when the caller asks for one.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            
            // If every value is null and the base has no children, the output is a single
            // self-closing line such as <Name />.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            
            builder.AppendLine(">");

            // Child elements are written one indent level deeper than the opening tag, and the
            // closing tag goes back to the original indent.
            this.GetBimlChildFragment(builder, indentCount + 1);


            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The base children are written before this type's four elements.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);

            // This replaces the base result, so this override returns true even when it writes
            // nothing.
            hasChildren = true;

            // DataSourceID
            if ((this.DataSourceID != null))
            {
                // The null check already excludes null, so the ternary always takes the ToString
                // branch. The text passes through EscapeXmlText before it is written.
                builder.AppendLine(indentCount, "<DataSourceID>{0}</DataSourceID>", UnencodedXml.EscapeXmlText(this.DataSourceID == null ? string.Empty : this.DataSourceID.ToString()));
            }

            // CubeID
            if ((this.CubeID != null))
            {
                // Written only when CubeID is non-null, after DataSourceID and before
                // CubeDimensionID.
                builder.AppendLine(indentCount, "<CubeID>{0}</CubeID>", UnencodedXml.EscapeXmlText(this.CubeID == null ? string.Empty : this.CubeID.ToString()));
            }

            // CubeDimensionID
            if ((this.CubeDimensionID != null))
            {
                // Written only when CubeDimensionID is non-null, after CubeID and before Filter.
                builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", UnencodedXml.EscapeXmlText(this.CubeDimensionID == null ? string.Empty : this.CubeDimensionID.ToString()));
            }

            // Filter
            if ((this.Filter != null))
            {
                // An empty Filter is non-null, so it is written as <Filter></Filter> and not left
                // out.
                builder.AppendLine(indentCount, "<Filter>{0}</Filter>", UnencodedXml.EscapeXmlText(this.Filter == null ? string.Empty : this.Filter.ToString()));
            }

            return hasChildren;
        }


        protected override bool HasAnyBimlChildNodes()
        {
            // This check must use the same null tests as GetBimlChildFragment. If a value that the
            // child writer emits were left out here, a node holding only that value would be
            // written as a self-closing tag and the value would be lost.
            return (this.DataSourceID != null) // DataSourceID
                || (this.CubeID != null) // CubeID
                || (this.CubeDimensionID != null) // CubeDimensionID
                || (this.Filter != null) // Filter
                || base.HasAnyBimlChildNodes();
        }
    }
}
