/*
 * Models one action entry of a perspective as a markup tree node that carries a single string
 * ActionID. ParseChild fills ActionID through the setter, and the setter counts every accepted
 * assignment so that Validate can report the property as missing when it was never set. The value
 * flows back out through GetJson, GetBimlFragment and duplication. Copying, merging and
 * incremental emission all throw NotImplementedException. Duplicate gets its target from the
 * SymbolTable mapping, and DuplicateInto then copies the base state before ActionID.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Linq;
using Ixvatro.Biml.SsasEmitter;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Common;



namespace Ixvatro.Biml.SsasEmitter.Model
{
	public class PerspectiveAction : AstNode
	{
        private string _actionID;
        /// <summary>
        /// Becomes true on the first assignment that goes through the notifying branch, so that
        /// assignment raises change events even when the value is unchanged, e.g. storing null over
        /// the initial null.
        /// </summary>
        private bool __isNotFirstSet__actionID;
        /// <summary>
        /// Counts every accepted assignment, including ones that store the same value; Validate
        /// only checks it against 1, so an explicit null still counts as supplied.
        /// </summary>
        private int _countSetActionID;

        public PerspectiveAction(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        #region Properties

        [AstXNameBinding("ActionID", PropertyRole.None, primaryTargetSchemaType: SchemaType.Schema)]
		public string ActionID
		{ 
			get 
            {
                return _actionID;
			}
			set 
			{
				// On a read-only node, assignments are silently dropped unless the global override
				// flag is on.
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !(IsAstNodeReadOnly))) 
				{
                    // Incremented before the fast path, so sets made with change infrastructure
                    // disabled still satisfy Validate.
                    _countSetActionID++;
					// This path neither notifies nor marks the first-set flag, so a later
					// notifying set of the same value will still raise events.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						_actionID = value;
						return;
					}
					// Notifies on a real change, or on the first notifying set whatever its value.
					if ((_actionID != value || !__isNotFirstSet__actionID))
					{
						__isNotFirstSet__actionID = true;
						// The old value is captured before the overwrite so the change callback
						// receives both old and new values.
						var __oldValue__ = _actionID;
                        _actionID = value;
						VulcanOnPropertyChanged("ActionID", __oldValue__, _actionID);
						if ((PropertyChangeNotificationTarget != null)) 
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ActionID"));
						}
					}
				}
			}
		}

    #endregion

		#region IFrameworkItem Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Lookup is by exact property name; any other name is resolved by the base node.
			switch(propertyName)
			{
				case("ActionID"): return this.ActionID;
				default: return base.GetPropertyValue(propertyName);
			}
		}
		#endregion

		#region AstNode Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		#endregion
        
        #region AstNode Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		#endregion

		#region AstNode Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		#endregion

		#region AstNode Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		#endregion

        #region AstNode Members

        private void InitializeAstNode()
        {
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			
			// Runs after the base checks; zero accepted assignments produces one error that names
			// ActionID and this node's ItemLabel.
			if(_countSetActionID < 1) validationReporter.Report(this, "ActionID", Severity.Error, ValidationCode.RequiredPropertyNotSupplied, "Required property 'ActionID' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ActionID'.");
		}

		public override string GetSchemaLocalName() 
		{
			// Inside a parent's Actions collection the element is named Action; elsewhere the base
			// naming applies.
			if(XmlMapping.PropertyName == "Actions") return "Action";
            return base.GetSchemaLocalName();
		}
        
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Only this node's own scope boundary takes part in binding.
            return new List<IScopeBoundary> { this.ScopeBoundary };
        }

        public override IFrameworkItem Duplicate()
		{
			return Duplicate(this.ParentItem);
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(this.ParentItem, duplicateMapping);
		}

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The lookups below depend on this call having added an entry for this node; the
			// Dictionary indexer throws KeyNotFoundException otherwise.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

            // A null target fails this check too, because IsAssignableFrom(null) is false, so it
            // raises ArgumentException rather than a null dereference.
            if (!typeof(PerspectiveAction).IsAssignableFrom(targetItem?.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");
            ((PerspectiveAction)targetItem).ActionID = this.ActionID;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The new node carries only the XML mapping names, so its GetSchemaLocalName resolves
			// the same element name; ActionID stays unset and uncounted.
			var item = new PerspectiveAction(parentItem);
            item.XmlMapping.PropertyName = XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return item;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid,
			bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Written when non-null, or as a JSON null when includeNullValues is set;
            // includeDefaultValues is not consulted. For example, with a leading comma,
            // camelCaseNames set and ActionID "a", the output is ,"actionID": "a".
            if (this.ActionID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "actionID" : "ActionID", this.ActionID == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.ActionID.ToString()) + "\"");
                // Later properties then get a separating comma.
                includeLeadingComma = true;
            }
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only the bare name with no path separator maps to the ActionID property; paths are
			// resolved by AstNode.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "ActionID") return typeof(PerspectiveAction).GetProperty("ActionID");
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Perspective.Actions is the only property that can hold this node.
			return new List<PropertyInfo> { typeof(Perspective).GetProperty("Actions") };
		}

        public override bool StructureEquals(object value)
		{
			var item = value as PerspectiveAction;
			// A null value or one of another type compares unequal without reaching the typed
			// overload.
			return item != null && StructureEquals(item);
		}
		
        private bool StructureEquals(PerspectiveAction value)
		{
			if (!base.StructureEquals(value)) return false;

			// String != compares by ordinal value, and two null IDs count as equal.
			if (this.ActionID != value.ActionID) return false;
			
			return true;
		}
	
        public static string FriendlyTypeNameStatic {
            get { return "PerspectiveAction"; }
        }

		[Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName {
			get { return FriendlyTypeNameStatic; }
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
            // The element name must match in the language's default namespace. Its text goes
            // through the setter, so it is counted for Validate. The two annotations link the XML
            // element back to this node and this property.
            if(child.Name == (XName.Get("ActionID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                ActionID = child.Value;
                child.AddAnnotation(this);
			    child.AddAnnotation(@"ActionID");
                return;
            }

			base.ParseChild(child, context);
		}

        #endregion

        #region Default Values

        /// <summary>
        /// The default value of the ActionID property of a PerspectiveAction object
        /// </summary>
        public static string ActionIDDefaultValue => null;

        public static object GetDefaultValue(string propertyName) 
        {
            // ActionID defaults to null; other names fall back to AstNode's defaults.
            return propertyName == "ActionID" 
                ? ActionIDDefaultValue 
                : AstNode.GetDefaultValue(propertyName);
		}

        public static T GetDefaultValue<T>(string propertyName)
        {
            // A value-type T with a null default throws on unboxing; string works for ActionID.
            return (T)GetDefaultValue(propertyName);
        }

        #endregion

		#region BimlFragmentBehavior
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);
			
			if(includeDefaultNamespace)
            {
                // Added only when the caller asks for the default namespace on this fragment.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			
			// With no child content the element self-closes, e.g. <Action /> when ActionID is null
			// and the base has no children.
			if(!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			
			builder.AppendLine(">");
			// Children go one indent level deeper than the opening tag.
			GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
		}

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hasMadeNoChanges = base.GetBimlChildFragment(builder, indentCount);
            hasMadeNoChanges = true;
            
            // Written unconditionally. A null ActionID alongside base children yields an empty
            // <ActionID></ActionID>, and the text is XML-escaped.
            builder.AppendLine(indentCount, "<ActionID>{0}</ActionID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(ActionID == null ? string.Empty : ActionID.ToString()));

            return hasMadeNoChanges;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
            // A non-null ActionID alone is enough to open a full element.
            return  ActionID != null ||
                 base.HasAnyBimlChildNodes();
        }

        #endregion
    }
}
