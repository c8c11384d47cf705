/*
 * Holds one algorithm parameter value of a mining model as a tree node with two string properties:
 * a type read from the xsi:type attribute and a value read from the element's raw inner content.
 * ParseAttribute and ParseSelf fill these properties through their setters when the node is
 * parsed. The Biml emit methods write them back as one element, and GetJson writes them as JSON
 * fields. Duplication asks the symbol table to fill a source-to-duplicate mapping, then copies
 * both properties onto the mapped target through the same setters, so the target's read-only and
 * notification rules apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;


namespace Ixvatro.Biml.SsasEmitter.Model
{

	public class MiningModelAlgorithmParameterValue : AstNode
	{
		#region KeyProperties


		#endregion KeyProperties

		#region FullProperties

		private string _parameterValueType;
		/// <summary>
		/// Set to true only when a set actually changes the value and never reset in this class, so
		/// assigning the original value back still leaves it true.
		/// </summary>
		private bool _isParameterValueTypeExplicitlySet;
		/// <summary>
		/// Counts every set that passes the read-only guard, including sets that leave the value
		/// unchanged.
		/// </summary>
		private int _countSetParameterValueType;
		private string _value;
		private bool _isValueExplicitlySet;
		private int _countSetValue;

		[AstXNameBinding("xsi:type", PropertyRole.Default, SchemaType.String, false)]
		public string ParameterValueType
		{
			get
			{
				return _parameterValueType;
			}
			set
			{
				// When the node is read-only and the global override is off, the assignment is
				// silently dropped: no exception, no count, no event.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetParameterValueType++;
					// With the change infrastructure disabled, the value is stored and the
					// explicit flag is updated, but no change event or notification fires.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_parameterValueType != value)
						{
							_isParameterValueTypeExplicitlySet = true;
						}
						_parameterValueType = value;
						return;
					}
					// String inequality compares content, so assigning an equal string raises
					// nothing and leaves the explicit flag as it was.
					if (_parameterValueType != value)
					{
						// The old value is captured before the overwrite so that the change event
						// can report both the old and the new value.
						var oldValue = _parameterValueType;
						_parameterValueType = value;
						_isParameterValueTypeExplicitlySet = true;
						VulcanOnPropertyChanged("ParameterValueType", oldValue, _parameterValueType);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ParameterValueType"));
						}
					}
				}
			}
		}

		/// <summary>
		/// The "__self" binding ties this property to the element's own content rather than to an
		/// attribute, as ParseSelf and GetBimlChildFragment show.
		/// </summary>
		[AstXNameBinding("__self", PropertyRole.Default, SchemaType.Xml, false)]
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetValue++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_value != value)
						{
							_isValueExplicitlySet = true;
						}
						_value = value;
						return;
					}
					if (_value != value)
					{
						var oldValue = _value;
						_value = value;
						_isValueExplicitlySet = true;
						VulcanOnPropertyChanged("Value", oldValue, _value);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
						}
					}
				}
			}
		}

		#endregion FullProperties

		#region SimpleProperties


		#endregion SimpleProperties

		public MiningModelAlgorithmParameterValue(IFrameworkItem parentItem) : base(parentItem)
		{
				InitializeAstNode();
		}


		#region GetMethods

		#region GetPropertyValue

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Object GetPropertyValue(string propertyName)
		{
			// Names are matched case-sensitively, and any other name is passed to the base node.
			switch(propertyName)
			{
			case "ParameterValueType":
				return ParameterValueType;
			case "Value":
				return Value;
			default:
				return base.GetPropertyValue(propertyName);
			}
		}

		#endregion GetPropertyValue

		#endregion GetMethods

		#region CopyMethods

		#region CopyFrom

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		#endregion CopyFrom

		#region MergeFrom

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		#endregion Merge

		#endregion CopyMethods

		#region EmitMethods

		#region EmitXmlForAction

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		#endregion EmitXmlForAction

		#region EmitXmlForProperty

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		#endregion EmitXmlForProperty

		#endregion EmitMethods

		#region AstNodeMethods


		private void InitializeAstNode()
		{
		}

		public override string GetSchemaLocalName() 
		{
			// The element name depends on the property this node is mapped under: under "Value" it
			// is "Value", otherwise the base class decides.
			switch(XmlMapping.PropertyName)
			{
				case "Value":
					return "Value";
				default:
					return base.GetSchemaLocalName();
			}
		}
		#region BindingScopeBoundaries

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ScopeBoundary};
		}

		#endregion BindingScopeBoundaries

		#region DuplicateNode

		public override IFrameworkItem Duplicate()
		{
			// Every Duplicate overload ends in the four-argument form. This one keeps the current
			// parent, and the overload taking only a parent starts with an empty mapping.
			return Duplicate(ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// After this call the mapping must contain an entry for this node; otherwise the
			// dictionary indexer on the next line throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base state is copied before the type check, so a null or wrongly typed target
			// throws ArgumentException only after the base copy has run.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || (!typeof(MiningModelAlgorithmParameterValue).IsAssignableFrom(targetItem.GetType())))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			
			var targetAstNode = (MiningModelAlgorithmParameterValue)targetItem;

			targetAstNode.ParameterValueType = ParameterValueType;
			targetAstNode.Value = Value;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Produces an empty node under the given parent with the same mapping names, so
			// GetSchemaLocalName yields the same element name; the property values are left unset.
			var targetAstNode = new MiningModelAlgorithmParameterValue(parentItem);

			targetAstNode.XmlMapping.PropertyName = XmlMapping.PropertyName;
			targetAstNode.XmlMapping.XmlElementName = XmlMapping.XmlElementName;

			return targetAstNode;
		}

		#endregion DuplicateNode

		#region Json

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// A null property is omitted unless includeNullValues is set. The shared comma flag
			// joins the fields: with the flag false, a type of "x" and a null Value, the output is
			// "ParameterValueType": "x" and the flag ends up true.
			if (ParameterValueType is not null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "parameterValueType" : "ParameterValueType", ParameterValueType == null ? "null" : "\"" + (ParameterValueType).ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			if (Value is not null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value", Value == null ? "null" : "\"" + (Value).ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}

		#endregion Json

		#region StaticParsePath

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
            // Only single-segment paths are matched here; any path containing a slash, or an
            // unmatched name, is resolved by AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch(input)
                {
                    case "xsi:type":
						return typeof(MiningModelAlgorithmParameterValue).GetProperty("ParameterValueType");
                    case "__self":
						return typeof(MiningModelAlgorithmParameterValue).GetProperty("Value");
                }
			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		#endregion StaticParsePath

		#region GetPotentialParentProperties

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Returns an empty list, so no parent property is offered for this node.
			return new List<PropertyInfo>();
		}

		#endregion GetPotentialParentProperties

		#region StructureEquals

		public override bool StructureEquals(object value) 
		{
			var def = value as MiningModelAlgorithmParameterValue;
			return def != null && StructureEquals(def);
		}

		private bool StructureEquals(MiningModelAlgorithmParameterValue value) 
		{
			// The base comparison runs first, then both strings are compared by content; two nulls
			// count as equal.
			if (!base.StructureEquals(value)) return false;
			
			{
				if (this.ParameterValueType != value.ParameterValueType) return false;
			}
			
			{
				if (this.Value != value.Value) return false;
			}

			return true;
		}

		#endregion StructureEquals

		#region Types

		public new static string FriendlyTypeNameStatic => "MiningModelAlgorithmParameterValue";

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName => FriendlyTypeNameStatic;

		#endregion Types

		#region Parse

		protected override void ParseAttribute(XAttribute attribute, ParserContext context) 
		{
			// The attribute name is compared in its expanded form, namespace URI plus local name,
			// which is how the xsi:type attribute appears after parsing. The two annotations link
			// the attribute back to this node and to the property it filled.
			if (attribute.Name == "{http://www.w3.org/2001/XMLSchema-instance}type")
			{
                ParameterValueType = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("ParameterValueType");
				return;
			}
			base.ParseAttribute(attribute, context);
		}

		protected override void ParseSelf(XElement selfElement, ParserContext context)
		{
            //Anything within this tag will be considered content, but anything within an attribute tag will be skipped
            var newSelfContent = string.Join(string.Empty, selfElement.Nodes().Select(i => i is XText ? ((XText)i).Value : i.ToString()).ToArray());
					// Text nodes, including CDATA, contribute their unescaped value, and other
					// nodes contribute their markup, so content a<b/>c becomes the string "a<b
					// />c". An empty element gives an empty string, not null.
					Value = newSelfContent;
					selfElement.AddAnnotation(this);
					selfElement.AddAnnotation("Value");
		}
		#endregion Parse

		#region DefaultValues

		/// <summary>
		/// Both defaults are null, which matches the state of a node whose properties were never
		/// set.
		/// </summary>
		public static string ParameterValueTypeDefaultValue => null;

		public static string ValueDefaultValue => null;

		public static new object GetDefaultValue(string propertyName)
		{
			switch(propertyName)
			{
				case "ParameterValueType" :
					return ParameterValueTypeDefaultValue;

				case "Value" :
					return ValueDefaultValue;

				default:
					return AstNode.GetDefaultValue(propertyName);
			}
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// Because both defaults here are null, T must be a reference or nullable type; casting
			// null to a non-nullable value type throws.
			return (T)GetDefaultValue(propertyName);
		}

		#endregion DefaultValues

		#region BimlEmit

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the element as the open tag, then the attributes, then the optional default
			// namespace, then either a self-closing end or the content and the closing tag. For
			// example, a type of "x" and a Value of "1" under the Value property give <Value
			// xsi:type="x">1</Value>.
			var schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}

			// An empty but non-null Value still counts as content here, so it is written as an
			// opening and closing tag pair rather than a self-closing tag.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.Append(">");
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine("</{0}>", schemaLocalName);
			}
		}

		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// The attribute is written only for a non-null type, and its value is escaped for use
			// inside double quotes.
			if (ParameterValueType != null)
			{
				builder.Append(" xsi:type=\"{0}\"", ParameterValueType == null ? string.Empty : ParameterValueType.ToString().EscapeXmlAttribute());
			}
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			base.GetBimlChildFragment(builder, indentCount);
			var hasFragment = true;

			// The value is escaped with EscapeXmlText and written with no indentation or line
			// break, so it sits directly between the tags. A null value writes nothing.
			builder.Append(Value == null ? string.Empty : Value.ToString().EscapeXmlText());
			return hasFragment;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Any non-null Value counts as a child, which decides the tag form chosen in
			// GetBimlFragment.
			return Value != null || base.HasAnyBimlChildNodes();
		}
		#endregion BimlEmit
		#endregion AstNodeMethods
	}
}
