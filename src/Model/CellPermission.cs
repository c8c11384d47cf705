/*
 * Models one cell-permission node holding an access level, which defaults to Read, and an optional
 * expression string, and moves these values between parsed XML, Biml text, JSON and duplicate
 * nodes. Parsed child elements flow through ParseChild into the property setters, which honour the
 * node's read-only state and raise change notifications. Output flows through GetBimlFragment,
 * GetBimlChildFragment and GetJson, which by default leave out Access when it is Read and
 * Expression when it is null. The Duplicate overloads all funnel into one that gets a mapped
 * target from the symbol table and fills it through DuplicateInto. Copying, merging and
 * incremental XML emission throw instead.
 */
using System;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine;

using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;

using Bl = Ixvatro.Biml;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using X = System.Xml.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Common;
using System.Xml.XPath;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model {

	/// <summary>
	/// Represents a Cell permission. This class cannot be inherited.
	/// </summary>
	public class CellPermission : AstNode
	{
		private CellPermissionAccess _access;
		private System.Boolean _isAccessExplicitlySet;
		/// <summary>
		/// Counts every assignment that passes the read-only check, including ones that store the
		/// same value, so it can be higher than the number of real changes.
		/// </summary>
		private System.Int32 _countSetAccess;

		private System.String _expression;
		/// <summary>
		/// Becomes true only when an assignment actually changes the stored string, not when the
		/// same value is assigned again.
		/// </summary>
		private System.Boolean _isExpressionExplicitlySet;
		private System.Int32 _countSetExpression;

		public CellPermission(IFrameworkItem parentItem)
			: base(parentItem)
		{
			this.InitializeAstNode();
		}
		/// <remarks>Role is PropertyRole.Attribute</remarks>
		[AstXNameBinding("Access", PropertyRole.Attribute, SchemaType.System_ComponentModel_32_BindingBase, false)]
		public CellPermissionAccess Access
		{
			get { return this._access; }
			set 
			{ 
				// Assignments to a read-only node are silently dropped unless the global override
				// is on; in that case neither the counter nor the value changes.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! this.IsAstNodeReadOnly)
				{
					this._countSetAccess++;

					// With the change infrastructure disabled, the value is stored directly and no
					// change events are raised. The explicit-set flag still records whether the
					// value differed.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._access != value)
							this._isAccessExplicitlySet = true;
					
						this._access = value;
						return;
					}
			
					// Events fire only on a real change, so assigning Write twice raises one
					// notification and leaves the second assignment with no effect except the
					// counter.
					if (this._access != value)
					{
						CellPermissionAccess oldValue = this._access;
						this._access = value;
						this._isAccessExplicitlySet = true;
						this.VulcanOnPropertyChanged("Access", oldValue, this._access);
						if (this.PropertyChangeNotificationTarget != null)
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Access"));
					}
				}
			}
		}
		
		/// <remarks>Role is PropertyRole.Attribute</remarks>
		[AstXNameBinding("Expression", PropertyRole.Attribute, SchemaType.System_ComponentModel_32_BindingBase, false)]
		public System.String Expression
		{
			get { return this._expression; }
			set 
			{ 
				// Same gate as Access: a read-only node ignores the assignment unless the global
				// override is set.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! this.IsAstNodeReadOnly)
				{
					this._countSetExpression++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._expression != value)
							this._isExpressionExplicitlySet = true;
					
						this._expression = value;
						return;
					}
			
					// String inequality here compares contents, so assigning an equal but separate
					// string instance raises no notification.
					if (this._expression != value)
					{
						System.String oldValue = this._expression;
						this._expression = value;
						this._isExpressionExplicitlySet = true;
						this.VulcanOnPropertyChanged("Expression", oldValue, this._expression);
						if (this.PropertyChangeNotificationTarget != null)
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Expression"));
					}
				}
			}
		}
		
		/// <summary>
		/// Retrieves the indicated automatic property value using a property-name string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override System.Object GetPropertyValue(System.String propertyName)
		{
			// Only the two local property names are answered here; any other name falls through to
			// the base node's lookup.
			switch (propertyName)
			{
				case "Access":
					return this.Access;
				case "Expression":
					return this.Expression;
				default:
					return base.GetPropertyValue(propertyName);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// This method and the three that follow always throw, so callers must not rely on
			// in-place copy, merge or partial emission for this node type.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, Boolean mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");		
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(String propertyName, Int32 index)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");		
		}

		private void InitializeAstNode()
		{
				
		}

		public override System.String GetSchemaLocalName()
		{
			// When the node sits in the CellPermissions collection, its element is named
			// CellPermission; under any other mapping the base naming applies.
			if(this.XmlMapping.PropertyName == "CellPermissions")
				return "CellPermission";
			
			return base.GetSchemaLocalName();
		}
		
		#region IScopeBoundaryDispatch Implementation
		public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The node exposes exactly one binding scope, its own boundary.
			return new List<IScopeBoundary>
				{
					this.ScopeBoundary
				};
		}
		#endregion
		#region ICloneable Implementation
		/// <summary>
		/// Creates a copy of this item.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			return this.Duplicate(this.ParentItem);
		}
		
		/// <summary>
		/// Creates a copy of this item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}
		
		/// <summary>
		/// Creates a copy of this item.
		/// </summary>
		/// <param name="parentItem">The parent for the new item.</param>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		
		/// <summary>
		/// Creates a copy of this item.
		/// </summary>
		/// <param name="parentItem">The parent for the new item.</param>
		/// <param name="duplicateMapping">A dictionary of the frameworkItems to be duplicated and so far matched duplicates.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This call fills duplicateMapping so that it contains an entry for this node, and the
			// next two lines depend on it. A mapping that was already partly filled lets shared
			// references resolve to the same duplicates.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// The base copy runs first, and only then is the target's type checked. A null target
			// or one that is not a CellPermission raises ArgumentException.
			if(targetItem == null || ! typeof(CellPermission).IsAssignableFrom(targetItem.GetType()))
				throw new ArgumentException("Provided target node is not of the correct type.");

			CellPermission duplicateItem = (CellPermission) targetItem;
			// The values are copied through the public setters, so a read-only target ignores them
			// and a writable one raises change events.
			duplicateItem.Access = this.Access;
			duplicateItem.Expression = this.Expression;
		}

		/// <summary>
		/// Creates a copy of this item, but excludes any automatic collections (or strongly typed references to nodes within the collections).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk keeps only the XML mapping names. Access and Expression are left at their
			// constructor values.
			var husk = new CellPermission(parentItem)
				{XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}};
			return husk;
		}
		#endregion
		#region IJsonEmittableDispatch Implementation
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref Boolean includeLeadingComma, Boolean includeGuid, Boolean includeScopedName, Boolean camelCaseNames, Boolean includeObjectType, Boolean includeDefaultValues, Boolean includeNullValues, Boolean includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// Access is written only when it is not Read, or when defaults are requested.
			// includeLeadingComma is passed by reference so that each pair after the first gets a
			// comma. For example, Read with a null Expression and no flags adds nothing.
			if (this.Access != CellPermissionAccess.Read || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "access" : "Access", "\"" + JsonExtensions.JsonEscape(this.Access.ToString()) + "\"");
				includeLeadingComma = true;
			}
			
			// A null Expression is written as a bare null only when includeNullValues is set.
			// Otherwise, for example, Expression "x" with camelCaseNames gives "expression": "x",
			// with its content JSON-escaped.
			if (this.Expression != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "expression" : "Expression", this.Expression == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Expression.ToString()) + "\"");
				includeLeadingComma = true;
			}
		}
		#endregion
		#region IReflectionDispatch Members
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(System.String input)
		{
			// Only single-segment paths, with no slash, are matched against this type's own
			// properties. Multi-segment paths and unknown names both go to the base resolver.
			if(input.IndexOf("/", System.StringComparison.Ordinal) < 0)
			{
				switch(input)
				{
					case "Access":
						return typeof(CellPermission).GetProperty("Access");
					case "Expression":
						return typeof(CellPermission).GetProperty("Expression");
				}
			}
			
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// A CellPermission can appear only under CubePermission.CellPermissions.
			return new List<PropertyInfo>
			{
				
				typeof (CubePermission).GetProperty("CellPermissions"),
			};
		}
		#endregion
		#region IStructureEquatableDispatch Implementation
		public override System.Boolean StructureEquals(System.Object value)
		{
			var typedValue = value as CellPermission;
			// A null value or one of another type is never structurally equal. Otherwise the base
			// state is compared first, then both values.
			return (typedValue != null && this.StructureEquals(typedValue));
		}
		
		private System.Boolean StructureEquals(CellPermission value)
		{
			if(! base.StructureEquals(value))
				return false;

			if (this.Access != value.Access)
				return false;
			
			if (this.Expression != value.Expression)
				return false;
			
			return true;
		}
		#endregion
		#region IFriendlyTypeName Members
		public static System.String FriendlyTypeNameStatic
		{ 
			get { return "CellPermission"; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public override System.String FriendlyTypeName
		{
			get { return CellPermission.FriendlyTypeNameStatic; }
		}
		#endregion
		#region IXmlParsable Members
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == X.XName.Get("Access", context.LanguageSettings.DefaultXmlNamespace))
			
			{
				try
				{
					// The parse ignores case, so the text "read" yields Read. If the text cannot
					// be parsed, Access keeps its previous value, but the element is still
					// annotated below.
					CellPermissionAccess value = (CellPermissionAccess) Enum.Parse(typeof(CellPermissionAccess), child.Value, true);
					this.Access = value;
				}
				catch (Exception)
				{
				}
				
				// Annotating the element with the node and the property name links this XML
				// element back to the value it set.
				child.AddAnnotation(this);
				child.AddAnnotation("Access");
			}
			else
			if (child.Name == X.XName.Get("Expression", context.LanguageSettings.DefaultXmlNamespace))
			
			{
				
				// The element's full text content becomes the expression; an empty element gives
				// an empty string, not null.
				this.Expression = child.Value;
				
				child.AddAnnotation(this);
				child.AddAnnotation("Expression");
			}
			else
			{
				base.ParseChild(child, context);
			}
		}
		#endregion
		#region IDefaultValue Members
		public static CellPermissionAccess AccessDefaultValue
		{
			get { return CellPermissionAccess.Read; }
		}
		
		public static System.String ExpressionDefaultValue
		{
			get { return null; }
		}
	
		/// <summary>
		/// This static lookup hides the base version; names it does not know are passed to
		/// AstNode.GetDefaultValue.
		/// </summary>
		public static new System.Object GetDefaultValue(System.String propertyName)
		{
			switch (propertyName)
			{
				case "Access":
					return AccessDefaultValue;
				case "Expression":
					return ExpressionDefaultValue;
			}
			
			return AstNode.GetDefaultValue(propertyName);
		}
		
		public new static T GetDefaultValue<T>(System.String propertyName)
		{
			// The result is a direct cast of the boxed default, so T must match the stored type.
			// GetDefaultValue<CellPermissionAccess>("Access") returns Read, while asking for
			// "Expression" as a value type fails when unboxing null.
			return (T) GetDefaultValue(propertyName);
		}
		#endregion
		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, Boolean includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();
			// The opening tag and attributes are always written; whether the element is closed
			// inline or with a separate end tag depends on HasAnyBimlChildNodes.
			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);
			
			if (includeDefaultNamespace)
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

			// Children are written one indent level deeper, so at indentCount 2 the Access and
			// Expression lines go out at 3 and the closing tag at 2.
			if(HasAnyBimlChildNodes())
			{
				builder.AppendLine(">");
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", elementName);				
			}
			else
			{
				builder.AppendLine(" />");	
			}
		}

		/// <exclude />
		protected override Boolean GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount)
		{
			Boolean hasChildNodes = base.GetBimlChildFragment(builder, indentCount);
			hasChildNodes = true;
			// The child elements follow the same default rules as HasAnyBimlChildNodes: Access
			// only when it is not Read, and Expression only when it is not null, with its text
			// XML-escaped.
			if (this.Access != CellPermissionAccess.Read )
				builder.AppendLine(indentCount, "<Access>{0}</Access>", UnencodedXml.EscapeXmlText(this.Access.ToString()));
		
			if (this.Expression != null )
				builder.AppendLine(indentCount, "<Expression>{0}</Expression>", UnencodedXml.EscapeXmlText(this.Expression == null ? String.Empty : this.Expression.ToString()));

    		return hasChildNodes;
		}

		/// <exclude />
		protected override Boolean HasAnyBimlChildNodes()
		{
			// This must agree with the conditions in GetBimlChildFragment; if the two disagreed,
			// an element could be self-closed while it has content, or opened with nothing inside.
			return this.Access != CellPermissionAccess.Read || this.Expression != null || base.HasAnyBimlChildNodes();
		}
	}
}
