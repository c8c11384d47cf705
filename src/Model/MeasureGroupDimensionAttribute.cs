using System;
using System.Xml.Schema;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework;

using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Biml.SsasEmitter.Validation;

#pragma warning disable 414 // Allow unused private fields
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// A dimension attribute of a measure group.
    /// </summary>
    ///<summary auto="true"><![CDATA[
    /// The 'MeasureGroupDimensionAttribute' object is a child element of the 'Attributes' element of the 'MeasureGroupDegenerateDimension', 'MeasureGroupRegularDimension' or 'MeasureGroupReferencedDimension' element.
    /// ]]>
    ///</summary>
    public partial class MeasureGroupDimensionAttribute : AstNode
    {        
        private string _attributeID;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool _isAttributeIDExplicitlySet;
        private int _countSetAttributeID;
        
        private MeasureGroupDimensionAttributeType _attributeType;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool __isNotFirstSet__attributeType;
        private int _countSetAttributeType;
        
        private VulcanCollection<ColumnSource> _keyColumns;
        
        /// <summary>
        /// Initializes a new instance under the given parent item.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        public MeasureGroupDimensionAttribute(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// The XML attribute id of the dimension attribute.
        /// </summary>
        ///<summary auto="true"><![CDATA[
        /// The 'AttributeID' property is a XML attribute property of the 'MeasureGroupDimensionAttribute' object.
        /// ]]>
        ///</summary>
        [AstXNameBinding("AttributeID", PropertyRole.Attribute, SchemaType.String, false)]
        public string AttributeID
        {
            get
            {
                return this._attributeID;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly) { return; }
                // The counter rises on every accepted set, even when the value is unchanged. Sets
                // on a read-only node return before this line and are never counted.
                this._countSetAttributeID++;
                
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // With change events disabled, the explicitly-set flag flips only when the
                    // value actually differs. Assigning the current value, such as null to a fresh
                    // node, leaves it false.
                    if (this._attributeID != value)
                    {
                        this._isAttributeIDExplicitlySet = true;
                    }
                    this._attributeID = value;
                    
                    return;
                }
                if (this._attributeID != value)
                {
                    var oldValue = this._attributeID;
                    this._attributeID = value;
                    this._isAttributeIDExplicitlySet = true;
                    VulcanOnPropertyChanged("AttributeID", oldValue, this._attributeID);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeID"));
                    }
                }
            }
        }
        
        
        /// <summary>
        /// The type of the attribute.
        /// </summary>
        ///<summary auto="true"><![CDATA[
        /// The 'Type' property is a XML attribute property of the 'MeasureGroupDimensionAttribute' object.
        /// ]]>
        ///</summary>
        [AstXNameBinding("Type", PropertyRole.Attribute, SchemaType.String, false)]
        public MeasureGroupDimensionAttributeType AttributeType
        {
            get
            {
                return this._attributeType;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly) { return; }
                this._countSetAttributeType++;
                
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    this._attributeType = value;
                    
                    return;
                }
                // The first set always raises change events, even when the value equals the
                // field's current value. A node whose parsed Type matches the enum's zero value
                // still notifies listeners once. The flag is only raised on this path, so sets
                // made while change events are disabled do not count as the first set.
                if (this._attributeType != value || !this.__isNotFirstSet__attributeType)
                {
                    this.__isNotFirstSet__attributeType = true;
                    var oldValue = this._attributeType;
                    this._attributeType = value;
                    VulcanOnPropertyChanged("AttributeType", oldValue, this._attributeType);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeType"));
                    }
                }
            }
        }
        
        
        /// <summary>
        /// The list of key columns.
        /// </summary>
        ///<summary auto="true"><![CDATA[
        /// The 'KeyColumns' property is a element property of the 'MeasureGroupDimensionAttribute' object.
        /// ]]>
        ///</summary>
        [AstXNameBinding("KeyColumn", PropertyRole.Attribute, SchemaType.String, true)]
        public VulcanCollection<ColumnSource> KeyColumns
        {
            get
            {
                return this._keyColumns;
            }
        }
        
		

        /// <summary>
        /// Resolves a string property name to the corresponding property on the object and returns its
        /// current value.
        /// </summary>
        /// <param name="propertyName">The name of the property to retrieve.</param>
        /// <returns>The current value of the specified property.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "AttributeID") return this.AttributeID;
            if (propertyName == "AttributeType") return this.AttributeType;
            if (propertyName == "KeyColumns") return KeyColumns;
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if (propertyName == "KeyColumns") this._keyColumns_CollectionChanged(sender, e);
            
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        private void _keyColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items that need retagging. Removed items keep their
            // old PropertyName, and Reset passes no items. Every item in NewItems must be an
            // IFrameworkItem, or the cast in the loop throws.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach(IFrameworkItem newItem in e.NewItems)
                {
                    // Items added by code rather than by the parser get the same PropertyName the
                    // parser assigns. GetSchemaLocalName and similar lookups on the child depend
                    // on it.
                    newItem.XmlMapping.PropertyName = "KeyColumns";
                }
            }
            VulcanOnCollectionPropertyChanged("KeyColumns", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "KeyColumns", e);
            }
        }

        /// <summary>
        /// This method is unsupported on language types that are non-interactive; unsupported on non-interactive languages due to reliance on language-specific data constraints.
        /// </summary>
        /// <param name="frameworkItem">unused</param>
        /// <param name="unboundReferences">unused</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is always refused for this type. Duplicate is the supported way to replicate
            // a node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// This method is unsupported on language types that are non-interactive; unsupported on non-interactive languages due to reliance on language-specific data constraints.
        /// </summary>
        /// <param name="frameworkItem">unused</param>
        /// <param name="unboundReferences">unused</param>
        /// <param name="mergeBoundXObjects">unused</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Unsupported for non-incremental languages.
        /// </summary>
        /// <param name="action">unused</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Unsupported for non-incremental languages.
        /// </summary>
        /// <param name="propertyName">unused</param>
        /// <param name="index">unused</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Populates Clr Properties with empty defaults set
        /// </summary>
        private void InitializeAstNode()
        {
            // The collection is created once and never replaced, so KeyColumns is never null after
            // construction. Its ParentItem and PropertyName tie added items back to this node.
            this._keyColumns = new VulcanCollection<ColumnSource>() { ParentItem = this, PropertyName = "KeyColumns" };
        }
        
        /// <summary>
        /// Reports an error when the required AttributeType property has not been set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // Test if required properties have been set    
            if (this._countSetAttributeType < 1)
            {
							validationReporter.Report(this, "AttributeType", Severity.Error, ValidationCode.MissingRequiredProperty,
        			"Required property 'AttributeType' was not supplied for '" + ItemLabel + "'.",
        			"Supply a value for 'AttributeType'." );			
            }
                }

        /// <summary>
        /// Method executed to return list of child nodes currently yielded by adding nullable nodes to a vulcan collection (runtime behavior)
        /// (some nullable child nodes may not be present due to programmatic changes)
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> yieldedAstNodes = new VulcanCollection<IFrameworkItem>();
            yieldedAstNodes.AddRange(base.DefinedAstNodes());
            
            // KeyColumns follow the base nodes in the order they appear in the collection.
            if (this._keyColumns != null) { foreach(var node in this._keyColumns) {yieldedAstNodes.Add(node);}}
                        
            return yieldedAstNodes;
        }
        
        /// <summary>
        /// Mapping of an element to the name of the element in the schema. It might not always match the element name as emitted before.
        /// </summary>
        public override string GetSchemaLocalName()
        {    
        	// Under a dimension's Attributes collection the element is named "Attribute". Any
        	// other placement uses the base name.
        	if (this.XmlMapping.PropertyName=="Attributes") return "Attribute";
        	return base.GetSchemaLocalName();
        }          
        
        /// <summary>
        /// Method to return items that defined by this node or its children and contribute
        /// to creating an independent namespace. The Compiler will try to ensure that each
        /// CodeContainer's nameTable does not contain duplicate names.
        /// By default, only the ScopeBoundary is returned, which is the lowest level defined by
        /// an object. BindingScopeBoundary can be overridden to return multiple items, and should
        /// provide any CodeContainers that are yielded by the current node/subtree.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
           // Only this node's own scope boundary is returned. Key columns contribute no separate
           // boundaries.
           return new List<IScopeBoundary> {this.ScopeBoundary}; 
        }
        
        
        /// <summary>
        /// Performs a deep-copy duplication of this item.
        /// </summary>
        /// <returns>An IFrameworkItem containing the duplicated contents of this item.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Performs a deep-copy duplication of this item.
        /// This is an internal method, and may be subject to change. It is recommended to
        /// use the Duplicate() method to replicate a node.
        /// </summary>
        /// <param name="duplicateMapping">Dictionary containing mapping of source to duplicated objects.</param>
        /// <returns>An IFrameworkItem containing the duplicated contents of this item.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Performs a deep-copy duplication of this item.
        /// </summary>
        /// <param name="parentItem">IFrameworkItem to be the parent of the duplicated item</param>
        /// <returns>An IFrameworkItem containing the duplicated contents of this item.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Performs a deep-copy duplication of this item.
        /// This is an internal method, and may be subject to change. It is recommended to
        /// use the Duplicate() method to replicate a node.
        /// </summary>
        /// <param name="parentItem">IFrameworkItem to be the parent of the duplicated item</param>
        /// <param name="duplicateMapping">Dictionary containing mapping of source to duplicated objects.</param>
        /// <returns>An IFrameworkItem containing the duplicated contents of this item.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Step one fills duplicateMapping with a target for this node and its subtree. Step
            // two copies the data into those targets. Both must run in this order, because
            // DuplicateInto only looks up entries and never creates them.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Performs a deep-copy duplication of this item.
        /// This is an internal method, and may be subject to change. It is recommended to
        /// use the Duplicate() method to replicate a node.
        /// </summary>
        /// <param name="targetItem">IFrameworkItem to duplicate the data into</param>
        /// <param name="duplicateMapping">Dictionary containing mapping of source to duplicated objects.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
    	public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    	{
            base.DuplicateInto(targetItem, duplicateMapping);
    	    // The base copy runs before this type check. A target of the wrong type can therefore
    	    // already hold base data when the exception is thrown.
    	    if (targetItem == null || !typeof(MeasureGroupDimensionAttribute).IsAssignableFrom(targetItem.GetType()))
    	    {
    			throw new ArgumentException("Provided target node is not of the correct type.");    	        
    	    }
    	    var target = (MeasureGroupDimensionAttribute) targetItem;

            target.AttributeID = AttributeID; 
            target.AttributeType = AttributeType; 
            foreach (var child in KeyColumns)
            {
                // The mapping must already hold a duplicate for every key column. Duplicate fills
                // it through SymbolTable.GetSourceToDuplicateDefinitionMappings beforehand. A
                // missing entry throws KeyNotFoundException.
                var newNode = duplicateMapping[child];
                // The duplicate is attached to the target before its contents are filled in. Its
                // ordering in the target's KeyColumns therefore follows the source order.
                target.KeyColumns.Add((ColumnSource) newNode);
                child.DuplicateInto(newNode, duplicateMapping);
            }
        }

        /// <summary>
        /// Creates a shallow copy of the current node under the given parent.
        /// </summary>
        /// <param name="parentItem">The IFrameworkItem parent of the node being duplicated. By providing individual parent for each part of the duplicate structure, DuplicateHusk will ensure proper linkage between all nodes without having to call transfer on each node.</param>
        /// <returns>Node of the same type of the calling node that is an empty shell of the original calling node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk keeps only the XML property and element names, so GetSchemaLocalName
            // resolves the same way on the copy. All data is filled in later by DuplicateInto.
            return new MeasureGroupDimensionAttribute(parentItem) 
            {XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}};
        }

        /// <summary>
        /// Method to generate JSON output to represent this item, including child nodes.
        /// </summary>
        /// <param name="builder">StringBuilder to be appended to.</param>
        /// <param name="includeLeadingComma">ref bool to indicate whether to start with comma. This value is updated to whether this node yielded anything.</param>
        /// <param name="includeGuid">Whether to include the Guid as part of the output.</param>
        /// <param name="includeScopedName">Whether to include the ScopedName as part of the output.</param>
        /// <param name="camelCaseNames">Whether to represent the Properties with camelCasing (lowercase first character).</param>
        /// <param name="includeObjectType">Whether to include the object's Type as part of the output.</param>
        /// <param name="includeDefaultValues">Whether to include properties that match their default values on the object.</param>
        /// <param name="includeNullValues">Whether to include properties that have a null value.</param>
        /// <param name="includeEmptyCollections">Whether to include properties whose value are empty collections.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null AttributeID is written as a JSON null only when null values are requested.
            // Otherwise the key is left out entirely.
            if (this.AttributeID != null || includeNullValues)
            {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeID" : "AttributeID", this.AttributeID == null ? "null" : "\"" + this.AttributeID.ToString().JsonEscape() + "\"");
            // Once anything has been written, later properties and sibling nodes must start with a
            // comma. The flag is passed by ref so the caller sees this.
            includeLeadingComma = true;
            }
            // AttributeType is omitted when its underlying value is 0, unless defaults are
            // requested. That is the only default test used; AttributeTypeDefaultValue is not
            // consulted.
            if ((int)this.AttributeType != 0 || includeDefaultValues)
            {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeType" : "AttributeType", "\"" + this.AttributeType.ToString().JsonEscape() + "\"");
            includeLeadingComma = true;
            }
            // KeyColumns is written as an empty array only when empty collections are requested.
            // Its items are emitted without a leading comma inside the array.
            if (includeEmptyCollections || this.KeyColumns.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyColumns" : "KeyColumns");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, KeyColumns);
                builder.AppendLine("]");
            }                                
        }
        
        /// <summary>
        /// Resolve a particular XML parse path to determine if a CLR default value exists that should
        /// be inherited.
        /// </summary>
        /// <param name="input">XML parse path object to be resolved.</param>
        /// <returns>Matching PropertyInfo that can be inherited to obtain default values.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A null input throws here. Example paths: "Type" yields the AttributeType property,
            // and "KeyColumns/KeyColumn" yields typeof(ColumnSource). "KeyColumns/KeyColumn/Name"
            // is handed to ColumnSource with the remainder "Name".
            var nextMarker = input.IndexOf("/", StringComparison.Ordinal);
            if (nextMarker < 0)
            {
                if (input == "AttributeID") return typeof(MeasureGroupDimensionAttribute).GetProperty("AttributeID");
                // The XML name "Type" maps to the CLR property AttributeType, so the XML name is
                // what must be matched here.
                if (input == "Type") return typeof(MeasureGroupDimensionAttribute).GetProperty("AttributeType");
                if (input == "KeyColumns") return typeof(MeasureGroupDimensionAttribute).GetProperty("KeyColumns");
            }
            else
            {
                var elementName = input.Substring(0, nextMarker);
                var newRemainingPath = input.Substring(nextMarker + 1);
            
                if (elementName == "KeyColumns")
                {
                    nextMarker = newRemainingPath.IndexOf("/", StringComparison.Ordinal);
                    if (nextMarker < 0)
                    {
                        if (newRemainingPath == "KeyColumn") return typeof(ColumnSource);
                    }
                    else 
                    {
                        elementName = newRemainingPath.Substring(0, nextMarker);
                        newRemainingPath = newRemainingPath.Substring(nextMarker + 1);
                        if (elementName == "KeyColumn") return ColumnSource.GetReflectionInfoFromXmlParsePath(newRemainingPath);
                    }
                }
            }

            // Any path not matched above, including an unknown step under KeyColumns, falls
            // through to the base resolver with the original full input.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns the property info of the active item that are correct parent placements for this object type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // These three properties are the only valid parents. They must stay in step with the
            // types named in the class summary.
            return new List<PropertyInfo>
            {
            typeof(MeasureGroupRegularDimension).GetProperty("Attributes"), 
            typeof(MeasureGroupDegenerateDimension).GetProperty("Attributes"), 
            typeof(MeasureGroupReferencedDimension).GetProperty("Attributes")
            };
        }

        /// <summary>
        /// Structural equality check on a node by node level.
        /// </summary>
        /// <param name='value'>The node to compare against.</param>
        /// <returns>Whether or not this node and the provided node are structurally equal.</returns>
        public override bool StructureEquals(Object value)
        {
            var newValue = value as MeasureGroupDimensionAttribute;
            return newValue != null && StructureEquals(newValue);
        }

        private bool StructureEquals(MeasureGroupDimensionAttribute value)
        {
            if (!base.StructureEquals(value)) return false;
		if (this.AttributeID != value.AttributeID) return false;
		if (this.AttributeType != value.AttributeType) return false;
            // Key columns are compared in order. The same columns in a different order are
            // unequal.
            if (this.KeyColumns.Count != value.KeyColumns.Count) return false;
            for (int i = 0 ; i < this.KeyColumns.Count ; i++)
            {
                // Entries that are the same reference, including both null, are equal without a
                // deeper check. A null on this side against a non-null entry makes the nodes
                // unequal.
                if (this.KeyColumns[i] != value.KeyColumns[i])
                {
                    if (this.KeyColumns[i] == null || !this.KeyColumns[i].StructureEquals(value.KeyColumns[i])) return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Returns the friendly type name of this node type.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get { return "MeasureGroupDimensionAttribute"; }
        }
        
        /// <summary>
        /// Returns the friendly type name of this node.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName { get { return MeasureGroupDimensionAttribute.FriendlyTypeNameStatic; } }

        /// <summary>
        /// Method to return items that include references to global items. 
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var returnItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // References are gathered from each key column's subtree, in collection order, after
            // the base items.
            foreach (var child in this.KeyColumns)
            {
                returnItems.AddRange(child.GetAllItemsReferencedByDefinedSuccessors());
            }  
            return returnItems;
        }

        /// <summary>
        /// Parses a child XML element into the matching property of this node.
        /// </summary>
        protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
        {
            //Model Properties
            if (child.Name == System.Xml.Linq.XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.AttributeID = child.Value;
            
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeID");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // The parse ignores case. An unknown name, an empty string or an undefined
                    // name makes Enum.Parse throw. The catch below swallows that, leaving
                    // AttributeType and its set counter untouched.
                    var newValueOfT = (MeasureGroupDimensionAttributeType)Enum.Parse(typeof(MeasureGroupDimensionAttributeType), child.Value, true);
                    this.AttributeType = newValueOfT;
                }
                catch (Exception)
                {
                    // Invalid values leave AttributeType unset, which validation reports as missing
                }
                
                // The element is annotated with this node and the property name even when parsing
                // failed, so the source element still maps back to AttributeType.
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeType");
            }
            
            // Handle properties with multiple items
            else if (child.Name == System.Xml.Linq.XName.Get("KeyColumns", context.LanguageSettings.DefaultXmlNamespace))
            {
                int childIndex = 0;
                foreach (var newItem in child.Elements())
                {
                    // Only KeyColumn elements become nodes. Other elements inside KeyColumns are
                    // skipped silently and do not advance childIndex.
                    if (newItem.Name == System.Xml.Linq.XName.Get("KeyColumn", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var newNode = new ColumnSource(this);
                        newNode.BimlFile = context.BimlFile;
                        // The index counts only accepted KeyColumn elements. Example: three
                        // KeyColumn elements with a comment between them get indexes 0, 1 and 2.
                        newNode.XmlMapping.Index = childIndex++;
                        newNode.XmlMapping.PropertyName = "KeyColumns";
                        newNode.XmlMapping.FlowFile = context.BimlFile;
                        newNode.ForceDisableIncrementalChangeTracking =
                            context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(newItem, newNode);
                        // The child is parsed fully before it is added. The add then raises the
                        // collection-changed path, which sets PropertyName to "KeyColumns" again.
                        newNode.ParseInto(subContext);
	                        this.KeyColumns.Add(newNode);
                    }
                }
            }
            else 
            {
                // Pass any other child back up to the base class
                base.ParseChild(child, context);
            }
            
        }
                
        /// <summary>
        /// Returns the default value formatted per C# code; 
        /// Designed for use when C# DefaultValue attribute notation unavailable 
        /// </summary>
        public static string AttributeIDDefaultValue
        {
            get { return null; }
        }
        
        /// <summary>
        /// Returns the default value formatted per C# code; 
        /// Designed for use when C# DefaultValue attribute notation unavailable 
        /// </summary>
        public static MeasureGroupDimensionAttributeType AttributeTypeDefaultValue
        {
            // This declared default is separate from the zero value the field starts at. GetJson
            // and the first-set logic work from the field, not from this.
            get { return MeasureGroupDimensionAttributeType.Granularity; }
        }
        
        /// <summary>
        /// Returns the ClrDefault value (if present) of the property given; 
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "AttributeID") return AttributeIDDefaultValue;
            if (propertyName == "AttributeType") return AttributeTypeDefaultValue;
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Returns the ClrDefault value (if present) of the property given; 
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws InvalidCastException when T does not match the stored type. With a
            // value-type T, a null default such as AttributeID's throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        
         
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // does not contain child nodes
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
            bool childNodeEmitted = base.GetBimlChildFragment(builder, indentCount);

            if (this.KeyColumns.Count > 0)
            {
                childNodeEmitted = true;

                builder.AppendLine(indentCount, "<KeyColumns>");
                foreach (var child in this.KeyColumns)
                {
                    child.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</KeyColumns>");
            }

            // The Type element is written unconditionally below, so a child node is always
            // emitted. This matches HasAnyBimlChildNodes returning true.
            childNodeEmitted = true;
            // AttributeID is written only when non-null. Its element sits after KeyColumns and
            // before Type.
            if (this.AttributeID != null)
            {
                    builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", this.AttributeID == null ? string.Empty :
 this.AttributeID.ToString().EscapeXmlText());
                
            }
            
            // Type is always written, even when it was never set. In that case the text is the
            // name of the enum's zero value.
            builder.AppendLine(indentCount, "<Type>{0}</Type>", this.AttributeType.ToString().EscapeXmlText());

            return childNodeEmitted;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }

    }
}
#pragma warning restore 414
