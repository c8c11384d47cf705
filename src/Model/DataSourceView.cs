/*
 * Defines the model node for a data source view, which carries no data of its own beyond what
 * NamedItem provides. It can be parsed into, compared, duplicated and written back out as Biml
 * XML. Duplication works in two steps: the symbol table first fills a source-to-copy map, and then
 * DuplicateInto copies state into the mapped target. Most members only supply this type's element
 * name and default element shape, or defer to NamedItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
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
	public class DataSourceView : NamedItem
	{
		private bool _isInBrokenLiveBimlScript;
		
		/// <summary>
		/// The constructor attaches the new node to its parent through the base class and then runs
		/// the type-specific initialization hook.
		/// </summary>
		public DataSourceView(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}
	
		/// <summary>
		/// An empty hook; this type needs no extra setup after construction.
		/// </summary>
		private void InitializeAstNode()
		{
		}
	
		
		/// <summary>
		/// Raises a change notification only when the value really changes. It also tells the
		/// notification target that "TemplateIcon16" changed, so anything bound to that name
		/// refreshes along with this flag.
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
		/// The element name depends on the parent property this node is stored under. When that
		/// property is "DataSourceViews" or not set, the element name is "DataSourceView"; any
		/// other property falls back to the base naming.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			if (XmlMapping.PropertyName == "DataSourceViews" || XmlMapping.PropertyName == null)
				return "DataSourceView";

			return base.GetSchemaLocalName();
		}
		
		/// <summary>
		/// Returns a new list holding only this node's own ScopeBoundary, so name lookups from this
		/// node are scoped to it alone.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ScopeBoundary};
		}
		
		/// <summary>
		/// Each Duplicate overload passes missing arguments down: the current parent when no parent
		/// is given, and a fresh map when no map is given. All of them end in the (parentItem,
		/// duplicateMapping) overload.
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
			// This call must add an entry for this node to duplicateMapping, because the next
			// lines look it up by indexer. If there is no entry, Dictionary throws
			// KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The type check runs after the base copy. A null target or a target that is not a
			// DataSourceView ends in ArgumentException.
			if (targetItem == null || !typeof(DataSourceView).IsAssignableFrom(targetItem.GetType()))
				throw new ArgumentException("Provided target node is not of the correct type.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk is an empty node under the given parent. It copies only the XML mapping, so
			// GetSchemaLocalName on the husk gives the same element name as on the source.
			return new DataSourceView(parentItem)
			{
				XmlMapping = 
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}
			};
		}
		
		/// <summary>
		/// Resolves an XML parse path to reflection info. The result comes entirely from
		/// NamedItem's lookup, since this type maps no properties of its own.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			var index = input.IndexOf("/", StringComparison.Ordinal);

			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}
		
		/// <summary>
		/// Lists the parent properties that can hold this node. Here that is only
		/// Database.DataSourceViews.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo>
			{
				typeof(Database).GetProperty("DataSourceViews")
			};
		}
		
		/// <summary>
		/// Any value that is not a DataSourceView, including null, compares as unequal. Otherwise
		/// only the base structure is compared, because this type adds no fields to compare.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			var other = value as DataSourceView;

			return other != null && StructureEquals(other);
		}
			
		private bool StructureEquals(DataSourceView value)
		{
			if (!base.StructureEquals(value))
				return false;

			return true;
		}
		
		public static string FriendlyTypeNameStatic
		{
			get { return "DataSourceView"; }
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get { return FriendlyTypeNameStatic; }
		}
		
		/// <summary>
		/// Forwards to NamedItem's defaults. The generic overload casts the boxed result to T, and
		/// unboxing null into a non-nullable value type throws.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			return NamedItem.GetDefaultValue(propertyName);
		}	

		public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}	
		
		/// <summary>
		/// Writes the opening tag and its attributes, plus a default xmlns attribute when asked.
		/// With no child content the element is closed as " /&gt;". Otherwise children are written
		/// one indent deeper (indentCount 2 puts children at 3) and a matching closing tag follows.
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
	}
}
