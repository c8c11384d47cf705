#pragma warning disable 1591

namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;
    using SystemData = System.Data;

    /// <summary>
    /// <para>
    /// Permission on an SSAS Cube Attribute.
    /// </para>
    /// </summary>
    public partial class AttributePermission : AstNode
    {
        /// <summary>
        /// Each property keeps three fields: the value, whether it was explicitly set, and how many
        /// assignments were accepted.
        /// </summary>
        private string _attributeID;
        private bool _isAttributeIDExplicitlySet;
        private int _countSetAttributeID;
        private string _allowedSet;
        private bool _isAllowedSetExplicitlySet;
        private int _countSetAllowedSet;
        private string _deniedSet;
        private bool _isDeniedSetExplicitlySet;
        private int _countSetDeniedSet;
        private string _defaultMember;
        private bool _isDefaultMemberExplicitlySet;
        private int _countSetDefaultMember;
        private int _visualTotals;
        private bool _isVisualTotalsExplicitlySet;
        private int _countSetVisualTotals;

        /// <summary>
        /// Constructor for the AttributePermission class.
        /// </summary>
        /// <param name="parentItem">The parent item of this object.</param>
        public AttributePermission(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// <para>
        /// Refers to a specific Dimension Attribute on which permissions are granted or
        /// denied for the dimension role. Cannot be used except as a child element of
        /// the AttributePermissions element.
        /// </para><para>
        /// <b>Data Type:</b> "System.String" in the " http://schemas.microsoft.com/analysisservices/2003/engine " namespace.<br />
        /// <b>Schema XPath:</b> "Ssas/Dimensions/Dimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/AttributeID or
        /// Ssas/Cubes/Cube/Dimensions/CubeDimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/AttributeID".
        /// </para>
        /// </summary>
        [AstXNameBinding("AttributeID", PropertyRole.Element, SchemaType.Direct, false)]
        public string AttributeID
        {
            get
            {
                return _attributeID;
            }

            set
            {
                // A write to a read-only node is dropped without an exception unless the global
                // override flag is set. Callers cannot tell from the setter whether the assignment
                // took effect.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // The counter goes up on every assignment that gets past the read-only guard,
                    // even when the new value equals the old one. So it counts assignments, not
                    // changes: setting AttributeID to "Color" twice gives a count of 2 but raises
                    // only one change event.
                    this._countSetAttributeID++;

                    // With the change infrastructure disabled, no events are raised. The explicit
                    // flag is combined with |=, so once it is true a later assignment never clears
                    // it. Assigning null to a fresh node, whose value is already null, leaves the
                    // flag false.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _isAttributeIDExplicitlySet |= _attributeID != value;
                        _attributeID = value;
                    }
                    else
                    {
                        // String inequality in C# compares ordinally and treats two nulls as
                        // equal. Re-assigning the current value raises no event and does not mark
                        // the property as explicitly set.
                        if (_attributeID != value)
                        {
                            var previousValue = _attributeID;
                            // The field is updated before the change event is raised, so handlers
                            // that read AttributeID see the new value. The old value is captured
                            // beforehand so it can be passed along.
                            _attributeID = value;
                            _isAttributeIDExplicitlySet = true;

                            this.VulcanOnPropertyChanged("AttributeID", previousValue, _attributeID);

                            // The notification target is optional. The property-level event above
                            // is raised whether or not a target is attached.
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeID"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// This should be an MDX Set Expression subset. Due to ID duplication on dimension
        /// hierarchies and attribute levels, references to the Set elements must fully
        /// qualify their Hierarchy and Level elements. Only applies to dimensions.
        /// Multiple sets (Tuples) are not supported.
        /// </para><para>
        /// <b>Data Type:</b> "System.String" in the " http://schemas.microsoft.com/analysisservices/2003/engine " namespace.<br />
        /// <b>Schema XPath:</b> "Ssas/Dimensions/Dimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/AllowedSet or
        /// Ssas/Cubes/Cube/Dimensions/CubeDimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/AllowedSet".
        /// </para>
        /// </summary>
        [AstXNameBinding("AllowedSet", PropertyRole.Element, SchemaType.Direct, false)]
        public string AllowedSet
        {
            get
            {
                return _allowedSet;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetAllowedSet++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _isAllowedSetExplicitlySet |= _allowedSet != value;
                        _allowedSet = value;
                    }
                    else
                    {
                        if (_allowedSet != value)
                        {
                            var previousValue = _allowedSet;
                            _allowedSet = value;
                            _isAllowedSetExplicitlySet = true;

                            this.VulcanOnPropertyChanged("AllowedSet", previousValue, _allowedSet);

                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AllowedSet"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// This should be an MDX Set Expression subset. Executed first, resulting cells
        /// are removed from the allowed set. Due to ID duplication on dimension hierarchies
        /// and attribute levels, references to the Set elements must fully qualify their
        /// Hierarchy and Level elements. Only applies to dimensions. Multiple sets (Tuples)
        /// are not supported.
        /// </para><para>
        /// <b>Data Type:</b> "System.String" in the " http://schemas.microsoft.com/analysisservices/2003/engine " namespace.<br />
        /// <b>Schema XPath:</b> "Ssas/Dimensions/Dimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/DeniedSet or
        /// Ssas/Cubes/Cube/Dimensions/CubeDimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/DeniedSet".
        /// </para>
        /// </summary>
        [AstXNameBinding("DeniedSet", PropertyRole.Element, SchemaType.Direct, false)]
        public string DeniedSet
        {
            get
            {
                return _deniedSet;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetDeniedSet++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _isDeniedSetExplicitlySet |= _deniedSet != value;
                        _deniedSet = value;
                    }
                    else
                    {
                        if (_deniedSet != value)
                        {
                            var previousValue = _deniedSet;
                            _deniedSet = value;
                            _isDeniedSetExplicitlySet = true;

                            this.VulcanOnPropertyChanged("DeniedSet", previousValue, _deniedSet);

                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DeniedSet"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// Specifies the default member within the allowed set of members (subset of the
        /// AllowedSet element). This is an MDX set expression, which must evaluate to
        /// a tuple that returns one member. Only applies to dimensions.
        /// </para><para>
        /// <b>Data Type:</b> "System.String" in the " http://schemas.microsoft.com/analysisservices/2003/engine " namespace.<br />
        /// <b>Schema XPath:</b> "Ssas/Dimensions/Dimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/DefaultMember or
        /// Ssas/Cubes/Cube/Dimensions/CubeDimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/DefaultMember".
        /// </para>
        /// </summary>
        [AstXNameBinding("DefaultMember", PropertyRole.Element, SchemaType.Direct, false)]
        public string DefaultMember
        {
            get
            {
                return _defaultMember;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetDefaultMember++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _isDefaultMemberExplicitlySet |= _defaultMember != value;
                        _defaultMember = value;
                    }
                    else
                    {
                        if (_defaultMember != value)
                        {
                            var previousValue = _defaultMember;
                            _defaultMember = value;
                            _isDefaultMemberExplicitlySet = true;

                            this.VulcanOnPropertyChanged("DefaultMember", previousValue, _defaultMember);

                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultMember"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// When true, indicates that aggregate values are computed at all levels using
        /// visual (allowed) cells, and the aggregates reflect the difference of the total
        /// value less the denied cells. When false, aggregate values are evaluated at
        /// all levels using all visual cells (allowed set less the denied set). Only
        /// applies to dimensions.
        /// </para><para>
        /// <b>Data Type:</b> "System.Int32" in the " http://schemas.microsoft.com/analysisservices/2003/engine " namespace.<br />
        /// <b>Schema XPath:</b> "Ssas/Dimensions/Dimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/VisualTotals or
        /// Ssas/Cubes/Cube/Dimensions/CubeDimension/DimensionPermissions/DimensionPermission/AttributePermissions/AttributePermission/VisualTotals".
        /// </para>
        /// </summary>
        [AstXNameBinding("VisualTotals", PropertyRole.Element, SchemaType.Direct, false)]
        public int VisualTotals
        {
            get
            {
                return _visualTotals;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    // VisualTotals follows the same rules as the string properties. Its default of
                    // 0 matters, though: an explicit 0 is recorded in the flag and counter, but
                    // the Biml and Json writers treat it the same as an unset value.
                    this._countSetVisualTotals++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _isVisualTotalsExplicitlySet |= _visualTotals != value;
                        _visualTotals = value;
                    }
                    else
                    {
                        if (_visualTotals != value)
                        {
                            var previousValue = _visualTotals;
                            _visualTotals = value;
                            _isVisualTotalsExplicitlySet = true;

                            this.VulcanOnPropertyChanged("VisualTotals", previousValue, _visualTotals);

                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("VisualTotals"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of a given property on this object.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The value, if any, of the property with the given name.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Unknown names are passed to the base. VisualTotals comes back boxed as an int.
            switch (propertyName)
            {
                case "AttributeID":
                    return AttributeID;

                case "AllowedSet":
                    return AllowedSet;

                case "DeniedSet":
                    return DeniedSet;

                case "DefaultMember":
                    return DefaultMember;

                case "VisualTotals":
                    return VisualTotals;

                default:
                    break;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// <para>
        /// Copies the state of this object from the provided framework item. Unsupported
        /// by this object, it will throw a <see cref="NotImplementedException"/> if called.
        /// </para>
        /// </summary>
        /// <param name="frameworkItem">The type of framework item to copy the state from.</param>
        /// <param name="unboundReferences">A list of references on a Biml item that have not been bound.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is never supported for this type. Any generic tree copy that reaches it will
            // throw, and Duplicate is the way to clone it.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// <para>
        /// Merges the state of this object from the provided framework item. Unsupported
        /// by this object, it will throw a <see cref="NotImplementedException"/> if called.
        /// </para>
        /// </summary>
        /// <param name="frameworkItem">The type of framework item to merge the state from.</param>
        /// <param name="unboundReferences">A list of references on a Biml item that have not been bound.</param>
        /// <param name="mergeBoundXObjects">Whether or not all bound XObjects should be merged as opposed to only unexplicitly set values on the existing object.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging always throws, whatever the value of mergeBoundXObjects.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// <para>
        /// Enables property-level events to control object emission. Unsupported by this
        /// object, it will throw a <see cref="NotImplementedException"/> if called.
        /// </para>
        /// </summary>
        /// <param name="action">The action being performed on the object.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Incremental emission is not available. Output comes only from whole-fragment methods
            // such as GetBimlFragment.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// <para>
        /// Enables property-level events to control object emission. Unsupported by this
        /// object, it will throw a <see cref="NotImplementedException"/> if called.
        /// </para>
        /// </summary>
        /// <param name="propertyName">The property being emitted.</param>
        /// <param name="index">The index of the item in a collection being emitted.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Gets the schema element name corresponding to this class.
        /// </summary>
        /// <returns>The schema element name of this class.</returns>
        public override string GetSchemaLocalName()
        {
            // When the node sits in an AttributePermissions collection the singular element name
            // is used. Any other mapping defers to the base.
            if (XmlMapping.PropertyName == "AttributePermissions")
            {
                return "AttributePermission";
            }

            if (XmlMapping.PropertyName == "AttributePermissions")
            {
                return "AttributePermission";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Gets all of the binding scope boundaries localized within this object.
        /// </summary>
        /// <returns>A collection of binding scope boundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The node contributes exactly one scope boundary, its own.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates the <see cref="IFrameworkItem"/>.
        /// </summary>
        /// <returns>The duplicated <see cref="IFrameworkItem"/>.</returns>
        public override IFrameworkItem Duplicate()
        {
#pragma warning disable 612
            // This overload keeps the same parent, so the copy is attached where the source is.
            return Duplicate(ParentItem);
#pragma warning restore 612
        }

        /// <summary>
        /// Duplicates the <see cref="AttributePermission"/> class. This signature is meant for
        /// internal use only and is not recommended for general use.
        /// </summary>
        /// <param name="duplicateMapping">A mapping to be used which maps objects in the original tree to their duplicates.</param>
        /// <returns>The duplicated <see cref="AttributePermission"/>.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            #pragma warning disable 612
            return Duplicate(ParentItem, duplicateMapping);
            #pragma warning restore 612
        }

        /// <summary>
        /// Duplicates the <see cref="AttributePermission"/> class.
        /// </summary>
        /// <param name="parentItem">The parent item that will own the duplicated object.</param>
        /// <returns>The duplicated <see cref="AttributePermission"/>.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            #pragma warning disable 612
            // Each top-level duplication starts with an empty mapping, so duplicates from earlier
            // calls are never reused.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
            #pragma warning restore 612
        }

        /// <summary>
        /// Duplicates the <see cref="AttributePermission"/> class. This signature is meant for
        /// internal use only and is not recommended for general use.
        /// </summary>
        /// <param name="parentItem">The parent item that will own the duplicated object.</param>
        /// <param name="duplicateMapping">A mapping to be used which maps objects in the original tree to their duplicates.</param>
        /// <returns>The duplicated <see cref="AttributePermission"/>.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table is expected to place a duplicate for this node into the mapping.
            // The indexer below throws KeyNotFoundException if it did not.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The same mapping is passed down so that every node reached during the copy resolves
            // to a single duplicate rather than being copied twice.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates the <see cref="AttributePermission"/> class into a provided output item.
        /// </summary>
        /// <param name="targetItem">The <see cref="IFrameworkItem"/> to duplicate this item into.</param>
        /// <param name="duplicateMapping">A mapping to be used which maps objects in the original tree to their duplicates.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base state is copied before the target type is checked. A target of the wrong type
            // has already received the base state when the exception is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);

            if ((targetItem == null) || !typeof(AttributePermission).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedTarget = (AttributePermission)targetItem;
            {
                // These assignments go through the public setters. A read-only target silently
                // ignores them, and each one increments the target's set counters and may raise
                // change events on it.
                typedTarget.AttributeID = AttributeID;
                typedTarget.AllowedSet = AllowedSet;
                typedTarget.DeniedSet = DeniedSet;
                typedTarget.DefaultMember = DefaultMember;
                typedTarget.VisualTotals = VisualTotals;
            }
        }

        /// <summary>
        /// Duplicates the <see cref="AttributePermission"/> class, and stubs out it's properties without making copies.
        /// </summary>
        /// <param name="parentItem">The <see cref="IFrameworkItem"/> that will be the parent of the duplicated object.</param>
        /// <returns>The duplicated <see cref="AttributePermission"/>.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk carries only the XML mapping names and no property values. It therefore
            // resolves the same element name in GetSchemaLocalName as its source.
            return new AttributePermission(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        /// <summary>
        /// Gets the Json representation of this object.
        /// </summary>
        /// <param name="builder">The String Builder to append the Json to.</param>
        /// <param name="includeLeadingComma">Whether or not a leading comma should be included with the first property appended.</param>
        /// <param name="includeGuid">Whether or not to include the item's Guid when producing Json.</param>
        /// <param name="includeScopedName">Whether or not to include the item's explicit scoped name when producing Json.</param>
        /// <param name="camelCaseNames">Whether or not the Json should camel case it's property names.</param>
        /// <param name="includeObjectType">Whether or not to include the item's object type when producing Json.</param>
        /// <param name="includeDefaultValues">Whether or not to include scalar properties with their default values.</param>
        /// <param name="includeNullValues">Whether or not to include scalar properties that are null.</param>
        /// <param name="includeEmptyCollections">Whether or not to include empty collection properties.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its properties first and may set includeLeadingComma. The ref flag
            // then makes each later property add a comma only if something came before it.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Null strings are left out unless includeNullValues is set, in which case they are
            // written as the literal null. An empty string is still written as "". For example,
            // AttributeID "Color" with camelCaseNames gives "attributeID": "Color", with a leading
            // comma if anything was written before it.
            if (((this.AttributeID != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "attributeID" : "AttributeID", this.AttributeID == null ? "null" : "\"" + this.AttributeID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (((this.AllowedSet != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "allowedSet" : "AllowedSet", this.AllowedSet == null ? "null" : "\"" + this.AllowedSet.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (((this.DeniedSet != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "deniedSet" : "DeniedSet", this.DeniedSet == null ? "null" : "\"" + this.DeniedSet.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (((this.DefaultMember != null) || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "defaultMember" : "DefaultMember", this.DefaultMember == null ? "null" : "\"" + this.DefaultMember.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // For the int, the switch is includeDefaultValues rather than includeNullValues. A
            // value of 0 is written only when defaults are requested, for example "VisualTotals":
            // 0.
            if (((this.VisualTotals != 0) || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "visualTotals" : "VisualTotals", this.VisualTotals.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Gets the reflection info associated with a given XML parse path.
        /// </summary>
        /// <param name="input">The XML parse path.</param>
        /// <returns>The reflection info of the XML parse path.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Paths containing a slash go to the base resolver. Leaf names are matched exactly and
            // case-sensitively, and an unknown leaf also falls to the base. The input must not be
            // null, because IndexOf is called on it.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
            {
                // Leaf
                if (input == "AttributeID")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.AttributePermission).GetProperty("AttributeID");
                }

                if (input == "AllowedSet")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.AttributePermission).GetProperty("AllowedSet");
                }

                if (input == "DeniedSet")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.AttributePermission).GetProperty("DeniedSet");
                }

                if (input == "DefaultMember")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.AttributePermission).GetProperty("DefaultMember");
                }

                if (input == "VisualTotals")
                {
                    return typeof(Ixvatro.Biml.SsasEmitter.Model.AttributePermission).GetProperty("VisualTotals");
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets the potential parent properties of this class.
        /// </summary>
        /// <returns>Potential parent properties of this class.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Exactly two properties can own this node, one under dimension permissions and one
            // under cube dimension permissions. These match the two schema paths documented on
            // each property.
            return new List<PropertyInfo>()
            {
                typeof(Ixvatro.Biml.SsasEmitter.Model.DimensionPermission).GetProperty("AttributePermissions"),
                typeof(Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission).GetProperty("AttributePermissions"),
            };
        }

        /// <summary>
        /// Determines equality of the object against a given value.
        /// </summary>
        /// <param name="value">The value to compare.</param>
        /// <returns>True, if the provided value is structurally equal to this object.</returns>
        public override bool StructureEquals(object value)
        {
            // A null value or one of another type gives false. A subclass instance passes the cast
            // and is compared on these members only.
            var attributePermission = value as AttributePermission;
            return attributePermission != null && StructureEquals(attributePermission);
        }

        private bool StructureEquals(AttributePermission value)
        {
            // Base state is compared first. This comparison covers only the five property values,
            // not the explicit-set flags or the set counters, so two nodes that reached the same
            // values by different assignments are equal.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive, and two nulls count as equal.
            if (this.AttributeID != value.AttributeID)
            {
                return false;
            }

            if (this.AllowedSet != value.AllowedSet)
            {
                return false;
            }

            if (this.DeniedSet != value.DeniedSet)
            {
                return false;
            }

            if (this.DefaultMember != value.DefaultMember)
            {
                return false;
            }

            if (this.VisualTotals != value.VisualTotals)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the static <see cref="FriendlyTypeName"/> associated with objects of the type <see cref="AttributePermission"/> without
        /// having to create an instance of the type.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            // This matches the element name returned for the collection mapping.
            get { return "AttributePermission"; }
        }

        /// <summary>
        /// Gets the language friendly name of the type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Parses a child element in a scalar collection or a child XElement that requires special handling.
        /// </summary>
        /// <param name="child">The <see cref="XElement"/> of the child node that must be parsed.</param>
        /// <param name="context">The <see cref="ParserContext"/>.</param>
        protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
        {
            // Child elements are only matched in the language's default XML namespace. A
            // same-named element in another namespace falls through to the base parser.
            // XElement.Value concatenates all descendant text, so nested markup inside these
            // elements is flattened into one string.
            if (child.Name == System.Xml.Linq.XName.Get(@"AllowedSet", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.AllowedSet = child.Value;
                // The node and then the property name are attached to the XElement, which ties the
                // markup back to the property it filled.
                child.AddAnnotation(this);
                child.AddAnnotation(@"AllowedSet");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get(@"AttributeID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.AttributeID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation(@"AttributeID");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get(@"DefaultMember", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DefaultMember = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation(@"DefaultMember");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get(@"DeniedSet", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.DeniedSet = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation(@"DeniedSet");
                return;
            }

            if (child.Name == System.Xml.Linq.XName.Get(@"VisualTotals", context.LanguageSettings.DefaultXmlNamespace))
            {
                int result;
                // int.TryParse uses the current culture and allows surrounding whitespace and a
                // sign, so " 2 " yields 2. Text that is not an integer, such as "abc", leaves
                // VisualTotals unchanged and reports no error. The element is still annotated
                // below as if it had been consumed.
                if (int.TryParse(child.Value, out result))
                {
                    this.VisualTotals = result;
                }

                child.AddAnnotation(this);
                child.AddAnnotation(@"VisualTotals");
                return;
            }

            base.ParseChild(child, context);
        }

        /// <summary>
        /// Gets the default value of the <see cref="AttributeID"/> property.
        /// </summary>
        public static string AttributeIDDefaultValue
        {
            get
            {
                // A null default is what every writer tests for, so a string property left at its
                // default produces no element.
                return null;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="AllowedSet"/> property.
        /// </summary>
        public static string AllowedSetDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="DeniedSet"/> property.
        /// </summary>
        public static string DeniedSetDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="DefaultMember"/> property.
        /// </summary>
        public static string DefaultMemberDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="VisualTotals"/> property.
        /// </summary>
        public static int VisualTotalsDefaultValue
        {
            get
            {
                // Zero is the value that the Biml and Json writers treat as absent, so changing
                // this default would need those tests changed to match.
                return 0;
            }
        }

        /// <summary>
        /// Gets the default value of a given scalar property.
        /// </summary>
        /// <param name="propertyName">The name of the property to get the default value of.</param>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "AttributeID":
                    return AttributeIDDefaultValue;

                case "AllowedSet":
                    return AllowedSetDefaultValue;

                case "DeniedSet":
                    return DeniedSetDefaultValue;

                case "DefaultMember":
                    return DefaultMemberDefaultValue;

                case "VisualTotals":
                    return VisualTotalsDefaultValue;

                default:
                    break;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value of a given scalar property.
        /// </summary>
        /// <param name="propertyName">The name of the property to get the default value of.</param>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast unboxes the result. GetDefaultValue<int>("VisualTotals") returns 0, but
            // GetDefaultValue<int>("AttributeID") throws NullReferenceException because the boxed
            // default is null. T must be able to hold null for the string properties.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// <para>
        /// Generates the string representation of the object which produces valid SSAS emitter
        /// Biml markup which could be used to produce this entire object. This method
        /// is relatively slow, especially in the context of code generation use cases
        /// of the item's structure. Also, this method does not respect the state and
        /// history of a given object in any way. It will produce the Biml output as
        /// if this is the first time it has been called with the current property values.
        /// </para>
        /// </summary>
        /// <param name="builder">String builder used to assemble markup.</param>
        /// <param name="indentCount">Amount of indent to use when outputting markup.</param>
        /// <param name="includeDefaultNamespace">Whether or not to include the default (first) namespace when emitting elements.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name depends on XmlMapping, so a node with no mapping gets whatever the
            // base name is.
            string elementName = this.GetSchemaLocalName();

            builder.Append(indentCount, @"<{0}", elementName);
            // Attributes are appended inside the open tag before the namespace declaration and
            // before the tag is closed.
            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                // The namespace is written only on request, so nested fragments do not repeat it.
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }

            // This test must use the same null and zero checks as GetBimlChildFragment. Otherwise
            // the writer would emit a self-closing tag that drops content, or an open and close
            // pair with nothing between.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(@" />");
                return;
            }

            builder.AppendLine(@">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, @"</{0}>", elementName);
        }

        /// <summary>
        /// Gets Biml fragments associated with AstNode properties not emitted as attributes.
        /// </summary>
        /// <param name="builder">The Cultured String Builder to append the fragment to.</param>
        /// <param name="indentCount">The level of indentation to use for pretty printing.</param>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The base result is overwritten, so this override always reports that element tags
            // were emitted, whether or not any element below is written.
            var emittedElementTags = base.GetBimlChildFragment(builder, indentCount);
            emittedElementTags = true;

            if (this.AttributeID != null)
            {
                // An empty string is still emitted, as <AttributeID></AttributeID>. Only null
                // suppresses the element. The text is XML-escaped so that MDX containing & or <
                // stays well-formed.
                builder.AppendLine(indentCount, @"<AttributeID>{0}</AttributeID>", UnencodedXml.EscapeXmlText(this.AttributeID == null ? string.Empty : this.AttributeID.ToString()));
            }

            if (this.AllowedSet != null)
            {
                builder.AppendLine(indentCount, @"<AllowedSet>{0}</AllowedSet>", UnencodedXml.EscapeXmlText(this.AllowedSet == null ? string.Empty : this.AllowedSet.ToString()));
            }

            if (this.DeniedSet != null)
            {
                builder.AppendLine(indentCount, @"<DeniedSet>{0}</DeniedSet>", UnencodedXml.EscapeXmlText(this.DeniedSet == null ? string.Empty : this.DeniedSet.ToString()));
            }

            if (this.DefaultMember != null)
            {
                builder.AppendLine(indentCount, @"<DefaultMember>{0}</DefaultMember>", UnencodedXml.EscapeXmlText(this.DefaultMember == null ? string.Empty : this.DefaultMember.ToString()));
            }

            // Zero is not written. For example, VisualTotals = 1 gives
            // <VisualTotals>1</VisualTotals>, while 0 gives no element at all.
            if (this.VisualTotals != 0)
            {
                // Invariant culture keeps the digits and minus sign the same whatever the
                // machine's locale, so -1 is always written as -1.
                builder.AppendLine(indentCount, @"<VisualTotals>{0}</VisualTotals>", UnencodedXml.EscapeXmlText(this.VisualTotals.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            return emittedElementTags;
        }

        /// <summary>
        /// Gets whether or not this object has Biml child nodes.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // This covers the properties in the same order and with the same tests as
            // GetBimlChildFragment, plus whatever the base reports.
            return (this.AttributeID != null) || (this.AllowedSet != null) || (this.DeniedSet != null) || (this.DefaultMember != null) || (this.VisualTotals != 0) || base.HasAnyBimlChildNodes();
        }
    }
}
#pragma warning restore 1591
