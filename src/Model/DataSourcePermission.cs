/*
 * Models a permission entry under a data source as a named-permission node that adds no properties
 * of its own, so most members defer to NamedPermission. The Duplicate overloads all funnel into
 * the two-argument form. That form asks the symbol table for a source-to-copy mapping and then
 * fills the mapped target through DuplicateInto. GetSchemaLocalName picks the element name that
 * GetBimlFragment writes, and DuplicateHusk carries over the XML mapping that this choice reads.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.ComponentModel;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;

	public class DataSourcePermission : NamedPermission
	{
		public DataSourcePermission(IFrameworkItem parentItem)
			: base(parentItem)
		{
			InitializeAstNode();
		}
		
		private void InitializeAstNode()
		{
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
				// Only a real change updates the field and raises notifications, and the
				// notification target is told about TemplateIcon16 rather than this property's own
				// name.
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
			// A node placed under the DataSourcePermissions collection, or with no mapped
			// property, emits as DataSourcePermission; any other mapping lets the base class
			// choose the name.
			if (XmlMapping.PropertyName == ("DataSourcePermissions") || XmlMapping.PropertyName == null)
			{
				return "DataSourcePermission";
			}

			return base.GetSchemaLocalName();
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The binding scope is just this item's own boundary, returned in a one-element list.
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
			// The symbol table is expected to add an entry for this item to duplicateMapping; if
			// it does not, the dictionary indexer below throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The check accepts subclasses through IsAssignableFrom and runs after the base copy;
			// nothing further is copied because this type has no properties of its own.
			if(targetItem == null || !typeof(DataSourcePermission).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}


		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk is an empty node under the given parent that keeps only the XML property
			// and element names, so its GetSchemaLocalName result matches the source's.
			return new DataSourcePermission(parentItem)
			{
				XmlMapping =
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}

			};
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			var slashIndex = input.IndexOf("/", StringComparison.Ordinal);
			return NamedPermission.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// The only parent property listed is DataSource.DataSourcePermissions, looked up by
			// reflection.
			return new List<PropertyInfo>{typeof(DataSource).GetProperty("DataSourcePermissions")};
		}

		public override bool StructureEquals(object value)
		{
			var typeEqualityTestValue = value as DataSourcePermission;

			// A value that is null or not a DataSourcePermission compares unequal; subclass
			// instances pass the cast and go on to the base comparison.
			if (typeEqualityTestValue == null) return false;

			return StructureEquals(typeEqualityTestValue);
		}

		private bool StructureEquals(DataSourcePermission value)
		{
			if(!base.StructureEquals(value)) return false;

			return true;
		}

		public static string FriendlyTypeNameStatic => @"DataSourcePermission";

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}


		public static new object GetDefaultValue(string propertyName)
		{
			return NamedPermission.GetDefaultValue(propertyName);
		} 

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// The cast unboxes whatever the base returns, so T must match the stored default's
			// type or the cast throws.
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
			
			// With no child nodes the element self-closes, so at indentCount 2 it is one indented
			// line ending in />. Otherwise children are written one indent deeper and the closing
			// tag returns to indentCount.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder,indentCount+1);
			builder.AppendLine(indentCount,"</{0}>",elementName);
		}
	}
}
