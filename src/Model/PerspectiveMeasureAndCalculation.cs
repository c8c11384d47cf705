using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Reflection;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Measure
    /// Defines a Measure in a MeasureGroup in an SsasCube.
    /// </summary>
    public class PerspectiveMeasure : AstNode
    {
        private string _measureID;
        private bool _isMeasureIDExplicitlySet;
        private int _countSetMeasureID;
        
        public PerspectiveMeasure(IFrameworkItem parentItem) : base(parentItem) 
        {
            InitializeAstNode();
        }
        
        ///<Summary>
        /// MeasureID
        /// The Measure ID is immutable.  If the underlying cube is renamed, the Measure ID will remain unchanged to ensure long-term stability throughout the various stores. The default value is the name of the Measure.
        ///</Summary>
        [AstXNameBinding("MeasureID", PropertyRole.Property, SchemaType.Attribute)]
        public string MeasureID
        {
            get
            {
                return this._measureID;
            }
            set
            {
                // A read-only node silently ignores the assignment unless the global override is
                // on. Nothing is thrown, and the set counter does not move.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	// Advances on every accepted assignment, including one that repeats the
                	// current value.
                	this._countSetMeasureID++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
                    {
                    	// With notifications disabled, the value is still stored. The
                    	// explicitly-set flag is raised only if the value differs, so reassigning
                    	// the same value leaves the flag unchanged.
                    	if (_measureID != value) _isMeasureIDExplicitlySet = true;
                    	_measureID = value;
                    }
                    else if (this._measureID != value)
                    {
                        string oldValue = this._measureID;
                        this._measureID = value;
                        _isMeasureIDExplicitlySet = true;
                        // The field is updated before the change event, so listeners reading
                        // MeasureID already see the new value.
                        this.VulcanOnPropertyChanged("MeasureID", oldValue, this._measureID);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MeasureID"));
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "MeasureID") return this.MeasureID;
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="frameworkItem">The framework item from which to copy instance values.</param>
        /// <param name="unboundReferences">Collection tracking the references that fail resolution during the copy.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="frameworkItem">The framework item from which to merge instance values.</param>
        /// <param name="unboundReferences">Collection tracking the references that fail resolution during the merge.</param>
        /// <param name="mergeBoundXObjects">Whether or not to merge bound XObject instances.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="propertyName">The name of the property to emit.</param>
        /// <param name="index">The subscript into the property to emit.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Generated method for hooking up attribute handlers and doing value initialization.
        /// </summary>
        void InitializeAstNode()
        {
        }
        
        /// <summary>
        /// Returns the element name for an element subordinate to a plural collection element.
        /// </summary>
        /// <returns>The local name of the schema element.</returns>
        public override string GetSchemaLocalName()
        {
            // Inside the Measures collection each item is written as a singular Measure element.
            if (XmlMapping.PropertyName == "Measures")
            {
                return "Measure";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Returns the scope boundaries defined by this type
        /// </summary>
        /// <returns>An enumerator that contains all of the scope boundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{this.ScopeBoundary};
        }
        
        ///<summary>
        /// Duplicates this instance.
        ///</summary>
        ///<returns>A new instance of PerspectiveMeasure.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveMeasure.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, setting the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="parentItem">Parent to set on the new instance.</param>
        ///<returns>A new instance of PerspectiveMeasure.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, setting the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="parentItem">Parent to set on the new instance.</param>
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveMeasure.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Registers the duplicate for this node in duplicateMapping. The indexer lookups below
            // depend on that entry and throw KeyNotFoundException without it.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        ///<summary>
        /// Duplicates this instance into an existing instance with the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="targetItem">Target for the duplication.</param>    
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveMeasure.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // A null or wrongly typed target is rejected only after base.DuplicateInto has already
            // run on it.
            if (targetItem == null || !typeof(PerspectiveMeasure).IsAssignableFrom(targetItem.GetType()))
            {
            	throw new ArgumentException("Provided target node is not of the correct type.");
            }
            PerspectiveMeasure newTarget = (PerspectiveMeasure)targetItem;
            // The copy goes through the setter, so a read-only target ignores it unless the
            // override flag is on.
            newTarget.MeasureID = this.MeasureID;
        }
        
        /// <summary>
        /// Duplicates the properties of this instance except for any child collections.
        /// </summary>
        /// <param name="parentItem">The parent item of the duplicated object.</param>
        /// <returns>A copy of this instance except the child collections.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML mapping is copied. MeasureID remains null on the husk.
            return new PerspectiveMeasure(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }

        /// <summary>
        /// Returns the values of this object as a JSON string.
        /// </summary>
        /// <param name="builder">The cultured string builder to use.</param>
        /// <param name="includeLeadingComma">Flag to indicate whether to include a leading comma.</param>
        /// <param name="includeGuid">Flag to determine whether Guids should be included.</param>
        /// <param name="includeScopedName">Flag to determine whether scoped names should be included.</param>
        /// <param name="camelCaseNames">Flag to determine whether names should be in camel case.</param>
        /// <param name="includeObjectType">Flag to determine whether to include object types.</param>
        /// <param name="includeDefaultValues">Flag to determine whether to include default values.</param>
        /// <param name="includeNullValues">Flag to determine whether to include null values.</param>
        /// <param name="includeEmptyCollections">Flag to determine whether to include empty collection values.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// The comma is written only when an earlier member was emitted. With includeNullValues
			// set and MeasureID null, the output is "MeasureID": null.
			if ((this.MeasureID != default(string)) || (includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureID" : "MeasureID", (this.MeasureID == null) ? "null" : "\"" + this.MeasureID.ToString().JsonEscape() + "\"");
				// Tells any later writer that a member now precedes it.
				includeLeadingComma = true;
			}
		}
		
        /// <summary>
        /// Resolves the associated backing <see cref="PropertyInfo" /> for one of this class's child <see cref="IFrameworkItem" /> types by specified parse tree segment.
        /// </summary>
        /// <param name="input">A single segment of a parse tree path.</param>
        /// <returns>An instance of <see cref="PropertyInfo" /> if a property is being targeted; otherwise null.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths with "/" are never matched here. A single segment other than "MeasureID" falls
			// through to the base.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "MeasureID") return typeof(PerspectiveMeasure).GetProperty("MeasureID");
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
        /// <summary>
        /// Retrieves a list of <see cref="PropertyInfo" /> objects that have a type that is assignable from this type.
        /// </summary>
        /// <returns>List of qualified <see cref="PropertyInfo" /> objects.</returns>
 		[EditorBrowsable(EditorBrowsableState.Advanced)]
 		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
 		{
 			return new List<PropertyInfo>
            {
				typeof(PerspectiveMeasureGroup).GetProperty("Measures"),
            };
 		}

        /// <summary>
        /// Performs a structural equality comparison with another object.
        /// </summary>
        /// <param name="value">Object to compare against.</param>
        /// <returns>A boolean value signifying equality.</returns>
		public override bool StructureEquals(object value)
		{
			var otherInstance = value as PerspectiveMeasure;
			return otherInstance != null && StructureEquals(otherInstance);
		}

		private bool StructureEquals(PerspectiveMeasure value)
		{
			if (!base.StructureEquals(value)) return false;
			// Ordinal, case-sensitive comparison. Two null IDs compare equal.
			if (this.MeasureID != value.MeasureID) return false;
			return true;
		}
        
        /// <summary>
        /// Friendly name for type.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
        	get
        	{
        		return "PerspectiveMeasure";
        	
        	}
        }
        
        /// <summary>
        /// Friendly name for type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
        	get
        	{
        		return FriendlyTypeNameStatic;
        	}
        }
        
        /// <summary>
        /// Parses an XML element into an AST framework item.
        /// </summary>
        /// <param name="child">An instance of <see cref="XElement" /> that represents the XML element that is being parsed.</param>
        /// <param name="context">An instance of <see cref="ParserContext" /> that is used to keep track of compiler information during Biml parsing.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
			// XElement.Value concatenates all descendant text, so nested markup inside MeasureID
			// is flattened into one string.
			if (child.Name == XName.Get("MeasureID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.MeasureID = child.Value;
                // The annotations link the source element to this node and property. The return
                // keeps the base from processing the element again.
                child.AddAnnotation(this);
                child.AddAnnotation("MeasureID");
                return;
            }
            base.ParseChild(child, context);
        }
        
        /// <summary>
        /// Returns the default value for MeasureID.
        /// </summary>
        /// <value>The default value for MeasureID.</value>
        public static string MeasureIDDefaultValue 
        { 
            get 
            { 
                return null; 
            } 
        }
        
        /// <summary>
        /// Returns the specified default value given the property name.
        /// </summary>
        /// <param name="propertyName">Name of the property for which to get a default.</param>
        /// <returns>The specified default value.</returns>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "MeasureID") return MeasureIDDefaultValue;
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Returns the specified default value given the property name.
        /// </summary>
        /// <typeparam name="T">The cast type used, which should match the type of the property for which a default is being retrieved.</typeparam>
        /// <param name="propertyName">Name of the property for which to get a default.</param>
        /// <returns>The specified default value.</returns>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // T must match the property type. A null default cast to a value type T throws
            // NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Generates the Biml representation.
        /// </summary>
        /// <param name="builder">An instance of <see cref="CulturedStringBuilder" /> used to append Biml to the overall Biml representation.</param>
        /// <param name="indentCount">Level of indentation for formatting.</param>
        /// <param name="includeDefaultNamespace">Specifies whether the Biml element should include the default namespace.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
			var elementName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);

			this.GetBimlAttributeFragment(builder);
            
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
            
			// HasAnyBimlChildNodes and GetBimlChildFragment must agree on when MeasureID is
			// written. Otherwise the element self-closes with children pending, or opens and
			// closes empty.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
            
			builder.AppendLine(">");
            
			// Children are indented one level deeper than this element.
			this.GetBimlChildFragment(builder, indentCount + 1);
            
			builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        
        /// <summary>
        /// Returns whether or not a Biml element can self-close or contains child elements.
        /// </summary>
        /// <param name="builder">An instance of <see cref="CulturedStringBuilder" /> used to append Biml to the overall Biml representation.</param>
        /// <param name="indentCount">Level of indentation for formatting.</param>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            var result = base.GetBimlChildFragment(builder, indentCount);
            result = true;
			// A null MeasureID writes no child element, so the outer element self-closes when
			// nothing else is present.
			if (this.MeasureID != default(string))
			{
				builder.AppendLine(indentCount, "<MeasureID>{0}</MeasureID>", UnencodedXml.EscapeXmlText((this.MeasureID == null) ? string.Empty : this.MeasureID.ToString()));
			}
            return result;
        }
        
        /// <summary>
        /// Returns whether or not this element contains child elements.
        /// </summary>
        /// <returns>Whether or not this element contains child elements</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            
			// Mirrors the null check in GetBimlChildFragment.
			if (this.MeasureID != default(string)) return true;
            return base.HasAnyBimlChildNodes();
        }
    }

    /// <summary>
    /// Calculation
    /// Defines a Calculated Measure or Calculated Member for an SsasCube.
    /// </summary>
    public class PerspectiveCalculation : AstNode
    {
        private string _name;
        private bool __isNotFirstSet__name;
        private int _countSetName;
        private CalculationType _calculationType;
        private bool __isNotFirstSet__calculationType;
        private int _countSetCalculationType;
        
        public PerspectiveCalculation(IFrameworkItem parentItem) : base(parentItem) 
        {
            InitializeAstNode();
        }
        
        ///<Summary>
        /// Name
        /// The Calculated Measure or Calculated Member name. The specified Name must be unique within the cube, and must also be unique among other CalculatedMeasure, BasicMeasureor SsasKpi objects. Enclose the name in brackets, using the following format: [MeasureName].
        ///</Summary>
        [AstXNameBinding("Name", PropertyRole.Property, SchemaType.Attribute)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	this._countSetName++;
                	if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                	{
                        // In this mode the first-set flag is not raised. The next assignment made
                        // with notifications enabled therefore fires even if the value is
                        // unchanged.
                        this._name = value;
                	}
                    else if (this._name != value || !this.__isNotFirstSet__name)
                    {
                        this.__isNotFirstSet__name = true;
                        string oldValue = this._name;
                        this._name = value;
                        this.VulcanOnPropertyChanged("Name", oldValue, this._name);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
							// Every Name change also announces ScopedName and ItemLabel, so
							// listeners bound to those refresh together with Name.
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }
        
        ///<Summary>
        /// Type
        /// Defines whether this calculation is a Calculated Member or a Calculated Measure. There are two acceptable values: Member or Measure.
        ///</Summary>
        [AstXNameBinding("Type", PropertyRole.Property, SchemaType.Attribute)]
        public CalculationType CalculationType
        {
            get
            {
                return this._calculationType;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                	this._countSetCalculationType++;
                	if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                	{
                        this._calculationType = value;
                	}
                    else if (this._calculationType != value || !this.__isNotFirstSet__calculationType)
                    {
                        this.__isNotFirstSet__calculationType = true;
                        CalculationType oldValue = this._calculationType;
                        this._calculationType = value;
                        this.VulcanOnPropertyChanged("CalculationType", oldValue, this._calculationType);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CalculationType"));
                        }
                    }
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Name") return this.Name;
            if (propertyName == "CalculationType") return this.CalculationType;
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="frameworkItem">The framework item from which to copy instance values.</param>
        /// <param name="unboundReferences">Collection tracking the references that fail resolution during the copy.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="frameworkItem">The framework item from which to merge instance values.</param>
        /// <param name="unboundReferences">Collection tracking the references that fail resolution during the merge.</param>
        /// <param name="mergeBoundXObjects">Whether or not to merge bound XObject instances.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Generated, but not functional method from the contract without instance data.
        /// </summary>
        /// <param name="propertyName">The name of the property to emit.</param>
        /// <param name="index">The subscript into the property to emit.</param>
        /// <returns>Throws the NotImplementedException exception.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        /// <summary>
        /// Generated method for hooking up attribute handlers and doing value initialization.
        /// </summary>
        void InitializeAstNode()
        {
        }
        
        /// <summary>
        /// Validates the currently loaded project for semantic errors after the full Biml Dependency Graph has been built.
        /// </summary>
        /// <param name="validationReporter">Validation reporter which should be notified of any issues encountered.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // The base checks run first, so its reports come before this node's required-property
            // errors.
            base.Validate(validationReporter);
            
            // Validation checks the set counters, not the values. Explicitly assigning null to
            // Name, for example, counts as supplied and raises no error here.
            if (this._countSetName < 1)
            {
                validationReporter.Report(this, "Name", Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'Name' was not supplied for '"+this.ItemLabel+"'.", "Supply a value for 'Name'.");
            }
            // CalculationType has a usable default of Member, yet it still must be assigned at
            // least once to pass validation.
            if (this._countSetCalculationType < 1)
            {
                validationReporter.Report(this, "CalculationType", Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'CalculationType' was not supplied for '"+this.ItemLabel+"'.", "Supply a value for 'CalculationType'.");
            }
        }
        
        /// <summary>
        /// Returns the element name for an element subordinate to a plural collection element.
        /// </summary>
        /// <returns>The local name of the schema element.</returns>
        public override string GetSchemaLocalName()
        {
            // Inside the Calculations collection each item is written as a singular Calculation
            // element.
            if (XmlMapping.PropertyName == "Calculations")
            {
                return "Calculation";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Returns the scope boundaries defined by this type
        /// </summary>
        /// <returns>An enumerator that contains all of the scope boundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{this.ScopeBoundary};
        }
        
        ///<summary>
        /// Duplicates this instance.
        ///</summary>
        ///<returns>A new instance of PerspectiveCalculation.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveCalculation.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, setting the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="parentItem">Parent to set on the new instance.</param>
        ///<returns>A new instance of PerspectiveCalculation.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        ///<summary>
        /// Duplicates this instance and any nested children, setting the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="parentItem">Parent to set on the new instance.</param>
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveCalculation.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The mapping must contain this node after this call, or the indexer below throws
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        ///<summary>
        /// Duplicates this instance into an existing instance with the specified parent and maintaining a mapping from old nodes to new nodes for resolving bindings.
        ///</summary>
        ///<param name="targetItem">Target for the duplication.</param>    
        ///<param name="duplicateMapping">Mapping of old nodes to new nodes.</param>
        ///<returns>A new instance of PerspectiveCalculation.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // base.DuplicateInto has already run before this type check, so a mismatched target
            // may be partly written before the exception.
            if (targetItem == null || !typeof(PerspectiveCalculation).IsAssignableFrom(targetItem.GetType()))
            {
            	throw new ArgumentException("Provided target node is not of the correct type.");
            }
            PerspectiveCalculation newTarget = (PerspectiveCalculation)targetItem;
            // The copy goes through the public setters. A read-only target therefore ignores it
            // unless the override flag is on. When accepted, it advances the target's set
            // counters, so the copy passes the required-property checks.
            newTarget.Name = this.Name;
            newTarget.CalculationType = this.CalculationType;
        }
        
        /// <summary>
        /// Duplicates the properties of this instance except for any child collections.
        /// </summary>
        /// <param name="parentItem">The parent item of the duplicated object.</param>
        /// <returns>A copy of this instance except the child collections.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Copies only the XML mapping. Name and CalculationType stay unset, and a husk fails
            // Validate until they are assigned.
            return new PerspectiveCalculation(parentItem) {XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
        }

        /// <summary>
        /// Returns the values of this object as a JSON string.
        /// </summary>
        /// <param name="builder">The cultured string builder to use.</param>
        /// <param name="includeLeadingComma">Flag to indicate whether to include a leading comma.</param>
        /// <param name="includeGuid">Flag to determine whether Guids should be included.</param>
        /// <param name="includeScopedName">Flag to determine whether scoped names should be included.</param>
        /// <param name="camelCaseNames">Flag to determine whether names should be in camel case.</param>
        /// <param name="includeObjectType">Flag to determine whether to include object types.</param>
        /// <param name="includeDefaultValues">Flag to determine whether to include default values.</param>
        /// <param name="includeNullValues">Flag to determine whether to include null values.</param>
        /// <param name="includeEmptyCollections">Flag to determine whether to include empty collection values.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// A null Name is written as JSON null only when includeNullValues is set. Otherwise it
			// is omitted.
			if ((this.Name != default(string)) || (includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", (this.Name == null) ? "null" : "\"" + this.Name.ToString().JsonEscape() + "\"");
				// Marks that a member has been written, so the next one is prefixed with a comma.
				includeLeadingComma = true;
			}
			// Member matches CalculationTypeDefaultValue, so it is omitted unless defaults are
			// requested. Change both together. No null check is needed because the value is an
			// enum.
			if ((this.CalculationType != Ixvatro.Biml.SsasEmitter.Model.CalculationType.Member) || (includeDefaultValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "calculationType" : "CalculationType", "\"" + this.CalculationType.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}
		
        /// <summary>
        /// Resolves the associated backing <see cref="PropertyInfo" /> for one of this class's child <see cref="IFrameworkItem" /> types by specified parse tree segment.
        /// </summary>
        /// <param name="input">A single segment of a parse tree path.</param>
        /// <returns>An instance of <see cref="PropertyInfo" /> if a property is being targeted; otherwise null.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only single-segment inputs can name a property. Anything containing "/" goes to the
			// base. input must not be null.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Name") return typeof(PerspectiveCalculation).GetProperty("Name");
				// The XML name "Type" maps to the CalculationType property, so the schema name and
				// the member name differ here.
				if (input == "Type") return typeof(PerspectiveCalculation).GetProperty("CalculationType");
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
        /// <summary>
        /// Retrieves a list of <see cref="PropertyInfo" /> objects that have a type that is assignable from this type.
        /// </summary>
        /// <returns>List of qualified <see cref="PropertyInfo" /> objects.</returns>
 		[EditorBrowsable(EditorBrowsableState.Advanced)]
 		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
 		{
 			return new List<PropertyInfo>
            {
				typeof(Perspective).GetProperty("Calculations"),
            };
 		}

        /// <summary>
        /// Performs a structural equality comparison with another object.
        /// </summary>
        /// <param name="value">Object to compare against.</param>
        /// <returns>A boolean value signifying equality.</returns>
		public override bool StructureEquals(object value)
		{
			var otherInstance = value as PerspectiveCalculation;
			return otherInstance != null && StructureEquals(otherInstance);
		}

		private bool StructureEquals(PerspectiveCalculation value)
		{
			if (!base.StructureEquals(value)) return false;
			// String comparison is ordinal and case-sensitive, and two null names count as equal.
			if (this.Name != value.Name) return false;
			if (this.CalculationType != value.CalculationType) return false;
			return true;
		}
        
        /// <summary>
        /// Friendly name for type.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
        	get
        	{
        		return "PerspectiveCalculation";
        	
        	}
        }
        
        /// <summary>
        /// Friendly name for type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
        	get
        	{
        		return FriendlyTypeNameStatic;
        	}
        }
        
        /// <summary>
        /// Parses an XML element into an AST framework item.
        /// </summary>
        /// <param name="child">An instance of <see cref="XElement" /> that represents the XML element that is being parsed.</param>
        /// <param name="context">An instance of <see cref="ParserContext" /> that is used to keep track of compiler information during Biml parsing.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
			if (child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsing ignores case, so "measure" and "Measure" both give
                    // CalculationType.Measure.
                    var parsedValue = (CalculationType)Enum.Parse(typeof(CalculationType), child.Value, true);
                    this.CalculationType = parsedValue;
                }
				catch (Exception) { }
                // The element is annotated even when parsing failed, so it stays linked to this
                // node and property.
                child.AddAnnotation(this);
                child.AddAnnotation("CalculationType");
                return;
            }
			if (child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
            {
                // XElement.Value concatenates all descendant text of the element.
                this.Name = child.Value;
                child.AddAnnotation(this);
                // Returning after annotating keeps the base parser from seeing this element as
                // well.
                child.AddAnnotation("Name");
                return;
            }
            base.ParseChild(child, context);
        }
        
        /// <summary>
        /// Returns the default value for Name.
        /// </summary>
        /// <value>The default value for Name.</value>
        public static string NameDefaultValue 
        { 
            get 
            { 
                return null; 
            } 
        }
        
        /// <summary>
        /// Returns the default value for CalculationType.
        /// </summary>
        /// <value>The default value for CalculationType.</value>
        public static CalculationType CalculationTypeDefaultValue 
        { 
            get 
            { 
                // Must stay equal to the value GetJson treats as the default, or default-valued
                // calculations are serialized inconsistently.
                return Ixvatro.Biml.SsasEmitter.Model.CalculationType.Member; 
            } 
        }
        
        /// <summary>
        /// Returns the specified default value given the property name.
        /// </summary>
        /// <param name="propertyName">Name of the property for which to get a default.</param>
        /// <returns>The specified default value.</returns>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Name") return NameDefaultValue;
            if (propertyName == "CalculationType") return CalculationTypeDefaultValue;
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Returns the specified default value given the property name.
        /// </summary>
        /// <typeparam name="T">The cast type used, which should match the type of the property for which a default is being retrieved.</typeparam>
        /// <param name="propertyName">Name of the property for which to get a default.</param>
        /// <returns>The specified default value.</returns>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // T must match the property type. Asking for Name's null default with a value-type T
            // throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Generates the Biml representation.
        /// </summary>
        /// <param name="builder">An instance of <see cref="CulturedStringBuilder" /> used to append Biml to the overall Biml representation.</param>
        /// <param name="indentCount">Level of indentation for formatting.</param>
        /// <param name="includeDefaultNamespace">Specifies whether the Biml element should include the default namespace.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
			var elementName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);

			this.GetBimlAttributeFragment(builder);
            
			// The namespace attribute must be appended before the start tag is closed.
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
            
			// Always false for this type, because HasAnyBimlChildNodes returns true.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
            
			builder.AppendLine(">");
            
			// Writes Name and then Type, one level deeper than this element.
			this.GetBimlChildFragment(builder, indentCount + 1);
            
			builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        
        /// <summary>
        /// Returns whether or not a Biml element can self-close or contains child elements.
        /// </summary>
        /// <param name="builder">An instance of <see cref="CulturedStringBuilder" /> used to append Biml to the overall Biml representation.</param>
        /// <param name="indentCount">Level of indentation for formatting.</param>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            var result = base.GetBimlChildFragment(builder, indentCount);
            result = true;
				// Name and Type are always written. A null Name becomes an empty Name element, and
				// Type falls back to the enum's default when it was never set.
				builder.AppendLine(indentCount, "<Name>{0}</Name>", UnencodedXml.EscapeXmlText((this.Name == null) ? string.Empty : this.Name.ToString()));
				builder.AppendLine(indentCount, "<Type>{0}</Type>", UnencodedXml.EscapeXmlText(this.CalculationType.ToString()));
            return result;
        }
        
        /// <summary>
        /// Returns whether or not this element contains child elements.
        /// </summary>
        /// <returns>Whether or not this element contains child elements</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // Always true, because GetBimlChildFragment above writes Name and Type
            // unconditionally. The element therefore never self-closes.
            return true;
        }
    }
}
