/*
 * Models a database permission node that extends the named permission with one boolean,
 * Administer, defaulting to false. The value arrives through the property setter, from a parsed
 * Administer child element in ParseChild, or from DuplicateInto. It leaves through GetJson,
 * GetPropertyValue and the Biml writer, which emits it as a child element only when true.
 * Duplication follows the same path as other permissions: the symbol table maps source to copy,
 * then DuplicateInto copies base state plus Administer. Copying, merging and incremental XML
 * emission are not supported and throw NotImplementedException.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Reflection;
	using System.Xml.Linq;
	using System.ComponentModel;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Utility.ComponentModel;

	public class DatabasePermission : NamedPermission
	{
		public DatabasePermission(IFrameworkItem parentItem)
			: base(parentItem)
		{
			InitializeAstNode();
		}
		
		private bool _administer;
		[AstXNameBinding("Administer", PropertyRole.Attribute, SchemaType.Xsd, false)]
		public bool Administer
		{
			get
			{
				return _administer;
			}
			set
			{
				// Writes are ignored entirely when the node is read-only, unless the global
				// override flag is set.
				if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetAdminister++;

					// With change infrastructure disabled the value is stored without any events,
					// and the explicit-set flag is raised only if the value actually differs.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if(_administer != value) _isAdministerExplicitlySet = true;
						_administer = value;
						return;
					}

					// On the normal path an equal value does nothing. A different one is stored
					// and marked explicitly set, then the change event fires and any target is
					// notified under the property's own name.
					if (_administer != value)
					{
						var oldValue = _administer;
						_administer = value;
						
						_isAdministerExplicitlySet = true;

						VulcanOnPropertyChanged("Administer", oldValue, _administer);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Administer"));
						}
					}
				}
			}
		}
		private bool _isAdministerExplicitlySet;

		private int _countSetAdminister;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Answers the one property this type adds and leaves every other name to the base
			// lookup.
			if (propertyName == "Administer")
			{
				return this.Administer;
			}

			return base.GetPropertyValue(propertyName);
		}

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



		private void InitializeAstNode()
		{
			// Starts at false, matching AdministerDefaultValue, and assigns the field directly so
			// no change event or explicit-set flag is raised.
			_administer = false;
		}

		private bool _isInBrokenLiveBimlScript;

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
				// Only a real change raises events, and the target is notified under
				// TemplateIcon16 instead of this property's name.
				if (_isInBrokenLiveBimlScript != value)
				{
					var oldValue = _isInBrokenLiveBimlScript;
					
					_isInBrokenLiveBimlScript = value;
					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
					
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
					}
				}
			}
		}

		public override string GetSchemaLocalName()
		{
			// Under the DatabasePermissions collection, or with no mapped property, the element
			// name is DatabasePermission; other mappings defer to the base.
			if (XmlMapping.PropertyName == ("DatabasePermissions") || XmlMapping.PropertyName == null)
			{
				return "DatabasePermission";
			}

			return base.GetSchemaLocalName();
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ScopeBoundary};
		}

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
			// The symbol table must leave an entry for this item in duplicateMapping, since the
			// indexer below throws KeyNotFoundException if it is absent.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// Subclasses pass the type check. Administer is then copied through the setter, so a
			// read-only target keeps its value unless the override flag is set.
			if(targetItem == null || !typeof(DatabasePermission).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			((DatabasePermission)targetItem).Administer = this.Administer;

		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Only the XML property and element names carry over; Administer stays false until
			// DuplicateInto copies it.
			return new DatabasePermission(parentItem)
			{
				XmlMapping =
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}

			};
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues,  bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// A false value is written only when defaults are requested. For example, Administer
			// true with camelCaseNames and includeLeadingComma set appends ,"administer": true.
			// The flag is then left true so the next property gets a leading comma.
			if (this.Administer || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "administer" : "Administer", Administer.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			var slashIndex = input.IndexOf("/", StringComparison.Ordinal);
			// Any path containing a slash is resolved entirely by the base; only the bare name
			// Administer maps to this type's property.
			if (slashIndex >= 0) return NamedPermission.GetReflectionInfoFromXmlParsePath(input);
			
			if (input == "Administer") return typeof(DatabasePermission).GetProperty("Administer");

			return NamedPermission.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Database.DatabasePermissions, looked up by reflection, is the only listed parent
			// property.
			return new List<PropertyInfo>{typeof(Database).GetProperty("DatabasePermissions")};
		}

		public override bool StructureEquals(object value)
		{
			var typeEqualityTestValue = value as DatabasePermission;

			// Null or a non-DatabasePermission value is unequal; otherwise the base structure and
			// Administer must both match.
			if (typeEqualityTestValue == null) return false;

			return StructureEquals(typeEqualityTestValue);
		}

		private bool StructureEquals(DatabasePermission value)
		{
			if(!base.StructureEquals(value)) return false;

			if (Administer != value.Administer) return false;
			return true;
		}

		public static string FriendlyTypeNameStatic => @"DatabasePermission";

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Matches an Administer child in the language's default XML namespace. If its text
			// does not parse as a bool (bool.TryParse accepts true or false in any letter case,
			// but not 1 or 0), the current value is kept.
			if (child.Name == XName.Get("Administer", context.LanguageSettings.DefaultXmlNamespace))
			{
				bool tempAdminister;
				if (bool.TryParse(child.Value, out tempAdminister))
				{
					Administer = tempAdminister;
				}
				// The element is annotated with this node and the property name whether or not
				// parsing succeeded. Returning here keeps the base parser from also handling it.
				child.AddAnnotation(this);
				child.AddAnnotation("Administer");
				return;
			}
			base.ParseChild(child, context);
		}

		public static bool AdministerDefaultValue
		{
			get
			{
				return false;
			}
		}

		public static new object GetDefaultValue(string propertyName)
		{
			// Administer's default is answered here; all other names go to NamedPermission.
			if (propertyName == "Administer")
			{
				return AdministerDefaultValue;
			}

			return NamedPermission.GetDefaultValue(propertyName);
		} 

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// T must match the stored default's type. GetDefaultValue<bool>("Administer") yields
			// false, while a mismatched T throws at the cast.
			return (T) GetDefaultValue(propertyName);
		} 

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();
			builder.Append(indentCount,"<{0}",elementName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			
			// Self-closes when HasAnyBimlChildNodes reports no children; otherwise children go one
			// indent deeper between matching tags at indentCount.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder,indentCount+1);
			builder.AppendLine(indentCount,"</{0}>",elementName);
		}

		protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
		{
			// Base children are written first, so Administer always follows them.
			var hasChildren = base.GetBimlChildFragment(builder, indentCount);
			hasChildren = true;
			// Administer is emitted only when true, since false is its default; true produces
			// <Administer>true</Administer> at the child indent.
			if (this.Administer)
			{
				builder.AppendLine(indentCount,"<Administer>{0}</Administer>", Administer.ToString().ToLowerInvariant());
			}

			return hasChildren;
		}
	}
}
