/*
 * Models one cube-dimension permission as a tree node holding a dimension ID, a description, a
 * read and a write access level, and an ordered list of AttributePermission children. ParseChild
 * fills the node from XML, going through the property setters so the read-only guard, change
 * events and explicit-set flags apply. GetJson, GetBimlFragment and GetBimlChildFragment write the
 * same five properties back out. Duplicate needs a mapping from each source node to a prebuilt
 * target, and DuplicateInto fills that target and recurses into the children. Structural
 * comparison, lookup by XML parse path and default-value queries cover these same five properties.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Common;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	public class CubeDimensionPermission : AstNode
	{
		private string _cubeDimensionID;
		/// <summary>
		/// True only once a setter call has actually changed the value. Because parsing assigns
		/// through the setter, an XML element whose value differs from the current one also sets
		/// this flag.
		/// </summary>
		private bool _isCubeDimensionIDExplicitlySet;
		/// <summary>
		/// Counts every setter call that gets past the read-only guard, including calls that assign
		/// the value already stored. Calls blocked by the guard are not counted.
		/// </summary>
		private int _countSetCubeDimensionID;
		private string _description;
		private bool _isDescriptionExplicitlySet;
		private int _countSetDescription;
		private PermissionAllowedValue _read;
		private bool _isReadExplicitlySet;
		private int _countSetRead;
		private PermissionAllowedValue _write;
		private bool _isWriteExplicitlySet;
		private int _countSetWrite;
		/// <summary>
		/// Created once in InitializeAstNode and never replaced, because the property has no
		/// setter. Callers change the list's contents, not the list itself.
		/// </summary>
		private VulcanCollection<AttributePermission> _attributePermissions;
		public CubeDimensionPermission(IFrameworkItem parentItem) : base(parentItem)
		{
			// Must run before ParseChild, which adds children straight into AttributePermissions
			// and so needs the collection to exist.
			this.InitializeAstNode();
		}

		[AstXNameBinding("CubeDimensionID")]
		public string CubeDimensionID
		{
			get
			{
				return this._cubeDimensionID;
			}
			set
			{
				// When the node is read-only, the assignment is dropped without an error unless
				// the global override flag is on.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					this._countSetCubeDimensionID++;
					// With the global event infrastructure off, the value is stored without
					// raising any event. The explicit flag is still set only on a real change:
					// setting "A" over "A" leaves the flag alone but raises the count.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._cubeDimensionID != value)
						{
							this._isCubeDimensionIDExplicitlySet = true;
						}
						this._cubeDimensionID = value;
					}
					else if (this._cubeDimensionID != value)
					{
						// The old value is kept before the overwrite so that the change event can
						// report both the old and the new value.
						string old_value = this._cubeDimensionID;
						this._cubeDimensionID = value;
						this._isCubeDimensionIDExplicitlySet = true;
						this.VulcanOnPropertyChanged("CubeDimensionID", old_value, this._cubeDimensionID);
						// The notification target is optional, and a null target simply skips this
						// second notification.
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CubeDimensionID"));
						}
					}
				}
			}
		}

		[AstXNameBinding("Description")]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					this._countSetDescription++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._description != value)
						{
							this._isDescriptionExplicitlySet = true;
						}
						this._description = value;
					}
					else if (this._description != value)
					{
						string old_value = this._description;
						this._description = value;
						this._isDescriptionExplicitlySet = true;
						this.VulcanOnPropertyChanged("Description", old_value, this._description);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Description"));
						}
					}
				}
			}
		}

		[AstXNameBinding("Read")]
		public PermissionAllowedValue Read
		{
			get
			{
				return this._read;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// The same guard, count and flag rules apply here as for CubeDimensionID. An
					// enum value counts as changed only when a different member is assigned.
					this._countSetRead++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._read != value)
						{
							this._isReadExplicitlySet = true;
						}
						this._read = value;
					}
					else if (this._read != value)
					{
						PermissionAllowedValue old_value = this._read;
						this._read = value;
						this._isReadExplicitlySet = true;
						this.VulcanOnPropertyChanged("Read", old_value, this._read);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Read"));
						}
					}
				}
			}
		}

		[AstXNameBinding("Write")]
		public PermissionAllowedValue Write
		{
			get
			{
				return this._write;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					this._countSetWrite++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._write != value)
						{
							this._isWriteExplicitlySet = true;
						}
						this._write = value;
					}
					else if (this._write != value)
					{
						PermissionAllowedValue old_value = this._write;
						this._write = value;
						this._isWriteExplicitlySet = true;
						this.VulcanOnPropertyChanged("Write", old_value, this._write);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Write"));
						}
					}
				}
			}
		}

		[AstXNameBinding("AttributePermission", PropertyRole.Collection, SchemaType.El, true)]
		public VulcanCollection<AttributePermission> AttributePermissions
		{
			get
			{
				return this._attributePermissions;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Names are matched exactly and case-sensitively, and any name not listed here is
			// passed to the base class.
			if (propertyName == "CubeDimensionID")
			{
				return this.CubeDimensionID;
			}
			if (propertyName == "Description")
			{
				return this.Description;
			}
			if (propertyName == "Read")
			{
				return this.Read;
			}
			if (propertyName == "Write")
			{
				return this.Write;
			}
			if (propertyName == "AttributePermissions")
			{
				return this.AttributePermissions;
			}
			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			// Only AttributePermissions has a local handler. The base class is notified afterwards
			// for every property name, this one included.
			switch (propertyName)
			{
				case "AttributePermissions":
				{
					this._attributePermissions_CollectionChanged(sender, e);
					break;
				}
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		private void _attributePermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Added or replacing children get their XML mapping's property name set, so the
			// mapping points at this collection. Remove and Reset actions skip this step, and
			// every new item must implement IXObjectMappingProvider or the cast throws.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (IFrameworkItem item in e.NewItems)
				{
					((IXObjectMappingProvider)item).XmlMapping.PropertyName = "AttributePermissions";
				}
			}
			this.VulcanOnCollectionPropertyChanged("AttributePermissions", e);
			if (this.PropertyChangeNotificationTarget != null)
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttributePermissions", e);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Copying is not supported for this node, whereas the Duplicate overloads below do
			// build copies.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		private void InitializeAstNode()
		{
			// Matches ReadDefaultValue and WriteDefaultValue. JSON and markup output compare
			// against None to decide whether to skip these fields.
			this._read = PermissionAllowedValue.None;
			this._write = PermissionAllowedValue.None;
			// The PropertyName set here is the same string as the case label in
			// NotifyCollectionPropertyChanged and the name handled in GetPropertyValue.
			this._attributePermissions = new VulcanCollection<AttributePermission>
				{
					ParentItem = this
					, PropertyName = "AttributePermissions"
					
				};
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Collects the base class's nodes first, then each attribute permission in list order.
			VulcanCollection<IFrameworkItem> definedAstNodes = new VulcanCollection<IFrameworkItem>();
			definedAstNodes.AddRange(base.DefinedAstNodes());
			if (_attributePermissions != null)
			{
				foreach (AttributePermission astNode in this._attributePermissions)
				{
					definedAstNodes.Add(astNode);
				}
			}
			return definedAstNodes;
		}

		public override string GetSchemaLocalName()
		{
			// Inside a parent collection named DimensionPermissions (CubePermission's property,
			// see GetPotentialParentProperties), the element is written as DimensionPermission. In
			// every other case the base class decides the name.
			if (XmlMapping.PropertyName == "DimensionPermissions")
			{
				return "DimensionPermission";
			}
			return base.GetSchemaLocalName();
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> { ScopeBoundary };
		}

		public override IFrameworkItem Duplicate()
		{
			// All Duplicate overloads lead to the two-argument form. The parent defaults to the
			// current parent, and the mapping defaults to an empty dictionary.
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
			// This call must leave an entry for this node and for every AttributePermission child.
			// DuplicateInto and the return below index the mapping directly, so a missing key
			// throws KeyNotFoundException.
			Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base class copies its part before the type check runs. A target of a derived
			// type passes the check.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !(typeof(CubeDimensionPermission).IsAssignableFrom(targetItem.GetType())))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			var duplicatedItem = (CubeDimensionPermission)targetItem;
			// Values are assigned through the target's setters, so a read-only target drops them
			// unless the override flag is set.
			duplicatedItem.CubeDimensionID = CubeDimensionID;
			duplicatedItem.Description = Description;
			duplicatedItem.Read = Read;
			duplicatedItem.Write = Write;
			// Each mapped child is added to the target in source order before its own contents are
			// filled in recursively.
			foreach (AttributePermission definedItem in AttributePermissions)
			{
				var astItem = duplicateMapping[definedItem];
				duplicatedItem.AttributePermissions.Add((AttributePermission)astItem);
				definedItem.DuplicateInto(astItem, duplicateMapping);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Builds an empty node of the same type that keeps only the XML property and element
			// names. GetSchemaLocalName on the husk therefore gives the same result, and
			// DuplicateInto copies the values later.
			var huskItem = new CubeDimensionPermission(parentItem);
			huskItem.XmlMapping.PropertyName = XmlMapping.PropertyName;
			huskItem.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
			return huskItem;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// includeLeadingComma is passed by reference. Every field written sets it to true, so
			// the next field gets a comma. Example: if the base writes nothing, CubeDimensionID is
			// "D1", Description is null and includeNullValues is false, the output is
			// "CubeDimensionID": "D1" with no comma, and Description is skipped.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			if (CubeDimensionID != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cubeDimensionID" : "CubeDimensionID", CubeDimensionID == null ? "null" : "\"" + CubeDimensionID.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (Description != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", Description == null ? "null" : "\"" + Description.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			// For enums, None counts as the default. Output is governed by includeDefaultValues
			// rather than includeNullValues, and the member name is written as a quoted string.
			if (Read != PermissionAllowedValue.None || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "read" : "Read", "\"" + Read.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (Write != PermissionAllowedValue.None || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "write" : "Write", "\"" + Write.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			// The children are written with a leading-comma flag of false, so the first element
			// inside the array starts without a comma.
			if (includeEmptyCollections || AttributePermissions.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributePermissions" : "AttributePermissions");
				builder.AppendLine();
				includeLeadingComma = true;
				Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, AttributePermissions);
				builder.AppendLine("]");
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Splits the path at its first slash. "AttributePermissions/AttributePermission"
			// returns the child type, and "AttributePermissions/AttributePermission/X" passes "X"
			// on to AttributePermission's own lookup. Any path not matched here falls through to
			// AstNode.
			int slashIndex = input.IndexOf("/", StringComparison.Ordinal);
			if (slashIndex < 0)
			{
				if (input == "CubeDimensionID")
				{
					return typeof(CubeDimensionPermission).GetProperty("CubeDimensionID");
				}
				if (input == "Description")
				{
					return typeof(CubeDimensionPermission).GetProperty("Description");
				}
				if (input == "Read")
				{
					return typeof(CubeDimensionPermission).GetProperty("Read");
				}
				if (input == "Write")
				{
					return typeof(CubeDimensionPermission).GetProperty("Write");
				}
				if (input == "AttributePermissions")
				{
					return typeof(CubeDimensionPermission).GetProperty("AttributePermissions");
				}
			}
			else
			{
				string key = input.Substring(0, slashIndex);
				string subValue = input.Substring(slashIndex + 1);
				switch (key)
				{
					case "AttributePermissions":
					{
						slashIndex = subValue.IndexOf("/", StringComparison.Ordinal);
						if (slashIndex < 0)
						{
							if (subValue == "AttributePermission")
							{
								return typeof(AttributePermission);
							}
						}
						else
						{
							key = subValue.Substring(0, slashIndex);
							subValue = subValue.Substring(slashIndex + 1);
							if (key == "AttributePermission")
							{
								return AttributePermission.GetReflectionInfoFromXmlParsePath(subValue);
							}
						}
						break;
					}
				}
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Lists CubePermission.DimensionPermissions as the one parent property that can hold
			// this type.
			return new List<PropertyInfo>
				{
					typeof(CubePermission).GetProperty("DimensionPermissions")
				};
		}

		public override bool StructureEquals(object value)
		{
			// A value of any other type, or null, compares as unequal.
			var targetCollection = value as CubeDimensionPermission;
			return targetCollection != null && StructureEquals(targetCollection);
		}

		private bool StructureEquals(CubeDimensionPermission value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}
			if (CubeDimensionID != value.CubeDimensionID)
			{
				return false;
			}
			if (Description != value.Description)
			{
				return false;
			}
			if (Read != value.Read)
			{
				return false;
			}
			if (Write != value.Write)
			{
				return false;
			}
			// Children are compared pairwise in order. Two identical references, including two
			// nulls, count as equal without a deeper check, while a null in this list against a
			// non-null item fails.
			if (AttributePermissions.Count != value.AttributePermissions.Count)
			{
				return false;
			}
			for (var i = 0; i < AttributePermissions.Count; ++i)
			{
				if (!ReferenceEquals(AttributePermissions[i], value.AttributePermissions[i]))
				{
					if (AttributePermissions[i] == null || !AttributePermissions[i].StructureEquals(value.AttributePermissions[i]))
					{
						return false;
					}
				}
			}
			return true;
		}

		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "CubeDimensionPermission";
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return CubeDimensionPermission.FriendlyTypeNameStatic;
			}
		}

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			// Gathers the base class's references first, then each child's references in list
			// order.
			var itemsReferenced = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			itemsReferenced.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (AttributePermission astNode in AttributePermissions)
			{
				itemsReferenced.AddRange(astNode.GetAllItemsReferencedByDefinedSuccessors());
			}
			return itemsReferenced;
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Element names are matched in the language's default namespace. Children of the
			// AttributePermissions wrapper with any other name are ignored. The index counts only
			// matching children: a wrapper holding AttributePermission, Other, AttributePermission
			// gives indices 0 and 1.
			if (child.Name == XName.Get("AttributePermissions", context.LanguageSettings.DefaultXmlNamespace))
			{
				int count = 0;
				foreach (XElement childChild in child.Elements())
				{
					if (childChild.Name == XName.Get("AttributePermission", context.LanguageSettings.DefaultXmlNamespace))
					{
						var item = new AttributePermission(this);
						item.BimlFile = context.BimlFile;
						item.XmlMapping.Index = count++;
						item.XmlMapping.PropertyName = "AttributePermissions";
						item.XmlMapping.FlowFile = (IFlowFile)context.BimlFile;
						item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						// Each child is parsed completely through its own sub-context before it is
						// added, so collection-changed handlers see a filled item.
						ParserContext subContext = context.CreateSubContext(childChild, item);
						item.ParseInto(subContext);
						AttributePermissions.Add(item);
					}
				}
			}
			else if (child.Name == XName.Get("CubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
			{
				// XElement.Value joins all of the element's descendant text. The two annotations
				// tie the XML element back to this node and to the property name.
				CubeDimensionID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("CubeDimensionID");
			}
			else if (child.Name == XName.Get("Description", context.LanguageSettings.DefaultXmlNamespace))
			{
				Description = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Description");
			}
			else if (child.Name == XName.Get("Read", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					// The parse ignores case and also accepts numeric strings. A value that
					// Enum.Parse rejects leaves Read at its prior value, but the element is still
					// annotated.
					PermissionAllowedValue enumTyped = (PermissionAllowedValue)Enum.Parse(typeof(PermissionAllowedValue), child.Value, true);
					Read = enumTyped;
				}
				catch (Exception)
				{
				}
				child.AddAnnotation(this);
				child.AddAnnotation("Read");
			}
			else if (child.Name == XName.Get("Write", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					PermissionAllowedValue enumTyped = (PermissionAllowedValue)Enum.Parse(typeof(PermissionAllowedValue), child.Value, true);
					Write = enumTyped;
				}
				catch (Exception)
				{
				}
				child.AddAnnotation(this);
				child.AddAnnotation("Write");
			}
			else
			{
				// Any other element name is handled by the base class.
				base.ParseChild(child, context);
			}
		}

		/// <summary>
		/// The default-value properties match the initial state set in InitializeAstNode.
		/// </summary>
		public static string CubeDimensionIDDefaultValue
		{
			get
			{
				return null;
			}
		}

		public static string DescriptionDefaultValue
		{
			get
			{
				return null;
			}
		}

		public static PermissionAllowedValue ReadDefaultValue
		{
			get
			{
				return PermissionAllowedValue.None;
			}
		}

		public static PermissionAllowedValue WriteDefaultValue
		{
			get
			{
				return PermissionAllowedValue.None;
			}
		}

		public static object GetDefaultValue(string propertyName)
		{
			// Only the four scalar properties have local defaults, and every other name,
			// AttributePermissions included, goes to AstNode.
			switch (propertyName)
			{
				case "CubeDimensionID":
				{
					return CubeDimensionIDDefaultValue;
				}
				case "Description":
				{
					return DescriptionDefaultValue;
				}
				case "Read":
				{
					return ReadDefaultValue;
				}
				case "Write":
				{
					return WriteDefaultValue;
				}
			}
			return AstNode.GetDefaultValue(propertyName);
		}

		public new static T GetDefaultValue<T>(string propertyName)
		{
			// The result is cast from object, so T must be compatible with the stored default or
			// an InvalidCastException is thrown. For the null string defaults, any reference type
			// T yields null.
			return (T)(GetDefaultValue(propertyName));
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// The element name comes from GetSchemaLocalName, so it depends on which parent
			// property holds the node.
			string elementName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			// A node with no child content is written as a self-closing element.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
		}

		/// <summary>
		/// Output order is fixed by the order of the steps: the base class's children first, then
		/// the AttributePermissions wrapper, then CubeDimensionID, Description, Read and Write.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			bool result = base.GetBimlChildFragment(builder, indentCount);
			if (AttributePermissions.Count > 0)
			{
				result = true;
				builder.AppendLine(indentCount, "<AttributePermissions>");
				foreach (AttributePermission item in AttributePermissions)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</AttributePermissions>");
			}
			result = true;
			if (CubeDimensionID != null)
			{
				// The text content is XML-escaped before it is written.
				builder.AppendLine(indentCount, "<CubeDimensionID>{0}</CubeDimensionID>", CubeDimensionID == null ? string.Empty : UnencodedXml.EscapeXmlText(CubeDimensionID.ToString()));
			}
			if (Description != null)
			{
				builder.AppendLine(indentCount, "<Description>{0}</Description>", Description == null ? string.Empty : UnencodedXml.EscapeXmlText(Description.ToString()));
			}
			if (Read != PermissionAllowedValue.None)
			{
				// Read and Write appear only when they differ from None, the same default that
				// JSON output uses.
				builder.AppendLine(indentCount, "<Read>{0}</Read>", UnencodedXml.EscapeXmlText(Read.ToString()));
			}
			if (Write != PermissionAllowedValue.None)
			{
				builder.AppendLine(indentCount, "<Write>{0}</Write>", UnencodedXml.EscapeXmlText(Write.ToString()));
			}
			return result;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Must cover exactly the conditions under which GetBimlChildFragment writes something.
			// Otherwise GetBimlFragment would write an empty open-and-close pair, or self-close a
			// node that has content.
			return AttributePermissions.Count > 0 || CubeDimensionID != null || Description != null || Read != PermissionAllowedValue.None || Write != PermissionAllowedValue.None || base.HasAnyBimlChildNodes();
		}
	}
}
