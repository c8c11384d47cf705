/*
 * Models a root node that holds a required ID, an ordered collection of MeasureGroupPartition
 * children, and six xmlns prefix values that are kept only so the XML can be written back out as
 * it was read. Input enters through Parse: xmlns attributes go to ParseAttribute, while the ID and
 * MeasureGroups child elements go to ParseChild, which builds each child with its own sub-context.
 * Output leaves through GetBimlFragment as XML text and through GetJson. Copies go through the
 * SymbolTable mapping, after which DuplicateInto fills the values in. The ID and namespace setters
 * share one pattern: they respect the read-only gate, count each accepted set for Validate, and
 * raise change notifications only for real changes.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Files;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.Common;
using System.Text;
using Ixvatro.Utility.Online;


using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Reflection;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	/// <summary>
	/// The complete set of partitions for the measure groups in a cube.
	/// </summary>
	public class CubePartition : AstNode, IRootItem
	{
		/// <summary>
		/// Hands the parent to the base node, then creates the symbol table and the empty
		/// MeasureGroups collection, so the collection exists before any parse or add touches it.
		/// </summary>
		public CubePartition(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}

		/// <summary>
		/// Created once in InitializeAstNode with this node as its owner; the Duplicate overloads
		/// depend on it to build the mapping from source to copy.
		/// </summary>
		internal SymbolTable _symbolTable;
		public SymbolTable SymbolTable
		{
			get { return _symbolTable; }
			private set { _symbolTable = value; }
		}

	    internal VulcanCollection<IFrameworkItem> _items;
	    public VulcanCollection<IFrameworkItem> Items
	    {
	        get { return _items; }
	        private set { _items = value; }
	    }

		/// <summary>
		/// A plain stored property: unlike ID and the namespaces, it has no read-only check, no set
		/// counter and no change event.
		/// </summary>
		internal IBuildSettings _buildSettings;
		public IBuildSettings BuildSettings
		{
			get { return _buildSettings; }
			set { _buildSettings = value; }
		}

		#region _ID

		internal string _iD;
		/// <summary>
		/// Stays false until the first assignment that notifies, so that first assignment raises an
		/// event even when it matches the current value; for example, setting ID to null on a new
		/// node still fires with old null and new null.
		/// </summary>
		private bool __isNotFirstSet__iD;
		[AstXNameBinding("ID", PropertyRole.Attribute, SchemaType.Biml)]
		public string ID
		{
			get { return _iD; }
			set
			{
				// On a read-only node with no global override, the assignment is dropped before it
				// is counted, so Validate still treats ID as missing.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}
				// Counted before any equality check, so an assignment of the same value, or of
				// null, still counts as supplied; Validate only asks that this count be at least
				// 1.
				_countSetID++;

				// With the global change infrastructure disabled, the value is stored with no
				// event, and the first-set flag stays as it was.
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					_iD = value;
					return;
				}

				if (__isNotFirstSet__iD && _iD == value)
				{
					return; // Do not fire event for a non-change.	
				}

				__isNotFirstSet__iD = true;
				// The previous value is captured before the store so listeners receive both the
				// old and the new value.
				var oldValue = _iD;
				_iD = value;
				
				// The node's own change event is raised first; the external notification target,
				// when one is attached, is told afterwards.
				VulcanOnPropertyChanged("ID", oldValue, _iD);

				if (PropertyChangeNotificationTarget != null)
				{
				  PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ID"));
				}
			}
		}
		/// <summary>
		/// Number of accepted ID assignments, including repeats; Validate reads it to detect a
		/// missing ID.
		/// </summary>
		private int _countSetID;
		#endregion

		internal VulcanCollection<MeasureGroupPartition> _measureGroups;
		[AstXNameBinding("MeasureGroup", PropertyRole.Attribute, SchemaType.Biml, IsCollection=true)]
		public VulcanCollection<MeasureGroupPartition> MeasureGroups
		{
			get { return _measureGroups; }
		}

		#region _xsdNamespace
		internal string _xsdNamespace;
		/// <summary>
		/// Becomes true on the first assignment that actually changes the value, in both the
		/// notifying and the disabled paths.
		/// </summary>
		private bool _isXsdNamespaceExplicitlySet;
		/// <summary>
		/// Xsd namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks. This
		/// property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "xsd", PropertyRole.Attribute, SchemaType.None)]
		public string XsdNamespace
		{
			get { return _xsdNamespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Counted even when the value does not change, in the same way as for ID.
				_countSetXsdNamespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				// Even with notifications disabled, a real change still raises the explicit-set
				// flag, which keeps it consistent with the notifying path below.
				if (_xsdNamespace != value) _isXsdNamespaceExplicitlySet = true;
					_xsdNamespace = value;
					return;
				}

				// Unlike the ID setter, equality ends the call even on the first set: assigning
				// null to a new node raises no event and leaves the explicit flag false.
				if (_xsdNamespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _xsdNamespace;
				_xsdNamespace = value;
				
				// The flag is raised only after a real change has been stored.
				_isXsdNamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("XsdNamespace", oldValue, _xsdNamespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsdNamespace"));
				}
			}
		}
		private int _countSetXsdNamespace;
		#endregion

		#region _xsiNamespace
		internal string _xsiNamespace;
		/// <summary>
		/// Same rules as the xsd flag, applied to the xsi prefix value.
		/// </summary>
		private bool _isXsiNamespaceExplicitlySet;
		/// <summary>
		/// Xsi namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks. This
		/// property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "xsi", PropertyRole.Attribute, SchemaType.None)]
		public string XsiNamespace
		{
			get { return _xsiNamespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Follows the XsdNamespace setter step for step: read-only gate, counting, a
				// disabled path with no event, and no event when the value is unchanged.
				_countSetXsiNamespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_xsiNamespace != value) _isXsiNamespaceExplicitlySet = true;
					_xsiNamespace = value;
					return;
				}

				if (_xsiNamespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _xsiNamespace;
				_xsiNamespace = value;
				
				_isXsiNamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("XsiNamespace", oldValue, _xsiNamespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiNamespace"));
				}
			}
		}
		private int _countSetXsiNamespace;
		#endregion

		#region _ddl2Namespace
		internal string _ddl2Namespace;
		/// <summary>
		/// Same rules as the xsd flag, applied to the ddl2 prefix value.
		/// </summary>
		private bool _isDdl2NamespaceExplicitlySet;
		/// <summary>
		/// Ddl2 namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks. This
		/// property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "ddl2", PropertyRole.Attribute, SchemaType.None)]
		public string Ddl2Namespace
		{
			get { return _ddl2Namespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Follows the XsdNamespace setter step for step, for the ddl2 prefix.
				_countSetDdl2Namespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_ddl2Namespace != value) _isDdl2NamespaceExplicitlySet = true;
					_ddl2Namespace = value;
					return;
				}

				if (_ddl2Namespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _ddl2Namespace;
				_ddl2Namespace = value;
				
				_isDdl2NamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("Ddl2Namespace", oldValue, _ddl2Namespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl2Namespace"));
				}
			}
		}
		private int _countSetDdl2Namespace;
		#endregion

		#region _ddl22Namespace
		internal string _ddl22Namespace;
		/// <summary>
		/// Same rules as the xsd flag, applied to the ddl2_2 prefix value.
		/// </summary>
		private bool _isDdl22NamespaceExplicitlySet;
		/// <summary>
		/// Ddl2-2 namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks. This
		/// property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "ddl2_2", PropertyRole.Attribute, SchemaType.None)]
		public string Ddl22Namespace
		{
			get { return _ddl22Namespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Follows the XsdNamespace setter step for step, for the ddl2_2 prefix.
				_countSetDdl22Namespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_ddl22Namespace != value) _isDdl22NamespaceExplicitlySet = true;
					_ddl22Namespace = value;
					return;
				}

				if (_ddl22Namespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _ddl22Namespace;
				_ddl22Namespace = value;
				
				_isDdl22NamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("Ddl22Namespace", oldValue, _ddl22Namespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl22Namespace"));
				}
			}
		}
		private int _countSetDdl22Namespace;
		#endregion

		#region _ddl100100Namespace
		internal string _ddl100100Namespace;
		/// <summary>
		/// Same rules as the xsd flag, applied to the ddl100_100 prefix value.
		/// </summary>
		private bool _isDdl100100NamespaceExplicitlySet;
		/// <summary>
		/// Ddl100100 namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks.
		/// This property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "ddl100_100", PropertyRole.Attribute, SchemaType.None)]
		public string Ddl100100Namespace
		{
			get { return _ddl100100Namespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Follows the XsdNamespace setter step for step, for the ddl100_100 prefix.
				_countSetDdl100100Namespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_ddl100100Namespace != value) _isDdl100100NamespaceExplicitlySet = true;
					_ddl100100Namespace = value;
					return;
				}

				if (_ddl100100Namespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _ddl100100Namespace;
				_ddl100100Namespace = value;
				
				_isDdl100100NamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("Ddl100100Namespace", oldValue, _ddl100100Namespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl100100Namespace"));
				}
			}
		}
		private int _countSetDdl100100Namespace;
		#endregion

		#region _dwdNamespace
		internal string _dwdNamespace;
		/// <summary>
		/// Same rules as the xsd flag, applied to the dwd prefix value.
		/// </summary>
		private bool _isDwdNamespaceExplicitlySet;
		/// <summary>
		/// Dwd namespace is part of Biml to maintain XML schema compatibility with Microsoft tools and frameworks. This
		/// property only exists for XML round-trip compatibility and should never be used or altered as part of normative
		/// Biml.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2000/xmlns/}" + "dwd", PropertyRole.Attribute, SchemaType.None)]
		public string DwdNamespace
		{
			get { return _dwdNamespace; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false
				   && IsAstNodeReadOnly)
				{
					return;
				}

				// Follows the XsdNamespace setter step for step, for the dwd prefix.
				_countSetDwdNamespace++;

				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_dwdNamespace != value) _isDwdNamespaceExplicitlySet = true;
					_dwdNamespace = value;
					return;
				}

				if (_dwdNamespace == value) return;  // Do not fire event for a non-change.	
				var oldValue = _dwdNamespace;
				_dwdNamespace = value;
				
				_isDwdNamespaceExplicitlySet = true;

				VulcanOnPropertyChanged("DwdNamespace", oldValue, _dwdNamespace);

				if (PropertyChangeNotificationTarget != null)
				{
					PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DwdNamespace"));
				}
			}
		}
		private int _countSetDwdNamespace;
		#endregion

		/// <summary>
		/// Provides support for retrieving the value of properties generically.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Property names are matched by exact, case-sensitive comparison; any name not listed
			// here, including a wrongly cased one, falls through to the base lookup.
			switch (propertyName)
			{
				case "ID":
					return this.ID;
				case "MeasureGroups":
					return this.MeasureGroups;
				case "XsdNamespace":
					return this.XsdNamespace;
				case "XsiNamespace":
					return this.XsiNamespace;
				case "Ddl2Namespace":
					return this.Ddl2Namespace;
				case "Ddl22Namespace":
					return this.Ddl22Namespace;
				case "Ddl100100Namespace":
					return this.Ddl100100Namespace;
				case "DwdNamespace":
					return this.DwdNamespace;
				default:
					break;
			}

			return base.GetPropertyValue(propertyName);
		}

		#region EventHandlers

		/// <summary>
		/// MeasureGroups changes are sent to the local handler before the base handler sees them,
		/// so new children already carry their property name when the base code runs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			switch (propertyName)
			{
				case "MeasureGroups":
					_measureGroups_CollectionChanged(sender, e);
					break;
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		/// <summary>
		/// For Add and Replace, stamps each new item's XmlMapping.PropertyName with the collection
		/// name; Remove, Move and Reset go through without stamping. Local listeners are notified
		/// first, then the external target.
		/// </summary>
		private void _measureGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				// The foreach casts each new item to MeasureGroupPartition, so an item of another
				// type throws InvalidCastException at this point.
				foreach (MeasureGroupPartition o in e.NewItems)
				{
					o.XmlMapping.PropertyName = "MeasureGroups";
				}
			}

			VulcanOnCollectionPropertyChanged("MeasureGroups", e);

			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "MeasureGroups", e);
			}
		}
		#endregion

		/// <summary>
		/// Copying, merging and incremental XML emission all throw NotImplementedException on this
		/// node; copies are made through the Duplicate overloads instead.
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
		    SymbolTable = new SymbolTable(this);
			// The collection is created already knowing its parent and property name, which lets
			// it report changes as MeasureGroups.
			_measureGroups = new VulcanCollection<MeasureGroupPartition>() { ParentItem = this, PropertyName = "MeasureGroups" };
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			// Base checks run first. A missing ID is then reported as an error only when no
			// assignment was ever accepted; parsing an ID element counts as one, even when the
			// element is empty.
			base.Validate(validationReporter);

			if (_countSetID < 1) validationReporter.Report(this, "ID", Severity.Error, ValidationCode.MissingRequiredProperty, "Required property 'ID' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ID'.");
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Builds a new collection each call: the base nodes first, then each direct measure
			// group partition in collection order. Descendants of those children are not added
			// here.
			var result = new VulcanCollection<IFrameworkItem>(); 
			result.AddRange(base.DefinedAstNodes());
			if (_measureGroups != null)
				foreach (var lvalue in _measureGroups)
				{
					result.Add(lvalue);
				}
			return result;
		}

		/// <summary>
		/// A detached node, or one whose mapping has no property name, is written as a Cube
		/// element; otherwise the base chooses the name.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			// do not emit the default localname for root nodes not parented by the things that make them roots
			if (ParentItem == null || XmlMapping.PropertyName == null) return "Cube";
			return base.GetSchemaLocalName();
		}
		#region Scopes
		/// <summary>
		/// Returns a new one-element list holding this node's own ScopeBoundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> { ScopeBoundary };
		}

		/// <summary>
		/// Every overload ends in Duplicate(parent, mapping); an overload called without a parent
		/// places the copy under the source's own parent.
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

		/// <summary>
		/// Starts a fresh mapping dictionary, so nothing from an earlier duplication is reused.
		/// </summary>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The symbol table fills duplicateMapping first. The dictionary lookups that follow
			// need an entry for this node, and a missing key throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// Any CubePartition, including a subclass, is accepted; a null target or one of
			// another type throws ArgumentException after the base copy has already run.
			if (targetItem == null || !typeof(CubePartition).IsAssignableFrom(targetItem.GetType())) { throw new ArgumentException("Provided target node is not of the correct type."); }
			CubePartition target = (CubePartition)targetItem;
			// Assigned through the setter, so the read-only gate and the set counter apply to the
			// copy as well.
			target.ID = this.ID;
			foreach (var lvalue in this.MeasureGroups)
			{
				// Each child's copy must already be in the mapping. It is added to the target
				// before its own values are copied, so the children keep the source's order.
				var newObject = duplicateMapping[lvalue];
				target.MeasureGroups.Add((MeasureGroupPartition)newObject);
				lvalue.DuplicateInto(newObject, duplicateMapping);
			}
			// Namespace values also go through the setters, so a copy of a non-null value raises
			// the explicit-set flag on the target.
			target.XsdNamespace = this.XsdNamespace;
			target.XsiNamespace = this.XsiNamespace;
			target.Ddl2Namespace = this.Ddl2Namespace;
			target.Ddl22Namespace = this.Ddl22Namespace;
			target.Ddl100100Namespace = this.Ddl100100Namespace;
			target.DwdNamespace = this.DwdNamespace;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Builds an empty node under the given parent and copies only the mapping's property
			// and element names; the ID, children and namespaces are left for DuplicateInto.
			return new CubePartition(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}

		#endregion Scopes
		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
    // Appends this node's fields to an already open JSON object. includeLeadingComma is carried
    // across fields and calls, so each field after the first gets a leading comma. Example: ID
    // "A", no groups and all flags off writes "ID": "A", or "iD" with camelCase, and leaves the
    // flag true.
    base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
    if ((ID != null) || includeNullValues)
    {
				// JsonEscape does the escaping of the string value, and the result is wrapped in
				// quotes; a null value is written as the bare token null only when
				// includeNullValues is set.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "iD" : "ID", ID == null ? "null" : "\"" + ID.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if (includeEmptyCollections || this.MeasureGroups.Count > 0)
    {
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "measureGroups" : "MeasureGroups");
				builder.AppendLine();
				includeLeadingComma = true;
	// Children are written with a false leading-comma flag, so the list inside the brackets starts
	// without a comma whatever the outer state is.
	JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.MeasureGroups);
				builder.AppendLine("]");
    }
    if ((XsdNamespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsdNamespace" : "XsdNamespace", XsdNamespace == null ? "null" : "\"" + XsdNamespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if ((XsiNamespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiNamespace" : "XsiNamespace", XsiNamespace == null ? "null" : "\"" + XsiNamespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if ((Ddl2Namespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl2Namespace" : "Ddl2Namespace", Ddl2Namespace == null ? "null" : "\"" + Ddl2Namespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if ((Ddl22Namespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl22Namespace" : "Ddl22Namespace", Ddl22Namespace == null ? "null" : "\"" + Ddl22Namespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if ((Ddl100100Namespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl100100Namespace" : "Ddl100100Namespace", Ddl100100Namespace == null ? "null" : "\"" + Ddl100100Namespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
    if ((DwdNamespace != null) || includeNullValues)
    {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dwdNamespace" : "DwdNamespace", DwdNamespace == null ? "null" : "\"" + DwdNamespace.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
    }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths must begin with "Biml", compared with case sensitivity; removing the
			// five-character "Biml/" prefix leaves the relative path. "Biml" on its own maps to
			// this type, and anything else returns null.
			if (input.StartsWith("Biml/", StringComparison.Ordinal)) { input = input.Substring(5); }
			else if (input == "Biml") { return typeof(CubePartition); }
			else { return null; }

			// Example: "Biml/ID" leaves "ID", which has no slash and returns the ID property.
			// "Biml/MeasureGroups/MeasureGroup" leaves "MeasureGroups/MeasureGroup", which returns
			// the MeasureGroupPartition type.
			int index = input.IndexOf("/", StringComparison.Ordinal);
			if (index < 0) // no more slashes, this is the last element
			{
				switch (input)
				{
					case "ID" : return typeof(CubePartition).GetProperty("ID");
					case "MeasureGroups" : return typeof(CubePartition).GetProperty("MeasureGroups");
					case "XsdNamespace" : return typeof(CubePartition).GetProperty("XsdNamespace");
					case "XsiNamespace" : return typeof(CubePartition).GetProperty("XsiNamespace");
					case "Ddl2Namespace" : return typeof(CubePartition).GetProperty("Ddl2Namespace");
					case "Ddl22Namespace" : return typeof(CubePartition).GetProperty("Ddl22Namespace");
					case "Ddl100100Namespace" : return typeof(CubePartition).GetProperty("Ddl100100Namespace");
					case "DwdNamespace" : return typeof(CubePartition).GetProperty("DwdNamespace");
				}
			}
			else
			{
				string currentToken = input.Substring(0, index);
				string remainder = input.Substring(index + 1);

				switch (currentToken)
				{
					case "MeasureGroups":
					{
						int subIndex = remainder.IndexOf("/", StringComparison.Ordinal);
						if (subIndex < 0) // no more slashes, this is the last element
						{
							switch (remainder)
							{
								case "MeasureGroup" : return typeof(MeasureGroupPartition);
							}
						}
						else
						{
							// Deeper paths such as "MeasureGroup/X" give the remainder "X" to
							// MeasureGroupPartition's own lookup.
							currentToken = remainder.Substring(0, subIndex);
							remainder = remainder.Substring(subIndex + 1);
							switch (currentToken)
							{
								case "MeasureGroup" : return MeasureGroupPartition.GetReflectionInfoFromXmlParsePath(remainder);
							}
						}
						break;
					}
				}
			}
			// Tokens with no match fall back to the base AstNode lookup, using the path with its
			// "Biml/" prefix already removed.
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Returns a new empty list on every call.
			var propertyList = new List<PropertyInfo>();
			return propertyList;
		}

		public override bool StructureEquals(object value)
		{
			// Null or a non-CubePartition gives false; otherwise the private overload compares the
			// base structure, ID, children and namespaces, in that order.
			CubePartition target = value as CubePartition;
			return target != null && StructureEquals(target);
		}

		private bool StructureEquals(CubePartition value)
		{
			if (!base.StructureEquals(value)) { return false; }
			if (this.ID != value.ID) { return false; }
			// Children are compared by position, so the lists [a,b] and [b,a] count as different
			// even when they hold the same items.
			if (this.MeasureGroups.Count != value.MeasureGroups.Count) { return false; }
			for (int i = 0; i < this.MeasureGroups.Count; i++)
			{
				// The same reference, including null on both sides, passes without a deep check. A
				// null on this side facing a non-null item fails, and otherwise the child's own
				// StructureEquals decides.
				if (this.MeasureGroups[i] != value.MeasureGroups[i])
				{
					if (this.MeasureGroups[i] == null || !this.MeasureGroups[i].StructureEquals(value.MeasureGroups[i])) { return false; }
				}
			}
			// Namespace strings use ordinal equality, so two values that differ only in case are
			// not equal.
			if (this.XsdNamespace != value.XsdNamespace) { return false; }
			if (this.XsiNamespace != value.XsiNamespace) { return false; }
			if (this.Ddl2Namespace != value.Ddl2Namespace) { return false; }
			if (this.Ddl22Namespace != value.Ddl22Namespace) { return false; }
			if (this.Ddl100100Namespace != value.Ddl100100Namespace) { return false; }
			if (this.DwdNamespace != value.DwdNamespace) { return false; }
			return true;
		}
		#endregion Serialization

		#region FriendlyType
		/// <summary>
		/// Returns the same short name that the friendly-name table below uses as a key for this
		/// class.
		/// </summary>
		public static string FriendlyTypeNameStatic { get { return "CubePartition"; } }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
		#endregion

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			// Collects the base node's references first, then each measure group's references in
			// collection order, into one new list.
			List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> result = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			result.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach (MeasureGroupPartition lvalue in this.MeasureGroups)
			{
				result.AddRange(lvalue.GetAllItemsReferencedByDefinedSuccessors());
			}
			return result;
		}
		#region IRootItem
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Type TierFilteredRootItemType { get { return null; } }

		#region RootAccessors
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AddRootNode(IFrameworkItem frameworkItem)
		{
			// Only MeasureGroupPartition instances are added; null or any other item is ignored
			// without an error.
			var root = frameworkItem as MeasureGroupPartition;
			if (root != null) this.MeasureGroups.Add(root);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool RemoveRootNode(IFrameworkItem frameworkItem)
		{
			// Returns false for null, for items of another type, and for items not found in the
			// collection.
			var root = frameworkItem as MeasureGroupPartition;
			return root != null && this.MeasureGroups.Remove(root);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRootCollection(object collection)
		{
			// Compares by reference, so a different collection holding the same items gives false.
			return collection == this.MeasureGroups;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool IsRootCollectionObjectType(Type type)
		{
			// Uses IsAssignableFrom, so a type derived from MeasureGroupPartition counts;
			// GetRootCollectionName(Type) below requires the exact type and returns null for such
			// a derived type.
			return typeof(MeasureGroupPartition).IsAssignableFrom(type);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
		{
			// True exactly when GetRootCollectionName(frameworkItem) returns a name, which uses an
			// is-test and so accepts derived instances.
			return GetRootCollectionName(frameworkItem) != null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(IFrameworkItem frameworkItem)
		{
			if (frameworkItem is MeasureGroupPartition) return "MeasureGroups";
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(Type type)
		{
			if (type == typeof(MeasureGroupPartition)) return "MeasureGroups";
			return null;
		}

		public Type GetRootItemType(string collectionName, string elementName)
		{
			// Both names must match exactly and with case sensitivity; "MeasureGroups" paired with
			// any element name other than "MeasureGroup" gives null.
			if (collectionName == "MeasureGroups" && elementName == "MeasureGroup") return typeof(MeasureGroupPartition);

			return null;
		}
		#endregion RootAccessors
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string RootItemXsdName { get { return "Cube"; } }

		#endregion IRootItem
		#region IFriendlyNameResolver

		/// <summary>
		/// Resolves simple names to their canonical type name
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static string ResolveFriendlyTypeName(string friendlyTypeName)
		{
			// Returns the mapped full name, or the input unchanged when no key matches: "Cube"
			// resolves to the model's Cube class, while "Foo" comes back as "Foo". A null input
			// throws ArgumentNullException from the dictionary lookup.
			string longName;
			if (_friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out longName)) return longName;
			return friendlyTypeName;
		}

		/// <summary>
		/// Keys are short names. A few keys differ from the class they resolve to, for example
		/// CubeMeasureSource resolves to ColumnSource and DataModel resolves to DataItem.
		/// </summary>
		private static Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string>()
		{
			{"AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode"},
			{"NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem"},
			{"Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube"},
			{"CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension"},
			{"Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective"},
			{"MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup"},
			{"Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure"},
			{"MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript"},
			{"Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi"},
			{"Action", "Ixvatro.Biml.SsasEmitter.Model.Action"},
			{"StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction"},
			{"DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction"},
			{"ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction"},
			{"Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension"},
			{"Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute"},
			{"Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy"},
			{"HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel"},
			{"Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition"},
			{"AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign"},
			{"Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation"},
			{"NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission"},
			{"DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission"},
			{"CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission"},
			{"DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission"},
			{"DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission"},
			{"DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource"},
			{"Role", "Ixvatro.Biml.SsasEmitter.Model.Role"},
			{"MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure"},
			{"MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel"},
			{"MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn"},
			{"MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn"},
			{"MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission"},
			{"Database", "Ixvatro.Biml.SsasEmitter.Model.Database"},
			{"DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView"},
			{"Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation"},
			{"AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation"},
			{"CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute"},
			{"CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy"},
			{"PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension"},
			{"PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup"},
			{"PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure"},
			{"PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation"},
			{"PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi"},
			{"PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction"},
			{"DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference"},
			{"CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource"},
			{"DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding"},
			{"MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding"},
			{"CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding"},
			{"ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding"},
			{"RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding"},
			{"CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding"},
			{"MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension"},
			{"MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension"},
			{"MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension"},
			{"MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension"},
			{"MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension"},
			{"MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension"},
			{"MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand"},
			{"MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty"},
			{"ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration"},
			{"AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship"},
			{"ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching"},
			{"ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter"},
			{"PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource"},
			{"QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource"},
			{"DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource"},
			{"DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource"},
			{"AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension"},
			{"AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute"},
			{"AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension"},
			{"AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute"},
			{"AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission"},
			{"CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission"},
			{"ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo"},
			{"RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember"},
			{"ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource"},
			{"TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource"},
			{"QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource"},
			{"IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource"},
			{"ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification"},
			{"ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification"},
			{"ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification"},
			{"DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag"},
			{"DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn"},
			{"MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters"},
			{"MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter"},
			{"MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue"},
			{"MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute"},
			{"MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition"},
			{"CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition"},
			{"PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute"},
			{"PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy"},
			{"DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem"},
			{"CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission"}
		};

		public static Dictionary<string, string> GetFriendlyTypeNames()
		{
			// Returns the shared static dictionary itself rather than a copy, so any change a
			// caller makes also affects ResolveFriendlyTypeName everywhere.
			return _friendlyTypeNameMapping;
		}



		#endregion
		#region ParsingInformation

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Parse(ParserContext context)
		{
			// A context built for a different item is ignored; otherwise the context's element is
			// handed to the base Parse overload together with the context.
			if (context.FrameworkItem != this) { return; }
			Parse(context.XElement, context);
		}

		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			// Each xmlns attribute is matched by its full name. A match stores the value through
			// its setter and annotates the attribute with this node and the property name, which
			// ties the XML back to the model. Any other attribute goes to the base.
			if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "ddl100_100")
			{
				this.Ddl100100Namespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Ddl100100Namespace");
			}
			else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "ddl2_2")
			{
				this.Ddl22Namespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Ddl22Namespace");
			}
			else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "ddl2")
			{
				this.Ddl2Namespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Ddl2Namespace");
			}
			else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "dwd")
			{
				this.DwdNamespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("DwdNamespace");
			}
			else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "xsd")
			{
				this.XsdNamespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("XsdNamespace");
			}
			else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}" + "xsi")
			{
				this.XsiNamespace = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("XsiNamespace");
			}
			else
			{
				base.ParseAttribute(attribute, context);
			}
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Child element names are resolved in the language's default XML namespace, so the
			// same local name in another namespace falls through to the base.
			if (child.Name == XName.Get("ID", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The element's text becomes the ID; an empty element sets an empty string, which
				// still counts as supplied for Validate.
				this.ID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("ID");
			}
			else if (child.Name == XName.Get("MeasureGroups", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Only MeasureGroup elements advance the index, so other elements are skipped
				// without leaving gaps: <MeasureGroup/><Other/><MeasureGroup/> gives indexes 0 and
				// 1.
				int currentIndex = 0;
				foreach (XElement lvalue in child.Elements())
				{
					if (lvalue.Name == XName.Get("MeasureGroup", context.LanguageSettings.DefaultXmlNamespace))
					{
						// The child is given its file, index, property name and tracking setting
						// before it is parsed, and it joins MeasureGroups only after ParseInto
						// finishes. The IFlowFile cast throws InvalidCastException if the file is
						// not one.
						var newItem = new MeasureGroupPartition(this){ BimlFile = context.BimlFile };
						newItem.XmlMapping.Index = currentIndex++;
						newItem.XmlMapping.PropertyName = "MeasureGroups";
						newItem.XmlMapping.FlowFile = (IFlowFile)context.BimlFile;
						newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						ParserContext subContext = context.CreateSubContext(lvalue, newItem);
						newItem.ParseInto(subContext);
						this.MeasureGroups.Add(newItem);

					}
				}
			}
			else
			{
				base.ParseChild(child, context);
			}
		}
		#endregion ParsingInformation

		/// <summary>
		/// Each property of this class has a null default, so GetDefaultValue returns null for
		/// every name it handles directly.
		/// </summary>
		public static string IDDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string XsdNamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string XsiNamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string Ddl2NamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string Ddl22NamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string Ddl100100NamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static string DwdNamespaceDefaultValue
		{
			get
			{
				return null;
			}
		}
		public static new object GetDefaultValue(string propertyName)

		{
			// Hides the base static method. MeasureGroups and any unknown name are passed on to
			// the AstNode defaults.
			switch (propertyName)
			{
				case "ID": return IDDefaultValue;
				case "XsdNamespace": return XsdNamespaceDefaultValue;
				case "XsiNamespace": return XsiNamespaceDefaultValue;
				case "Ddl2Namespace": return Ddl2NamespaceDefaultValue;
				case "Ddl22Namespace": return Ddl22NamespaceDefaultValue;
				case "Ddl100100Namespace": return Ddl100100NamespaceDefaultValue;
				case "DwdNamespace": return DwdNamespaceDefaultValue;
			}
			return AstNode.GetDefaultValue(propertyName);
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// A null default casts to null for a reference type T, but unboxing null for a value
			// type T throws NullReferenceException.
			return (T)GetDefaultValue(propertyName);
		}

		#region BimlGeneration

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the open tag, this node's attributes, and the optional default engine
			// namespace, then either closes the tag at once or writes the children followed by a
			// closing tag at the same indent.
			string tagName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", tagName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			}
			// The element self-closes only when there are no measure groups, the ID is null, and
			// the base has no children either.
			if (!HasAnyBimlChildNodes()) { builder.AppendLine(" />"); }
			else
			{
				builder.AppendLine(">");
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", tagName);
			}
		}

		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// Only non-null namespaces produce an xmlns attribute, always in the fixed order xsd,
			// xsi, ddl2, ddl2_2, ddl100_100, dwd, regardless of their order in the input.
			if (XsdNamespace != null) builder.Append(@" xmlns:xsd=""{0}""", XsdNamespace == null ? string.Empty : XsdNamespace.ToString().UnencodedXmlAttribute());
			if (XsiNamespace != null) builder.Append(@" xmlns:xsi=""{0}""", XsiNamespace == null ? string.Empty : XsiNamespace.ToString().UnencodedXmlAttribute());
			if (Ddl2Namespace != null) builder.Append(@" xmlns:ddl2=""{0}""", Ddl2Namespace == null ? string.Empty : Ddl2Namespace.ToString().UnencodedXmlAttribute());
			if (Ddl22Namespace != null) builder.Append(@" xmlns:ddl2_2=""{0}""", Ddl22Namespace == null ? string.Empty : Ddl22Namespace.ToString().UnencodedXmlAttribute());
			if (Ddl100100Namespace != null) builder.Append(@" xmlns:ddl100_100=""{0}""", Ddl100100Namespace == null ? string.Empty : Ddl100100Namespace.ToString().UnencodedXmlAttribute());
			if (DwdNamespace != null) builder.Append(@" xmlns:dwd=""{0}""", DwdNamespace == null ? string.Empty : DwdNamespace.ToString().UnencodedXmlAttribute());
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			// Base children come first, then MeasureGroups, then ID. Example: with ID "C1" and one
			// group, this writes the MeasureGroups block followed by <ID>C1</ID>.
			bool childPersisted = base.GetBimlChildFragment(builder, indentCount);
			if (MeasureGroups.Count > 0)
			{
				childPersisted = true;
				builder.AppendLine(indentCount, "<MeasureGroups>");
				foreach (MeasureGroupPartition lvalue in MeasureGroups)
				{
					// Children are written one indent deeper and without the default namespace
					// attribute.
					lvalue.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</MeasureGroups>");
			}
			// The ID element is always written and the method always returns true; a null ID
			// becomes an empty <ID></ID>.
			childPersisted = true;
			builder.AppendLine(indentCount, "<ID>{0}</ID>", ID == null ? string.Empty : ID.ToString().UnencodedXmlText());
			return childPersisted;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Mirrors GetBimlChildFragment: measure groups or a non-null ID are enough to need
			// child content.
			if (MeasureGroups.Count > 0)
			{
				return true;
			}
			if (ID != null)
			{
				return true;
			}
			return base.HasAnyBimlChildNodes();
		}

		#endregion BimlGeneration
		#region ClassEnd
        /// <summary>
        /// The explicit interface member forwards straight to the base implementation.
        /// </summary>
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            base.ForceNotifyPropertyChanged(propertyName);
        }

		#endregion
	}
}
