/*
 * Models one KPI entry of a perspective as a markup tree node that carries a single optional
 * string KpiID. ParseChild and DuplicateInto both assign KpiID through the setter, and that setter
 * raises change events only when the value actually differs. The value goes out through GetJson,
 * and through GetBimlFragment as a KpiID child element that appears only when it is non-null.
 * Copying, merging and incremental emission all throw NotImplementedException. Duplicate gets its
 * target from the SymbolTable mapping, and DuplicateInto then copies the base state before KpiID.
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
	public class PerspectiveKpi : AstNode
	{
        private string _kpiID;
        /// <summary>
        /// Becomes true on the first assignment that changes the value, on either path. Assigning
        /// null to a fresh node leaves it false.
        /// </summary>
        private bool _isKpiIDExplicitlySet;
        /// <summary>
        /// Counts every accepted assignment, whether or not it changed the value.
        /// </summary>
        private int _countSetKpiID;

        public PerspectiveKpi(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        #region Properties

        [AstXNameBinding("KpiID", PropertyRole.None, primaryTargetSchemaType: SchemaType.Schema)]
		public string KpiID
		{ 
			get 
            {
                return _kpiID;
			}
			set 
			{
				// On a read-only node, assignments are silently dropped unless the global override
				// flag is on.
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !(IsAstNodeReadOnly))) 
				{
                    _countSetKpiID++;
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						// Even with notifications disabled, a real change still marks the property
						// as explicitly set.
						if (_kpiID != value) _isKpiIDExplicitlySet = true;
						_kpiID = value;
						return;
					}
					// An unchanged value never notifies, including a first assignment of null.
					if ((_kpiID != value))
					{
						// The old value is captured before the overwrite so the change callback
						// receives both values.
						var __oldValue__ = _kpiID;
                        _kpiID = value;
						_isKpiIDExplicitlySet = true;
						VulcanOnPropertyChanged("KpiID", __oldValue__, _kpiID);
						if ((PropertyChangeNotificationTarget != null)) 
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KpiID"));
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
				case("KpiID"): return this.KpiID;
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
		
		public override string GetSchemaLocalName() 
		{
			// Inside a parent's Kpis collection the element is named Kpi; elsewhere the base
			// naming applies.
			if(XmlMapping.PropertyName == "Kpis") return "Kpi";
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
            // raises ArgumentException.
            if (!typeof(PerspectiveKpi).IsAssignableFrom(targetItem?.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");
            ((PerspectiveKpi)targetItem).KpiID = this.KpiID;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The new node carries only the XML mapping names, so it resolves the same element
			// name; KpiID stays null.
			var item = new PerspectiveKpi(parentItem);
            item.XmlMapping.PropertyName = XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return item;
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid,
			bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Written when non-null, or as a JSON null when includeNullValues is set. For example,
            // with no leading comma, camelCaseNames off and KpiID "k", the output is "KpiID": "k".
            if (this.KpiID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "kpiID" : "KpiID", this.KpiID == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.KpiID.ToString()) + "\"");
                // Later properties then get a separating comma.
                includeLeadingComma = true;
            }
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only the bare name with no path separator maps to the KpiID property; paths are
			// resolved by AstNode.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "KpiID") return typeof(PerspectiveKpi).GetProperty("KpiID");
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Perspective.Kpis is the only property that can hold this node.
			return new List<PropertyInfo> { typeof(Perspective).GetProperty("Kpis") };
		}

        public override bool StructureEquals(object value)
		{
			var item = value as PerspectiveKpi;
			// A null value or one of another type compares unequal without reaching the typed
			// overload.
			return item != null && StructureEquals(item);
		}
		
        private bool StructureEquals(PerspectiveKpi value)
		{
			if (!base.StructureEquals(value)) return false;

			// String != compares by ordinal value, and two null IDs count as equal.
			if (this.KpiID != value.KpiID) return false;
			
			return true;
		}
	
        public static string FriendlyTypeNameStatic {
            get { return "PerspectiveKpi"; }
        }

		[Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName {
			get { return FriendlyTypeNameStatic; }
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
            // The element name must match in the language's default namespace. The text goes
            // through the setter, and the annotations link the element back to this node and
            // property.
            if(child.Name == (XName.Get("KpiID", context.LanguageSettings.DefaultXmlNamespace)))
            {
                KpiID = child.Value;
                child.AddAnnotation(this);
			    child.AddAnnotation(@"KpiID");
                return;
            }

			base.ParseChild(child, context);
		}

        #endregion

        #region Default Values

        /// <summary>
        /// The default value of the KpiID property of a PerspectiveKpi object
        /// </summary>
        public static string KpiIDDefaultValue => null;

        public static object GetDefaultValue(string propertyName) 
        {
            // KpiID defaults to null; other names fall back to AstNode's defaults.
            return propertyName == "KpiID" 
                ? KpiIDDefaultValue 
                : AstNode.GetDefaultValue(propertyName);
		}

        public static T GetDefaultValue<T>(string propertyName)
        {
            // A value-type T with a null default throws on unboxing; string works for KpiID.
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
			
			// With no child content the element self-closes, e.g. <Kpi /> when KpiID is null and
			// the base has no children.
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
            
            // The element is omitted when null, so a null KpiID with base children emits only
            // those children.
            if (KpiID != null)
            {
                builder.AppendLine(indentCount, "<KpiID>{0}</KpiID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(KpiID == null ? string.Empty : KpiID.ToString()));
            }

            return hasMadeNoChanges;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
            // A non-null KpiID alone is enough to open a full element.
            return  KpiID != null ||
                 base.HasAnyBimlChildNodes();
        }

        #endregion
    }
}
