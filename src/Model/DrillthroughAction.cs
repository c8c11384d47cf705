/*
 * Models a drillthrough action node that holds a flag, a row limit where -1 means unset, and an
 * ordered collection of column data bindings. Parsing reads these from child XML elements. The
 * property setters track explicit assignment and raise change notifications. Duplication copies
 * the scalars and rebuilds the columns through a source-to-duplicate mapping. JSON and markup
 * emission skip values that equal their defaults, and structural equality compares the scalars and
 * then the columns in order.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Xml.Linq;
	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Files;
	using Ixvatro.Utility.Tuples;
	using Ixvatro.Utility.Xml;

	public class DrillthroughAction : Action
	{
		/// <summary>
		/// Backing field for Default. InitializeAstNode sets it to false, matching
		/// DefaultDefaultValue.
		/// </summary>
		private bool _default;

		/// <summary>
		/// Set to true once an assignment actually changes Default; nothing here ever resets it.
		/// </summary>
		private bool _isDefaultExplicitlySet;

		/// <summary>
		/// Counts every accepted assignment, including ones that store the same value, but only
		/// while the node is writable.
		/// </summary>
		private int _countSetDefault;

		/// <summary>
		/// Backing field for MaximumRows. The value -1 marks it as unset, and both emitters skip
		/// it.
		/// </summary>
		private long _maximumRows;

		private bool _isMaximumRowsExplicitlySet;

		private int _countSetMaximumRows;

		/// <summary>
		/// Created once in InitializeAstNode with this node as its parent, so it is non-null after
		/// construction.
		/// </summary>
		private VulcanCollection<DataBinding> _columns;

		public DrillthroughAction(IFrameworkItem parentItem)
			: base(parentItem)
		{
			// Must run here so that Columns exists before parsing or duplication adds items to it.
			this.InitializeAstNode();
		}

		[AstXNameBinding("Default", PropertyRole.Normal, SchemaType.Generic)]
		public bool Default
		{
			get
			{
				return this._default;
			}

			set
			{
				// On a read-only node the write is dropped silently, and the counter does not
				// move, unless the global override flag is on.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					this._countSetDefault += 1;
					// With the change infrastructure disabled, the value is stored and a real
					// change marks it explicit, but no events fire.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._default != value)
						{
							this._isDefaultExplicitlySet = true;
						}

						this._default = value;
						return;
					}

					// An equal value raises nothing and leaves the explicit flag alone. For
					// example, setting false on a fresh node only bumps the counter.
					if (this._default != value)
					{
						var oldValue = this._default;
						this._default = value;
						this._isDefaultExplicitlySet = true;
						// The local change event gets the old and new values first, and then the
						// optional target receives a singleton notification.
						this.VulcanOnPropertyChanged("Default", oldValue, this._default);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Default"));
						}
					}
				}
			}
		}

		[AstXNameBinding("MaximumRows", PropertyRole.Normal, SchemaType.Generic)]
		public long MaximumRows
		{
			get
			{
				return this._maximumRows;
			}

			set
			{
				// Follows the same gating, counting and notification rules as the Default setter.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					this._countSetMaximumRows += 1;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._maximumRows != value)
						{
							this._isMaximumRowsExplicitlySet = true;
						}

						this._maximumRows = value;
						return;
					}

					if (this._maximumRows != value)
					{
						var oldValue = this._maximumRows;
						this._maximumRows = value;
						this._isMaximumRowsExplicitlySet = true;
						this.VulcanOnPropertyChanged("MaximumRows", oldValue, this._maximumRows);
						if (this.PropertyChangeNotificationTarget != null)
						{
							this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MaximumRows"));
						}
					}
				}
			}
		}

		/// <summary>
		/// The collection itself never changes; membership changes arrive as notifications named
		/// Columns through NotifyCollectionPropertyChanged.
		/// </summary>
		[AstXNameBinding("Column", PropertyRole.Normal, SchemaType.Generic, true)]
		public VulcanCollection<DataBinding> Columns
		{
			get
			{
				return this._columns;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Name-based access to this type's three properties; any other name is resolved by the
			// base class.
			if (propertyName == "Default")
			{
				return this.Default;
			}

			if (propertyName == "MaximumRows")
			{
				return this.MaximumRows;
			}

			if (propertyName == "Columns")
			{
				return this.Columns;
			}

			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			// Columns changes are handled locally first, and then the base class sees every
			// notification whatever its name.
			if (propertyName == "Columns")
			{
				this._columns_CollectionChanged(sender, e);
			}

			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		private void _columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only additions and replacements are retagged; removals, moves and resets go straight
			// to notification. Each new item is cast to IXObjectMappingProvider, so an item
			// lacking it throws here.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (IXObjectMappingProvider frameworkItem in e.NewItems)
				{
					// Makes each new item's XML mapping name Columns as its owning property,
					// however the item was added.
					frameworkItem.XmlMapping.PropertyName = "Columns";
				}
			}

			this.VulcanOnCollectionPropertyChanged("Columns", e);
			if (this.PropertyChangeNotificationTarget != null)
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Columns", e);
			}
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
			this._default = false;
			// Must stay equal to MaximumRowsDefaultValue, because the emitters compare against the
			// literal -1.
			this._maximumRows = (long)-1;
			this._columns = new VulcanCollection<DataBinding> { ParentItem = this, PropertyName = "Columns" };
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Builds a new list containing the base class's nodes followed by each column in
			// collection order.
			var results = new VulcanCollection<IFrameworkItem>();
			results.AddRange(base.DefinedAstNodes());
			if (this._columns != null)
			{
				foreach (var item in this.Columns)
				{
					results.Add(item);
				}
			}

			return results;
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// Returns only this node's own scope boundary; the columns contribute none here.
			return new List<IScopeBoundary> { this.ScopeBoundary };
		}

		public override IFrameworkItem Duplicate()
		{
			// Each overload funnels into Duplicate(parentItem, mapping). The forms without a
			// parent keep the current parent, and a fresh mapping is made when none is given.
			return this.Duplicate(this.ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This call must add an entry for this node; otherwise the dictionary lookup below
			// throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base class copies first, so a target of the wrong type has already received the
			// base values when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !typeof(DrillthroughAction).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			var result = (DrillthroughAction)targetItem;
			// Copying goes through the setters, so the target raises events and marks values
			// explicit only where they differ from its own.
			result.Default = this.Default;
			result.MaximumRows = this.MaximumRows;
			foreach (var item in this.Columns)
			{
				// Each column's duplicate must already be in the mapping. It is appended before
				// being filled recursively, which keeps the source order.
				var duplicateItem = duplicateMapping[item];
				result.Columns.Add((DataBinding)duplicateItem);
				item.DuplicateInto(duplicateItem, duplicateMapping);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Creates an empty node under the new parent that carries only the XML property and
			// element names; DuplicateInto fills in the rest.
			return new DrillthroughAction(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The base class writes its members first, and includeLeadingComma carries over so
			// that each later member knows whether to prefix a comma.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Default is written only when it is true unless defaults are requested. For example,
			// a true value writes "Default": true, lowercased because bool.ToString gives "True".
			if (this.Default || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "default" : "Default", this.Default.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}

			// Written with the invariant culture. For example, 500 in camelCase mode gives
			// "maximumRows": 500, and -1 is skipped unless defaults are requested.
			if ((this.MaximumRows != -1L) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "maximumRows" : "MaximumRows", this.MaximumRows.ToString(CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}

			if (includeEmptyCollections || this.Columns.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "columns" : "Columns");
				builder.AppendLine();
				includeLeadingComma = true;
				// The emitter writes each column between the brackets, starting with false as its
				// own leading-comma state.
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Columns);
				builder.AppendLine("]");
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Resolves slash-separated paths. A bare name maps to a property here and
			// "Columns/Column" maps to DataBinding. "Columns/Column/X" hands "X" to DataBinding's
			// resolver.
			int firstSlash = input.IndexOf("/", StringComparison.Ordinal);
			if (firstSlash < 0)
			{
				if (input == "Default")
				{
					return typeof(DrillthroughAction).GetProperty("Default");
				}

				if (input == "MaximumRows")
				{
					return typeof(DrillthroughAction).GetProperty("MaximumRows");
				}

				if (input == "Columns")
				{
					return typeof(DrillthroughAction).GetProperty("Columns");
				}
			}
			else
			{
				string prefix = input.Substring(0, firstSlash);
				string remainder = input.Substring(firstSlash + 1);
				if (prefix == "Columns")
				{
					int secondSlash = remainder.IndexOf("/", StringComparison.Ordinal);
					if (secondSlash < 0)
					{
						if (remainder == "Column")
						{
							return typeof(DataBinding);
						}
					}
					else
					{
						prefix = remainder.Substring(0, secondSlash);
						remainder = remainder.Substring(secondSlash + 1);
						if (prefix == "Column")
						{
							return DataBinding.GetReflectionInfoFromXmlParsePath(remainder);
						}
					}
				}
			}

			// Anything not matched above, including unknown bare names and other prefixes, falls
			// through to the base resolver.
			return Action.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			var results = new List<PropertyInfo>();
			return results;
		}

		public override bool StructureEquals(object value)
		{
			// A value that is not a DrillthroughAction, including null, is never structurally
			// equal.
			var node = value as DrillthroughAction;
			return node != null && this.StructureEquals(node);
		}

		private bool StructureEquals(DrillthroughAction value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (this.Default != value.Default)
			{
				return false;
			}

			if (this.MaximumRows != value.MaximumRows)
			{
				return false;
			}

			// Columns must match in count and then pairwise by reference or structure. For
			// example, the same two columns in swapped order return false.
			if (this.Columns.Count != value.Columns.Count)
			{
				return false;
			}

			for (int iterator = 0; iterator < this.Columns.Count; iterator++)
			{
				if (!object.ReferenceEquals(this.Columns[iterator], value.Columns[iterator]))
				{
					if (this.Columns[iterator] == null || !this.Columns[iterator].StructureEquals(value.Columns[iterator]))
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
				return "DrillthroughAction";
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var retValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			retValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var item in this.Columns)
			{
				retValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}

			return retValue;
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Child elements are matched by name in the language's default namespace; unrecognized
			// names go to the base parser.
			if (child.Name == XName.Get("Columns", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The index advances only for Column elements, so other elements inside Columns
				// are skipped without taking an index.
				var collectionIndex = 0;
				foreach (var element in child.Elements())
				{
					if (element.Name == XName.Get("Column", context.LanguageSettings.DefaultXmlNamespace))
					{
						// Each item is created and tagged with its file, index and property name,
						// then parsed in its own sub-context, and only then added to Columns.
						var item = DataBinding.CreateDataBinding(this, element);
						item.BimlFile = context.BimlFile;
						item.XmlMapping.Index = collectionIndex++;
						item.XmlMapping.PropertyName = "Columns";
						item.XmlMapping.FlowFile = context.BimlFile;
						item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var itemContext = context.CreateSubContext(element, item);
						item.ParseInto(itemContext);
						this.Columns.Add(item);
					}
				}
			}
			else if (child.Name == XName.Get("Default", context.LanguageSettings.DefaultXmlNamespace))
			{
				bool defaultValue;
				// Text that fails to parse leaves Default unchanged, yet the element is still
				// annotated.
				if (bool.TryParse(child.Value, out defaultValue))
				{
					this.Default = defaultValue;
				}

				// The annotations tie the XML element back to this node and to the property name.
				child.AddAnnotation(this);
				child.AddAnnotation("Default");
			}
			else if (child.Name == XName.Get("MaximumRows", context.LanguageSettings.DefaultXmlNamespace))
			{
				long maximumRowsValue;
				// For example, "100" sets 100, while "abc" or an out-of-range number leaves
				// MaximumRows as it was.
				if (long.TryParse(child.Value, out maximumRowsValue))
				{
					this.MaximumRows = maximumRowsValue;
				}

				child.AddAnnotation(this);
				child.AddAnnotation("MaximumRows");
			}
			else
			{
				base.ParseChild(child, context);
			}
		}

		public static bool DefaultDefaultValue
		{
			get
			{
				return false;
			}
		}

		public static long MaximumRowsDefaultValue
		{
			get
			{
				return (long)-1;
			}
		}

		/// <summary>
		/// Covers this type's two scalar properties; every other name, Columns included, defers to
		/// Action.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Default")
			{
				return DrillthroughAction.DefaultDefaultValue;
			}

			if (propertyName == "MaximumRows")
			{
				return DrillthroughAction.MaximumRowsDefaultValue;
			}

			return Action.GetDefaultValue(propertyName);
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// Unboxes the default, so T must match the stored type exactly.
			// GetDefaultValue<long>("MaximumRows") gives -1, while int throws
			// InvalidCastException.
			return (T)DrillthroughAction.GetDefaultValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the opening tag and its attributes, then either self-closes or writes the
			// children one level deeper followed by a closing tag.
			var localName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", localName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				// Columns are emitted with false for this flag, so the namespace attribute appears
				// only on the fragment that requests it.
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}

			if (!this.HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			this.GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", localName);
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var retValue = base.GetBimlChildFragment(builder, indentCount);
			// An empty Columns block is omitted entirely, whereas JSON can still write an empty
			// array.
			if (this.Columns.Count > 0)
			{
				retValue = true;
				builder.AppendLine(indentCount, "<Columns>");
				foreach (var item in this.Columns)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}

				builder.AppendLine(indentCount, "</Columns>");
			}

			retValue = true;
			// The scalar children follow the columns and use the same rules as JSON: Default only
			// when true, and MaximumRows only when it is not -1, escaped as XML text.
			if (this.Default)
			{
				builder.AppendLine(indentCount, "<Default>{0}</Default>", this.Default.ToString().ToLowerInvariant());
			}

			if (this.MaximumRows != -1L)
			{
				builder.AppendLine(indentCount, "<MaximumRows>{0}</MaximumRows>", UnencodedXml.EscapeXmlText(this.MaximumRows.ToString(CultureInfo.InvariantCulture)));
			}

			return retValue;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Must agree with GetBimlChildFragment. For example, a node whose only child is
			// MaximumRows 10 must not self-close and drop that child.
			return this.Columns.Count > 0 || this.Default || this.MaximumRows != -1L || base.HasAnyBimlChildNodes();
		}
	}
}
