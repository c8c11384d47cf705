/*
 * Defines an abstract syntax-tree node that carries ID, Name and Description strings and ties them
 * into scoped naming, reference tracking, symbol-table notification and serialization. Each of the
 * three setters writes only when the node is not read-only or a global override is on. A write
 * counts the call, marks the value as explicitly set, and raises change notifications unless a
 * global switch turns all change events off. A Name change also recomputes the scoped name and
 * item label and pushes them to the symbol table, to event subscribers and, for scope boundaries,
 * to every defined successor. Incoming references live in a set whose size is mirrored into
 * ReferenceCount. ParseChild reads the three values from XML child elements, and the JSON and Biml
 * writers emit them back in ID, Name, Description order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Globalization;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.EventListener;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.EventManager;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Markup;
using System.Xml.Linq;

// RE: CA1822 -- These are auto-generated, member functions that may not be able to be static
#pragma warning disable 162, 1591, 1570, 1587, 108, 2002, 0114, 0219, 1591, 2326, 3003, 3019, 4014, 0618, 0659, 0693, 1572, 1573, 1574, 1581, CA1822
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Base for named nodes. Derived concrete types must supply the Duplicate family, which throws
    /// here.
    /// </summary>
    public abstract class NamedItem : Ixvatro.Biml.SsasEmitter.Model.AstNode, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, System.ComponentModel.INotifyPropertyChanged, Ixvatro.Utility.Xml.IXObjectMappingProvider, Ixvatro.Flow.FlowFramework.Validation.IValidationInfo, System.ComponentModel.IDataErrorInfo, Ixvatro.Flow.FlowFramework.Model.INamedItem, Ixvatro.Utility.Collections.IScopedNameIndexable
    {
        /// <summary>
        /// Each of the three properties keeps a value, a flag that turns true the first time the
        /// value actually changes, and a count of every write that passes the read-only gate,
        /// including writes of an unchanged value.
        /// </summary>
        private System.String _iD;
        private System.Boolean _isIDExplicitlySet;
        private System.Int32 _countSetID;
        private System.String _name;
        private System.Boolean _isNameExplicitlySet;
        private System.Int32 _countSetName;
        private System.String _description;
        private System.Boolean _isDescriptionExplicitlySet;
        private System.Int32 _countSetDescription;
        /// <summary>
        /// Created lazily by AddScopedNameChangedEventListener and kept so that
        /// RemoveScopedNameChangedEventListener can find the exact listener instance it registered
        /// with the event manager.
        /// </summary>
        private System.Collections.Generic.List<Ixvatro.Utility.EventListener.WeakEventListener<Ixvatro.Flow.FlowFramework.Model.IReferenceableItem, Ixvatro.Utility.ComponentModel.VulcanPropertyChangedEventArgs>> _scopedNameChangedListeners;
        /// <summary>
        /// Kept equal to References.Count by Reference and both Unreference overloads after each
        /// change to the set.
        /// </summary>
        private System.Int32 _referenceCount;
        /// <summary>
        /// Protected so derived types can assign the prefix directly, without the successor
        /// notifications the ScopedNamePrefix setter sends.
        /// </summary>
        protected System.String ScopedNamePrefixBackingStore;
        
        
        /// <summary>
        /// Creates the References set right after base construction, so the reference methods can
        /// use it without null checks.
        /// </summary>
        protected NamedItem(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }

        #region Framework-Defined Methods
        
        /// <summary>
        /// This method returns the value of the Name property.
        /// </summary>
        /// <returns>A reference to a Name string</returns>
        public override string ToString()
        {
            // Returns the raw Name, which may be null.
            return Name;
        }
        #endregion Framework-Defined Methods

        [BrowsableAttribute(false)]
        public string ScopedName
        {
            get
            {
                // Recomputed on every read rather than cached, so it always reflects the current
                // Name and ScopeBoundary.
                return BuildScopedName(Name);
            }
        }

        /// <summary>
        /// Joins the boundary's scoped name and the given name with a dot. When the boundary is
        /// itself a NamedItem, its part is built the same way, so names nest, e.g. "Server" &gt;
        /// "Db" &gt; "Cube" gives "Server.Db.Cube".
        /// </summary>
        public string BuildScopedName(string name)
        {
            IScopeBoundary scoper = ScopeBoundary;
            // Base this only on ScopeBoundary.  If we didn't derive from
            // INamedItem, then base it on IScopeBoundary.
            if (scoper != null)
            {
                // The boundary must also implement IScopedNameIndexable for this cast. A null name
                // formats as empty, so boundary "Db" with a null name yields "Db.".
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", ((IScopedNameIndexable)scoper).ScopedName, name);
            }

            // With no boundary the scoped name is just the given name, null included.
            return name;
        }

/// <summary>
/// Metadata that can be used to uniquely identify individual objects
/// </summary>
/// <remarks>
/// This ID value may be populated from a metadata or reporting system based on metadata entries,
/// transaction IDs, numeric literal values, or any other value of importance.
/// </remarks>
/// 
        [AstXNameBindingAttribute("ID", PropertyRole.Property, SchemaType.Attribute, false)]
        public string ID
        {
            get
            {
                return this._iD;
            }

            set
            {
                // Writes are ignored when the node is read-only, unless the global override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // Counted before the equality test, so assigning the same value still
                    // increments the count.
                    this._countSetID++;
                    // Fast path when change events are globally off: the value is stored with no
                    // events. The explicit flag is set only if the value differs, so writing null
                    // over null leaves it false.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                       if (this._iD != value)
                       {
                          this._isIDExplicitlySet = true;
                       }
                       this._iD = value;
                       return;
                    }

                    // Assigning an equal value raises no events and leaves the explicit flag
                    // unchanged.
                    if (this._iD != value)
                    {
                       string oldValue = this._iD;

                       // Update the value
                       this._iD = value;
                       this._isIDExplicitlySet = true;
                       // The node's own change event fires first, then the external notification
                       // target, if any, is told which property changed.
                       this.VulcanOnPropertyChanged("ID", oldValue, this._iD);

                       // Notify listeners
                       if (this.PropertyChangeNotificationTarget != null)
                       {
                             this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ID"));
                       }
                    }
                }
            }
        }

/// <summary>
/// Metadata that can be used to uniquely identify individual objects.
/// </summary>
/// <remarks>
/// This IDvalue may be populated from a metadata or reporting system based on metadata entries,
/// transaction IDs, numeric literal values, or any other value of importance.
/// </remarks>
/// 
        [AstXNameBindingAttribute("Name", PropertyRole.Property, SchemaType.Attribute, false)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // A value made of a single backspace character is stored as the empty string
                // before any other check.
                if (value == "\b") value = string.Empty;
                // Same read-only gate, counter and fast path as ID. The fast path skips all
                // scoped-name and successor propagation.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetName++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                       if (this._name != value)
                       {
                          this._isNameExplicitlySet = true;
                       }
                       this._name = value;
                       return;
                    }

                    if (this._name != value)
                    {
                       string oldValue = this._name;
                        // ScopedName and ItemLabel both derive from Name, so their old values must
                        // be read before the new name is stored.
                        string oldScopedName = this.ScopedName;
                        string oldItemLabel = this.ItemLabel;

                       // Fire the changing event
                       this.OnNameChanging(oldValue, value);
                       // Update the value
                        UnboundReferences references = null;
                       this._name = value;
                       this._isNameExplicitlySet = true;
                       this.VulcanOnPropertyChanged("Name", oldValue, this._name);
                        // ScopedName is recomputed here from the new Name, so the symbol table and
                        // subscribers get the old and new values, e.g. "Db.Old" to "Db.New".
                        this.OnScopedNameChanged(oldScopedName, this.ScopedName);
                       // A scope boundary's name is part of every inner scoped name. Each defined
                       // IReferenceableItem successor gets the boundary's old and new values and
                       // appends its own name, so child "Dim" goes from "Db.Old.Dim" to
                       // "Db.New.Dim".
                       if (this is IScopeBoundary)
                       {
                           foreach (IFrameworkItem item in this.AllDefinedSuccessors(false))
                           {
                               IReferenceableItem refPropItem = item as IReferenceableItem;
                               if (refPropItem != null)
                               {
                                   refPropItem.NotifyScopeBoundaryScopedNameChanged(oldScopedName, this.ScopedName);
                                   refPropItem.NotifyScopeBoundaryItemLabelChanged(oldItemLabel, this.ItemLabel);
                               }
                           }
                       }

                       // NameChanged fires only after the value is stored and all scoped-name
                       // propagation is done.
                       this.OnNameChanged(oldValue, this._name);

                       // Notify listeners
                       if (this.PropertyChangeNotificationTarget != null)
                       {
                             // Three notifications are sent because ScopedName and ItemLabel
                             // change whenever Name does.
                             this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                        }
                        if (references != null && this.SymbolTableProvider != null) references.ResolveAll(this.SymbolTableProvider.SymbolTable);
                   }
                }
            }
        }

/// <summary>
/// Information about an object
/// </summary>
/// <remarks>
/// This value may be populated from a metadata or reporting system based on metadata entries or transaction IDs.
/// </remarks>
/// 
        [AstXNameBindingAttribute("Description", PropertyRole.Property, SchemaType.Attribute, false)]
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                // Follows the same gate, counter, fast path and notification order as ID. No
                // derived values depend on Description.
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
                       return;
                    }

                    if (this._description != value)
                    {
                       string oldValue = this._description;

                       // Update the value
                       this._description = value;
                       this._isDescriptionExplicitlySet = true;
                       this.VulcanOnPropertyChanged("Description", oldValue, this._description);

                       // Notify listeners
                       if (this.PropertyChangeNotificationTarget != null)
                       {
                             this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
                       }
                    }
                }
            }
        }

        /// <summary>
        /// Matches names exactly and case-sensitively. Any other name is handled by the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Object GetPropertyValue(string propertyName)
        {
            if (propertyName == "ID")
            {
                return this.ID;
            }
            if (propertyName == "Name")
            {
                return this.Name;
            }
            if (propertyName == "Description")
            {
                return this.Description;
            }

            return base.GetPropertyValue(propertyName);
        
        }

        /// <summary>
        /// Copying and merging are not available on this node type. Both methods always throw
        /// NotImplementedException.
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
        /// Incremental XML emission always throws. Whole-node output goes through GetBimlFragment.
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

        private void InitializeAstNode()
        {
            this.References = new HashSet<FrameworkItemReference>();
        }

        /// <summary>
        /// Always returns a one-element list, even when ScopeBoundary is null.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{this.ScopeBoundary};
        }

        /// <summary>
        /// Every Duplicate overload and DuplicateHusk throws here. A concrete subtype must override
        /// the one it is called through.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the target type is checked, so it has already run when the
            // ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            
            if (targetItem == null || !typeof(NamedItem).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            
            NamedItem namedItemTargetItem = (NamedItem)targetItem;
                // Values are copied through the target's public setters, so a read-only target
                // keeps its old values, and the Name copy raises the target's full rename
                // propagation.
                namedItemTargetItem.ID = this.ID;
                namedItemTargetItem.Name = this.Name;
                namedItemTargetItem.Description = this.Description;
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) 
        {
            // includeLeadingComma is passed by ref and shared with the base. It stays true once
            // any property is written, so each later entry is prefixed with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // When requested, ScopedName is written before the three stored values.
            if (includeScopedName) 
            {
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "scopedName" : "ScopedName"), ScopedName);
                includeLeadingComma = true;
            }

            
            // Null values are skipped unless includeNullValues is set, and then they are written
            // as the bare literal null. For example, with ID "A", a null Name and
            // includeNullValues false, only the ID entry is written and the flag becomes true.
            if (((this.ID != null) || includeNullValues))
            {
                // Camel-casing lowers only the first letter, so the key is "iD" rather than "id".
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "iD" : "ID"), (this.ID == null ? "null" : "\"" + this.ID.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;        
            }
            
            if (((this.Name != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "name" : "Name"), (this.Name == null ? "null" : "\"" + this.Name.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;        
            }
            
            if (((this.Description != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "description" : "Description"), (this.Description == null ? "null" : "\"" + this.Description.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;        
            }
            
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) 
        {
            // Only a simple name with no slash is matched against this class's three properties.
            // Paths and other names go to AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "ID")
                {
                    return typeof(NamedItem).GetProperty("ID");
                }
                if (input == "Name")
                {
                    return typeof(NamedItem).GetProperty("Name");
                }
                if (input == "Description")
                {
                    return typeof(NamedItem).GetProperty("Description");
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties() 
        {
            // Returns a new empty list on each call.
            var potentialParentProperties = new List<PropertyInfo>();

            return potentialParentProperties;
        }

        /// <summary>
        /// A null value or an object that is not a NamedItem compares as unequal. Otherwise the
        /// base structure is compared first.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            NamedItem thisType = value as NamedItem;
            return (thisType != null) && this.StructureEquals(thisType);
        }

        private bool StructureEquals(NamedItem value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // String equality here is ordinal and case-sensitive, and two nulls count as equal.
            if (this.ID != value.ID)
            {
                return false;
            }

            if (this.Name != value.Name)
            {
                return false;
            }

            if (this.Description != value.Description)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hides the base static name. The instance property below returns it, so the value
        /// reported depends on the static type used.
        /// </summary>
        public static new string FriendlyTypeNameStatic { get { return "NamedItem"; }}
        [BrowsableAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { [EditorBrowsable(EditorBrowsableState.Advanced)] get { return NamedItem.FriendlyTypeNameStatic; } }


        #region INamedItem

        /// <summary>
        /// These events are raised only through the protected OnScopedNameChanged,
        /// OnItemLabelChanged, OnNameChanging and OnNameChanged helpers, and only when they have
        /// subscribers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EventHandler<VulcanPropertyChangedEventArgs> ScopedNameChanged;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EventHandler<VulcanPropertyChangedEventArgs> ItemLabelChanged;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EventHandler<VulcanPropertyChangedEventArgs> NameChanging;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EventHandler<VulcanPropertyChangedEventArgs> NameChanged;


        [BrowsableAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IScopeBoundary ScopeBoundary
        {
            get
            {
                return base.ScopeBoundary;
            }
            protected set
            {
                // The old boundary is captured before the base value is replaced, because it is
                // needed to build the previous scoped name.
                var oldSB = base.ScopeBoundary;
                if (oldSB != value)
                {
                    base.ScopeBoundary = value;

                    // Both names are built with a dot join, matching BuildScopedName. Moving
                    // "Cube" from no boundary to "Db" compares "Cube" with "Db.Cube" and triggers
                    // the notifications.
                    string oldScopedName = oldSB == null ? this.Name : ((IScopedNameIndexable)oldSB).ScopedName + "." + this.Name;
                    string newScopedName = value == null ? this.Name : ((IScopedNameIndexable)value).ScopedName + "." + this.Name;
                    if (oldScopedName != newScopedName)
                    {                        
                        // Each defined successor is given its own current ScopedName and
                        // ItemLabel. It appends its name and calls its OnScopedNameChanged and
                        // OnItemLabelChanged, which refresh the symbol table and raise its events.
                        foreach (IReferenceableItem defined in AllDefinedSuccessors().OfType<IReferenceableItem>())
                        {
                            defined.NotifyScopeBoundaryScopedNameChanged(defined.ScopedName, defined.ScopedName);
                            defined.NotifyScopeBoundaryItemLabelChanged(defined.ItemLabel, defined.ItemLabel);
}
                    }
                }
            }
        }


        [BrowsableAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string ScopedNamePrefix 
        {
            get 
            { 
                return this.ScopedNamePrefixBackingStore;
            } 
            // Only derived types can set the prefix. A change that alters the dotted form prefix +
            // "." + Name triggers the same successor notifications as a boundary change.
            protected set 
            {
                if (this.ScopedNamePrefixBackingStore != value)
                {
                    string oldScopedName = (this.ScopedNamePrefixBackingStore != null) ? this.ScopedNamePrefixBackingStore + "." + this.Name : this.Name;

                    this.ScopedNamePrefixBackingStore = value;

                    string newScopedName = (value != null) ? this.ScopedNamePrefixBackingStore + "." + this.Name : this.Name;
                    
                    if (oldScopedName != newScopedName)
                    {
                        foreach (IReferenceableItem defnd in AllDefinedSuccessors().OfType<IReferenceableItem>())
                        {
                            defnd.NotifyScopeBoundaryScopedNameChanged(defnd.ScopedName, defnd.ScopedName);
                            defnd.NotifyScopeBoundaryItemLabelChanged(defnd.ItemLabel, defnd.ItemLabel);
}
                    }
                }
            }
        }

        [BrowsableAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int ReferenceCount
        {
            get
            {
                return this._referenceCount;
            }
            // Raises the change event only when the count actually differs. No external
            // notification target is told.
            set
            {
                if (this._referenceCount != value)
                {
                    int oldValue = this._referenceCount;

                    this._referenceCount = value;

                    this.VulcanOnPropertyChanged("ReferenceCount", oldValue, this._referenceCount);
                }
            }
        }

        /// <summary>
        /// Duplicate detection depends on FrameworkItemReference equality, because the set uses it
        /// to test membership.
        /// </summary>
        [BrowsableAttribute(false)]
        public HashSet<FrameworkItemReference> References { get; private set; }

        /// <summary>
        /// Records that a property of another item points at this one. It returns true whether the
        /// reference is new or already in the set. ReferenceCount is refreshed only when a
        /// reference is added.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Reference(IFrameworkItem frameworkItem, string propertyName)
        {
            FrameworkItemReference frkItemRef = new FrameworkItemReference(frameworkItem, propertyName, this);
            if (!this.References.Contains(frkItemRef))
            {
                this.References.Add(frkItemRef);
                ReferenceCount = this.References.Count;

                return true;
            }
            else
            {
                return true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Unreference(IFrameworkItem frameworkItem, string propertyName)
        {
            // A null item or null property name returns false without touching the set. Otherwise
            // ReferenceCount is refreshed and the result tells whether the reference was present.
            if (frameworkItem != null && propertyName != null)
            {
                FrameworkItemReference frkItemRef = new FrameworkItemReference(frameworkItem, propertyName, this);
                bool removed = this.References.Remove(frkItemRef);
                ReferenceCount = this.References.Count;

                return removed;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Unreference(IFrameworkItem frameworkItem)
        {
            if (frameworkItem != null)
            {
                bool removed = false;

                // Loops over a copy of the set, because removing from a HashSet while enumerating
                // it would throw.
                foreach (FrameworkItemReference frkItemRef in new List<FrameworkItemReference>(References))
                {
                    if (frkItemRef.ReferencingItem == frameworkItem && frkItemRef.ReferencedItem == this)
                    {
                        // Remove is evaluated before the || so it always runs. removed becomes
                        // true once any matching reference is removed.
                        removed = this.References.Remove(frkItemRef) || removed;
                    }
                }
                ReferenceCount = this.References.Count;

                return removed;
            }
            return false;
        }

        /// <summary>
        /// Registers this node in the symbol table. It returns false and does nothing when there is
        /// no provider or table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool DefineSymbol()
        {
            if (SymbolTableProvider != null && SymbolTableProvider.SymbolTable != null)
            {
                SymbolTableProvider.SymbolTable.Add(this);
                return true;
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool Undefine()
        {
            bool status = false;

            // Each incoming reference is redirected to null, over a copy of the set, because
            // redirecting can change References during the loop.
            foreach (FrameworkItemReference frkItemRef in new List<FrameworkItemReference>(References))
            {
                frkItemRef.RedirectReference(null);
            }

            

            // Each tuple holds the referencing item, the property name and the referenced item.
            // This drops every reference that the defined successors hold on other items.
            foreach (var item in GetAllItemsReferencedByDefinedSuccessors())
            {
                item.Item3.Unreference(item.Item1, item.Item2);
            }

            // The return value is the symbol table's removal result. It is false when no table is
            // available.
            if (this.SymbolTableProvider != null && this.SymbolTableProvider.SymbolTable != null)
            {
                status = this.SymbolTableProvider.SymbolTable.Remove(this);
            }

            this.RemoveUnboundReferencesBoundToDescendents();

            return status;
            
        }

        private void RemoveUnboundReferencesBoundToDescendents()
        {
            UnboundReferences unboundReferences = null;
            
            if(unboundReferences != null)
            {
                foreach (var boundObject in unboundReferences.ToList())
                {
                    IFrameworkItem parentItem = boundObject.ParentItem;

                    while (parentItem != null)
                    {
                        if (parentItem == this)
                        {
                            unboundReferences.Remove(boundObject);
                            break;
                        }

                        parentItem = parentItem.ParentItem;
                    }
                }
            }
        }

        /// <summary>
        /// Receives the boundary's old and new scoped names and appends this node's current name to
        /// both. For example, "Db.Old" and "Db.New" become "Db.Old.Dim" and "Db.New.Dim".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName)
        {
            string oldName = "." + this.Name;
            this.OnScopedNameChanged(oldScopedName + oldName, newScopedName + oldName);
        }

        /// <summary>
        /// Order: symbol table first, then the node's own change event, then the ScopedNameChanged
        /// subscribers, and finally imported children when this node is a scope boundary.
        /// </summary>
        protected void OnScopedNameChanged(string oldValue, string newValue)
        {
            // Notify non-subscriber elements of any needed changes
            var symbolTableProvider = this.SymbolTableProvider;
            if (symbolTableProvider != null && symbolTableProvider.SymbolTable != null)
            {
                symbolTableProvider.SymbolTable.NotifyScopedNameChanged(this);
            }

            // Notify subscribers
            this.VulcanOnPropertyChanged("ScopedName", oldValue, newValue);
            if (ScopedNameChanged != null)
            {
                ScopedNameChanged(this, new VulcanPropertyChangedEventArgs("ScopedName", oldValue, newValue));
            }
            IScopeBoundary scopeT = this as IScopeBoundary;
            if (scopeT != null && scopeT.ImportedScopeChildren != null)
            {
                // Imported children get this node's current ScopedName as the new prefix and add
                // their own names to it.
                foreach (var importedChild in scopeT.ImportedScopeChildren)
                {
                    importedChild.NotifyScopeBoundaryScopedNameChanged(oldValue, this.ScopedName);
                    importedChild.NotifyScopeBoundaryItemLabelChanged(oldValue, this.ItemLabel);
                }
            }
        }

        /// <summary>
        /// Same dot-joined composition as NotifyScopeBoundaryScopedNameChanged, applied to the item
        /// label.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel)
        {
            string oldName = "." + this.Name;
            this.OnItemLabelChanged(oldItemLabel + oldName, newItemLabel + oldName);
        }

        /// <summary>
        /// Tells the symbol table first, then raises the property change and the ItemLabelChanged
        /// event. Unlike scoped names, item labels are not forwarded to imported children here.
        /// </summary>
        protected void OnItemLabelChanged(string oldValue, string newValue)
        {
            // Notify non-subscriber elements of any needed changes
            var symbolTableProvider = this.SymbolTableProvider;
            if (symbolTableProvider != null && symbolTableProvider.SymbolTable != null)
            {
                symbolTableProvider.SymbolTable.NotifyItemLabelChanged(this);
            }

            // Notify subscribers
            this.VulcanOnPropertyChanged("ItemLabel", oldValue, newValue);
            if (ItemLabelChanged != null)
            {
                ItemLabelChanged(this, new VulcanPropertyChangedEventArgs("ItemLabel", oldValue, newValue));
            }
        }

        /// <summary>
        /// Called by the Name setter before the new value is stored.
        /// </summary>
        protected void OnNameChanging(string oldValue, string newValue)
        {
            if (this.NameChanging != null)
            {
                this.NameChanging(this, new VulcanPropertyChangedEventArgs("Name", oldValue, newValue));
            }
        }

        /// <summary>
        /// Called after the value is stored and all derived scoped-name changes have been sent.
        /// </summary>
        protected void OnNameChanged(string oldValue, string newValue)
        {
            if (this.NameChanged != null)
            {
                this.NameChanged(this, new VulcanPropertyChangedEventArgs("Name", oldValue, newValue));
            }
        }

        /// <summary>
        /// Does nothing when change events are globally disabled. Each call registers a new weak
        /// listener, even for a pair that is already registered.
        /// </summary>
        protected void AddScopedNameChangedEventListener(IReferenceableItem source, EventHandler<VulcanPropertyChangedEventArgs> handler)
        {
            if (!VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
            {
                if (this._scopedNameChangedListeners == null)
                {
                    this._scopedNameChangedListeners = new List<WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs>>();
                }

                WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs> newWeakEventListener =
                    new WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs>(source, handler);
                this._scopedNameChangedListeners.Add(newWeakEventListener);

                ScopedNameChangedEventManager.AddListener(source, newWeakEventListener);
            }
        }

        protected void RemoveScopedNameChangedEventListener(IReferenceableItem source, EventHandler<VulcanPropertyChangedEventArgs> handler)
        {
            if (!VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure && this._scopedNameChangedListeners != null)
            {
                // Picks the most recently added match, so one call removes one registration.
                // Delegate equality compares both target and method.
                WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs> weakEventListener = this._scopedNameChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                if (weakEventListener != null)
                {
                    this._scopedNameChangedListeners.Remove(weakEventListener);

                    ScopedNameChangedEventManager.RemoveListener(source, weakEventListener);
                }
            }
        }

        #endregion

        /// <summary>
        /// Child elements are matched by local name in the language's default namespace. Their text
        /// goes through the public setters, so the read-only gate and change events apply. The
        /// element is annotated with this node and the property name, and then parsing stops for
        /// that child.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
                                  
            if (child.Name == XName.Get("Description", context.LanguageSettings.DefaultXmlNamespace))
            {
                // XElement.Value joins all descendant text, so any nested markup inside the
                // element is flattened into the string.
                this.Description = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Description");
                return;
            }
            if (child.Name == XName.Get("ID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.ID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("ID");
                return;
            }
            if (child.Name == XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.Name = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Name");
                return;
            }
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Represents the default value of the ID property
        /// </summary>
        public static System.String IDDefaultValue
        {
            get
            {
                // All three properties default to null, which is also the value that keeps them
                // out of Biml and JSON output.
                return null;
            }
        }

        /// <summary>
        /// Represents the default value of the Name property
        /// </summary>
        public static System.String NameDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Represents the default value of the Description property
        /// </summary>
        public static System.String DescriptionDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Unknown names are passed on to AstNode's static lookup.
        /// </summary>
        public new static Object GetDefaultValue(string propertyName)
        {
            if (propertyName == "ID")
            {
                return IDDefaultValue;
            }
            if (propertyName == "Name")
            {
                return NameDefaultValue;
            }
            if (propertyName == "Description")
            {
                return DescriptionDefaultValue;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName)
        {
            // A plain cast. For a value-type T, a null default makes the unboxing throw.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the opening tag with this node's schema name and its attributes. The tag
            // self-closes when there are no child nodes, and otherwise the children go at
            // indentCount + 1 before the matching close tag.
            string localName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            // The default namespace attribute is added only when the caller asks for it, which is
            // normally the outermost element.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
                
            }            
            
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            
            builder.AppendLine(indentCount, "</{0}>", localName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written first, then ID, Name and Description in that order, each
            // XML-escaped.
            bool status = base.GetBimlChildFragment(builder, indentCount);

            status = true;

            
            // Only null is skipped. An empty string is still written, as "<ID></ID>".
            if (this.ID != null)
            {
                builder.AppendLine(indentCount, "<ID>{0}</ID>", UnencodedXml.EscapeXmlText(this.ID == null ? string.Empty : this.ID.ToString()));
            }
            
            if (this.Name != null)
            {
                builder.AppendLine(indentCount, "<Name>{0}</Name>", UnencodedXml.EscapeXmlText(this.Name == null ? string.Empty : this.Name.ToString()));
            }
            
            if (this.Description != null)
            {
                builder.AppendLine(indentCount, "<Description>{0}</Description>", UnencodedXml.EscapeXmlText(this.Description == null ? string.Empty : this.Description.ToString()));
            }
            
            return status;
        }

        /// <summary>
        /// Must stay consistent with GetBimlChildFragment. Any non-null value, including an empty
        /// string, means the element cannot self-close.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return
                this.ID != null ||
                this.Name != null ||
                this.Description != null ||
                base.HasAnyBimlChildNodes();
        }
        #region IFrameworkItem Members

        /// <summary>
        /// Explicit interface implementation that forwards directly to the base class.
        /// </summary>
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            base.ForceNotifyPropertyChanged(propertyName);
        }

        #endregion
    }
}
#pragma warning restore 162, 1591, 1570, 1587, 108, 2002, 0114, 0219, 1591, 2326, 3003, 3019, 4014, 0618, 0659, 0693, 1572, 1573, 1574, 1581, CA1822
