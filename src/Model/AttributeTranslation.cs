/*
 * Models an attribute translation node that holds a nested DataItem caption column and a
 * MembersWithDataCaption string on top of what Translation already carries. Both setters check the
 * read-only gate, then either store the value quietly or raise change notifications. ParseChild
 * fills both properties from XML child elements. The JSON, fragment, duplicate, reference and
 * structural-equality methods read the properties back out, and each one delegates to the
 * Translation base first, so inherited content always comes before this node's own. Copying,
 * merging and incremental emission throw. Static helpers map a property name or a slash-separated
 * path to reflection info or a default value, and fall back to Translation for any name they do
 * not know.
 */
using Ixvatro.Utility.ComponentModel;
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Text;
	using System.Xml.Linq;
	using System.Reflection;

    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;    
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;

    using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;

	public partial class AttributeTranslation : Translation
	{
        /// <summary>
        /// Child node owned by this translation, which DefinedAstNodes, GetJson,
        /// GetBimlChildFragment, DuplicateInto and GetAllItemsReferencedByDefinedSuccessors all
        /// recurse into when it is non-null.
        /// </summary>
        private DataItem _captionColumn;
        private string _membersWithDataCaption;
        /// <summary>
        /// Becomes true only when a setter call actually changes the stored value; assigning the
        /// value already held leaves the flag untouched.
        /// </summary>
        private bool _isMembersWithDataCaptionExplicitlySet;
        /// <summary>
        /// Counts every setter call that passes the read-only gate, whether or not the value
        /// changes.
        /// </summary>
        private int _countSetMembersWithDataCaption;

        /// <summary>
        /// Automatically generated constructor required for any coded mode declarations
        /// </summary>
        public AttributeTranslation(IFrameworkItem parentItem)
            :base(parentItem)
        {
            // InitializeAstNode has an empty body, so construction amounts to the base constructor
            // attaching the parent.
            InitializeAstNode();
        }

		#region Properties
        
                
		/// <summary>
		/// CaptionColumn gets/sets the DataItem name property value.
		/// </summary>
        [AstXNameBinding("CaptionColumn", PropertyRole.Name, SchemaType.Qualified)]
		public  DataItem CaptionColumn
		{
            get
            {
                return _captionColumn;
            }

            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // silently dropped with no exception.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In this branch the XmlMapping.PropertyName tag and all notifications are
                        // skipped, so a DataItem assigned here keeps whatever PropertyName it
                        // already had.
                        _captionColumn = value;                        
                    }
                    else
                    {
                            // This is a reference comparison, so reassigning the same DataItem
                            // instance skips the mapping update and all notifications.
                            if (_captionColumn != value)
                            {
                                var propertyNameOldValueLocal = _captionColumn;
                                _captionColumn = value;
                                if (_captionColumn != null)
                                {
                                    // Tags the incoming child with the property it now sits under;
                                    // the previous child's mapping is left unchanged.
                                    _captionColumn.XmlMapping.PropertyName = "CaptionColumn";
                                }
                    
								// The old value was captured before the assignment so that the
								// base handler receives both the old and the new values.
								base.VulcanOnPropertyChanged("CaptionColumn", propertyNameOldValueLocal, _captionColumn);									
								if (PropertyChangeNotificationTarget != null)
								{
									PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CaptionColumn"));
								}							
                            }
                    }
                }
            }
		}
        


           
		/// <summary>
		/// MembersWithDataCaption gets/sets the string name property value.
		/// </summary>
        [AstXNameBinding("MembersWithDataCaption", PropertyRole.Name, SchemaType.Qualified)]
		public  string MembersWithDataCaption
		{
            get
            {
                return _membersWithDataCaption;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counted before the change test, so setting "A" and then "A" again gives a
                    // count of 2 but only one change and at most one notification.
                    _countSetMembersWithDataCaption++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String != compares by value, so changing null to an empty string still
                        // counts as a change and sets the explicit flag.
                        if (_membersWithDataCaption != value)
                        {
                            _isMembersWithDataCaptionExplicitlySet = true;
                        }
                        _membersWithDataCaption = value;                        
                    }
                    else
                    {
                            if (_membersWithDataCaption != value)
                            {
                                var propertyNameOldValueLocal = _membersWithDataCaption;
                                _membersWithDataCaption = value;
                    // Only a differing value marks the property as explicitly set, matching the
                    // quiet branch above.
                    _isMembersWithDataCaptionExplicitlySet = true;
                    
								base.VulcanOnPropertyChanged("MembersWithDataCaption", propertyNameOldValueLocal, _membersWithDataCaption);									
								if (PropertyChangeNotificationTarget != null)
								{
									PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MembersWithDataCaption"));
								}							
                            }
                    }
                }
            }
		}
        


		/// <summary>
		/// Provides the value of a particular property using its string name.
		/// </summary>
		/// <param name="propertyName">The property name for which to retrieve the value.</param>
		/// <return>A .NET object representation of the designated property's value.</return>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Names are matched case-sensitively; any other name goes to Translation's lookup.
			if (propertyName == "CaptionColumn") return CaptionColumn;
			if (propertyName == "MembersWithDataCaption") return MembersWithDataCaption;
			return base.GetPropertyValue(propertyName);
		}

		#endregion

		#region Methods
        #region CopyFrom, MergeFrom, Emit

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences,
            bool mergeBoundXObjects)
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

        #endregion
        #region Initialization
		private void InitializeAstNode()
		{
        
        }
		#endregion

        #region DefineChildTreeNodes
        /// <summary>
        /// Builds a fresh collection on each call, with the base's nodes first and then the caption
        /// column if present; MembersWithDataCaption is a plain string, so it is never listed.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> frameworkItems = new VulcanCollection<IFrameworkItem>();
            frameworkItems.AddRange(base.DefinedAstNodes());
            if (_captionColumn != null)
            {
                frameworkItems.Add(_captionColumn);
            }
            return frameworkItems;
        }
        #endregion

        #region BindingScopeBoundaries
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns only this node's own ScopeBoundary and does not include any boundary from
            // the base.
            return new List<IScopeBoundary> {ScopeBoundary};
        }
        #endregion

        #region Duplicate, DuplicateInto, DuplicateHusk Methods
        /// <summary>
        /// The three shorter overloads all lead to the four-argument one, defaulting the parent to
        /// ParentItem and the mapping to a new empty dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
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
            // Fills duplicateMapping with source-to-copy pairs, so the lookup of this on the next
            // line finds the empty husk to fill; if no entry is added for this, the indexer throws
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check, so a wrong-type target has already
            // received the inherited properties when the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !(typeof(AttributeTranslation).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            AttributeTranslation copyTargetItem = (AttributeTranslation)targetItem;
            if (CaptionColumn == null)
            {
                copyTargetItem.CaptionColumn = null;
            }
            else
            {
                // If the caption column has its own copy in the mapping, the target receives that
                // copy and it is filled recursively; otherwise the target shares the source's
                // DataItem instance.
                if (duplicateMapping.ContainsKey(CaptionColumn))
                {
                    copyTargetItem.CaptionColumn = (DataItem)duplicateMapping[CaptionColumn];
                    CaptionColumn.DuplicateInto(duplicateMapping[CaptionColumn], duplicateMapping);
                }
                else
                {
                    copyTargetItem.CaptionColumn = (DataItem)CaptionColumn;
                }
            }            
            // Assigned through the setter, so the target's read-only gate applies and its set
            // counter and explicit flag update as they do for any other assignment.
            copyTargetItem.MembersWithDataCaption = MembersWithDataCaption;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries only the XML mapping names; its properties stay unset until
            // DuplicateInto fills them.
            return new AttributeTranslation(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }
        #endregion

        #region Json Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is passed by ref so that each member written, here or in the
            // base, sets it; for example, if the base writes nothing, CaptionColumn is null,
            // includeNullValues is false and MembersWithDataCaption is "x", the output is
            // "MembersWithDataCaption": "x" with no leading comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (CaptionColumn == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "captionColumn" : "CaptionColumn");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "captionColumn" : "CaptionColumn");
                // The nested object starts with its own comma flag set to false, so its first
                // member gets no leading comma.
                bool captionColumnLeadingComma = false;
                CaptionColumn.GetJson(builder, ref captionColumnLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

            // A null value is written as the bare null literal only when includeNullValues is set;
            // otherwise the value is written as a JSON-escaped string in quotes.
            if (this.MembersWithDataCaption != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "membersWithDataCaption" : "MembersWithDataCaption", MembersWithDataCaption == null ? "null" : "\"" + JsonExtensions.JsonEscape(MembersWithDataCaption.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }
        #endregion

        #region XmlParsePath and PotentialParentProperties Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits at the first slash, so "CaptionColumn/Name" becomes "CaptionColumn" and
            // "Name", and the remainder is resolved against DataItem; a null input throws at this
            // call.
            var indexOfForwardSlash = input.IndexOf("/", StringComparison.Ordinal);

            if (indexOfForwardSlash < 0)
            {
                if (input == "CaptionColumn") return typeof(AttributeTranslation).GetProperty("CaptionColumn");
                if (input == "MembersWithDataCaption") return typeof(AttributeTranslation).GetProperty("MembersWithDataCaption");
            }
            else
            {
                var nextInput = input.Substring(0, indexOfForwardSlash);
                var remainingInput = input.Substring(indexOfForwardSlash + 1);
                                    

                if (nextInput == "CaptionColumn")
                {
                    return DataItem.GetReflectionInfoFromXmlParsePath(remainingInput);
                }
            }
            // Any input not matched above, including paths under other prefixes, is resolved by
            // Translation using the whole input.
            return Translation.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Always returns an empty list.
            return new List<PropertyInfo>();
        }
        #endregion

        #region StructureEquals Methods
        public override bool StructureEquals(Object value)
        {
            AttributeTranslation retVal = value as AttributeTranslation;
            // Returns false for null and for any object that is not an AttributeTranslation.
            return retVal != null && this.StructureEquals(retVal);
        }

        private bool StructureEquals(AttributeTranslation value)
        {
            if (!base.StructureEquals(value)) return false;
            // Reference-equal caption columns, including both being null, skip the deep
            // comparison; if only this one is null the result is false, and if only the other is
            // null the comparison is left to CaptionColumn.StructureEquals(null).
            if (CaptionColumn != value.CaptionColumn)
            {
                if (CaptionColumn == null || !CaptionColumn.StructureEquals(value.CaptionColumn)) return false;
            }
            // Compared by string value, and the comparison is case-sensitive.
            if (MembersWithDataCaption != value.MembersWithDataCaption) return false;

            return true;
        }
        #endregion

        #region Utility Methods
        public static string FriendlyTypeNameStatic
        {
            get { return "AttributeTranslation"; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Collects the base's references first, then those found under the caption column.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> referencedItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            referencedItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			
			if (CaptionColumn != null)
			{
				referencedItems.AddRange(CaptionColumn.GetAllItemsReferencedByDefinedSuccessors());
			}
			return referencedItems;
        }
        #endregion

       #region XML Parsing Methods
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Element names are matched only in the language's default namespace; children in any
            // other namespace fall through to the base parser.
            if (child.Name == XName.Get("CaptionColumn", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The child is created with this as its parent and is tagged with its file and
                // mapping before parsing, so anything parsed under it sees its source; it is
                // assigned only after ParseInto finishes.
                DataItem _captionColumnLocal = new DataItem(this);
                _captionColumnLocal.BimlFile = context.BimlFile;
                _captionColumnLocal.XmlMapping.PropertyName = "CaptionColumn";
                _captionColumnLocal.XmlMapping.FlowFile = context.BimlFile;
                _captionColumnLocal.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext subContextLocal = context.CreateSubContext(child, _captionColumnLocal);
                _captionColumnLocal.ParseInto(subContextLocal);            
                // Goes through the setter, so the read-only gate and notifications apply; a second
                // CaptionColumn element replaces the first.
                CaptionColumn = _captionColumnLocal;
                return;
            }
            else if (child.Name == XName.Get(
                "MembersWithDataCaption",
                context.LanguageSettings.DefaultXmlNamespace))
            {
                // XElement.Value joins all descendant text, so an empty element yields an empty
                // string rather than null, and that empty string is still emitted later.
                this.MembersWithDataCaption = child.Value;
                // The two annotations link the XML element back to this node and to the property
                // name it set.
                child.AddAnnotation(this);
                child.AddAnnotation("MembersWithDataCaption");
                
                return;
            }
            base.ParseChild(child, context);
        }

        #endregion

        #region default values
        public static string MembersWithDataCaptionDefaultValue
        {
            get
            {
                // A null default means the property is treated as absent, which is what the JSON
                // and fragment writers test for.
                return null;
            }
        }

        /// <summary>
        /// The new modifier hides Translation's static method of the same name; any other property
        /// name is delegated to Translation.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "MembersWithDataCaption")
            {
                return MembersWithDataCaptionDefaultValue;
            }
            
            return Translation.GetDefaultValue(propertyName);
        }
        
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // A direct cast, so a T that does not match the stored default throws
            // InvalidCastException, and a null default throws for a non-nullable value type.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion 
        #region XML Fragment Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Opens the element with the schema's local name and then writes the attribute
            // fragment before anything else.
            String schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // Only the outermost call passes true; the caption column is written with false,
                // so nested elements inherit the namespace.
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }
            
            // Writes a self-closing element when there is no child content; otherwise child
            // content is indented one level deeper than the opening tag.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The base's children are written first, then the caption column, then the
            // MembersWithDataCaption element.
            bool wroteParentChildContent = base.GetBimlChildFragment(builder, indentCount);

            if (CaptionColumn != null)
            {
                wroteParentChildContent = true;
                CaptionColumn.GetBimlFragment(builder, indentCount, false);
            }
            
            // From this point the result is true whatever was written above.
            wroteParentChildContent = true;
            if (this.MembersWithDataCaption != null)
            {
                // The text is XML-escaped before it is wrapped in its element.
                builder.AppendLine(indentCount,
                    @"<MembersWithDataCaption>{0}</MembersWithDataCaption>",
                    (this.MembersWithDataCaption == null ? String.Empty : this.MembersWithDataCaption.ToString()).EscapeXmlText());
            }
            return wroteParentChildContent;
        }
        
        protected override bool HasAnyBimlChildNodes()
        {
            // Checks this node's own content first and asks the base only when both of its
            // properties are null.
            return CaptionColumn != null ||
                this.MembersWithDataCaption != null ||
                 
                base.HasAnyBimlChildNodes();
        }
        #endregion
		#endregion
	}
}
