/*
 * Models one attribute entry inside an aggregation design dimension as an AST node holding two
 * values: an attribute identifier string and a 64-bit estimated count. Values arrive through
 * ParseChild as child XML elements are read, or through the property setters. The setters respect
 * the node's read-only state and raise change notifications unless the global notification switch
 * is off. Duplicate asks the symbol table to build a source-to-copy mapping, then DuplicateInto
 * pushes both values onto the mapped target. The same two values drive JSON output, markup output,
 * structural equality and default-value lookups, and each of these treats a null identifier or a
 * zero count as absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.XPath;
using System.Xml.Linq;
using Ixvatro.Biml;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
namespace Ixvatro.Biml.SsasEmitter.Model
{  
    /// <summary>
    /// GetPotentialParentProperties lists AggregationDesignDimension.Attributes as the only parent
    /// property; most overrides handle the two local properties and then defer to AstNode.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class AggregationDesignAttribute
        : AstNode   
    {
        [SuppressMessage("Microsoft.Naming", "CA2114:MethodSecurityShouldBeASupersetOfType")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public AggregationDesignAttribute(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Runs after the base constructor has attached the parent, so the count starts at zero
            // before any parsing or setting happens.
            InitializeAstNode();
        }

        /// <summary>
        /// A null value means unset, and null suppresses the element in markup and the key in JSON
        /// unless includeNullValues is passed.
        /// </summary>
        private string _attributeID;
        /// <summary>
        /// Becomes true only when a set actually changes the stored value; assigning the current
        /// value leaves it untouched.
        /// </summary>
        private bool _isAttributeIDExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only gate, including calls that change
        /// nothing.
        /// </summary>
        private int _countSetAttributeID;
        /// <summary>
        /// Gets or sets the AttributeID property.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AttributeID", PropertyRole.General, SchemaType.Element, false)]  
        public string AttributeID
        {
            get
            {
                return _attributeID;
            }
            
            set
            {
                // The write proceeds when the node is writable, or when the global override
                // permits writes to read-only items; otherwise the assignment is dropped silently,
                // with no exception.
                if (!(!IsAstNodeReadOnly
                      || VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems))
                {
                    return;
                }
                
                // Incremented before the equality test, so repeated sets of the same value still
                // count.
                _countSetAttributeID++;
                // With change infrastructure disabled, the value is stored without raising events,
                // while the explicit-set flag still records real changes.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_attributeID != value)
                    {
                        _isAttributeIDExplicitlySet = true;
                    }
                    
                    _attributeID = value;
                }
                else
                {
                    // String != compares contents, so setting "A" over "A" raises no events and
                    // leaves the explicit flag as it was.
                    if (_attributeID != value)
                    {
                        // Captured before assignment so listeners receive both the old and the new
                        // value.
                        string oldValue = _attributeID;
                        _attributeID = value;
                        _isAttributeIDExplicitlySet = true;
                        VulcanOnPropertyChanged("AttributeID", oldValue, _attributeID);
                        // The singleton notification is optional and goes out only when a target
                        // is attached.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeID"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// InitializeAstNode sets this to zero, which matches EstimatedCountDefaultValue and counts
        /// as no value for JSON and markup output.
        /// </summary>
        private long _estimatedCount;
        private bool _isEstimatedCountExplicitlySet;
        private int _countSetEstimatedCount;
        /// <summary>
        /// Gets or sets the EstimatedCount property.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("EstimatedCount", PropertyRole.General, SchemaType.Element, false)]  
        public long EstimatedCount
        {
            get
            {
                return _estimatedCount;
            }
            
            set
            {
                // Same read-only gate as AttributeID: a read-only node ignores the write unless
                // the global override is on.
                if (!(!IsAstNodeReadOnly
                      || VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems))
                {
                    return;
                }
                
                _countSetEstimatedCount++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // Only a real change marks the count as explicitly set; storing 0 over 0
                    // leaves the flag false.
                    if (_estimatedCount != value)
                    {
                        _isEstimatedCountExplicitlySet = true;
                    }
                    
                    _estimatedCount = value;
                }
                else
                {
                    // Events fire only on a real change, carrying the previous count as the old
                    // value.
                    if (_estimatedCount != value)
                    {
                        long oldValue = _estimatedCount;
                        _estimatedCount = value;
                        _isEstimatedCountExplicitlySet = true;
                        VulcanOnPropertyChanged("EstimatedCount", oldValue, _estimatedCount);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EstimatedCount"));
                        }
                    }
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // The match is ordinal and case-sensitive, so "attributeID" falls through to the base
            // lookup; EstimatedCount comes back as a boxed long.
            if (String.Equals(propertyName, "AttributeID", StringComparison.Ordinal))
            {
                return AttributeID;
            }
            
            if (String.Equals(propertyName, "EstimatedCount", StringComparison.Ordinal))
            {
                return EstimatedCount;
            }
            
            return base.GetPropertyValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws; copies are made through the Duplicate methods instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Incremental emission is likewise unsupported; whole fragments come from
            // GetBimlFragment.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeAstNode()
        {
            _estimatedCount = 0;
        }

        public override string GetSchemaLocalName()
        {
            // A node mapped to a property named "Attributes" uses the singular element name
            // "Attribute"; any other mapping uses the base name.
            if (String.Equals(XmlMapping.PropertyName, "Attributes", StringComparison.Ordinal))
            {
                return "Attribute";
            }
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The binding scope is just this node's own ScopeBoundary.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        public override IFrameworkItem Duplicate()
        {
            // The overloads funnel into the two-argument form: an omitted parent becomes the
            // current ParentItem, and an omitted mapping becomes a fresh empty dictionary.
            return Duplicate(ParentItem);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills duplicateMapping so this node maps to its new counterpart;
            // the indexer lookups that follow rely on that entry and would throw
            // KeyNotFoundException without it.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Inherited state is copied first; the type check comes after, and a null target or
            // one that is not this type or a subclass gets an ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !(typeof(AggregationDesignAttribute).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            AggregationDesignAttribute target = (AggregationDesignAttribute)targetItem;
            // Copies go through the target's setters, so its read-only gate and change
            // notifications apply, and equal values already on the target are not marked as
            // explicitly set.
            target.AttributeID = AttributeID;
            target.EstimatedCount = EstimatedCount;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node under the given parent that carries only the XML mapping
            // names, so GetSchemaLocalName on the husk matches the source.
            return new AggregationDesignAttribute(parentItem) { XmlMapping = {  PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its members first and updates includeLeadingComma, so the keys below
            // are joined with correct commas.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues,includeEmptyCollections);

            // A null identifier is skipped unless includeNullValues is set, in which case it is
            // written as JSON null; for example, "Dim1" with camelCaseNames and a prior key yields
            // ,"attributeID": "Dim1".
            if (AttributeID != null
                || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "attributeID" : "AttributeID", AttributeID == null ? "null" : "\"" + AttributeID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // A zero count is skipped unless includeDefaultValues is set; the invariant culture
            // writes 1500 as 1500, with no group separators.
            if (EstimatedCount != 0
                || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "estimatedCount" : "EstimatedCount", EstimatedCount.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a bare name with no slash is resolved here; any path containing "/" and any
            // unknown name go to AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "AttributeID")
                {
                    return typeof(AggregationDesignAttribute).GetProperty("AttributeID");
                }
                
                if (input == "EstimatedCount")
                {
                    return typeof(AggregationDesignAttribute).GetProperty("EstimatedCount");
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>() { typeof(AggregationDesignDimension).GetProperty("Attributes") };
        }

        public override bool StructureEquals(Object value)
        {
            // A null value or an object of another type yields false.
            AggregationDesignAttribute semanticValue = value as AggregationDesignAttribute;
            return (semanticValue != null && StructureEquals(semanticValue));
        }

        private bool StructureEquals(AggregationDesignAttribute value)
        {
            // Inherited structure is compared first; then the identifier is compared by content
            // and the count numerically.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (AttributeID != value.AttributeID)
            {
                return false;
            }

            if (EstimatedCount != value.EstimatedCount)
            {
                return false;
            }

            return true;
        }

        public static new string FriendlyTypeNameStatic
        {
            get
            {
                // Shared by the instance FriendlyTypeName below, so both return the same text.
                return "AggregationDesignAttribute";
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Children are matched by local name in the language's default namespace; a matched
            // element is annotated with this node and the property name, linking the XML back to
            // the property.
            if (child.Name == XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                
                AttributeID = child.Value;
                  child.AddAnnotation(this);
                  child.AddAnnotation("AttributeID");
                return;
            }
            if (child.Name == XName.Get("EstimatedCount", context.LanguageSettings.DefaultXmlNamespace))
            {
                
                long EstimatedCount_Value;
                // Text that is not a valid long, such as "abc" or a value beyond the long range,
                // leaves the count unchanged, but the element is still annotated and consumed.
                if (long.TryParse(child.Value, out EstimatedCount_Value))
                {
                    EstimatedCount = EstimatedCount_Value;
                }
                  child.AddAnnotation(this);
                  child.AddAnnotation("EstimatedCount");
                return;
            }
            // Any unrecognized child is passed to the base parser.
            base.ParseChild(child, context);
        }

        public static string AttributeIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        public static long EstimatedCountDefaultValue
        {
            get
            {
                return 0;
            }
        }
        
        public static new object GetDefaultValue(string propertyName)
        {
            // The lookup is ordinal; EstimatedCount's default comes back boxed as a long.
            if (String.Equals(propertyName, "AttributeID", StringComparison.Ordinal))
            {
                return AttributeIDDefaultValue;
            }
            
            if (String.Equals(propertyName, "EstimatedCount", StringComparison.Ordinal))
            {
                return EstimatedCountDefaultValue;
            }
            
            return AstNode.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes, so T must match exactly: GetDefaultValue<int>("EstimatedCount")
            // throws InvalidCastException because a boxed long cannot unbox to int.
            return(T) GetDefaultValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Taken from GetSchemaLocalName, so a node under Attributes writes an "Attribute"
            // element.
            string elementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            GetBimlAttributeFragment(builder);
            // The namespace declaration is written only when the caller asks for it.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // With a null identifier, a zero count and no base children, the output is a single
            // self-closing "<Attribute />".
            if(!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper, and the closing tag returns to the original
            // indent.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written first, then the identifier and count elements in that
            // order; the result returned is true whatever was written.
            bool anyChildOutput = base.GetBimlChildFragment(builder, indentCount);
            anyChildOutput = true;
            if(AttributeID != null)
            {
                // The identifier text is XML-escaped before it is placed inside the element.
                builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", UnencodedXml.EscapeXmlText(AttributeID == null ? string.Empty : AttributeID.ToString()));
            }
            // A zero count writes no element, matching the check in HasAnyBimlChildNodes.
            if(EstimatedCount != 0)
            {
                builder.AppendLine(indentCount, "<EstimatedCount>{0}</EstimatedCount>", UnencodedXml.EscapeXmlText(EstimatedCount.ToString(CultureInfo.InvariantCulture)));
            }
            return anyChildOutput;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Each condition mirrors an element that GetBimlChildFragment writes, so
            // GetBimlFragment self-closes exactly when nothing would be written inside.
            return AttributeID != null || EstimatedCount != 0 || base.HasAnyBimlChildNodes();
        }
    }
}
