/*
 * Models a cube attribute node with five settings: an ID string, an aggregation usage, and
 * hierarchy enabled, optimized-state and visible flags. ParseChild reads these settings from child
 * XML elements, and the node writes them back out as XML markup and as JSON. Each setter respects
 * the node's read-only state and, unless the global event switch turns notifications off, raises
 * change notifications only when the value really changes. The defaults set in InitializeAstNode
 * match the static default-value properties. The emitters and HasAnyBimlChildNodes use those same
 * defaults to decide which settings to leave out. Duplication first builds a source-to-copy
 * mapping and then copies values through the setters, while copying, merging and incremental
 * emission all throw.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    /// <summary>
    /// AST node for one attribute of a cube dimension; GetPotentialParentProperties names
    /// CubeDimension.Attributes as its only possible container.
    /// </summary>
    public class CubeAttribute : AstNode
    {
        /// <summary>
        /// Starts as null, because InitializeAstNode does not touch it; null means no AttributeID
        /// element is emitted and no JSON entry is written unless null values are requested.
        /// </summary>
        private string _attributeID;

        /// <summary>
        /// Becomes true the first time a setter actually changes the value and is never reset in
        /// this class; the direct assignments in InitializeAstNode leave it false.
        /// </summary>
        private bool _isAttributeIDExplicitlySet;

        /// <summary>
        /// Counts every setter call that passes the read-only check, including calls that assign
        /// the value the field already holds.
        /// </summary>
        private int _countSetAttributeID;

        /// <summary>
        /// Initialised to AggregationUsage.Default, the value the emitters treat as absent.
        /// </summary>
        private AggregationUsage _aggregationUsage;

        /// <summary>
        /// Same meaning as the AttributeID flag: true once a setter has changed this value.
        /// </summary>
        private bool _isAggregationUsageExplicitlySet;

        private int _countSetAggregationUsage;

        /// <summary>
        /// Defaults to true; only false is written out by the emitters.
        /// </summary>
        private bool _attributeHierarchyEnabled;

        private bool _isAttributeHierarchyEnabledExplicitlySet;

        private int _countSetAttributeHierarchyEnabled;

        /// <summary>
        /// Defaults to FullyOptimized, which GetBimlChildFragment and GetJson leave out unless
        /// defaults are requested.
        /// </summary>
        private OptimizedState _attributeHierarchyOptimizedState;

        private bool _isAttributeHierarchyOptimizedStateExplicitlySet;

        private int _countSetAttributeHierarchyOptimizedState;

        /// <summary>
        /// Defaults to true; only false is emitted.
        /// </summary>
        private bool _attributeHierarchyVisible;

        private bool _isAttributeHierarchyVisibleExplicitlySet;

        private int _countSetAttributeHierarchyVisible;

        /// <summary>
        /// Defaults are applied during construction, so a parsed node starts from the same values
        /// that GetDefaultValue reports before ParseChild overwrites any of them.
        /// </summary>
        public CubeAttribute(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // Assigns the fields directly rather than through the setters, so construction raises
            // no change events and leaves every explicitly-set flag false.
            this.InitializeAstNode();
        }

        /// <summary>
        /// The binding attribute ties this property to the XML name AttributeID with the Attribute
        /// schema type, though ParseChild reads it from a child element.
        /// </summary>
        [AstXNameBinding("AttributeID", PropertyRole.Normal, SchemaType.Attribute, false)]
        public string AttributeID
        {
            get
            {
                return this._attributeID;
            }
            // The setter pattern shared by all five properties. A read-only node ignores the
            // assignment unless the global override flag is on. With the event infrastructure
            // disabled, the field is always written, but the explicit flag is raised only when the
            // value differs. With events enabled, an equal value changes nothing except the
            // counter; a different value is stored and flagged. Then a property change carrying
            // the old and new value is raised, followed by the singleton notification if a target
            // is attached.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAttributeID = (this._countSetAttributeID + 1);
                    // In this branch the assignment is unconditional, so setting "A1" over "A1"
                    // rewrites the field yet leaves the explicit flag as it was.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._attributeID != value))
                        {
                            this._isAttributeIDExplicitlySet = true;
                        }
                        
                        this._attributeID = value;
                    }
                    else
                    {
                        // String comparison here is by value, so assigning an equal string built
                        // elsewhere raises no notification.
                        if ((this._attributeID != value))
                        {
                            // The old value is captured before overwriting so that
                            // VulcanOnPropertyChanged receives both the previous and the new
                            // value.
                            string oldValue = this._attributeID;
                            this._attributeID = value;
                            this._isAttributeIDExplicitlySet = true;
                            this.VulcanOnPropertyChanged("AttributeID", oldValue, this._attributeID);
                            // The notification target is optional; when it is null, only
                            // VulcanOnPropertyChanged runs.
                            if ((null != this.PropertyChangeNotificationTarget))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeID"));
                            }
                        }
                    }
                }
            }
        }

        [AstXNameBinding("AggregationUsage", PropertyRole.Normal, SchemaType.Attribute, false)]
        public AggregationUsage AggregationUsage
        {
            get
            {
                return this._aggregationUsage;
            }
            // Same read-only, counting and notification rules as AttributeID; enum values compare
            // by their underlying number.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAggregationUsage = (this._countSetAggregationUsage + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._aggregationUsage != value))
                        {
                            this._isAggregationUsageExplicitlySet = true;
                        }
                        
                        this._aggregationUsage = value;
                    }
                    else
                    {
                        if ((this._aggregationUsage != value))
                        {
                            AggregationUsage oldValue = this._aggregationUsage;
                            this._aggregationUsage = value;
                            this._isAggregationUsageExplicitlySet = true;
                            this.VulcanOnPropertyChanged("AggregationUsage", oldValue, this._aggregationUsage);
                            if ((null != this.PropertyChangeNotificationTarget))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationUsage"));
                            }
                        }
                    }
                }
            }
        }

        [AstXNameBinding("AttributeHierarchyEnabled", PropertyRole.Normal, SchemaType.Attribute, false)]
        public bool AttributeHierarchyEnabled
        {
            get
            {
                return this._attributeHierarchyEnabled;
            }
            // Same setter pattern; assigning true to a node that already holds true raises nothing
            // when events are enabled.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAttributeHierarchyEnabled = (this._countSetAttributeHierarchyEnabled + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._attributeHierarchyEnabled != value))
                        {
                            this._isAttributeHierarchyEnabledExplicitlySet = true;
                        }
                        
                        this._attributeHierarchyEnabled = value;
                    }
                    else
                    {
                        if ((this._attributeHierarchyEnabled != value))
                        {
                            bool oldValue = this._attributeHierarchyEnabled;
                            this._attributeHierarchyEnabled = value;
                            this._isAttributeHierarchyEnabledExplicitlySet = true;
                            this.VulcanOnPropertyChanged("AttributeHierarchyEnabled", oldValue, this._attributeHierarchyEnabled);
                            if ((null != this.PropertyChangeNotificationTarget))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeHierarchyEnabled"));
                            }
                        }
                    }
                }
            }
        }

        [AstXNameBinding("AttributeHierarchyOptimizedState", PropertyRole.Normal, SchemaType.Attribute, false)]
        public OptimizedState AttributeHierarchyOptimizedState
        {
            get
            {
                return this._attributeHierarchyOptimizedState;
            }
            // Same setter pattern as the other properties, keyed on the name
            // AttributeHierarchyOptimizedState.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAttributeHierarchyOptimizedState = (this._countSetAttributeHierarchyOptimizedState + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._attributeHierarchyOptimizedState != value))
                        {
                            this._isAttributeHierarchyOptimizedStateExplicitlySet = true;
                        }
                        
                        this._attributeHierarchyOptimizedState = value;
                    }
                    else
                    {
                        if ((this._attributeHierarchyOptimizedState != value))
                        {
                            OptimizedState oldValue = this._attributeHierarchyOptimizedState;
                            this._attributeHierarchyOptimizedState = value;
                            this._isAttributeHierarchyOptimizedStateExplicitlySet = true;
                            this.VulcanOnPropertyChanged("AttributeHierarchyOptimizedState", oldValue, this._attributeHierarchyOptimizedState);
                            if ((null != this.PropertyChangeNotificationTarget))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeHierarchyOptimizedState"));
                            }
                        }
                    }
                }
            }
        }

        [AstXNameBinding("AttributeHierarchyVisible", PropertyRole.Normal, SchemaType.Attribute, false)]
        public bool AttributeHierarchyVisible
        {
            get
            {
                return this._attributeHierarchyVisible;
            }
            // Same setter pattern; ParseChild and DuplicateInto both assign through this setter,
            // so they too are ignored on a read-only node.
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetAttributeHierarchyVisible = (this._countSetAttributeHierarchyVisible + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._attributeHierarchyVisible != value))
                        {
                            this._isAttributeHierarchyVisibleExplicitlySet = true;
                        }
                        
                        this._attributeHierarchyVisible = value;
                    }
                    else
                    {
                        if ((this._attributeHierarchyVisible != value))
                        {
                            bool oldValue = this._attributeHierarchyVisible;
                            this._attributeHierarchyVisible = value;
                            this._isAttributeHierarchyVisibleExplicitlySet = true;
                            this.VulcanOnPropertyChanged("AttributeHierarchyVisible", oldValue, this._attributeHierarchyVisible);
                            if ((null != this.PropertyChangeNotificationTarget))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeHierarchyVisible"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks a property up by its exact, case-sensitive name; bool and enum results come back
        /// boxed, and unknown names fall through to AstNode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if ((propertyName == "AttributeID"))
            {
                return this.AttributeID;
            }
            
            if ((propertyName == "AggregationUsage"))
            {
                return this.AggregationUsage;
            }
            
            if ((propertyName == "AttributeHierarchyEnabled"))
            {
                return this.AttributeHierarchyEnabled;
            }
            
            if ((propertyName == "AttributeHierarchyOptimizedState"))
            {
                return this.AttributeHierarchyOptimizedState;
            }
            
            if ((propertyName == "AttributeHierarchyVisible"))
            {
                return this.AttributeHierarchyVisible;
            }
            
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Copying between existing nodes is not available for this type; DuplicateInto is the path
        /// that transfers values to another CubeAttribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// These four values must stay equal to the matching *DefaultValue properties and to the
        /// skip conditions in GetJson, GetBimlChildFragment and HasAnyBimlChildNodes. Otherwise a
        /// fresh node would emit settings nobody set, or would drop real ones.
        /// </summary>
        private void InitializeAstNode()
        {
            this._aggregationUsage = AggregationUsage.Default;
            this._attributeHierarchyEnabled = true;
            this._attributeHierarchyOptimizedState = OptimizedState.FullyOptimized;
            this._attributeHierarchyVisible = true;
        }

        /// <summary>
        /// When the node sits in a collection property named Attributes, its element is written as
        /// Attribute; in any other slot the base class picks the name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if ((this.XmlMapping.PropertyName == "Attributes"))
            {
                return "Attribute";
            }
            
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Builds a new one-element list on every call, holding only this node's own scope
        /// boundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            List<IScopeBoundary> boundaries = new List<IScopeBoundary>();
            boundaries.Add(this.ScopeBoundary);
            return boundaries;
        }

        /// <summary>
        /// The first three Duplicate overloads all funnel into the four-argument overload. They
        /// default the parent to the current parent and start from an empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// The symbol table fills the mapping with source-to-copy pairs, and the code then reads
        /// the copy for this node from it. If no entry for this node is added, the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// The base class copies its own state first; the type check then accepts CubeAttribute or
        /// any subclass and throws ArgumentException for null or other types.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((null == targetItem) 
                        || !typeof(CubeAttribute).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            
            // Values go through the target's setters, so a read-only target keeps its own values,
            // and a target already holding an equal value gets no explicit flag or event.
            CubeAttribute typedTargetItem = ((CubeAttribute)(targetItem));
            typedTargetItem.AttributeID = this.AttributeID;
            typedTargetItem.AggregationUsage = this.AggregationUsage;
            typedTargetItem.AttributeHierarchyEnabled = this.AttributeHierarchyEnabled;
            typedTargetItem.AttributeHierarchyOptimizedState = this.AttributeHierarchyOptimizedState;
            typedTargetItem.AttributeHierarchyVisible = this.AttributeHierarchyVisible;
        }

        /// <summary>
        /// A husk carries only the XML mapping's property and element names; all five settings stay
        /// at the defaults from InitializeAstNode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new CubeAttribute(parentItem)
            {
                    XmlMapping =
                {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = this.XmlMapping.XmlElementName
                }};
        }

        /// <summary>
        /// Appends one JSON member per setting after the base members, and threads
        /// includeLeadingComma through so each member after the first is prefixed with a comma. For
        /// example, with AttributeID "A1", every other value at its default and includeLeadingComma
        /// false on entry, only "AttributeID": "A1" is written and the flag ends true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null AttributeID is written as a bare null only when includeNullValues is set;
            // otherwise the member is left out.
            if (((this.AttributeID != null) 
                        || includeNullValues))
            {
                builder.AppendFormat(
                            "{0}\"{1}\": {2}",
                            includeLeadingComma ? "," : string.Empty,
                            camelCaseNames ? "attributeID" : "AttributeID", this.AttributeID == null ? "null" : '"' + JsonExtensions.JsonEscape(this.AttributeID.ToString()) + '"');
                includeLeadingComma = true;
            }
            
            // Enum values are written as quoted names from ToString, so Default becomes "Default";
            // a value with no defined name would come out as its number in quotes.
            if (((this.AggregationUsage != Ixvatro.Biml.SsasEmitter.Model.AggregationUsage.Default) 
                        || includeDefaultValues))
            {
                builder.AppendFormat(
                            "{0}\"{1}\": {2}",
                            includeLeadingComma ? "," : string.Empty,
                            camelCaseNames ? "aggregationUsage" : "AggregationUsage", '"' + JsonExtensions.JsonEscape(this.AggregationUsage.ToString()) + '"');
                includeLeadingComma = true;
            }
            
            // Booleans are written unquoted, and ToLowerInvariant turns True into the JSON literal
            // true.
            if (((this.AttributeHierarchyEnabled != true) 
                        || includeDefaultValues))
            {
                builder.AppendFormat(
                            "{0}\"{1}\": {2}",
                            includeLeadingComma ? "," : string.Empty,
                            camelCaseNames ? "attributeHierarchyEnabled" : "AttributeHierarchyEnabled", this.AttributeHierarchyEnabled.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            
            // Emitted only when the state is not FullyOptimized, unless includeDefaultValues
            // forces it.
            if (((this.AttributeHierarchyOptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized) 
                        || includeDefaultValues))
            {
                builder.AppendFormat(
                            "{0}\"{1}\": {2}",
                            includeLeadingComma ? "," : string.Empty,
                            camelCaseNames ? "attributeHierarchyOptimizedState" : "AttributeHierarchyOptimizedState", '"' + JsonExtensions.JsonEscape(this.AttributeHierarchyOptimizedState.ToString()) + '"');
                includeLeadingComma = true;
            }
            
            // Emitted only when false, unless includeDefaultValues forces it; the output is then
            // the literal false.
            if (((this.AttributeHierarchyVisible != true) 
                        || includeDefaultValues))
            {
                builder.AppendFormat(
                            "{0}\"{1}\": {2}",
                            includeLeadingComma ? "," : string.Empty,
                            camelCaseNames ? "attributeHierarchyVisible" : "AttributeHierarchyVisible", this.AttributeHierarchyVisible.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            
        }

        /// <summary>
        /// Only a single-segment input (no slash) is matched against this class's five property
        /// names; paths containing a slash, and unknown names, go to AstNode. A null input throws
        /// from IndexOf.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            if ((input.IndexOf("/", StringComparison.Ordinal) < 0))
            {
                if ((input == "AttributeID"))
                {
                    return typeof(CubeAttribute).GetProperty("AttributeID");
                }
                
                if ((input == "AggregationUsage"))
                {
                    return typeof(CubeAttribute).GetProperty("AggregationUsage");
                }
                
                if ((input == "AttributeHierarchyEnabled"))
                {
                    return typeof(CubeAttribute).GetProperty("AttributeHierarchyEnabled");
                }
                
                if ((input == "AttributeHierarchyOptimizedState"))
                {
                    return typeof(CubeAttribute).GetProperty("AttributeHierarchyOptimizedState");
                }
                
                if ((input == "AttributeHierarchyVisible"))
                {
                    return typeof(CubeAttribute).GetProperty("AttributeHierarchyVisible");
                }
                
            }
            
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns a new list each call with CubeDimension.Attributes as the sole entry.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            List<PropertyInfo> propertyInfoList = new List<PropertyInfo>();
            propertyInfoList.Add(typeof(CubeDimension).GetProperty("Attributes"));
            return propertyInfoList;
        }

        /// <summary>
        /// A null argument, or any object that is not a CubeAttribute, compares as unequal.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            CubeAttribute compare = value as CubeAttribute;
            return ((null != compare) 
                        && this.StructureEquals(compare));
        }

        /// <summary>
        /// Checks base structure first, then the five settings in declaration order. AttributeID
        /// uses string value equality, so two nulls match while null and an empty string do not.
        /// </summary>
        private bool StructureEquals(CubeAttribute value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if ((this.AttributeID != value.AttributeID))
            {
                return false;
            }
            
            if ((this.AggregationUsage != value.AggregationUsage))
            {
                return false;
            }
            
            if ((this.AttributeHierarchyEnabled != value.AttributeHierarchyEnabled))
            {
                return false;
            }
            
            if ((this.AttributeHierarchyOptimizedState != value.AttributeHierarchyOptimizedState))
            {
                return false;
            }
            
            if ((this.AttributeHierarchyVisible != value.AttributeHierarchyVisible))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// A fixed name that does not depend on the instance; FriendlyTypeName returns this same
        /// string.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "CubeAttribute";
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return CubeAttribute.FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Dispatches on the child's name in the language's default namespace. Each recognised
        /// element is assigned through the matching setter, then annotated with this node and the
        /// property name; anything else goes to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if ((child.Name == XName.Get("AggregationUsage", context.LanguageSettings.DefaultXmlNamespace)))
            {
                try
                {
                    // Enum.Parse ignores case here, so "default" matches Default. It also accepts
                    // numeric text, which can produce values with no defined name.
                    AggregationUsage result = ((AggregationUsage)(Enum.Parse(typeof(AggregationUsage), child.Value, true)));
                    // Unparseable text throws inside the try, the empty catch swallows it, and the
                    // property keeps its earlier value; the element is still annotated afterwards.
                    this.AggregationUsage = result;
                }
                catch (Exception)
                {
                }
                
                child.AddAnnotation(this);
                child.AddAnnotation("AggregationUsage");
            }
            else
            {
                if ((child.Name == XName.Get("AttributeHierarchyEnabled", context.LanguageSettings.DefaultXmlNamespace)))
                {
                    bool tempProp;
                    // bool.TryParse accepts only true or false, in any case and with surrounding
                    // whitespace; anything else leaves the flag unchanged without an error.
                    if (bool.TryParse(child.Value, out tempProp))
                    {
                        this.AttributeHierarchyEnabled = tempProp;
                    }
                    
                    // The annotations are added whether or not the value parsed, so the element is
                    // tied to this node and property even when its text was rejected.
                    child.AddAnnotation(this);
                    child.AddAnnotation("AttributeHierarchyEnabled");
                }
                else
                {
                    if ((child.Name == XName.Get("AttributeHierarchyOptimizedState", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        try
                        {
                            // Same case-insensitive parse and silent fallback as AggregationUsage.
                            OptimizedState result = ((OptimizedState)(Enum.Parse(typeof(OptimizedState), child.Value, true)));
                            this.AttributeHierarchyOptimizedState = result;
                        }
                        catch (Exception)
                        {
                        }
                        
                        child.AddAnnotation(this);
                        child.AddAnnotation("AttributeHierarchyOptimizedState");
                    }
                    else
                    {
                        if ((child.Name == XName.Get("AttributeHierarchyVisible", context.LanguageSettings.DefaultXmlNamespace)))
                        {
                            // Same TryParse rule as AttributeHierarchyEnabled; for example,
                            // "False" sets the flag to false, while "0" leaves it true.
                            bool tempProp;
                            if (bool.TryParse(child.Value, out tempProp))
                            {
                                this.AttributeHierarchyVisible = tempProp;
                            }
                            
                            child.AddAnnotation(this);
                            child.AddAnnotation("AttributeHierarchyVisible");
                        }
                        else
                        {
                            if ((child.Name == XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace)))
                            {
                                // Taken verbatim with no parsing; an empty element yields an empty
                                // string, not null, and is then emitted on output.
                                this.AttributeID = child.Value;
                                child.AddAnnotation(this);
                                child.AddAnnotation("AttributeID");
                            }
                            else
                            {
                                base.ParseChild(child, context);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null, matching the field's untouched starting value.
        /// </summary>
        public static string AttributeIDDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static AggregationUsage AggregationUsageDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.AggregationUsage.Default;
            }
        }

        public static bool AttributeHierarchyEnabledDefaultValue
        {
            get
            {
                return true;
            }
        }

        public static OptimizedState AttributeHierarchyOptimizedStateDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized;
            }
        }

        public static bool AttributeHierarchyVisibleDefaultValue
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Same exact-name lookup as GetPropertyValue, but against the static defaults; unknown
        /// names fall back to AstNode.GetDefaultValue.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "AttributeID"))
            {
                return AttributeIDDefaultValue;
            }
            
            if ((propertyName == "AggregationUsage"))
            {
                return AggregationUsageDefaultValue;
            }
            
            if ((propertyName == "AttributeHierarchyEnabled"))
            {
                return AttributeHierarchyEnabledDefaultValue;
            }
            
            if ((propertyName == "AttributeHierarchyOptimizedState"))
            {
                return AttributeHierarchyOptimizedStateDefaultValue;
            }
            
            if ((propertyName == "AttributeHierarchyVisible"))
            {
                return AttributeHierarchyVisibleDefaultValue;
            }
            
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Casts the boxed default, so GetDefaultValue&lt;bool&gt;("AttributeHierarchyVisible")
        /// yields true. A mismatched T throws InvalidCastException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(CubeAttribute.GetDefaultValue(propertyName)));
        }

        /// <summary>
        /// Writes the opening tag with its attributes, adds the default namespace declaration only
        /// when asked, then self-closes if HasAnyBimlChildNodes reports nothing to write. Otherwise
        /// it writes the children one indent level deeper and a matching closing tag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            
            if (!this.HasAnyBimlChildNodes())
            {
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
        /// The base result is overwritten, so this method returns true. Each setting is written as
        /// its own child element only when it differs from its default, using the same tests as
        /// HasAnyBimlChildNodes.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool result = base.GetBimlChildFragment(builder, indentCount);
            result = true;
            if ((null != this.AttributeID))
            {
                // AttributeID text is XML-escaped; the null branch inside cannot be reached
                // because of the guard above.
                builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", UnencodedXml.EscapeXmlText(((null == this.AttributeID) ? string.Empty : this.AttributeID.ToString())));
            }
            
            if ((this.AggregationUsage != Ixvatro.Biml.SsasEmitter.Model.AggregationUsage.Default))
            {
                builder.AppendLine(indentCount, "<AggregationUsage>{0}</AggregationUsage>", UnencodedXml.EscapeXmlText(this.AggregationUsage.ToString()));
            }
            
            if ((this.AttributeHierarchyEnabled != true))
            {
                // Written as false in lower case; the value is never escaped because a bool's text
                // needs none.
                builder.AppendLine(indentCount, "<AttributeHierarchyEnabled>{0}</AttributeHierarchyEnabled>", this.AttributeHierarchyEnabled.ToString().ToLowerInvariant());
            }
            
            if ((this.AttributeHierarchyOptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized))
            {
                // Enum names are escaped like any other text before being written.
                builder.AppendLine(indentCount, "<AttributeHierarchyOptimizedState>{0}</AttributeHierarchyOptimizedState>", UnencodedXml.EscapeXmlText(this.AttributeHierarchyOptimizedState.ToString()));
            }
            
            if ((this.AttributeHierarchyVisible != true))
            {
                builder.AppendLine(indentCount, "<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", this.AttributeHierarchyVisible.ToString().ToLowerInvariant());
            }
            
            return result;
        }

        /// <summary>
        /// Must test exactly the conditions GetBimlChildFragment uses. If the two disagree,
        /// GetBimlFragment either self-closes an element that has children to write or opens and
        /// closes an empty one.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return ((null != this.AttributeID) 
                        || (this.AggregationUsage != Ixvatro.Biml.SsasEmitter.Model.AggregationUsage.Default) 
                        || (this.AttributeHierarchyEnabled != true) 
                        || (this.AttributeHierarchyOptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized) 
                        || (this.AttributeHierarchyVisible != true) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
