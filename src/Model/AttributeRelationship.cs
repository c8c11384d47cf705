namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Model;

    /// <summary>
    /// Model node for one attribute relationship, holding an attribute ID, a name, a relationship
    /// type, a cardinality and a visibility flag. Each property records how often it was written
    /// and whether a write ever changed it.
    /// </summary>
    public  class AttributeRelationship : AstNode
    {
        #region Private Member Variables
        /// <summary>
        /// Each property has three fields: the value, a flag that turns on the first time a write
        /// changes the value, and a count of accepted writes.
        /// </summary>
        private String _attributeID;
        private Boolean _isAttributeIDExplicitlySet;
        private Int32 _countSetAttributeID;
        private String _name;
        private Boolean _isNameExplicitlySet;
        private Int32 _countSetName;
        private AttributeRelationshipType _relationshipType;
        private Boolean _isRelationshipTypeExplicitlySet;
        private Int32 _countSetRelationshipType;
        private Cardinality _cardinality;
        private Boolean _isCardinalityExplicitlySet;
        private Int32 _countSetCardinality;
        private Boolean _visible;
        private Boolean _isVisibleExplicitlySet;
        private Int32 _countSetVisible;

        #endregion

        #region Constructor
        public AttributeRelationship(IFrameworkItem parentItem) : base(parentItem) 
        { 
            // Sets the non-null defaults; AttributeID and Name stay null.
            InitializeAstNode(); 
        }

        #endregion

        #region Framework Properties

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AttributeID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DefaultValue, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Default, false)]

        public String AttributeID
        {
            get
            {
                return _attributeID;
            }
            set
            {
                // Writes are ignored without notice while the node is read-only, unless the global
                // override flag is set. The set counter rises on every accepted write, even one
                // that leaves the value unchanged. The explicitly-set flag turns on only when the
                // value differs, so setting a property to the value it already holds never marks
                // it as explicit.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAttributeID += 1;
                    // With the change-event infrastructure disabled, the value is stored with no
                    // change callback and no notification.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_attributeID != value) { _isAttributeIDExplicitlySet = true; }
                        _attributeID = value;
                    }
                    else
                    {
                        if (_attributeID != value)
                        {
                            // The old value is captured before the field is overwritten, so the
                            // change callback receives both values.
                            var oldValue = _attributeID;
                            _attributeID = value;
                            _isAttributeIDExplicitlySet = true;
                            VulcanOnPropertyChanged("AttributeID", oldValue, _attributeID);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AttributeID"));
                            }
                        }
                    }
                    
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Name", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DefaultValue, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Default, false)]

        public String Name
        {
           get
            {
                return _name;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetName += 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_name != value) { _isNameExplicitlySet = true; }
                        _name = value;
                    }
                    else
                    {
                        if (_name != value)
                        {
                            var oldValue = _name;
                            _name = value;
                            _isNameExplicitlySet = true;
                            VulcanOnPropertyChanged("Name", oldValue, _name);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                // Name changes are also reported under ScopedName and ItemLabel,
                                // so listeners bound to those names refresh too.
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Name"));
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScopedName"));
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ItemLabel"));
                            }
                        }
                    }
                    
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("RelationshipType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DefaultValue, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Default, false)]

        public AttributeRelationshipType RelationshipType
        {
            get
            {
                return _relationshipType;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetRelationshipType += 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_relationshipType != value) { _isRelationshipTypeExplicitlySet = true; }
                        _relationshipType = value;
                    }
                    else
                    {
                        if (_relationshipType != value)
                        {
                            var oldValue = _relationshipType;
                            _relationshipType = value;
                            _isRelationshipTypeExplicitlySet = true;
                            VulcanOnPropertyChanged("RelationshipType", oldValue, _relationshipType);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("RelationshipType"));
                            }
                        }
                    }
                    
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Cardinality", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DefaultValue, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Default, false)]

        public new Cardinality Cardinality
        {
            get
            {
                return _cardinality;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetCardinality += 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_cardinality != value) { _isCardinalityExplicitlySet = true; }
                        _cardinality = value;
                    }
                    else
                    {
                        if (_cardinality != value)
                        {
                            var oldValue = _cardinality;
                            _cardinality = value;
                            _isCardinalityExplicitlySet = true;
                            VulcanOnPropertyChanged("Cardinality", oldValue, _cardinality);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Cardinality"));
                            }
                        }
                    }
                    
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Visible", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DefaultValue, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Default, false)]

        public Boolean Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetVisible += 1;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_visible != value) { _isVisibleExplicitlySet = true; }
                        _visible = value;
                    }
                    else
                    {
                        if (_visible != value)
                        {
                            var oldValue = _visible;
                            _visible = value;
                            _isVisibleExplicitlySet = true;
                            VulcanOnPropertyChanged("Visible", oldValue, _visible);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Visible"));
                            }
                        }
                    }
                    
                }
            }
        }


        #endregion


        #region Interface Implementations
        /// <summary>
    ///     Return the value of a property.
    /// </summary>
    /// <param name="propertyName">Name of the property to get the value of.</param>
    /// <returns>Value of the property.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
      // Enum and Boolean values come back boxed. Names not listed here go to the base.
      switch (propertyName)
      {
        case "AttributeID": return AttributeID;
          case "Name": return Name;
          case "RelationshipType": return RelationshipType;
          case "Cardinality": return Cardinality;
          case "Visible": return Visible;
        default: return base.GetPropertyValue(propertyName);
      }
    }

    /// <summary>
    ///     Replace the properties of the current object with the properties of the specified object.
    ///     For bound properties, the original XObject remains unchanged; references to the frameworkItem are bound to the current object.
    /// </summary>
    /// <param name="frameworkItem">The object with the properties to copy from.</param>
    /// <param name="unboundReferences">
    ///     Dictionary that obtains unbound references copied as part of the copy operation.
    ///     Keys are references to the original object, values are mapped representations in the target object.
    /// </param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
    {
      // Always throws; this node is cloned through Duplicate and DuplicateInto instead.
      throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
    }

    /// <summary>
    ///     Merges the specified node with the current one, overwriting any differing properties of the current node.
    /// </summary>
    /// <param name="frameworkItem">The framework item.</param>
    /// <param name="unboundReferences">Unbound references from the source node that need substitution.</param>
    /// <param name="mergeBoundXObjects">Flag to force a merge of all bound properties (primarily for use with hierarchical objects).</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
      // Always throws; merging is not supported for this node.
      throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
    }

    #region Incremental XML Emission

    /// <summary>
    ///     Emit the XML representation of the modified object.
    /// </summary>
    /// <param name="action">The edit action whose corresponding XML should be emitted.</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
    {
      // Always throws; XML for this node is produced whole by GetBimlFragment, not per edit
      // action.
      throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
    }

    /// <summary>
    ///     Emit the XML representation of the specified property.
    /// </summary>
    /// <param name="propertyName">The property on the current node that requires emission.</param>
    /// <param name="index">
    ///     In the case of collection properties, the index indicates the entry in the collection with the given index that
    ///     requires emission.
    /// </param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void EmitXmlForProperty(string propertyName, int index)
    {
      // Always throws, whatever the property name or index.
      throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
    }

    #endregion

    #endregion

    #region Methods

    #region Initialization and Construction

    /// <summary>
    ///     Initialize class instance values to the default reset condition.
    /// </summary>
    private void InitializeAstNode()
    {
      // These defaults must match the DefaultValue properties and the default checks in GetJson,
      // GetBimlChildFragment and HasAnyBimlChildNodes, which leave out any property equal to its
      // default. The fields are assigned directly, so no counter, explicitly-set flag or
      // notification is touched.
      _relationshipType = Ixvatro.Biml.SsasEmitter.Model.AttributeRelationshipType.Flexible;
      _cardinality = Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many;
      _visible = true;
    }

    #endregion

    #region IFrameworkItem Implementation

    public override string GetSchemaLocalName()
    {
      // When the node sits in the AttributeRelationships collection, its element name is
      // AttributeRelationship; anywhere else the base decides the name.
      if (XmlMapping.PropertyName == "AttributeRelationships") return "AttributeRelationship";
      return base.GetSchemaLocalName();
    }

    /// <summary>
    ///     Returns a collection of scope start objects that this object will bind in (if any).
    /// </summary>
    /// <returns>Collection of scope start objects that this object will bind to in the binding phase.</returns>
    public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
    {
      // The node binds only within its own ScopeBoundary.
      return new System.Collections.Generic.List<IScopeBoundary>
      {
        ScopeBoundary
      };
    }

    /// <summary>
    ///     Duplicate the current node and all of its children. The duplication occurs within the same parent.
    /// </summary>
    /// <returns>The duplicated object.</returns>
    public override IFrameworkItem Duplicate()
    {
      // The duplicate is placed under the current parent.
      return Duplicate(ParentItem);
    }

    /// <summary>
    ///     Duplicate the current node and all of its children. The duplication occurs within the same parent.
    /// </summary>
    /// <param name="duplicateMapping">A mapping of nodes between those that have been previously duplicated and the duplicates.</param>
    /// <returns>The duplicated object.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      return Duplicate(ParentItem, duplicateMapping);
    }

    /// <summary>
    ///     Duplicate the current node and all children. The duplicated node is now a child of the parent item input.
    /// </summary>
    /// <param name="parentItem">
    ///     The duplication of the current node, using a different parent object in the object hierarchy.
    ///     Null if the duplicated node should not be associated to any node in the hierarchy.
    /// </param>
    /// <returns>The duplicated object.</returns>
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
      // A fresh mapping means this call shares no duplicates made by earlier calls.
      return Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    /// <summary>
    ///     Duplicate the current node and all of its children. The duplication occurs within the specified parent.
    /// </summary>
    /// <param name="parentItem">
    ///     The duplication of the current node, using a different parent object in the object hierarchy.
    ///     Null if the duplicated node should not be associated to any node in the hierarchy.
    /// </param>
    /// <param name="duplicateMapping">A mapping of nodes between those that have been previously duplicated and the duplicates.</param>
    /// <returns>The duplicated object.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      // This call is relied on to add an entry for this node to duplicateMapping; without one, the
      // indexer below throws KeyNotFoundException.
      Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

      DuplicateInto(duplicateMapping[this], duplicateMapping);

      return duplicateMapping[this];
    }

    /// <summary>
    ///     Duplicate the current node, all of its attributes, and all of its children into a new, destination node of the same
    ///     type.
    /// </summary>
    /// <param name="targetItem">The destination node.</param>
    /// <param name="duplicateMapping">A mapping of nodes between those that have been previously duplicated and the duplicates.</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      base.DuplicateInto(targetItem, duplicateMapping);

      // The type check runs after the base copy, so a target of the wrong type has already
      // received the base values when the exception is thrown. A subclass of AttributeRelationship
      // passes the check.
      if (targetItem == null || !typeof(AttributeRelationship).IsAssignableFrom(targetItem.GetType()))
        throw new System.ArgumentException("Provided target node is not of the correct type.");

      var targetNode = (AttributeRelationship) targetItem;

            // Values go through the target's setters. They are dropped if the target is read-only,
            // they raise change notifications, and a property is marked explicit only when it
            // differs from the target's current value.
            targetNode.AttributeID = AttributeID;
      targetNode.Name = Name;
      targetNode.RelationshipType = RelationshipType;
      targetNode.Cardinality = Cardinality;
      targetNode.Visible = Visible;
    }

    /// <summary>
    ///     Duplicates the node with all attributes, but no child properties. This allows a new parent to create a new
    ///     blank version of itself to be filled in.
    /// </summary>
    /// <param name="parentItem">Value to set the ParentItem of the new object.</param>
    /// <returns>The new object.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
    {
        // Only the XmlMapping property and element names carry over; the five properties start at
        // the constructor defaults. Because the names carry over, GetSchemaLocalName gives the
        // husk the same element name as this node.
        return new AttributeRelationship(parentItem) { 
            XmlMapping = {
                PropertyName = XmlMapping.PropertyName,
                XmlElementName = XmlMapping.XmlElementName 
                }
            };
    }

    #endregion

    #region JSON and XML Emission

    /// <summary>
    ///     Get the JSON representation of current node.
    /// </summary>
    /// <param name="builder">String builder to append the JSON to.</param>
    /// <param name="includeLeadingComma">True if output should include leading comma.</param>
    /// <param name="includeGuid">True if Guid should be included in output.</param>
    /// <param name="includeScopedName">True if scoped name should be included in output.</param>
    /// <param name="camelCaseNames">True if names should be converted to lower camel case.</param>
    /// <param name="includeObjectType">True if the object type should be included.</param>
    /// <param name="includeDefaultValues">True if default values for properties should be included.</param>
    /// <param name="includeNullValues">True if null values for properties should be included.</param>
    /// <param name="includeEmptyCollections">True if empty collections should be included.</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid,
      bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues,
      bool includeNullValues, bool includeEmptyCollections)
    {
      // The base writes its members first and updates includeLeadingComma through the ref
      // parameter. Each property below prefixes a comma only when something was already written,
      // then sets the flag. If the base wrote nothing and only Name is "Dim", the output is
      // "Name": "Dim" with no leading comma.
      base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
      
      // A null string is left out unless includeNullValues is set, in which case it appears as the
      // JSON literal null.
      if (AttributeID != null || includeNullValues)
      {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "attributeID" : "AttributeID", AttributeID == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(AttributeID.ToString()) + "\"");
        includeLeadingComma = true;
      }
      
      if (Name != null || includeNullValues)
      {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Name.ToString()) + "\"");
        includeLeadingComma = true;
      }
      
      // A property at its default is left out unless includeDefaultValues is set. Enum values are
      // written as quoted member names.
      if (RelationshipType != Ixvatro.Biml.SsasEmitter.Model.AttributeRelationshipType.Flexible || includeDefaultValues)
      {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "relationshipType" : "RelationshipType", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(RelationshipType.ToString()) + "\"");
        includeLeadingComma = true;
      }
      
      if (Cardinality != Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many || includeDefaultValues)
      {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "cardinality" : "Cardinality", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Cardinality.ToString()) + "\"");
        includeLeadingComma = true;
      }
      
      if (Visible != true || includeDefaultValues)
      {
        // Boolean.ToString gives "True" or "False". Lowering it yields the unquoted JSON literals
        // true and false.
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "visible" : "Visible", Visible.ToString().ToLowerInvariant());
        includeLeadingComma = true;
      }
      
    }

    /// <summary>
    ///     Get the .NET reflection information for a property input string.
    /// </summary>
    /// <param name="input">Property path to generate reflection information for.</param>
    /// <returns>The reflection information for the input value.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public static new System.Reflection.ICustomAttributeProvider
      GetReflectionInfoFromXmlParsePath(string input)
    {
      // A value containing a slash is a path into nested members and is left to AstNode. input
      // must not be null, since IndexOf is called on it.
      if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
      {
        if (input == "AttributeID")
                    return typeof(AttributeRelationship).GetProperty("AttributeID");
        
        if (input == "Name")
                    return typeof(AttributeRelationship).GetProperty("Name");
        
        if (input == "RelationshipType")
                    return typeof(AttributeRelationship).GetProperty("RelationshipType");
        
        if (input == "Cardinality")
                    return typeof(AttributeRelationship).GetProperty("Cardinality");
        
        if (input == "Visible")
                    return typeof(AttributeRelationship).GetProperty("Visible");
      }
        
      return AstNode.GetReflectionInfoFromXmlParsePath(input);
    }

    /// <summary>
    ///     Get a collection of .NET property info objects corresponding to any potential parent properties in the current
    ///     object.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo>
      GetPotentialParentProperties()
    {
      // The only property that can hold this node is AttributeRelationships on the Attribute type,
      // which matches the collection name checked in GetSchemaLocalName.
      return new System.Collections.Generic.List<System.Reflection.PropertyInfo>
      {
        typeof(Attribute).GetProperty("AttributeRelationships")
      };
    }

    #endregion

    #region Structural Comparison

    /// <summary>
    ///     Structurally compares the current node against a given, second instance.
    /// </summary>
    /// <param name="value">An object to compare to the structure of the current instance.</param>
    /// <returns>True if the target and provided object are the same structure, otherwise false.</returns>
    public override bool StructureEquals(object value)
    {
      var other = value as AttributeRelationship;
      return other != null && StructureEquals(other);
    }

    /// <summary>
    /// The base comparison runs first. Strings compare by value with ordinal rules, and two nulls
    /// are equal. The set counters and explicitly-set flags are not compared.
    /// </summary>
    private bool StructureEquals(AttributeRelationship value)
    {
      if (!base.StructureEquals(value)) return false;
      
      if (AttributeID != value.AttributeID) return false;
      
      if (Name != value.Name) return false;
      
      if (RelationshipType != value.RelationshipType) return false;
      
      if (Cardinality != value.Cardinality) return false;
      
      if (Visible != value.Visible) return false;
      
      return true;
    }

    #endregion

    #region Type Names

    /// <summary>
    ///     Friendly name of this node type.
    /// </summary>
    public static new string FriendlyTypeNameStatic
    {
      get
      {
        return "AttributeRelationship";
      }
    }

    /// <summary>
    ///     Friendly name of this node type.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName
    {
      get
      {
        return FriendlyTypeNameStatic;
      }
    }

    #endregion

    #endregion

    #region Parsing

    /// <summary>
    ///     Parse or attribute or element into the framework. The containing tag has already been handled.
    /// </summary>
    /// <param name="child">The XElement that has not been parsed.</param>
    /// <param name="context">Language context during the parse phase.</param>
    protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
    {
      
      // Element names are compared in the language's default XML namespace. A child in any other
      // namespace falls through to the base parser.
      if (child.Name == XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace))
      {
      
        // An empty element yields an empty string, not null, so AttributeID still counts as set
        // and is emitted again as an empty AttributeID element.
        AttributeID = child.Value; 

        // The node and then the property name are attached to the element, so later stages can map
        // the XML back to this property.
        child.AddAnnotation(this);
        child.AddAnnotation("AttributeID");
        return;
      }
      
      if (child.Name == XName.Get("Cardinality", context.LanguageSettings.DefaultXmlNamespace))
      {
      
        // Enum.Parse ignores case here, so "many" and "Many" both give Many. Numeric text such as
        // "7" is accepted even when no member has that value. Text that fails to parse leaves the
        // current value in place. The element is annotated and returned as handled either way, so
        // it never reaches the base parser.
        try
        {
          var enumResult = (Cardinality)Enum.Parse(typeof(Cardinality), child.Value, true);
          Cardinality = enumResult;
        }
        catch (Exception) {} 

        child.AddAnnotation(this);
        child.AddAnnotation("Cardinality");
        return;
      }
      
      if (child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
      {
      
        Name = child.Value; 

        child.AddAnnotation(this);
        child.AddAnnotation("Name");
        return;
      }
      
      if (child.Name == XName.Get("RelationshipType", context.LanguageSettings.DefaultXmlNamespace))
      {
      
        // Same rule as for Cardinality: matching ignores case, and text that fails to parse leaves
        // RelationshipType unchanged while the element still counts as handled.
        try
        {
          var enumResult = (AttributeRelationshipType)Enum.Parse(typeof(AttributeRelationshipType), child.Value, true);
          RelationshipType = enumResult;
        }
        catch (Exception) {} 

        child.AddAnnotation(this);
        child.AddAnnotation("RelationshipType");
        return;
      }
      
      if (child.Name == XName.Get("Visible", context.LanguageSettings.DefaultXmlNamespace))
      {
      
        System.Boolean parseResult;
        // Boolean.TryParse accepts "true" and "false" in any case with surrounding white space,
        // but not "1" or "0". Such text leaves Visible as it was.
        if (System.Boolean.TryParse(child.Value, out parseResult))
        {
          // we don't attempt to statically validate here
          Visible = parseResult;
        }

        child.AddAnnotation(this);
        child.AddAnnotation("Visible");
        return;
      }

      // If we failed to process the node, hand it over to the base Parse method to handle all other cases.
      base.ParseChild(child, context);
    }


    #endregion

    #region Default Values and Resets

    /// <summary>
    ///     Default Value for the AttributeID XObject property.
    /// </summary>
    public static new String AttributeIDDefaultValue
    {
      get
      {
        
        // Because the default is null, a missing AttributeID is left out of Biml output and,
        // unless null values are requested, out of JSON.
        return null;
        
      }
    }

    /// <summary>
    ///     Default Value for the Name XObject property.
    /// </summary>
    public static new String NameDefaultValue
    {
      get
      {
        
        return null;
        
      }
    }

    /// <summary>
    ///     Default Value for the RelationshipType XObject property.
    /// </summary>
    public static new AttributeRelationshipType RelationshipTypeDefaultValue
    {
      get
      {
        return AttributeRelationshipType.Flexible;
      }
    }

    /// <summary>
    ///     Default Value for the Cardinality XObject property.
    /// </summary>
    public static new Cardinality CardinalityDefaultValue
    {
      get
      {
        return Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many;
      }
    }

    /// <summary>
    ///     Default Value for the Visible XObject property.
    /// </summary>
    public static new Boolean VisibleDefaultValue
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    ///     Gets the default value for a given property.
    /// </summary>
    /// <param name="propertyName">Name of the property to get the default value of.</param>
    /// <returns>Name of the property to get the default value of.</returns>
    public new static object GetDefaultValue(string propertyName)
    {
      // Names not listed here fall through to AstNode's defaults.
      switch (propertyName)
      {
        
        
        case "AttributeID": return AttributeIDDefaultValue;
        
        
        case "Name": return NameDefaultValue;
        
        
        case "RelationshipType": return RelationshipTypeDefaultValue;
        
        
        case "Cardinality": return CardinalityDefaultValue;
        
        
        case "Visible": return VisibleDefaultValue;
        
        default: return AstNode.GetDefaultValue(propertyName);
      }
    }

    /// <summary>
    ///     Gets the default value for a given property.
    /// </summary>
    /// <param name="propertyName">Name of the property to get the default value of.</param>
    /// <returns>Name of the property to get the default value of.</returns>
    public static new T GetDefaultValue<T>(string propertyName)
    {
      // The cast throws InvalidCastException when T does not match the stored type, for example
      // GetDefaultValue<int>("Visible"). For AttributeID or Name with a value type T, unboxing the
      // null default throws NullReferenceException.
      return (T)GetDefaultValue(propertyName);
    }

    #endregion

    #region Biml Emission

    /// <summary>
    ///     Outputs a string containing the BIML representation of this node and all child nodes.
    /// </summary>
    /// <param name="builder">String builder to append Biml to.</param>
    /// <param name="indentCount">Number of spaces to indent the BIML, used when emitting child nodes.</param>
    /// <param name="includeDefaultNamespace">True if default namespace should be emitted on this tag.</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
      var bimlElementName = GetSchemaLocalName();
      // The element name is read once, so the opening and closing tags always match.
      builder.Append(indentCount, "<{0}", bimlElementName);

      GetBimlAttributeFragment(builder);

      // The engine namespace attribute is written only when the caller asks for it.
      if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

      // With nothing to nest, the tag closes itself and no closing tag is written.
      if (!HasAnyBimlChildNodes())
      {
        builder.AppendLine(" />");
        return;
      }
      builder.AppendLine(">");

      // Children are indented one level deeper than this element.
      GetBimlChildFragment(builder, indentCount + 1);

      builder.AppendLine(indentCount, "</{0}>", bimlElementName);
    }

    /// <summary>
    ///     Outputs a string containing the BIML representation of all inline child nodes.
    /// </summary>
    /// <param name="builder">String builder to append Biml to.</param>
    /// <param name="indentCount">Number of spaces to indent the BIML, used when emitting child nodes.</param>
    /// <returns>Returns true because this node will always have children to emit.</returns>
    protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
    {
      var retVal = base.GetBimlChildFragment(builder, indentCount);
      retVal = true; // Always returns true because this node will always have children to emit

      
      
        if (AttributeID != null)
        {
          builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(AttributeID == null ? String.Empty : AttributeID.ToString()));
        }
        
      
        if (Name != null)
        {
          builder.AppendLine(indentCount, "<Name>{0}</Name>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(Name == null ? String.Empty : Name.ToString()));
        }
        
      
        // As in the JSON output, a property at its default is left out. Parsing this Biml back
        // yields the same values, but those properties are not marked as explicitly set.
        if (RelationshipType != Ixvatro.Biml.SsasEmitter.Model.AttributeRelationshipType.Flexible)
        {
          builder.AppendLine(indentCount, "<RelationshipType>{0}</RelationshipType>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(RelationshipType.ToString()));
        }
        
      
        if (Cardinality != Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many)
        {
          builder.AppendLine(indentCount, "<Cardinality>{0}</Cardinality>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(Cardinality.ToString()));
        }
        
      
        if (Visible != true)
        {
          // The value is lowercased to "true" or "false", which ParseChild reads back with
          // Boolean.TryParse. Only "false" can appear here, since true is the default.
          builder.AppendLine(indentCount, "<Visible>{0}</Visible>", Visible.ToString().ToLowerInvariant());
        }
        
      return retVal;
    }

    /// <summary>
    ///     Determines if this object has any child nodes to emit as BIML.
    /// </summary>
    /// <returns>True if this node has child objects, otherwise false.</returns>
    protected override bool HasAnyBimlChildNodes()
    {
      // This must stay in step with the checks in GetBimlChildFragment. If a property is written
      // there but not counted here, GetBimlFragment writes a self-closing tag and that property is
      // lost from the Biml.
      return
        
        AttributeID != null ||
        
        Name != null ||
        
        RelationshipType != Ixvatro.Biml.SsasEmitter.Model.AttributeRelationshipType.Flexible ||
        
        Cardinality != Ixvatro.Biml.SsasEmitter.Model.Cardinality.Many ||
        
        Visible != true ||
        
        false || base.HasAnyBimlChildNodes();
    }

    #endregion

  }
}
