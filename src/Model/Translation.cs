/*
 * Models a translation entry with four strings: Language, Caption, Description and DisplayFolder.
 * These are read from XML child elements in ParseChild and are written back as Biml child elements
 * and as JSON fields. Each setter respects the read-only state, counts how often it is called and
 * raises change notifications. Validate reads those counts to require Language and Caption.
 * Duplication fills a source-to-copy map through the symbol table and then copies the four values
 * through the target's setters. Copying, merging and incremental XML emission are not supported
 * and throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	/// <summary>
	/// The same class serves under many parent properties. GetSchemaLocalName picks the element
	/// name from whichever property holds the node.
	/// </summary>
	public class Translation : AstNode
	{
		#region Backing variables
		
		/// <summary>
		/// Holds the Language value. The first-set flag below forces a change notification on the
		/// first assignment, even when the value is unchanged.
		/// </summary>
		private string _language;
		private bool __isNotFirstSet__language = false;
		/// <summary>
		/// Counts every accepted Language assignment, including ones with an unchanged or null
		/// value. Validate treats zero as "not supplied".
		/// </summary>
		private int _countSetLanguage;
		/// <summary>
		/// Caption storage, first-set flag and set count, used the same way as the Language fields.
		/// </summary>
		private string _caption;
		private bool __isNotFirstSet__caption = false;
		private int _countSetCaption;
		/// <summary>
		/// Description storage. The explicitly-set flag turns true only when an assignment actually
		/// changes the value.
		/// </summary>
		private string _description;
		private bool _isDescriptionExplicitlySet;
		private int _countSetDescription;
		/// <summary>
		/// DisplayFolder storage, explicitly-set flag and set count, following the same rules as
		/// Description.
		/// </summary>
		private string _displayFolder;
		private bool _isDisplayFolderExplicitlySet;
		private int _countSetDisplayFolder;
		
		/// <summary>
		/// Backs IsInBrokenLiveBimlScript.
		/// </summary>
		private bool _isInBrokenLiveBimlScript;
		
		
		#endregion
		
		public Translation(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}
		
		#region Properties
		
		/// <summary>
		/// Assignments are ignored when the node is read-only, unless the global override is on.
		/// When change infrastructure is disabled, the value is stored with no notification.
		/// Otherwise a notification fires on a real change or on the very first set. For example,
		/// assigning null to a fresh node still notifies once.
		/// </summary>
		[AstXNameBinding("Language",PropertyRole.Unknown,SchemaType.XSD,false)]
		public string Language
		{
			get
			{
				return _language;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { 
				// The count goes up before any equality check, so setting the same value again
				// still counts as supplied for validation.
				_countSetLanguage++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					_language = value;
					return;
				}
				if (((this._language != value)||(this.__isNotFirstSet__language == false)))
				{
					this.__isNotFirstSet__language = true;
					var old_value = _language;
					_language = value;

					VulcanOnPropertyChanged("Language", old_value, _language);

					if (PropertyChangeNotificationTarget != null) ((IPropertyChangeNotificationTarget)PropertyChangeNotificationTarget).NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Language"));
					
				}
				}
			}
			
		}

		/// <summary>
		/// Uses the same read-only, counting and first-set notification rules as Language.
		/// </summary>
		[AstXNameBinding("Caption",PropertyRole.Unknown,SchemaType.XSD,false)]
		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { 
				_countSetCaption++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					_caption = value;
					return;
				}
				if (((this._caption != value)||(this.__isNotFirstSet__caption == false)))
				{
					this.__isNotFirstSet__caption = true;
					var old_value = _caption;
					_caption = value;

					VulcanOnPropertyChanged("Caption", old_value, _caption);

					if (PropertyChangeNotificationTarget != null) ((IPropertyChangeNotificationTarget)PropertyChangeNotificationTarget).NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Caption"));
					
				}
				}
			}
			
		}

		/// <summary>
		/// Unlike Language and Caption, Description has no first-set flag. Assigning null to a
		/// fresh node changes nothing: it sends no notification and does not mark the value as
		/// explicitly set.
		/// </summary>
		[AstXNameBinding("Description",PropertyRole.Unknown,SchemaType.XSD,false)]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { 
				_countSetDescription++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					// Even with notifications disabled, the explicitly-set flag is still tracked
					// on a real change.
					if (this._description != value)
						_isDescriptionExplicitlySet = true;
					
					_description = value;
					return;
				}
				if (this._description != value)
				{
					var old_value = _description;
					_description = value;
					_isDescriptionExplicitlySet = true;
					VulcanOnPropertyChanged("Description", old_value, _description);

					if (PropertyChangeNotificationTarget != null) ((IPropertyChangeNotificationTarget)PropertyChangeNotificationTarget).NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"Description"));
					
				}
				}
			}
			
		}

		/// <summary>
		/// Follows the same rules as Description: notifications only on a real change, and the
		/// explicitly-set flag is tracked.
		/// </summary>
		[AstXNameBinding("DisplayFolder",PropertyRole.Unknown,SchemaType.XSD,false)]
		public string DisplayFolder
		{
			get
			{
				return _displayFolder;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) { 
				_countSetDisplayFolder++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (this._displayFolder != value)
						_isDisplayFolderExplicitlySet = true;
					
					_displayFolder = value;
					return;
				}
				if (this._displayFolder != value)
				{
					var old_value = _displayFolder;
					_displayFolder = value;
					_isDisplayFolderExplicitlySet = true;
					VulcanOnPropertyChanged("DisplayFolder", old_value, _displayFolder);

					if (PropertyChangeNotificationTarget != null) ((IPropertyChangeNotificationTarget)PropertyChangeNotificationTarget).NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"DisplayFolder"));
					
				}
				}
			}
			
		}

		#endregion
		
		/// <summary>
		/// Looks up the four local properties by exact name. Any other name goes to the base
		/// lookup.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "Language") return this.Language;
			if (propertyName == "Caption") return this.Caption;
			if (propertyName == "Description") return this.Description;
			if (propertyName == "DisplayFolder") return this.DisplayFolder;
			return base.GetPropertyValue(propertyName);
		}
	
		/// <summary>
		/// Translation nodes cannot be copied or merged in place. Callers must use Duplicate
		/// instead.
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
		
		/// <summary>
		/// Incremental emission for a single action or property is not supported, so output has to
		/// be produced as a whole through GetBimlFragment.
		/// </summary>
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
		/// An empty hook; no extra setup is needed after construction.
		/// </summary>
		private void InitializeAstNode()
		{
		}
	
		
		/// <summary>
		/// Raises a change notification only on a real change, and also signals "TemplateIcon16" so
		/// bound displays refresh.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsInBrokenLiveBimlScript
		{
			get
			{
				return _isInBrokenLiveBimlScript;
			}
			set
			{
				if(_isInBrokenLiveBimlScript != value) {
					var old_value = _isInBrokenLiveBimlScript;
					_isInBrokenLiveBimlScript = value;
					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", old_value, _isInBrokenLiveBimlScript);					
					if (PropertyChangeNotificationTarget != null) ((IPropertyChangeNotificationTarget)PropertyChangeNotificationTarget).NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
				}
			}
		}
				
		/// <summary>
		/// The base checks run first. Language and Caption each count as required: a Critical
		/// Required report is raised when its setter was never accepted. Because the count is used,
		/// an explicit null assignment passes this check.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			if (_countSetLanguage < 1) validationReporter.Report(this, "Language", Severity.Critical, ValidationCode.Required, "Required property 'Language' was not supplied for '" + this.ItemLabel + "'.", "Supply a value for 'Language'.");
			if (_countSetCaption < 1) validationReporter.Report(this, "Caption", Severity.Critical, ValidationCode.Required, "Required property 'Caption' was not supplied for '" + this.ItemLabel + "'.", "Supply a value for 'Caption'.");
		}
		/// <summary>
		/// The element name follows the parent property. "Translations" or no property gives
		/// "Translation", "AttributeAllMemberTranslations" gives "AttributeAllMemberTranslation",
		/// and "AllMemberTranslations" gives "AllMemberTranslation". Any other name falls back to
		/// the base. The first test already catches a null property, so null always maps to
		/// "Translation".
		/// </summary>
		public override string GetSchemaLocalName()
		{
			if (XmlMapping.PropertyName == "Translations" || XmlMapping.PropertyName == null)
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations" || XmlMapping.PropertyName == null)
				return "Translation";
			if (XmlMapping.PropertyName == "AttributeAllMemberTranslations" || XmlMapping.PropertyName == null)
				return "AttributeAllMemberTranslation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "AllMemberTranslations")
				return "AllMemberTranslation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";
			if (XmlMapping.PropertyName == "Translations")
				return "Translation";

			return base.GetSchemaLocalName();
		}
		
		/// <summary>
		/// Returns a new list holding only this node's own ScopeBoundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ScopeBoundary};
		}
		
		/// <summary>
		/// The overloads pass down the current parent or a fresh map as needed, ending in the
		/// (parentItem, duplicateMapping) overload.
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
			// This call must add an entry for this node to the map. The following indexer lookups
			// throw KeyNotFoundException if it is missing.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The check comes after the base copy. A null target or one of the wrong type raises
			// ArgumentException.
			if (targetItem == null || !typeof(Translation).IsAssignableFrom(targetItem.GetType()))
				throw new ArgumentException("Provided target node is not of the correct type.");

			var typedTarget = (Translation)targetItem;

			// The values go through the target's setters, so the target's set counts and first-set
			// flags are updated. A copy therefore passes the required checks in Validate even when
			// a copied value is null.
			typedTarget.Language = this.Language;
			typedTarget.Caption = this.Caption;
			typedTarget.Description = this.Description;
			typedTarget.DisplayFolder = this.DisplayFolder;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Creates an empty node that copies only the XML mapping, so it resolves to the same
			// element name as the source. None of the four values are carried over.
			return new Translation(parentItem)
			{
				XmlMapping = 
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}
			};
		}
		
		/// <summary>
		/// After the base fields, each property is written only when it is non-null or
		/// includeNullValues is set. The shared comma flag is turned on after each field written.
		/// For example, with camelCaseNames set and Language "fr" following an earlier field, the
		/// output is `,"language": "fr"`. A null value is written as the bare word null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
		base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			if (this.Language != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"language" : @"Language", this.Language == null ? "null" : @"""" +
				JsonExtensions.JsonEscape(this.Language.ToString()) + @"""");
				includeLeadingComma = true;
			}
			if (this.Caption != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"caption" : @"Caption", this.Caption == null ? "null" : @"""" +
				JsonExtensions.JsonEscape(this.Caption.ToString()) + @"""");
				includeLeadingComma = true;
			}
			if (this.Description != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"description" : @"Description", this.Description == null ? "null" : @"""" +
				JsonExtensions.JsonEscape(this.Description.ToString()) + @"""");
				includeLeadingComma = true;
			}
			if (this.DisplayFolder != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"displayFolder" : @"DisplayFolder", this.DisplayFolder == null ? "null" : @"""" +
				JsonExtensions.JsonEscape(this.DisplayFolder.ToString()) + @"""");
				includeLeadingComma = true;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// A path containing "/" refers to something nested, so only a plain name is matched
			// against the four properties. Anything else goes to AstNode.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Language") {
					return typeof(Translation).GetProperty("Language");
				}
				if (input == "Caption") {
					return typeof(Translation).GetProperty("Caption");
				}
				if (input == "Description") {
					return typeof(Translation).GetProperty("Description");
				}
				if (input == "DisplayFolder") {
					return typeof(Translation).GetProperty("DisplayFolder");
				}
			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Lists the fourteen parent properties that can hold a Translation. Dimension and
			// Hierarchy each appear twice, once for regular translations and once for all-member
			// translations.
			return new List<PropertyInfo>
			{
			typeof(Cube).GetProperty("Translations"), 
			typeof(CubeDimension).GetProperty("Translations"), 
			typeof(Perspective).GetProperty("Translations"), 
			typeof(MeasureGroup).GetProperty("Translations"), 
			typeof(Measure).GetProperty("Translations"), 
			typeof(Kpi).GetProperty("Translations"), 
			typeof(Action).GetProperty("Translations"), 
			typeof(Dimension).GetProperty("Translations"), 
			typeof(Dimension).GetProperty("AttributeAllMemberTranslations"), 
			typeof(Attribute).GetProperty("Translations"), 
			typeof(Hierarchy).GetProperty("Translations"), 
			typeof(Hierarchy).GetProperty("AllMemberTranslations"), 
			typeof(HierarchyLevel).GetProperty("Translations"), 
			typeof(MdxScriptCalculationProperty).GetProperty("Translations")				};
		}
		
		/// <summary>
		/// A null value or one of another type compares as unequal. Otherwise the base structure
		/// and all four strings must match. String == is ordinal and case-sensitive, so "en" and
		/// "EN" differ.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			var other = value as Translation;

			return other != null && StructureEquals(other);
		}
			
		private bool StructureEquals(Translation value)
		{
			if (!base.StructureEquals(value))
				return false;

			if (this.Language != value.Language) 
				return false;
			if (this.Caption != value.Caption) 
				return false;
			if (this.Description != value.Description) 
				return false;
			if (this.DisplayFolder != value.DisplayFolder) 
				return false;


			return true;
		}
		
		public static string FriendlyTypeNameStatic
		{
			get { return "Translation"; }
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get { return FriendlyTypeNameStatic; }
		}
		
		/// <summary>
		/// Matches the child element's name in the context's default XML namespace. Assignment goes
		/// through the setters, so parsing also updates the set counts. The element is then
		/// annotated with this node and the property name. Unmatched children are passed to the
		/// base parser.
		/// </summary>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == XName.Get("Caption", context.LanguageSettings.DefaultXmlNamespace))
			{
				Caption = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Caption");
				return;
			}
			else if (child.Name == XName.Get("Description", context.LanguageSettings.DefaultXmlNamespace))
			{
				Description = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Description");
				return;
			}
			else if (child.Name == XName.Get("DisplayFolder", context.LanguageSettings.DefaultXmlNamespace))
			{
				DisplayFolder = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("DisplayFolder");
				return;
			}
			else if (child.Name == XName.Get("Language", context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Language = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Language");
				return;
			}

			base.ParseChild(child, context);
		}
		/// <summary>
		/// All four properties default to null. GetDefaultValue returns these values by name and
		/// defers unknown names to AstNode.
		/// </summary>
		public static string LanguageDefaultValue
		{
			get { return null; }
		}
		public static string CaptionDefaultValue
		{
			get { return null; }
		}
		public static string DescriptionDefaultValue
		{
			get { return null; }
		}
		public static string DisplayFolderDefaultValue
		{
			get { return null; }
		}
		
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Language")
				return LanguageDefaultValue;
			if (propertyName == "Caption")
				return CaptionDefaultValue;
			if (propertyName == "Description")
				return DescriptionDefaultValue;
			if (propertyName == "DisplayFolder")
				return DisplayFolderDefaultValue;

				return AstNode.GetDefaultValue(propertyName);
		}	

		/// <summary>
		/// Casts the boxed default to T. Unboxing null into a non-nullable value type throws.
		/// </summary>
		public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}	
		
		/// <summary>
		/// Writes the opening tag, its attributes and an optional default xmlns attribute. It
		/// self-closes when HasAnyBimlChildNodes is false. Otherwise it writes the children one
		/// indent deeper and then the closing tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			int element_indentCount = indentCount;
			string schemaType = GetSchemaLocalName();
			
			builder.Append(indentCount, "<{0}", schemaType);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");

			GetBimlChildFragment(builder, element_indentCount + 1);
			
			builder.AppendLine(indentCount, "</{0}>", schemaType);
		}	

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			// The base result is replaced with true, because this method always writes at least
			// the Language and Caption elements.
			bool append_element_opening_tag_close = base.GetBimlChildFragment(builder, indentCount);
			append_element_opening_tag_close = true;

			// Language and Caption are always written, with an empty string in place of null.
			// Description and DisplayFolder are written only when non-null. For example, Language
			// "en" with Caption null produces <Language>en</Language> and <Caption></Caption>.
			builder.AppendLine(indentCount, "<Language>{0}</Language>", UnencodedXml.EscapeXmlText(this.Language == null ? string.Empty : this.Language.ToString()));
			builder.AppendLine(indentCount, "<Caption>{0}</Caption>", UnencodedXml.EscapeXmlText(this.Caption == null ? string.Empty : this.Caption.ToString()));
			if (this.Description != null)builder.AppendLine(indentCount, "<Description>{0}</Description>", UnencodedXml.EscapeXmlText(this.Description == null ? string.Empty : this.Description.ToString()));
			if (this.DisplayFolder != null)builder.AppendLine(indentCount, "<DisplayFolder>{0}</DisplayFolder>", UnencodedXml.EscapeXmlText(this.DisplayFolder == null ? string.Empty : this.DisplayFolder.ToString()));
			
			return append_element_opening_tag_close;
		}
		
		/// <summary>
		/// Returns true if any of the four strings is non-null or the base has child content. When
		/// all four are null and the base has none, the element self-closes and no Language or
		/// Caption element is written.
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{
			return  this.Language != null || this.Caption != null || this.Description != null || this.DisplayFolder != null || base.HasAnyBimlChildNodes();
		}
	}
}
