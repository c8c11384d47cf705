/*
 * Represents one cube permission in a Biml model: a ReadSourceData setting plus ordered lists of
 * cell permissions and dimension permissions, layered on the NamedPermission base. ParseChild
 * builds the node from XML child elements, creating and parsing each child before adding it to its
 * collection. GetBimlFragment and GetJson write the node back out, and both leave ReadSourceData
 * out while it equals Allowed. Changes to the property and to both collections are raised through
 * VulcanOnPropertyChanged or VulcanOnCollectionPropertyChanged and then passed to
 * PropertyChangeNotificationTarget when one is set. Duplication runs through SymbolTable's
 * source-to-duplicate mapping, and DuplicateInto expects that mapping to hold an entry for every
 * child before it runs.
 */
#region Warnings

#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

#endregion

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using Lxml = System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using System.Collections.Generic;
using System;
using System.Collections.Specialized;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using System.Text;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Cube permission.
    /// </summary>
    public class CubePermission : NamedPermission
    {
        /// <summary>
        /// Backing field for ReadSourceData. Emission and JSON output treat
        /// PermissionAllowedValue.Allowed as the default and write nothing for it.
        /// </summary>
        private PermissionAllowedValue _readSourceData;
        /// <summary>
        /// Becomes true whenever the setter stores a value that differs from the current one, and
        /// nothing in this class ever sets it back to false.
        /// </summary>
        private bool _isReadSourceDataExplicitlySet;
        // ReSharper disable once NotAccessedField.Local
        private int _countSetReadSourceData;

        /// <summary>
        /// Both collections are created in InitializeAstNode with this node as ParentItem. The
        /// properties are get-only, so callers change the contents and can never swap in a
        /// different collection.
        /// </summary>
        private VulcanCollection<CellPermission> _cellPermissions;
        private VulcanCollection<CubeDimensionPermission> _dimensionPermissions;

        /// <summary>
        /// Backing field for IsInBrokenLiveBimlScript; its setter raises events only when the value
        /// actually changes.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// Passes the parent to NamedPermission, then builds both child collections, so
        /// CellPermissions and DimensionPermissions are non-null on every instance this constructor
        /// creates.
        /// </summary>
        public CubePermission(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        #region Properties

        /// <summary>
        /// Bound to the ReadSourceData child element. The two collection properties below are bound
        /// the same way, but with true as the last argument.
        /// </summary>
        [AstXNameBinding("ReadSourceData", PropertyRole.Child, SchemaType.ClrNamespace, false)]
        public PermissionAllowedValue ReadSourceData 
        {
            get
            {
                return _readSourceData;
            }
            // There are two paths. When the change infrastructure is disabled, the value is stored
            // with no events. Otherwise the value is stored and both notifications are raised, but
            // only if it really differs. For example, assigning Allowed while the field already
            // holds Allowed changes nothing on the enabled path except the counter.
            set 
            {
                // This if statement should be added to all property setter implementations to prevent allowing the property
                // value to be changed for objects that have been bound and compiled.  The OverrideReadOnlyFrameworkItems
                // flag allows for object manipulation without having to explicitly set each object's IsReadOnly value.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                {
                    // A write to a read-only node is dropped silently, and the counter below is
                    // not incremented.
                    return;
                }

                // Counts every write that gets past the read-only check, including writes of an
                // equal value.
                _countSetReadSourceData++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
                {
                    // When the change event infrastructure is disabled, the value is stored without raising any events.
                    if (_readSourceData != value)
                    {
                        _isReadSourceDataExplicitlySet = true;
                    }

                    // This store runs even when the value is unchanged, which leaves the field as
                    // it was.
                    _readSourceData = value;
                }
                else
                {
                    if (_readSourceData != value)
                    {
                        // The old value is kept before it is overwritten so that the change event
                        // can carry both the old and the new value.
                        var oldValue = _readSourceData;
                        _readSourceData = value;
                        _isReadSourceDataExplicitlySet = true;

                        // The local event is raised first, then the external target is told. Both
                        // happen after the field and the flag are updated, so handlers read the
                        // new value.
                        VulcanOnPropertyChanged("ReadSourceData", (object)oldValue, (object)_readSourceData);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                                this,
                                new PropertyChangedEventArgs("ReadSourceData"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the CellPermission elements to this collection. Only the contents can change,
        /// because there is no setter.
        /// </summary>
        [AstXNameBinding("CellPermission", PropertyRole.Child, SchemaType.ClrNamespace, true)]
        public VulcanCollection<CellPermission> CellPermissions 
        {
            get
            {
                return _cellPermissions;
            }
        }

        [AstXNameBinding("DimensionPermission", PropertyRole.Child, SchemaType.ClrNamespace, true)]
        public VulcanCollection<CubeDimensionPermission> DimensionPermissions 
        {
            get
            {
                return _dimensionPermissions;
            }
        }
		#endregion

        /// <summary>
        /// See <see cref="AstNode.GetPropertyValue"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            
            // Looks up by the exact, case-sensitive property name. Any name not matched here is
            // passed on to the base class.
            if (propertyName == "ReadSourceData")
            {
                return ReadSourceData;
            }

            if (propertyName == "CellPermissions")
            {
                return CellPermissions;
            }

            if (propertyName == "DimensionPermissions")
            {
                return DimensionPermissions;
            }

            return base.GetPropertyValue(propertyName);
        }


        /// <summary>
        /// See <see cref="IScopedItem.NotifyCollectionPropertyChanged"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) 
        { 

            // The two checks are independent, and a name can match at most one of them. The base
            // implementation runs afterwards for every name, including these two.
            if (propertyName == "CellPermissions")
            {
                _cellPermissions_CollectionChanged(sender, e);
            }

            if (propertyName == "DimensionPermissions")
            {
                _dimensionPermissions_CollectionChanged(sender, e);
            }

            
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Runs when CellPermissions changes. It tags the new items, raises the local collection
        /// event, then forwards the change to the notification target when one is set.
        /// </summary>
        private void _cellPermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) 
        {

            // For Add and Replace, each new item gets its XmlMapping.PropertyName set, which
            // GetSchemaLocalName uses later. Remove, Move and Reset skip this loop, because their
            // NewItems has nothing to tag.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
	        {
		        // The foreach casts each entry to IFrameworkItem, so an entry of any other type
		        // would throw InvalidCastException.
		        foreach (IFrameworkItem item in e.NewItems) 
                {
                    item.XmlMapping.PropertyName = "CellPermissions";
                }
	        }

            
            // The local collection event is raised before the change is forwarded to the external
            // notification target.
            VulcanOnCollectionPropertyChanged("CellPermissions", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "CellPermissions", e);
            }
        }

        /// <summary>
        /// Works the same way as the CellPermissions handler, but tags items with
        /// "DimensionPermissions".
        /// </summary>
        private void _dimensionPermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) 
        {

            // Only Add and Replace carry new items that need their PropertyName set to route later
            // emission.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
	        {
		        foreach (IFrameworkItem item in e.NewItems) 
                {
                    item.XmlMapping.PropertyName = "DimensionPermissions";
                }
	        }

            
            VulcanOnCollectionPropertyChanged("DimensionPermissions", e);

            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DimensionPermissions", e);
            }
        }

        /// <summary>
        /// See <see cref="AstNode.CopyFrom"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws. Duplicate and DuplicateInto are the copy path this type supports.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// See <see cref="AstNode.MergeFrom"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, so merging can never be applied to this node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }


        /// <summary>
        /// See <see cref="AstNode.EmitXmlForAction"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Always throws. Full emission through GetBimlFragment is the output path this type
            // provides.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// See <see cref="AstNode.EmitXmlForProperty"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, whatever the property name or index.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// The PropertyName strings set here are the same strings compared in
        /// NotifyCollectionPropertyChanged, GetPropertyValue and the collection-changed handlers,
        /// so they must stay identical.
        /// </summary>
        private void InitializeAstNode()
        {
            _cellPermissions = new VulcanCollection<CellPermission>()
            { 
                
                ParentItem = this, 
                PropertyName = "CellPermissions"
            };

            _dimensionPermissions = new VulcanCollection<CubeDimensionPermission>()
            { 
                
                ParentItem = this, 
                PropertyName = "DimensionPermissions"
            };
        }
		#region LiveBind
		

        /// <summary>
        /// "IsInBrokenLiveBimlScript" is a flag that indicates this item has failed Live Bind processing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            // Plain read of the backing field, with no side effects.
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            set
            {
                // Events are raised only when the value changes. The external target is notified
                // for TemplateIcon16, not for this property's own name.
                if (_isInBrokenLiveBimlScript != value)
                {
                    bool oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;

                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", (object)oldValue, (object)_isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
                            this,
                            new PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

		#endregion LiveBind
        

        /// <summary>
        /// See <see cref="IFrameworkItem.DefinedAstNodes" />.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() 
        {
            // Builds a new list each call: the base nodes first, then the cell permissions, then
            // the dimension permissions, each in collection order. Only direct children are added;
            // their descendants are not walked.
            var ret = new VulcanCollection<IFrameworkItem>();
            ret.AddRange(base.DefinedAstNodes());

            // The null checks let this method run even if a collection has not been assigned yet.
            if (_cellPermissions != null) 
            {
                foreach (var item in _cellPermissions) 
                {
                    ret.Add(item);
                }
            }
            if (_dimensionPermissions != null) 
            {
                foreach (var item in _dimensionPermissions) 
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        /// <summary>
        /// This method returns the schema local name for the object, based on the object
        /// name as called for in the Biml Schema.  This function is used almost exclusively
        /// during emission to output properly cased XML.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Returns "CubePermission" when the node sits in a CubePermissions collection or has
            // no PropertyName yet, such as a node built in code. Any other PropertyName is handled
            // by the base class. DuplicateHusk copies PropertyName, so a duplicate resolves to the
            // same element name.
            if ((XmlMapping.PropertyName == "CubePermissions") || (XmlMapping.PropertyName == null)) 
            {
                return "CubePermission";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Provides an interface for enumerating the scope boundaries for a given object.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new list holding just this node's ScopeBoundary.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.Duplicate()"/>.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            // Every Duplicate overload ends in the two-argument version. This one keeps the
            // current parent, and the parent-only overload starts with an empty mapping.
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.Duplicate(Dictionary&lt;IFrameworkItem, IFrameworkItem&gt;)" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.Duplicate(IFrameworkItem)" />.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.Duplicate(IFrameworkItem, Dictionary&lt;IFrameworkItem, IFrameworkItem&gt;)" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
        {
            // Add the source/target definition for this object to the duplicate dictionary.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Duplicate from the source object to the target duplicate object.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            // Returns the duplicate registered by SymbolTable. DuplicateInto indexes
            // duplicateMapping for every child as well, so each child needs an entry there, or the
            // dictionary indexer throws KeyNotFoundException.
            return duplicateMapping[this];
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.DuplicateInto" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base class copies the inherited state first; the type check below runs after
            // that.
            base.DuplicateInto(targetItem, duplicateMapping);

            var target = targetItem as CubePermission;

            // The target must be a CubePermission; a null target or any other type raises
            // ArgumentException.
            if (target == null)
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            
            
            // Simple Property ReadSourceData
            target.ReadSourceData = ReadSourceData;
            

            
            // Each child's duplicate is taken from the mapping, appended to the target in source
            // order, and then filled recursively. The target collections are not cleared first, so
            // the target should start empty, as one made by DuplicateHusk does, or children pile
            // up.
            foreach (var item in CellPermissions)
            {
                var newItem = duplicateMapping[item];
                target.CellPermissions.Add((CellPermission)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            

            
            // Follows the same steps as the cell loop. Each duplicate is added before it is
            // filled, so the target's collection-changed handling sees the child while it is still
            // an empty husk.
            foreach (var item in DimensionPermissions)
            {
                var newItem = duplicateMapping[item];
                target.DimensionPermissions.Add((CubeDimensionPermission)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }
            
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.DuplicateHusk" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty CubePermission under the given parent and copies only the two
            // XmlMapping names. ReadSourceData and the children are filled in afterwards by
            // DuplicateInto.
            var target = new CubePermission(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName
                }
            };

            return target;
        }

        /// <summary>
        /// See <see cref="IFrameworkItem.GetJson" />.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base class writes its own properties first and updates includeLeadingComma. Each
            // property below puts a comma in front whenever something was already written, and
            // then sets the flag to true.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Written only when the value is not Allowed or when defaults are requested. The value
            // is the enum's name, JSON-escaped and quoted.
            if ((ReadSourceData != PermissionAllowedValue.Allowed) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}",
                includeLeadingComma ? "," : String.Empty,
                camelCaseNames ? "readSourceData" : "ReadSourceData",
                "\"" + JsonExtensions.JsonEscape(ReadSourceData.ToString()) + "\"");

                includeLeadingComma = true;
            }
            // An empty collection is written only when includeEmptyCollections is set. Its
            // elements are rendered by JsonEmitter.ProcessJsonPropertyList between the brackets.
            if ((includeEmptyCollections) || (CellPermissions.Count > 0))
            {
                builder.AppendFormat("{0}\"{1}\": [", 
                    includeLeadingComma ? "," : String.Empty, 
                    camelCaseNames ? "cellPermissions" : "CellPermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, CellPermissions);
                builder.AppendLine("]");
            }
            // The same rule applies to DimensionPermissions: non-empty, or empty collections
            // explicitly requested.
            if ((includeEmptyCollections) || (DimensionPermissions.Count > 0))
            {
                builder.AppendFormat("{0}\"{1}\": [", 
                    includeLeadingComma ? "," : String.Empty, 
                    camelCaseNames ? "dimensionPermissions" : "DimensionPermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DimensionPermissions);
                builder.AppendLine("]");
            }
        }



        /// <summary>
        /// Gets the specifically bound set or get accessor instance for the specified input.
        /// </summary>
        /// <param name="input">The XML type parse string from the mappings.</param>
        /// <returns>The specifically bound set or get accessor instance.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Reads a slash-separated path. With no slash, one of the three property names returns
            // its PropertyInfo. "CellPermissions/CellPermission" returns the CellPermission type.
            // A longer path such as "DimensionPermissions/DimensionPermission/Name" hands "Name"
            // to CubeDimensionPermission. A null input throws at IndexOf.
            int pos = input.IndexOf("/", StringComparison.Ordinal);

            if (pos < 0)
            {
                if (input == "ReadSourceData")
                {
                    return typeof(CubePermission).GetProperty("ReadSourceData");
                }
                if (input == "CellPermissions")
                {
                    return typeof(CubePermission).GetProperty("CellPermissions");
                }
                if (input == "DimensionPermissions")
                {
                    return typeof(CubePermission).GetProperty("DimensionPermissions");
                }
            }
            else
            {
                string first = input.Substring(0, pos);
                string remainder = input.Substring(pos + 1);

                if (first == "CellPermissions")
                {
                    // Looks for a second slash to tell a path that ends at the item element apart
                    // from one that goes on into the child type.
                    int remainderPos = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (remainderPos < 0)
                    {
                        if (remainder == "CellPermission")
                        {
                            return typeof(CellPermission);
                        }
                    }
                    else
                    {
                        first = remainder.Substring(0, remainderPos);
                        remainder = remainder.Substring(remainderPos + 1);
                        if (first == "CellPermission")
                        {
                            return CellPermission.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
                if (first == "DimensionPermissions")
                {
                    int remainderPos = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (remainderPos < 0)
                    {
                        if (remainder == "DimensionPermission")
                        {
                            return typeof(CubeDimensionPermission);
                        }
                    }
                    else
                    {
                        first = remainder.Substring(0, remainderPos);
                        remainder = remainder.Substring(remainderPos + 1);
                        if (first == "DimensionPermission")
                        {
                            return CubeDimensionPermission.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
	            
            }

            // Any path not matched above goes to NamedPermission with the whole original input,
            // not the split pieces.
            return NamedPermission.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets a list of actual PropertyInfo objects that correspond to all valid parent properties for the enclosing type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Cube.CubePermissions is the only property that can hold this type, which matches the
            // name GetSchemaLocalName checks for.
            return new List<PropertyInfo> { typeof(Cube).GetProperty("CubePermissions") };
        }


        /// <summary>
        /// Determine if the objects passed in are similar via structural equivalency.
        /// </summary>
        /// <param name="value">Instance of object to compare to StructureEquals.</param>
        public override bool StructureEquals(object value)
        {
            // A null argument or one of any other type gives false without comparing anything.
            var castValue = value as CubePermission;
            return castValue != null && StructureEquals(castValue);
        }

        private bool StructureEquals(CubePermission value)
        {
            // Compares the base first, then ReadSourceData, then each collection by count and by
            // items in order, stopping at the first difference. The same items in a different
            // order count as not equal.
            if (!base.StructureEquals(value)) 
            {
                return false;
            }

            if (ReadSourceData != value.ReadSourceData) 
            {
                return false;
            }

            if (CellPermissions.Count != value.CellPermissions.Count) 
            {
                return false;
            }

            for (int i = 0; i < CellPermissions.Count; i++) 
            {
                // Items that are the same reference, including two nulls, are accepted without a
                // deeper check. A null on this side paired with a non-null item on the other side
                // gives false.
                if (!ReferenceEquals(CellPermissions[i], value.CellPermissions[i])) 
                {
                    if (CellPermissions[i] == null || !CellPermissions[i].StructureEquals(value.CellPermissions[i])) 
                    {
                        return false;
                    }
                }
            }

            if (DimensionPermissions.Count != value.DimensionPermissions.Count) 
            {
                return false;
            }

            for (int i = 0; i < DimensionPermissions.Count; i++) 
            {
                if (!ReferenceEquals(DimensionPermissions[i], value.DimensionPermissions[i])) 
                {
                    if (DimensionPermissions[i] == null || !DimensionPermissions[i].StructureEquals(value.DimensionPermissions[i])) 
                    {
                        return false;
                    }
                }
            }

            return true;
        }

		#region FriendlyNames

        /// <summary>
        /// Returns the friendly type name for this object as a static string.
        /// This is the second best alternative to system Type.Name and is useful 
        /// for debugging. 
        /// </summary>
        public static string FriendlyTypeNameStatic 
        {
            get 
            {
                // The same literal that GetSchemaLocalName returns for the default element name.
                return "CubePermission";
            }
        }

        /// <summary>
        /// Returns the friendly type name for this object.
        /// This is the second best alternative to system Type.Name and is useful 
        /// for debugging. 
        /// </summary>

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName 
        {
            get 
            {
                return FriendlyTypeNameStatic;
            }
        }

		#endregion FriendlyNames

		#region GetAllItemsReferencedByDefinedSuccessors

        /// <summary>
        /// Gets a list of items referenced by any children defined by this item.
        /// </summary>
        /// <returns>A collection of items referenced by any children defined by this item.</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the base results first, then asks each child in collection order. Each
            // child gathers from its own successors in turn, so the result covers the whole
            // subtree below this node.
            var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            foreach (CellPermission item in CellPermissions)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (CubeDimensionPermission item in DimensionPermissions)
            {
                returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            
            return returnValue;
        }
		#endregion GetAllItemsReferencedByDefinedSuccessors
		
        /// <summary>
        /// Dispatches on the element name in the language's default namespace. The collection
        /// wrapper elements are walked item by item, ReadSourceData is parsed as an enum, and
        /// anything else goes to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get("CellPermissions", context.LanguageSettings.DefaultXmlNamespace)) 
            {
                // The index counts only accepted CellPermission elements, from 0 within this
                // wrapper. Other elements are skipped without using up an index, and a second
                // CellPermissions wrapper would start again at 0.
                int index = 0;

                foreach (XElement childElement in child.Elements())
                {
                    if (childElement.Name == XName.Get("CellPermission", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new CellPermission(this);

                        childItem.BimlFile = context.BimlFile;
                        childItem.XmlMapping.Index = index++;
                        childItem.XmlMapping.PropertyName = "CellPermissions";
                        childItem.XmlMapping.FlowFile = context.BimlFile;
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext childContext = context.CreateSubContext(childElement, childItem);
                        
                        // The child is parsed completely before it is added, so the
                        // collection-changed handler receives a finished item. The handler then
                        // sets the same PropertyName again.
                        childItem.ParseInto(childContext);

                        CellPermissions.Add(childItem);
                    }
                }
            }
            else if (child.Name == XName.Get("DimensionPermissions", context.LanguageSettings.DefaultXmlNamespace)) 
            {
                // Counted the same way as the cell index: from 0, accepted DimensionPermission
                // elements only.
                int index = 0;

                foreach (XElement childElement in child.Elements())
                {
                    if (childElement.Name == XName.Get("DimensionPermission", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new CubeDimensionPermission(this);

                        childItem.BimlFile = context.BimlFile;
                        childItem.XmlMapping.Index = index++;
                        childItem.XmlMapping.PropertyName = "DimensionPermissions";
                        childItem.XmlMapping.FlowFile = context.BimlFile;
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        ParserContext childContext = context.CreateSubContext(childElement, childItem);
                        
                        childItem.ParseInto(childContext);

                        DimensionPermissions.Add(childItem);
                    }
                }
            }
            else if (child.Name == XName.Get("ReadSourceData", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsing ignores case, so "allowed" and "Allowed" both give the same value.
                    // If parsing throws, the exception is caught and ReadSourceData keeps its
                    // current value.
                    var val = (PermissionAllowedValue)Enum.Parse(typeof(PermissionAllowedValue), child.Value, true);
                    ReadSourceData = val;
                }
                catch (Exception) { }
                // The annotations that tie this element to this node and its property name are
                // added whether or not the parse succeeded.
                child.AddAnnotation(this);
                child.AddAnnotation("ReadSourceData");
            }
            else
            {
                // Every other element, including those NamedPermission handles, is passed to the
                // base class.
                base.ParseChild(child, context);
            }
        }

        /// <summary>
        /// Retrieves the default value of the 'ReadSourceData' property.
        /// </summary>
        public static PermissionAllowedValue ReadSourceDataDefaultValue 
        {
            get 
            {
                // The same Allowed literal decides omission in GetJson, GetBimlChildFragment and
                // HasAnyBimlChildNodes, so changing the default means changing those checks too.
                return PermissionAllowedValue.Allowed;
            } 
        }

        /// <summary>
        /// Gets the default property values for a specified property.
        /// </summary>
        /// <param name="propertyName">The string name of the property.</param>
        /// <returns>An object representing the default value for a specified
        /// property.</returns>
        public static object GetDefaultValue(string propertyName)
        {
            // Only ReadSourceData has a default at this level; every other name is looked up in
            // NamedPermission.
            if (propertyName == "ReadSourceData")
            {
                return ReadSourceDataDefaultValue;
            }

            return NamedPermission.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the generic derived default property values for a specified
        /// property.
        /// </summary>
        /// <typeparam name="T">The type of the default value.</typeparam>
        /// <param name="propertyName">The property name to look up.</param>
        /// <returns>The default property value.</returns>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // A direct cast: a mismatched T throws InvalidCastException, and if the lookup returns
            // null while T is a value type, the unboxing throws.
            return (T)GetDefaultValue(propertyName);
        }

		#region Emit

        /// <summary>
        /// This is the main Biml emit function for the object, which takes a indent count and a
        /// pre-instantiated builder and emits Biml.  The connectivity statement is false here,
        /// because this is the main logic function for this node.
        /// </summary>
        /// <param name="builder">The CulturedStringBuilder to append Biml to.</param>
        /// <param name="indentCount">Number of tabs to include at the beginning of the string.</param>
        /// <param name="includeDefaultNamespace">Whether the XML namespace should be included as it is for the default namespace.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder,int indentCount,bool includeDefaultNamespace)
        {
            // Writes the opening tag and the attributes, then either closes it as a self-closing
            // tag or writes the children one indent level deeper and a matching close tag. For
            // example, a node with no children, ReadSourceData at Allowed and no base children
            // comes out as a single self-closing element.
            string schemaLocalName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);

            if(includeDefaultNamespace)
            {
                // The namespace attribute appears only when the caller asks for it. Child items
                // are always emitted with false, so only the outermost requested element carries
                // it.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // HasAnyBimlChildNodes uses the same conditions GetBimlChildFragment writes under,
            // which is what decides between a self-closing tag and an open and close pair.
            if(!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount+1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        /// <summary>
        /// This is the ChildBimlFragment function for the object, which takes a indent count and a
        /// pre-instantiated builder and emits Biml.  Finally, it returns a boolean to indicate whether
        /// or not anything was emitted.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children come first, then the CellPermissions wrapper, the DimensionPermissions
            // wrapper and the ReadSourceData element, and the output keeps this order. An empty
            // collection produces no wrapper element.
            bool wroteChildNode = base.GetBimlChildFragment(builder, indentCount);

            if (CellPermissions.Count > 0)
            {
                wroteChildNode = true;
                builder.AppendLine(indentCount, "<CellPermissions>");

                foreach (CellPermission bimlItem in CellPermissions)
                {
                    bimlItem.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</CellPermissions>");
            }
            if (DimensionPermissions.Count > 0)
            {
                wroteChildNode = true;
                builder.AppendLine(indentCount, "<DimensionPermissions>");

                foreach (CubeDimensionPermission bimlItem in DimensionPermissions)
                {
                    bimlItem.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</DimensionPermissions>");
            }

            wroteChildNode = true;
            if (ReadSourceData != PermissionAllowedValue.Allowed)
            {
                // The enum's name is escaped as XML text; the Allowed value produces no element at
                // all.
                builder.AppendLine(indentCount, "<ReadSourceData>{0}</ReadSourceData>", UnencodedXml.EscapeXmlText(ReadSourceData.ToString()));
            }

            return wroteChildNode;
        }

        /// <summary>
        /// This function returns a boolean value indicating whether the object has any child
        /// nodes, which informs the GetBimlChildFragment function whether it should actually
        /// ask its vulcan children to emit Biml.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // Lists the same conditions that GetBimlChildFragment writes under, plus whatever the
            // base class reports. A change to either method's conditions needs the same change in
            // the other.
            return CellPermissions.Count > 0 || DimensionPermissions.Count > 0 || ReadSourceData != PermissionAllowedValue.Allowed || base.HasAnyBimlChildNodes();
        }
		#endregion Emit
    }
}
