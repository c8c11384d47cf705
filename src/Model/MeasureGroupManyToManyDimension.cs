/*
 * Models a measure group's many-to-many dimension link as a framework item that adds two string
 * references, DirectSlice and MeasureGroupID, on top of MeasureGroupDimension. Values arrive
 * either from ParseChild while XML child elements are read or from the property setters, which
 * respect the node's read-only state and raise change notifications unless a global switch turns
 * them off. The same two strings then flow out through GetPropertyValue, GetJson, GetBimlFragment,
 * StructureEquals and the static default-value and reflection lookups, with every other property
 * name handled by the base class. All Duplicate overloads funnel into one that fills a
 * source-to-copy map and then calls DuplicateInto to copy base state and both strings. Copying,
 * merging and incremental XML emission are not supported and throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Many to Many dimension relationship with a Measure Group.
    /// </summary>
    public class MeasureGroupManyToManyDimension : MeasureGroupDimension
    {
    	/// <summary>
    	/// The first three fields back DirectSlice. The explicit-set flag turns true the first time
    	/// a setter changes the value and is never reset here. The counter grows on every accepted
    	/// assignment.
    	/// </summary>
    	string _directSlice;
    	bool _isDirectSliceExplicitlySet;
    	int _countSetDirectSlice = 0;
    	/// <summary>
    	/// The next three fields back MeasureGroupID and follow the same rules as the DirectSlice
    	/// trio above.
    	/// </summary>
    	string _measureGroupID;
    	bool _isMeasureGroupIDExplicitlySet;
    	int _countSetMeasureGroupID = 0;


        /// <param name="parentItem">Optional parent language item.</param>
        public MeasureGroupManyToManyDimension(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// Scope Transition Direct Slice
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("DirectSlice", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Reference, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Node, false)]
        public string DirectSlice
        {
            get { return _directSlice;  }
            set 
            {
                // When the node is read-only and the global override is off, the assignment is
                // dropped silently with no exception, so the caller gets no sign that the value
                // was ignored.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {                
                    // The counter rises before any comparison, so assigning the same value twice
                    // counts twice even though nothing changes.
                    _countSetDirectSlice ++;
                    // With change events disabled globally, the value is stored without
                    // VulcanOnPropertyChanged or any notification target call. The explicit-set
                    // flag is still raised only when the new value differs.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_directSlice != value)
                        {
                            _isDirectSliceExplicitlySet = true;
                        }
                        _directSlice = value;
        
                        return;
                    }

                    // String inequality compares contents, so assigning an equal string, or null
                    // over null, raises no event and leaves the explicit-set flag untouched.
                    if (_directSlice != value)
                    {
                        // The old value is captured before it is overwritten, so the change event
                        // can carry both old and new values. The notification target, if one is
                        // attached, is told afterwards by property name.
                        var oldValue = _directSlice;
                        _directSlice = value;
                        _isDirectSliceExplicitlySet = true;
                        VulcanOnPropertyChanged("DirectSlice", oldValue, _directSlice);
        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DirectSlice"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ID of Measure Group
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("MeasureGroupID", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Reference, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Node, false)]
        public string MeasureGroupID
        {
            get { return _measureGroupID;  }
            set 
            {
                // Same gate, counter, disabled-events shortcut and change-only notification as the
                // DirectSlice setter, applied to MeasureGroupID.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {                
                    _countSetMeasureGroupID ++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_measureGroupID != value)
                        {
                            _isMeasureGroupIDExplicitlySet = true;
                        }
                        _measureGroupID = value;
        
                        return;
                    }

                    if (_measureGroupID != value)
                    {
                        var oldValue = _measureGroupID;
                        _measureGroupID = value;
                        _isMeasureGroupIDExplicitlySet = true;
                        VulcanOnPropertyChanged("MeasureGroupID", oldValue, _measureGroupID);
        
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MeasureGroupID"));
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Retrieves the value of the specified property exposed through binding. 
        /// <returns>Value of |propertyName| expressed as an object.</returns>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Only the two names declared here are answered locally. Any other name, including one
            // with different casing, is passed to the base class.
            switch (propertyName)
            {
                case "DirectSlice":
                    return DirectSlice;

                case "MeasureGroupID":
                    return MeasureGroupID;

                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Throws on every call. Duplicate and DuplicateInto are the copying path this class
            // implements.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        void InitializeAstNode()
        {
        }

        /// <returns>Scope boundaries to proactively add node bindings for</returns>
        public override IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Offers exactly one boundary, this node's ScopeBoundary, wrapped in a new
            // single-element list.
            return new List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> { ScopeBoundary };
        }
        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <returns>Exact copy of current instance, with the caveat that references outside of the instance's control are copied naively</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Keeps the current ParentItem for the copy and goes through the parentItem overload,
            // which supplies a fresh mapping.
            return this.Duplicate(ParentItem);
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <param name="duplicateMapping">Non-null dictionary containing mapping from source objects to destination objects</param>
        /// <returns>Exact copy of current instance, with the caveat that references outside of the instance's control are copied naively</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <param name="parentItem">Optional parent language item.</param>
        /// <returns>Exact copy of current instance, with the caveat that references outside of the instance's control are copied naively</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // A new empty mapping starts the copy with no earlier source-to-copy entries.
            return this.Duplicate(parentItem, new Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <param name="parentItem">Optional parent language item.</param>
        /// <param name="duplicateMapping">Non-null dictionary containing mapping from source objects to destination objects</param>
        /// <returns>Exact copy of current instance, with the caveat that references outside of the instance's control are copied naively</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Order matters here. The symbol table call must leave an entry for this node in
            // duplicateMapping before the next two lines index it by this. If that key were
            // absent, the dictionary indexer would throw KeyNotFoundException.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <param name="targetItem">Object to perform a deep copy into</param>
        /// <param name="duplicateMapping">Non-null dictionary containing mapping from source objects to destination objects</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Base-class fields are copied first, and the type check for this class runs only
            // afterwards.
            base.DuplicateInto(targetItem, duplicateMapping);

            // IsAssignableFrom accepts this type and any subclass, so a derived target passes. A
            // null target fails through the short-circuited null test before GetType is reached.
            if (targetItem == null || !typeof(MeasureGroupManyToManyDimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var myDuplicateTarget = (MeasureGroupManyToManyDimension)targetItem;
            // Assignment goes through the public setters, so the target's read-only gate and
            // change notifications apply. A read-only target keeps its own values unless the
            // global override is on.
            myDuplicateTarget.DirectSlice = DirectSlice;
            myDuplicateTarget.MeasureGroupID = MeasureGroupID;


        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Builds an empty shell under the given parent that carries only the XML mapping
            // names. DirectSlice and MeasureGroupID stay null until DuplicateInto fills them.
            return new MeasureGroupManyToManyDimension(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base properties are written first. The shared includeLeadingComma ref tells each
            // later pair whether it needs a comma, and each pair written sets it to true. For
            // example, with DirectSlice "A", MeasureGroupID null, camelCaseNames on,
            // includeNullValues off and the flag already true, this appends ,"directSlice": "A"
            // and writes nothing for measureGroupID.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            if ((DirectSlice != null) || includeNullValues)
            {
                // A non-null string is passed through JsonEscape and wrapped in quotes. A null is
                // written as the bare literal null.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "directSlice" : "DirectSlice", DirectSlice == null ? "null" : "\"" + DirectSlice.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if ((MeasureGroupID != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureGroupID" : "MeasureGroupID", MeasureGroupID == null ? "null" : "\"" + MeasureGroupID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single path segment, meaning no slash, is matched against this class's two
            // property names. Paths that contain a slash, and names that don't match, go to
            // MeasureGroupDimension's lookup.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch (input)
                {

                    case "DirectSlice":
                        // The PropertyInfo returned here serves as the ICustomAttributeProvider,
                        // so callers can read attributes such as AstXNameBinding from it.
                        return typeof(MeasureGroupManyToManyDimension).GetProperty("DirectSlice");
                    case "MeasureGroupID":
                        return typeof(MeasureGroupManyToManyDimension).GetProperty("MeasureGroupID");}
            }

            return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(input);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
			// Always returns a new empty list.
			return new List<PropertyInfo> {
			};
		}

        public override bool StructureEquals(object value)
        {
            // Any object that is not this type or a subclass, including null, compares unequal.
            var v = value as MeasureGroupManyToManyDimension;
            return v != null && this.StructureEquals(v);
        }
        private bool StructureEquals(MeasureGroupManyToManyDimension value)
        {
            // Base structure is compared first, then each string by value. Two nulls count as
            // equal, while null against an empty string does not.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (DirectSlice != value.DirectSlice)
            {
                return false;
            }
            if (MeasureGroupID != value.MeasureGroupID)
            {
                return false;
            }

            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "MeasureGroupManyToManyDimension";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
			// Children are matched by name within the language's default XML namespace. An element
			// with the same local name in any other namespace falls through to base.ParseChild.
			if(child.Name == XName.Get("DirectSlice", context.LanguageSettings.DefaultXmlNamespace))
			{
				// child.Value is the element's text content. The assignment goes through the
				// setter, so the read-only gate and notifications also apply during parsing.
				DirectSlice = child.Value;
				// Two annotations link the XElement back to this node and to the name of the
				// property it filled.
				child.AddAnnotation(this);
				child.AddAnnotation("DirectSlice");

				return;
			}
			if(child.Name == XName.Get("MeasureGroupID", context.LanguageSettings.DefaultXmlNamespace))
			{
				MeasureGroupID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("MeasureGroupID");

				return;
			}

            base.ParseChild(child, context);
        }

		/// <summary>
		/// Both defaults are null, which matches the fields of a new instance. This is why JSON
		/// output skips them unless includeNullValues is set, and why Biml output omits their
		/// elements.
		/// </summary>
		public static string DirectSliceDefaultValue
		{
			get { return null; }
		}

		public static string MeasureGroupIDDefaultValue
		{
			get { return null; }
		}

        public static object GetDefaultValue(string propertyName)
        {
            // Unmatched names are passed to MeasureGroupDimension's static GetDefaultValue.
            switch (propertyName)
            {
                case "DirectSlice":
                    return DirectSliceDefaultValue;

                case "MeasureGroupID":
                    return MeasureGroupIDDefaultValue;

                default:
                    return MeasureGroupDimension.GetDefaultValue(propertyName);
            }
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // For these two properties the boxed result is null. T therefore has to be a reference
            // or nullable type, because casting null to a non-nullable value type throws
            // NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
        	// Writes the opening tag and its attributes, plus the default namespace declaration
        	// when requested. With no child nodes the element self-closes; otherwise the children
        	// are written one indent level deeper and a closing tag follows.
        	var elementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            GetBimlAttributeFragment(builder);

			if(includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			}

            // HasAnyBimlChildNodes decides between a self-closing tag and a full element. It has
            // to report true whenever GetBimlChildFragment would write something, or those
            // children would never be emitted.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            
            builder.AppendLine(">");

            GetBimlChildFragment(builder, indentCount + 1);

            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var empty = base.GetBimlChildFragment(builder, indentCount);
			
            empty = true;
            // Each property becomes a child element only when it is non-null, and its text is
            // escaped for XML. An empty string still produces an element with empty content.
            if(DirectSlice != null)
            {
                builder.AppendLine(indentCount, "<DirectSlice>{0}</DirectSlice>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(DirectSlice == null ? string.Empty : DirectSlice.ToString()));
            }
            if(MeasureGroupID != null)
            {
                builder.AppendLine(indentCount, "<MeasureGroupID>{0}</MeasureGroupID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(MeasureGroupID == null ? string.Empty : MeasureGroupID.ToString()));
            }


            return empty;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Returns true if either string is non-null, including an empty string, or if the base
            // class reports children. This mirrors the conditions GetBimlChildFragment uses to
            // write elements.
            return DirectSlice != null || MeasureGroupID != null || base.HasAnyBimlChildNodes();
        }

    }
}
