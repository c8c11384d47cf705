/*
 * Holds one dimension permission node in the Biml object model, extending NamedPermission with an
 * ordered, owned collection of AttributePermission children. Every override here first delegates
 * to the base class and then handles AttributePermissions: parsing from XML, emitting Biml and
 * JSON, duplication, structural comparison, reference gathering and change notification. The
 * collection is created in the constructor and never replaced, so members read it without a null
 * check. Children added through the collection are stamped with the "AttributePermissions"
 * property name, which later drives schema naming and child emission.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	public class DimensionPermission : NamedPermission
	{
		
		#region Fields

		/// <summary>
		/// Created once by InitializeAstNode with this node as parent, so the getter never returns
		/// null after construction.
		/// </summary>
		VulcanCollection<AttributePermission> _attributePermissions;
		
		bool _isInBrokenLiveBimlScript;

		#endregion // Fields

		#region Constructors

		public DimensionPermission(IFrameworkItem parentItem) 
			: base(parentItem) 
		{
			InitializeAstNode();
		}

		#endregion // Constructors

		#region Properties

		[AstXNameBinding(@"AttributePermission", PropertyRole.ContainsChildren, SchemaType.List, true)]
		public VulcanCollection<AttributePermission> AttributePermissions
		{
			get { return _attributePermissions; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case "AttributePermissions":
					return AttributePermissions;
			}
			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			switch (propertyName)
			{
				case "AttributePermissions":
					_attributePermissions_CollectionChanged(sender, e);
					break;
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		private void _attributePermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				// Only Add and Replace carry new items to stamp; Remove, Move and Reset pass
				// straight to the notifications below. Each item must implement
				// IXObjectMappingProvider, or the cast throws.
				foreach (var item in e.NewItems)
				{
					((IXObjectMappingProvider)item).XmlMapping.PropertyName = "AttributePermissions";
				}
			}
			// The local change event is raised before the outer notification target, and the
			// target is skipped when none is attached.
			VulcanOnCollectionPropertyChanged("AttributePermissions", e);
			if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttributePermissions", e);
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


		void InitializeAstNode()
		{
			_attributePermissions = new VulcanCollection<AttributePermission>(){ ParentItem = this, PropertyName = "AttributePermissions" };
		}

		#endregion // Properties

		#region Broken Live Biml Script Properties

		#region IsInBrokenLiveBimlScript

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsInBrokenLiveBimlScript
		{
			get { return _isInBrokenLiveBimlScript; }
			set
			{
				// Equal values are ignored, so no change events fire for a repeated assignment.
				if (_isInBrokenLiveBimlScript != value)
				{
					var oldValue = _isInBrokenLiveBimlScript;
					_isInBrokenLiveBimlScript = value;
					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
					// The target is told about TemplateIcon16 rather than this property.
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(@"TemplateIcon16"));
				}
			}
		}

		#endregion // IsInBrokenLiveBimlScript

		#endregion // Broken Live Biml Script Properties

		#region Methods

		#region View Model Methods

		#region DefinedAstNodes

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			var retVal = new VulcanCollection<IFrameworkItem>();
			// Base nodes come first, then attribute permissions in collection order.
			retVal.AddRange(base.DefinedAstNodes());

			// Add all child items of the AttributePermissions collection
			if (_attributePermissions != null)
				foreach (var item in AttributePermissions)
					retVal.Add(item);

			return retVal;
		}

		#endregion // DefinedAstNodes

		#region Schema Information

		public override string GetSchemaLocalName()
		{
			// An unmapped node (PropertyName null) or one held in a DimensionPermissions list gets
			// the fixed element name. Any other property name defers to the base.
			if (XmlMapping.PropertyName == "DimensionPermissions" || XmlMapping.PropertyName == null)
				return "DimensionPermission";

			return base.GetSchemaLocalName();
		}

		#endregion // Schema Information

		#region BindingScopeBoundaries

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ ScopeBoundary };
		}

		#endregion // BindingScopeBoundaries

		#region Duplicate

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
			// The symbol table fills duplicateMapping with a target for this node and, as
			// DuplicateInto relies on, for each descendant. The copy returned is the mapped entry,
			// not a new object made here.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Base properties are copied before the type check, so a target of the wrong type may
			// already be partly written when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);

			if (targetItem == null || !typeof(DimensionPermission).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			DimensionPermission typedTargetItem = targetItem as DimensionPermission;

			// Add a duplicate of each item in the AttributePermissions collection	
			foreach (var item in AttributePermissions)
			{
				// The dictionary indexer throws if a child has no mapped duplicate. The child is
				// attached to the target before its own contents are copied.
				var node = duplicateMapping[item];
				typedTargetItem.AttributePermissions.Add((AttributePermission)node);

				item.DuplicateInto(node, duplicateMapping);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Makes an empty shell carrying only the XML mapping names, for the duplication pass
			// to fill.
			return new DimensionPermission(parentItem)
			{
				XmlMapping = {
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}
			};
		}

		#endregion // Duplicate

		#region GetJson

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// With includeEmptyCollections false and no children, the key is left out entirely.
			// Example: zero items gives no "AttributePermissions" key.
			if (includeEmptyCollections || AttributePermissions.Count > 0)
			{
				builder.AppendFormat(@"{0}""{1}"": [", includeLeadingComma ? @"," : string.Empty, camelCaseNames ? @"attributePermissions" : @"AttributePermissions");
				builder.AppendLine();
				// Anything the base or a later override appends after this array needs a
				// separating comma.
				includeLeadingComma = true;
				// The false argument means the first list element is written without a leading
				// comma.
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, AttributePermissions);
				builder.AppendLine(@"]");
			}
		}

		#endregion // GetJson

		#region XML Import

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Splits off the first path segment. Example:
			// "AttributePermissions/AttributePermission/Name" gives "AttributePermissions" and the
			// remainder "AttributePermission/Name".
			int lengthOfFirstItem = input.IndexOf(@"/", StringComparison.Ordinal);
			string firstItem;
			string xmlTypesInput;

			if (lengthOfFirstItem < 0)
			{
				// Single node
				firstItem = input;
				xmlTypesInput = null;
			}
			else
			{
				// Multi-node, remove first item and recurse.
				firstItem = input.Substring(0, lengthOfFirstItem);
				xmlTypesInput = input.Substring(lengthOfFirstItem + 1);
			}

			switch (firstItem)
			{
				case @"AttributePermissions":
					{
						// A bare "AttributePermissions" resolves to the collection property
						// itself.
						if (xmlTypesInput == null)
							return typeof(DimensionPermission).GetProperty("AttributePermissions");

						int lengthOfParentSecondItem = xmlTypesInput.IndexOf(@"/", StringComparison.Ordinal);
						string SecondItem0;
						string xmlTypesInputParen0;

						if (lengthOfParentSecondItem < 0)
						{
							// Single node
							SecondItem0 = xmlTypesInput;
							xmlTypesInputParen0 = null;
						}
						else
						{
							// Multi-node, remove first item and recurse.
							SecondItem0 = xmlTypesInput.Substring(0, lengthOfParentSecondItem);
							xmlTypesInputParen0 = xmlTypesInput.Substring(lengthOfParentSecondItem + 1);
						}

						// Continuing the example, the segment "AttributePermission" leaves "Name",
						// which is resolved by AttributePermission. Without a remainder, the type
						// itself is returned.
						if (SecondItem0 == @"AttributePermission")
						{
							if (xmlTypesInputParen0 == null)
								return typeof(AttributePermission);

							return AttributePermission.GetReflectionInfoFromXmlParsePath(xmlTypesInputParen0);
						}
						// A second segment other than AttributePermission falls through to the
						// base with the whole original path.
						break;
					}
			}

			return NamedPermission.GetReflectionInfoFromXmlParsePath(input);
		}

		#endregion // XML Import

		#region GetPotentialParents

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// A dimension permission is only listed as appearing under
			// Dimension.DimensionPermissions.
			return new List<System.Reflection.PropertyInfo> { typeof(Dimension).GetProperty("DimensionPermissions") };
		}

		#endregion // GetPotentialParents

		#region StructureEquals

		public override bool StructureEquals(object value)
		{
			var dimensionPermission = value as DimensionPermission;
			return dimensionPermission != null && StructureEquals(dimensionPermission);
		}

		private bool StructureEquals(DimensionPermission value)
		{
			if (!base.StructureEquals(value))
				return false;

			// Order matters: the same items in a different order compare as unequal.
			if (AttributePermissions.Count != value.AttributePermissions.Count)
				return false;
			for (int i = 0; i < AttributePermissions.Count; i++)
			{
				// The same reference, including both null, counts as equal without a deep
				// comparison. A null on this side facing a non-null item fails.
				if (AttributePermissions[i] != value.AttributePermissions[i])
				{
					if (AttributePermissions[i] == null || !AttributePermissions[i].StructureEquals(value.AttributePermissions[i]))
						return false;
				}
			}

			return true;
		}

		#endregion // StructureEquals

		#region FriendlyTypeName

		public static string FriendlyTypeNameStatic { get { return @"DimensionPermission"; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

		#endregion // FriendlyTypeName

		#region GetAllItemsReferencedByDefinedSuccessors

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			// Merges references found under the base with those found under each attribute
			// permission, in collection order.
			foreach (var collectionItem in AttributePermissions)
			{
				retVal.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
			}
			return retVal;
		}

		#endregion // GetAllItemsReferencedByDefinedSuccessors

		#endregion // View Model Methods

		#endregion // Methods

		#region XML Parsing

		protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
		{
			// Element names must be in the language's default namespace. AttributePermissions
			// elements are handled here, and any other child goes to the base parser.
			if (child.Name == XName.Get("AttributePermissions", context.LanguageSettings.DefaultXmlNamespace))
			{
				var index0 = 0;
				// Children not named AttributePermission are skipped silently and do not use up an
				// index.
				foreach (var item in child.Elements())
				{
					if (item.Name == XName.Get("AttributePermission", context.LanguageSettings.DefaultXmlNamespace))
					{
						var output0 = new AttributePermission(this);
						output0.BimlFile = context.BimlFile;
						// The index counts only accepted elements. Example: AttributePermission,
						// Foo, AttributePermission gives indexes 0 and 1.
						output0.XmlMapping.Index = index0++;
						output0.XmlMapping.PropertyName = @"AttributePermissions";
						output0.XmlMapping.FlowFile = context.BimlFile;
						output0.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var newContext = context.CreateSubContext(item, output0);
					
						// The child is fully parsed before being added, so the add notification
						// sees its complete contents.
						output0.ParseInto(newContext);

						AttributePermissions.Add(output0);
					}
				}
			}
			else
			{
				base.ParseChild(child, context);
			}
		}

		#endregion // XML Parsing

		#region Default Values

		public static new object GetDefaultValue(string propertyName)
		{
			// This type defines no defaults of its own.
			return NamedPermission.GetDefaultValue(propertyName);
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// Unboxing a null default into a value type T throws.
			return (T)GetDefaultValue(propertyName);
		}

		#endregion // Default Values

		#region Bimlscript Fragment Query

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string schemaLocalName = GetSchemaLocalName();
			// The element name follows GetSchemaLocalName, so the tag can differ by where the node
			// is mapped.
			builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			}
			// With no children, a self-closing tag is written and no closing tag follows.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			// Children are indented one level deeper than this element's tag.
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var anyChildAdded = base.GetBimlChildFragment(builder, indentCount);
			// An empty collection writes no wrapper element, which keeps this in step with
			// HasAnyBimlChildNodes.
			if (AttributePermissions.Count > 0)
			{
				anyChildAdded = true;
				builder.AppendLine(indentCount, "<AttributePermissions>");
				foreach (var item in AttributePermissions)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</AttributePermissions>");
			}
			return anyChildAdded;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Must agree with GetBimlChildFragment. Otherwise GetBimlFragment could open a tag
			// with no content or self-close a node whose children would be dropped.
			return AttributePermissions.Count > 0 || base.HasAnyBimlChildNodes();
		}

		#endregion // Bimlscript Fragment Query
	}
}
