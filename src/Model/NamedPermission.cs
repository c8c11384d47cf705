#pragma warning disable 1591

namespace Ixvatro.Biml.SsasEmitter.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    #endregion

    /// <summary>
    /// Represents the configuration of the authorization permissions for a named role. Corresponds to complex type CT_NamedPermission in the Microsoft implementation of the XML for Analysis (XMLA) schema.
    /// </summary>
    public abstract class NamedPermission : SsasEmitter.Model.NamedItem
    {
        #region Variables

        /// <summary>
        /// backing field for RoleID
        /// </summary>			
        private string _roleID;
        /// <summary>
        /// IsExplicitlySet field for RoleID
        /// </summary>
        private bool _isRoleIDExplicitlySet;
        /// <summary>
        /// many count field specific to the Validate method for property RoleID
        /// </summary>			
        private int _countSetRoleID;

        /// <summary>
        /// backing field for CreatedTimestamp
        /// </summary>			
        private DateTime _createdTimestamp;
        /// <summary>
        /// IsExplicitlySet field for CreatedTimestamp
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;
        /// <summary>
        /// many count field specific to the Validate method for property CreatedTimestamp
        /// </summary>			
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// backing field for LastSchemaUpdate
        /// </summary>			
        private DateTime _lastSchemaUpdate;
        /// <summary>
        /// IsExplicitlySet field for LastSchemaUpdate
        /// </summary>
        private bool _isLastSchemaUpdateExplicitlySet;
        /// <summary>
        /// many count field specific to the Validate method for property LastSchemaUpdate
        /// </summary>			
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// backing field for Process
        /// </summary>			
        private bool _process;
        /// <summary>
        /// marks if the property not the first time set
        /// </summary>
        private bool __isNotFirstSet__process;
        /// <summary>
        /// many count field specific to the Validate method for property Process
        /// </summary>			
        private int _countSetProcess;

        /// <summary>
        /// backing field for Read
        /// </summary>			
        private PermissionAllowedValue _read;
        /// <summary>
        /// marks if the property not the first time set
        /// </summary>
        private bool __isNotFirstSet__read;
        /// <summary>
        /// many count field specific to the Validate method for property Read
        /// </summary>			
        private int _countSetRead;

        /// <summary>
        /// backing field for Write
        /// </summary>			
        private PermissionAllowedValue _write;
        /// <summary>
        /// marks if the property not the first time set
        /// </summary>
        private bool __isNotFirstSet__write;
        /// <summary>
        /// many count field specific to the Validate method for property Write
        /// </summary>			
        private int _countSetWrite;

        /// <summary>
        /// backing field for ReadDefinition
        /// </summary>			
        private PermissionAllowedValue _readDefinition;
        /// <summary>
        /// marks if the property not the first time set
        /// </summary>
        private bool __isNotFirstSet__readDefinition;
        /// <summary>
        /// many count field specific to the Validate method for property ReadDefinition
        /// </summary>			
        private int _countSetReadDefinition;

        #endregion

        /// <summary>
        /// Initializes a new instance of the NamedPermission class.
        /// </summary>
        protected NamedPermission(IFrameworkItem parentItem) : base(parentItem)
        {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Gets or sets the RoleID property.
        /// </summary>
        [AstXNameBinding("RoleID", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public string RoleID
        {
            get { return _roleID; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter goes up before the equality test, so assigning a value equal to
                    // the current one still counts. Validate reads these counters, not the
                    // explicit-set flags. When the node is read-only and not overridden, the
                    // assignment is dropped and nothing is counted.
                    this._countSetRoleID++;

                    // With change infrastructure disabled, the value is stored with no event and
                    // no notification target call. Only the explicit-set flag is updated.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The explicit-set flag changes only on a real change. Assigning null to a
                        // fresh RoleID leaves it unmarked, but the assignment is still counted.
                        if(_roleID != value)
                        {
                            this._isRoleIDExplicitlySet = true;
                        }
                        _roleID = value;
                        return;
                    }

                    if(_roleID != value)
                    {
                        string oldProp = _roleID;
                        // The field is updated before VulcanOnPropertyChanged runs, so handlers
                        // that read RoleID see the new value. The old value is passed separately.
                        _roleID = value;
                        this._isRoleIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("RoleID", oldProp, _roleID);
                        // The notification target is optional. Without one, only the node's own
                        // change event fires.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RoleID"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the CreatedTimestamp property.
        /// </summary>
        [AstXNameBinding("CreatedTimestamp", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public DateTime CreatedTimestamp
        {
            get { return _createdTimestamp; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetCreatedTimestamp++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(_createdTimestamp != value)
                        {
                            this._isCreatedTimestampExplicitlySet = true;
                        }
                        _createdTimestamp = value;
                        return;
                    }

                    // DateTime comparison uses ticks only and ignores Kind. A local and a UTC
                    // value with the same ticks count as unchanged.
                    if(_createdTimestamp != value)
                    {
                        DateTime oldProp = _createdTimestamp;
                        _createdTimestamp = value;
                        this._isCreatedTimestampExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CreatedTimestamp", oldProp, _createdTimestamp);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the LastSchemaUpdate property.
        /// </summary>
        [AstXNameBinding("LastSchemaUpdate", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public DateTime LastSchemaUpdate
        {
            get { return _lastSchemaUpdate; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetLastSchemaUpdate++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(_lastSchemaUpdate != value)
                        {
                            this._isLastSchemaUpdateExplicitlySet = true;
                        }
                        _lastSchemaUpdate = value;
                        return;
                    }

                    if(_lastSchemaUpdate != value)
                    {
                        DateTime oldProp = _lastSchemaUpdate;
                        _lastSchemaUpdate = value;
                        this._isLastSchemaUpdateExplicitlySet = true;
                        this.VulcanOnPropertyChanged("LastSchemaUpdate", oldProp, _lastSchemaUpdate);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastSchemaUpdate"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Process property.
        /// </summary>
        [AstXNameBinding("Process", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public bool Process
        {
            get { return _process; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetProcess++;

                    // This fast path never sets __isNotFirstSet__process. A later assignment with
                    // notifications enabled therefore still counts as the first and raises a
                    // change even for an equal value.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _process = value;
                        return;
                    }

                    // The first notifying assignment always raises a change, even when it equals
                    // the field's current value. A bool or enum cannot hold "unset", so false or
                    // the zero enum member would otherwise look like no change.
                    if(_process != value || !__isNotFirstSet__process)
                    {
                        __isNotFirstSet__process = true;
                        bool oldProp = _process;
                        _process = value;
                        this.VulcanOnPropertyChanged("Process", oldProp, _process);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Process"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Read property.
        /// </summary>
        [AstXNameBinding("Read", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public PermissionAllowedValue Read
        {
            get { return _read; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetRead++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _read = value;
                        return;
                    }

                    // As for Process, the first notifying assignment raises a change even if it
                    // equals the current value.
                    if(_read != value || !__isNotFirstSet__read)
                    {
                        __isNotFirstSet__read = true;
                        SsasEmitter.Model.PermissionAllowedValue oldProp = _read;
                        _read = value;
                        this.VulcanOnPropertyChanged("Read", oldProp, _read);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Read"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Write property.
        /// </summary>
        [AstXNameBinding("Write", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public PermissionAllowedValue Write
        {
            get { return _write; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetWrite++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _write = value;
                        return;
                    }

                    if(_write != value || !__isNotFirstSet__write)
                    {
                        __isNotFirstSet__write = true;
                        SsasEmitter.Model.PermissionAllowedValue oldProp = _write;
                        _write = value;
                        this.VulcanOnPropertyChanged("Write", oldProp, _write);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Write"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ReadDefinition property.
        /// </summary>
        [AstXNameBinding("ReadDefinition", PropertyRole.Normal, SchemaType.XmlAttribute, false)]
        public PermissionAllowedValue ReadDefinition
        {
            get { return _readDefinition; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    this._countSetReadDefinition++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _readDefinition = value;
                        return;
                    }

                    if(_readDefinition != value || !__isNotFirstSet__readDefinition)
                    {
                        __isNotFirstSet__readDefinition = true;
                        SsasEmitter.Model.PermissionAllowedValue oldProp = _readDefinition;
                        _readDefinition = value;
                        this.VulcanOnPropertyChanged("ReadDefinition", oldProp, _readDefinition);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ReadDefinition"));
                        }
                    }
                }
            }
        }

        #region API

        /// <summary>
        /// Retrieves a property value
        /// </summary>
        /// <param name="propertyName">Name of the property, using syntax for binding paths</param>
        /// <returns>The value of the property at the supplied path</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are compared ordinally and case-sensitively. Anything unmatched, including
            // camelCase names, is passed to the base.
            if (propertyName == "RoleID") 
            {
                return RoleID;
            }
            if (propertyName == "CreatedTimestamp") 
            {
                return CreatedTimestamp;
            }
            if (propertyName == "LastSchemaUpdate") 
            {
                return LastSchemaUpdate;
            }
            if (propertyName == "Process") 
            {
                return Process;
            }
            if (propertyName == "Read") 
            {
                return Read;
            }
            if (propertyName == "Write") 
            {
                return Write;
            }
            if (propertyName == "ReadDefinition") 
            {
                return ReadDefinition;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Copies all data from the supplied Biml XML structure, overwriting any existing values.  Unsigned structures may refer to unsigned items.
        /// </summary>
        /// <param name="frameworkItem">IFrameworkItem to copy from.</param>
        /// <param name="unboundReferences">Any unbound references which need to be bound to assign to named references.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying, merging and incremental XML emission are not supported at this level. Every
            // call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges all data from the supplied Biml XML structure, overwriting any existing values.  Unsigned structures may refer to unsigned items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Makes the specified change to the underlying object model, but does not cause StructureChanged events to fire.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Updates the XML document to match the current state of the specified property.  This method is provided to support incremental updates.
        /// </summary>
        /// <param name="propertyName">The C# name of the property being emitted.</param>
        /// <param name="index">For many properties, this value is irrelevant.  However, for XML round trip preservation, this index in the list or other collection is required for managing the changes.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion

        #region Private Methods

        private void InitializeAstNode()
        {
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Throws errors if the object does not conform to the requirements of the meta-schema.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            // Base rules are reported first, so messages for inherited properties come before
            // these.
            base.Validate(validationReporter);

            // Only Process, Read, Write and ReadDefinition are required. RoleID and both
            // timestamps are optional. A failed parse in ParseChild never reaches a setter, so it
            // leaves the counter at zero and is reported here.
            if (_countSetProcess < 1)
            {
                validationReporter.Report(this, "Process", Severity.Error, ValidationCode.MetaschemaNotMet, "Required property 'Process' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Process'.");
            }

            if (_countSetRead < 1)
            {
                validationReporter.Report(this, "Read", Severity.Error, ValidationCode.MetaschemaNotMet, "Required property 'Read' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Read'.");
            }

            if (_countSetWrite < 1)
            {
                validationReporter.Report(this, "Write", Severity.Error, ValidationCode.MetaschemaNotMet, "Required property 'Write' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Write'.");
            }

            if (_countSetReadDefinition < 1)
            {
                validationReporter.Report(this, "ReadDefinition", Severity.Error, ValidationCode.MetaschemaNotMet, "Required property 'ReadDefinition' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ReadDefinition'.");
            }
        }

        /// <summary>
        /// Returns any child scope boundries this instance may have.
        /// </summary>
        /// <returns>An enumerable list of IScopeBoundary instances.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The only scope boundary exposed is this node's own.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        #region Duplication Members

        /// <summary>
        /// Shallow duplication of an element.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            // NamedPermission is abstract, so every concrete derived type must override each
            // Duplicate overload and DuplicateHusk.
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Shallow duplication of an element.
        /// </summary>
        /// <param name="duplicateMapping">Map of original structure to duplicate</param>
        /// <returns>Duplicate node</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Shallow duplication of an element.
        /// </summary>
        /// <param name="parentItem">Parent of item being duplicated</param>
        /// <returns>Duplicate shallow node</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Shallow duplication of an element.
        /// </summary>
        /// <param name="parentItem">Parent of item being duplicated</param>
        /// <param name="duplicateMapping">Map of original structure to duplicate</param>
        /// <returns>Duplicate node</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Shallow copy elements from Source to Target
        /// </summary>
        /// <param name="targetItem">Target element</param>
        /// <param name="duplicateMapping">Map of original structure to duplicate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // The base copy runs before this type check. The check accepts NamedPermission or any
            // derived type.
            if(targetItem == null || !typeof(NamedPermission).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var target = (NamedPermission)targetItem;

            // Values go through the target's setters. The target's read-only guard therefore
            // applies, its change notifications fire, and its Validate counters go up, so the
            // copied required properties count as supplied.
            target.RoleID = this.RoleID;
            target.CreatedTimestamp = this.CreatedTimestamp;
            target.LastSchemaUpdate = this.LastSchemaUpdate;
            target.Process = this.Process;
            target.Read = this.Read;
            target.Write = this.Write;
            target.ReadDefinition = this.ReadDefinition;

        }

        /// <summary>
        /// Create a duplicate element that's initialized with its property values.
        /// </summary>
        /// <param name="parentItem">Parent of item being duplicated</param>
        /// <returns>Duplicate node, with most properties unassigned</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        #endregion

        #region Json Methods

        /// <summary>
        /// Convert an AstNode to a valid fragment of Json to be concatenated to other Json data
        /// </summary>
        /// <param name="builder">String builder for efficient json creation</param>
        /// <param name="includeLeadingComma">Used to put commas between attributes</param>
        /// <param name="includeGuid">Used during diff reporting - includes Guids which can then be used to check if an AstNode is present</param>
        /// <param name="includeScopedName">Used during diff reporting - enables tracing to original BimlScript allowing for context sensitive error messages</param>
        /// <param name="camelCaseNames">Use property names as defined (ie PascalCase) or as camelCase</param>
        /// <param name="includeObjectType">Include the friendly type name eg <code>Column</code></param>
        /// <param name="includeDefaultValues">Include values even if they are the schema defined default</param>
        /// <param name="includeNullValues">Include properties where the value is deemed a schema defined null value</param>
        /// <param name="includeEmptyCollections">Include collection properties where the count is 0</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base members are written first, so these members follow them in the same JSON
            // object.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A null RoleID is skipped unless includeNullValues is set. It is then written as the
            // bare JSON literal null, without quotes.
            if(RoleID != null || includeNullValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "roleID" : "RoleID", RoleID == null ? "null" : "\"" + RoleID.ToString().JsonEscape() + "\"");
                // After each written member the flag is set so the next member gets a leading
                // comma. The base call may already have set it.
                includeLeadingComma = true;
            }

            // new DateTime() is DateTime.MinValue, which is treated as "not set". It is written
            // only when includeDefaultValues is on.
            if(CreatedTimestamp != new DateTime() || includeDefaultValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if(LastSchemaUpdate != new DateTime() || includeDefaultValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if(Process || includeDefaultValues) 
            {
                // Lower-cased so the output is a JSON true/false literal rather than a quoted
                // string.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "process" : "Process", Process.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }

            // Skipped only when equal to the enum's zero value, unless includeDefaultValues is
            // set. The enum is written as its member name in quotes.
            if(Read != default(PermissionAllowedValue) || includeDefaultValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "read" : "Read", "\"" + Read.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if(Write != default(PermissionAllowedValue) || includeDefaultValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "write" : "Write", "\"" + Write.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if(ReadDefinition != default(PermissionAllowedValue) || includeDefaultValues) 
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "readDefinition" : "ReadDefinition", "\"" + ReadDefinition.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        #endregion

        #region Interface Information Visitor Support

        /// <summary>
        /// Used by a binding paths to reference an individual property path.
        /// </summary>
        /// <param name="input">a binding path that refers to any property with the XML tree</param>
        /// <returns>For a attribute, a Property, for a element, a Type, and for a collection, an IList (specifically IList of Type)</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only bare property names are resolved here. Any path containing '/' goes to
            // NamedItem, as do unknown names. A null input throws from IndexOf.
            if(input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if(input == "RoleID") 
                {
                    // Returns the PropertyInfo declared on NamedPermission, so the AstXNameBinding
                    // attribute is readable from the result.
                    return typeof(NamedPermission).GetProperty("RoleID");
                }

                if(input == "CreatedTimestamp") 
                {
                    return typeof(NamedPermission).GetProperty("CreatedTimestamp");
                }

                if(input == "LastSchemaUpdate") 
                {
                    return typeof(NamedPermission).GetProperty("LastSchemaUpdate");
                }

                if(input == "Process") 
                {
                    return typeof(NamedPermission).GetProperty("Process");
                }

                if(input == "Read") 
                {
                    return typeof(NamedPermission).GetProperty("Read");
                }

                if(input == "Write") 
                {
                    return typeof(NamedPermission).GetProperty("Write");
                }

                if(input == "ReadDefinition") 
                {
                    return typeof(NamedPermission).GetProperty("ReadDefinition");
                }

            }
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Retrieve a list of potential parent properties for this type, based upon the schema rules.
        /// </summary>
        /// <returns>A list of property info objects for all parent properties this element may have.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() 
        {
            // No parent properties are declared at this level, so the list is always empty.
            return new List<PropertyInfo>() {};
        }

        #endregion

        #endregion

        #region Structure Equals Method

        /// <summary>
        /// Gets whether or not two objects are the same type and have loaded data in the same order.
        /// </summary>
        /// <param name="value">The object to check against.</param>
        /// <returns>True if the two property structures are the same.</returns>
        public override bool StructureEquals(object value)
        {
            NamedPermission element = value as NamedPermission;
            // Any object that is not a NamedPermission, including null, gives false.
            return element != null && this.StructureEquals(element);
        }

        private bool StructureEquals(NamedPermission value)
        {
            // Base structure is compared first. The set counters and explicit-set flags are not
            // compared, so two nodes with equal values are equal however they were filled.
            if (!base.StructureEquals(value)) return false;
            // String equality here is ordinal and case-sensitive. Null equals only null.
            if (this.RoleID != value.RoleID) return false;
            if (this.CreatedTimestamp != value.CreatedTimestamp) return false;
            if (this.LastSchemaUpdate != value.LastSchemaUpdate) return false;
            if (this.Process != value.Process) return false;
            if (this.Read != value.Read) return false;
            if (this.Write != value.Write) return false;
            if (this.ReadDefinition != value.ReadDefinition) return false;
            return true;
        }

        #endregion

        #region BimlXml Interface Methods

        /// <summary>
        /// The Biml XML equivalent of the element (derived value)
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get { return "NamedPermission"; }
        }

        /// <summary>
        /// Static method for exposing the Biml type name.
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

        /// <summary>
        /// Parse any child Biml not parsed by the derived class.
        /// </summary>
        /// <param name="child">Child XML element to parse into nodes.</param>
        /// <param name="context">Parser Context</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Names are matched only in the language's default namespace. The same local name in
            // another namespace falls through to the base parser.
            if(child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime attributeResult;
                // DateTime.TryParse uses the current culture. Text it rejects leaves
                // CreatedTimestamp unchanged and uncounted, but the element is still annotated
                // below.
                if(DateTime.TryParse(child.Value, out attributeResult))
                {
                    this.CreatedTimestamp = attributeResult;
                }
                // Every recognised element is annotated with this node and the property name,
                // whether or not its value parsed. This keeps the XML element traceable to its
                // property.
                child.AddAnnotation(this);
                child.AddAnnotation("CreatedTimestamp");
                // Returning here keeps a matched element from also reaching base.ParseChild.
                return;
            }
            if(child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                DateTime attributeResult;
                if(DateTime.TryParse(child.Value, out attributeResult))
                {
                    this.LastSchemaUpdate = attributeResult;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastSchemaUpdate");
                return;
            }
            if(child.Name == XName.Get("Process", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool attributeResult;
                // bool.TryParse ignores case and surrounding whitespace, so "TRUE" and "true" both
                // parse. Any other text, including "1", leaves Process unset, and Validate reports
                // it.
                if(bool.TryParse(child.Value, out attributeResult))
                {
                    this.Process = attributeResult;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Process");
                return;
            }
            if(child.Name == XName.Get("Read", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // The parse ignores case and also accepts numeric strings, including numbers
                    // that match no named member. Unknown names throw; the catch swallows the
                    // throw and leaves Read unchanged and uncounted.
                    SsasEmitter.Model.PermissionAllowedValue parsedValue = (SsasEmitter.Model.PermissionAllowedValue)(Enum.Parse(typeof(SsasEmitter.Model.PermissionAllowedValue), child.Value, true));
                    this.Read = parsedValue;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Read");
                return;
            }
            if(child.Name == XName.Get("ReadDefinition", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    SsasEmitter.Model.PermissionAllowedValue parsedValue = (SsasEmitter.Model.PermissionAllowedValue)(Enum.Parse(typeof(SsasEmitter.Model.PermissionAllowedValue), child.Value, true));
                    this.ReadDefinition = parsedValue;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("ReadDefinition");
                return;
            }
            if(child.Name == XName.Get("RoleID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // An empty element gives an empty string, not null. The value is therefore kept
                // and written back as an empty RoleID element on emission.
                this.RoleID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("RoleID");
                return;
            }
            if(child.Name == XName.Get("Write", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    SsasEmitter.Model.PermissionAllowedValue parsedValue = (SsasEmitter.Model.PermissionAllowedValue)(Enum.Parse(typeof(SsasEmitter.Model.PermissionAllowedValue), child.Value, true));
                    this.Write = parsedValue;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Write");
                return;
            }

            base.ParseChild(child, context);
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static string RoleIDDefaultValue
        {
            get { return null; }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static DateTime CreatedTimestampDefaultValue
        {
            // DateTime.MinValue. It is the same sentinel GetJson and GetBimlChildFragment use to
            // treat a timestamp as unset.
            get { return new DateTime(); }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static DateTime LastSchemaUpdateDefaultValue
        {
            get { return new DateTime(); }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static bool ProcessDefaultValue
        {
            get { return false; }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static PermissionAllowedValue ReadDefaultValue
        {
            // The default value reported here is Allowed, which is separate from the field's
            // initial value, the enum's zero member.
            get { return PermissionAllowedValue.Allowed; }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static PermissionAllowedValue WriteDefaultValue
        {
            get { return PermissionAllowedValue.Allowed; }
        }

        /// <summary>
        /// The Biml XML equivalent of the default value for this property on the parent object (derived value)
        /// </summary>
        public static PermissionAllowedValue ReadDefinitionDefaultValue
        {
            get { return PermissionAllowedValue.Allowed; }
        }

        /// <summary>
        /// Retrieve the default value for a property, given property name.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The default value of the property.</returns>
        public static object GetDefaultValue(string propertyName)
        {
            // Unknown names go to NamedItem.GetDefaultValue, so inherited properties resolve
            // through the same call.
            if(propertyName == "RoleID") 
            {
                return RoleIDDefaultValue;
            }
            if(propertyName == "CreatedTimestamp") 
            {
                return CreatedTimestampDefaultValue;
            }
            if(propertyName == "LastSchemaUpdate") 
            {
                return LastSchemaUpdateDefaultValue;
            }
            if(propertyName == "Process") 
            {
                return ProcessDefaultValue;
            }
            if(propertyName == "Read") 
            {
                return ReadDefaultValue;
            }
            if(propertyName == "Write") 
            {
                return WriteDefaultValue;
            }
            if(propertyName == "ReadDefinition") 
            {
                return ReadDefinitionDefaultValue;
            }

            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Retrieve the default value for a property, given property name.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The default value of the property.</returns>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // This unboxes the object. A mismatched T throws InvalidCastException. Asking for
            // "RoleID" with a value-type T unboxes null and throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the string representation of the node's BimlXml equivalent.
        /// </summary>
        /// <param name="builder">String builder to concatenate Xml string onto.</param>
        /// <param name="indentCount">Number of indents to use when concatenating strings.</param>
        /// <param name="includeDefaultNamespace">Include the default namespace in the root of the file.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = this.GetSchemaLocalName();
            // The element name comes from the schema local name, so derived types emit their own
            // tag here.
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            // The namespace attribute is added only on request, typically on the root, so nested
            // elements inherit it.
            if(includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // Since HasAnyBimlChildNodes always returns true, this branch is never taken for this
            // type.
            if(!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the open tag, and the close tag is
            // aligned with it.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        /// <summary>
        /// Allows you to append child XML fragments.  Returns true if the object has element based children which will result in an XML Close tag being written.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children are written before these elements, so the element order is base first,
            // then RoleID through ReadDefinition.
            bool hadBaseChildNodes = base.GetBimlChildFragment(builder, indentCount);
            // Always true, because the four required elements below are written unconditionally.
            bool hadChildNodes = true;
            // RoleID and the two timestamps are written only when set away from null or
            // DateTime.MinValue. The four required properties below are always written, even at
            // their defaults.
            if(RoleID != null)
            {
                builder.AppendLine(indentCount, "<RoleID>{0}</RoleID>", UnencodedXml.EscapeXmlText(RoleID == null ? String.Empty : RoleID.ToString()));
            }
            if(CreatedTimestamp != new DateTime())
            {
                // The "s" format with the invariant culture gives yyyy-MM-ddTHH:mm:ss. It has no
                // fractional seconds and no offset, so sub-second precision and Kind are lost on a
                // round trip.
                builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", UnencodedXml.EscapeXmlText(CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture)));
            }
            if(LastSchemaUpdate != new DateTime())
            {
                builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", UnencodedXml.EscapeXmlText(LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture)));
            }
            // bool.ToString gives "True"/"False". Lower-casing matches the XML boolean lexical
            // form, and bool.TryParse in ParseChild reads either form back.
            builder.AppendLine(indentCount, "<Process>{0}</Process>", Process.ToString().ToLowerInvariant());
            builder.AppendLine(indentCount, "<Read>{0}</Read>", UnencodedXml.EscapeXmlText(Read.ToString()));
            builder.AppendLine(indentCount, "<Write>{0}</Write>", UnencodedXml.EscapeXmlText(Write.ToString()));
            builder.AppendLine(indentCount, "<ReadDefinition>{0}</ReadDefinition>", UnencodedXml.EscapeXmlText(ReadDefinition.ToString()));
            return hadChildNodes || hadBaseChildNodes;
        }

        /// <summary>
        /// Does this AST Node have child nodes?
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // Always true, so the element is never written self-closing. This matches
            // GetBimlChildFragment, which always writes Process, Read, Write and ReadDefinition.
            return true || base.HasAnyBimlChildNodes();
        }

        #endregion
    }
}
