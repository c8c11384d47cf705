/*
 * Models one data-mining permission node that can sit under a mining structure or a mining model,
 * holding six optional values: two timestamps, a role reference, Read and Write levels and a
 * drill-through flag. Values come in through ParseChild from XML child elements and are stored by
 * setters that respect the node's read-only state and raise change notifications. They go back out
 * through GetBimlChildFragment as XML or through GetJson as JSON, and both writers skip values
 * equal to the defaults that the DefaultValue properties and GetDefaultValue report.
 * HasAnyBimlChildNodes therefore has to test the same conditions that GetBimlChildFragment writes.
 * The Duplicate overloads all lead to one that fills a source-to-copy mapping and then copies
 * values through DuplicateInto. Copying, merging and incremental XML emission are refused with
 * NotImplementedException.
 */
#pragma warning disable 435

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Model element for DataMiningPermission
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not Applicable.")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "This is a false positive triggered by the code to mark the node as having been initialized.")]
    public class DataMiningPermission : NamedItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataMiningPermission" /> class.
        /// </summary/>
        public DataMiningPermission(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            // Runs the node's initialization hook after the base constructor has attached the
            // parent. The hook sets nothing, so every field starts at its type default:
            // DateTime.MinValue for the timestamps, null for RoleID, false for the flags and the
            // zero member for both permission enums.
            InitializeAstNode();
        }

        /// <summary>
        /// Backing value for CreatedTimestamp. DateTime.MinValue, the DateTime default, means
        /// unset, and both GetJson (unless defaults are requested) and GetBimlChildFragment omit
        /// the timestamp in that state.
        /// </summary>
        private global::System.DateTime _createdTimestamp;
        /// <summary>
        /// Becomes true the first time a set actually changes the stored value, in either
        /// notification mode. Setting the value already held leaves the flag as it was.
        /// </summary>
        private bool _isCreatedTimestampExplicitlySet;
        /// <summary>
        /// Counts every set call that passes the read-only check, including sets that store the
        /// same value again. Calls ignored on a read-only node are not counted.
        /// </summary>
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// Gets or sets the object's optional CreatedTimestamp attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("CreatedTimestamp", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public global::System.DateTime CreatedTimestamp
        {
            get { return _createdTimestamp; }
            set
            {
                // A set is applied only when the node is writable or the global override is on.
                // Otherwise the call returns silently without touching the value, the counter or
                // the explicit-set flag.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the equality test, so the count includes sets that change
                    // nothing.
                    _countSetCreatedTimestamp++;
                    // With change infrastructure globally disabled, the value is stored and the
                    // method returns before any event is raised, so listeners never hear of sets
                    // made in this mode.
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Compared before assignment so that the explicit-set flag records only
                        // real changes. For example, setting DateTime.MinValue on a fresh node
                        // raises the counter to 1 but leaves the flag false.
                        if (_createdTimestamp != value)
                        {
                            _isCreatedTimestampExplicitlySet=true;
                        }

                        _createdTimestamp = value;
                        return;
                    }

                    // Same-value sets stop here, so no event fires and the flag keeps its state.
                    if (_createdTimestamp != value)
                    {
                        // The old value is captured before the field is overwritten so that
                        // VulcanOnPropertyChanged can receive both the old and the new value.
                        global::System.DateTime oldValue = _createdTimestamp;

                        _createdTimestamp = value;
                        _isCreatedTimestampExplicitlySet = true;                        
                        // Raised after the field and flag are updated, so handlers that read the
                        // property see the new value.
                        VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
                        
                        // The notification target is optional. When present, it receives a
                        // standard PropertyChangedEventArgs carrying this property's name.
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CreatedTimestamp"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing value for LastSchemaUpdate, with the same rules as the CreatedTimestamp triple:
        /// DateTime.MinValue means unset, the flag marks real changes, and the counter counts
        /// accepted sets.
        /// </summary>
        private global::System.DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// Gets or sets the object's optional LastSchemaUpdate attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("LastSchemaUpdate", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public global::System.DateTime LastSchemaUpdate
        {
            get { return _lastSchemaUpdate; }
            set
            {
                // Follows the same steps as the CreatedTimestamp setter: the read-only guard,
                // counting, an event-free early path when change infrastructure is disabled, and
                // then a notification path taken only on change.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetLastSchemaUpdate++;
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_lastSchemaUpdate != value)
                        {
                            _isLastSchemaUpdateExplicitlySet=true;
                        }

                        _lastSchemaUpdate = value;
                        return;
                    }

                    // Only a real change reaches VulcanOnPropertyChanged and the notification
                    // target.
                    if (_lastSchemaUpdate != value)
                    {
                        global::System.DateTime oldValue = _lastSchemaUpdate;

                        _lastSchemaUpdate = value;
                        _isLastSchemaUpdateExplicitlySet = true;                        
                        VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, _lastSchemaUpdate);
                        
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LastSchemaUpdate"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing value for RoleID. Null means unset and is the only value the writers skip, so an
        /// empty string is still emitted.
        /// </summary>
        private string _roleID;
        private bool _isRoleIDExplicitlySet;
        private int _countSetRoleID;

        /// <summary>
        /// Gets or sets the object's optional RoleID attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("RoleID", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public string RoleID
        {
            get { return _roleID; }
            set
            {
                // Same guard and counting as the other setters; a read-only node without the
                // override ignores the new role reference.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetRoleID++;
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String inequality is ordinal and case-sensitive, so changing only the
                        // letter case of RoleID counts as a change, and so does going from null to
                        // an empty string.
                        if (_roleID != value)
                        {
                            _isRoleIDExplicitlySet=true;
                        }

                        _roleID = value;
                        return;
                    }

                    if (_roleID != value)
                    {
                        string oldValue = _roleID;

                        _roleID = value;
                        _isRoleIDExplicitlySet = true;                        
                        VulcanOnPropertyChanged("RoleID", oldValue, _roleID);
                        
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("RoleID"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing value for Read. It is emitted only when it differs from Allowed, the default
        /// that ReadDefaultValue reports.
        /// </summary>
        private global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue _read;
        private bool _isReadExplicitlySet;
        private int _countSetRead;

        /// <summary>
        /// Gets or sets the object's optional Read attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Read", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue Read
        {
            get { return _read; }
            set
            {
                // Same guard, counting and notification steps as the other setters, applied to the
                // Read level.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetRead++;
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_read != value)
                        {
                            _isReadExplicitlySet=true;
                        }

                        _read = value;
                        return;
                    }

                    // Enum equality compares the underlying values, so only a different member
                    // triggers the events.
                    if (_read != value)
                    {
                        global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue oldValue = _read;

                        _read = value;
                        _isReadExplicitlySet = true;                        
                        VulcanOnPropertyChanged("Read", oldValue, _read);
                        
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Read"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing value for Write. As with Read, Allowed is the value both writers skip.
        /// </summary>
        private global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue _write;
        private bool _isWriteExplicitlySet;
        private int _countSetWrite;

        /// <summary>
        /// Gets or sets the object's optional Write attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("Write", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue Write
        {
            get { return _write; }
            set
            {
                // Same guard, counting and notification steps as the other setters, applied to the
                // Write level.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetWrite++;
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_write != value)
                        {
                            _isWriteExplicitlySet=true;
                        }

                        _write = value;
                        return;
                    }

                    if (_write != value)
                    {
                        global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue oldValue = _write;

                        _write = value;
                        _isWriteExplicitlySet = true;                        
                        VulcanOnPropertyChanged("Write", oldValue, _write);
                        
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Write"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing flag for AllowDrillThrough. False is its default, and GetBimlChildFragment never
        /// writes it while false.
        /// </summary>
        private bool _allowDrillThrough;
        private bool _isAllowDrillThroughExplicitlySet;
        private int _countSetAllowDrillThrough;

        /// <summary>
        /// Gets or sets the object's optional AllowDrillThrough attribute.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Externally facing properties get/set themselves and need to bypass this method.")]
        [global::Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("AllowDrillThrough", global::Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Major, global::Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, IsRequired=false)]
        public bool AllowDrillThrough
        {
            get { return _allowDrillThrough; }
            set
            {
                // Same guard, counting and notification steps as the other setters, applied to the
                // drill-through flag.
                if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAllowDrillThrough++;
                    if (global::Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_allowDrillThrough != value)
                        {
                            _isAllowDrillThroughExplicitlySet=true;
                        }

                        _allowDrillThrough = value;
                        return;
                    }

                    if (_allowDrillThrough != value)
                    {
                        bool oldValue = _allowDrillThrough;

                        _allowDrillThrough = value;
                        _isAllowDrillThroughExplicitlySet = true;                        
                        VulcanOnPropertyChanged("AllowDrillThrough", oldValue, _allowDrillThrough);
                        
                        if (PropertyChangeNotificationTarget != null) 
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AllowDrillThrough"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Provides a central location for properties to be retrieved by name.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Not applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Matches the six names declared here with exact, case-sensitive comparison and
            // returns the value boxed. For example, "Read" yields a boxed PermissionAllowedValue,
            // while "read" falls through to the base lookup.
            if (propertyName == "CreatedTimestamp" )
            {
                return CreatedTimestamp;
            }

            if (propertyName == "LastSchemaUpdate" )
            {
                return LastSchemaUpdate;
            }

            if (propertyName == "RoleID" )
            {
                return RoleID;
            }

            if (propertyName == "Read" )
            {
                return Read;
            }

            if (propertyName == "Write" )
            {
                return Write;
            }

            if (propertyName == "AllowDrillThrough" )
            {
                return AllowDrillThrough;
            }
            
            // Any name not matched above is resolved by the base class.
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Copies a given object into the current object, overwriting all existing property values.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:Interface methods should be callable by child types", Justification = "This method returns an interface but is factorily non-interactive")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1822:Mark members as static", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, global::Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Throws on every call and changes nothing, so callers must not use CopyFrom on this
            // type; Duplicate and DuplicateInto are the copying path that this type implements.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges a given object into the current object, prioritizing the preexisting item in conflicts with the incoming item.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:Interface methods should be callable by child types", Justification = "This method returns an interface but is factorily non-interactive")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1822:Mark members as static", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, global::Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Throws on every call before touching either item, so no partial merge can occur.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Gets emitted XML for an existing node.
        /// </summary/>
        /// <param name="action">The engine action encompassing the property change.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:Interface methods should be callable by child types", Justification = "This method returns an interface but is factorily non-interactive")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This class does not support the disposal pattern and does not contain a finalizer.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1822:Mark members as static", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(global::Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Throws on every call, whatever the action; callers must write whole fragments with
            // GetBimlFragment instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Gets emitted XML for an existing node.
        /// </summary/>
        /// <param name="propertyName">The name of the property being emitted.</param/>
        /// <param name="index">The index of the collection on which a property of type collection is being emitted or -1 for a singleton property.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:Interface methods should be callable by child types", Justification = "This method returns an interface but is factorily non-interactive")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "This class does not support the disposal pattern and does not contain a finalizer.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1822:Mark members as static", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "2#", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Throws on every call, for singleton and collection properties alike, whatever the
            // index.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Called once from the constructor. Its body is empty, so construction assigns no property
        /// values and fires no change events.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method enables Vulcan object-oriented initialization rules support and cannot be static.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "0#", Justification = "This method enables Vulcan object-oriented initialization rules support and must accept the AST node specified in the biml file.")]
        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Backing flag for IsInBrokenLiveBimlScript. Unlike the six modelled values, it has no
        /// counter and no explicit-set flag.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Browsable(false)]
        public override bool IsInBrokenLiveBimlScript
        {
            get { return _isInBrokenLiveBimlScript; }
            set 
            {
                // This setter has no read-only or global-disable check, so any change is applied
                // and reported through VulcanOnPropertyChanged under this property's own name.
                if (_isInBrokenLiveBimlScript != value)
                {
                    bool oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;

                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);

                    if (PropertyChangeNotificationTarget != null)
                    {
                        // The notification target receives the name TemplateIcon16, not
                        // IsInBrokenLiveBimlScript, whenever the broken state changes.
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the element name associated with the object as mapped to the external language schema.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "This is the Biml '(long)' model element.")]
        public override string GetSchemaLocalName()
        {
            // The element name depends on the parent collection holding the node. The
            // structure-permission collection, or no mapped property name at all, yields
            // MiningStructurePermission; the model-permission collection yields
            // MiningModelPermission; any other name defers to the base class.
            if (XmlMapping.PropertyName == "MiningStructurePermissions" || XmlMapping.PropertyName == null)
            {
                return "MiningStructurePermission";
            }
            if (XmlMapping.PropertyName == "MiningModelPermissions")
            {
                return "MiningModelPermission";
            }            
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// When overridden in a derived class, retrieves a sequence of all scope boundaries exposed by an item. Scope delineations are used by Vulcan to determine chains of unique element names, such that BIML <code>refId</code> attributes can be resolved via <code>FindScopedItem</code> operations.
        /// </summary/>
        /// <returns>An enumeration of scope boundaries exposed by an item.</returns/>
        public override IEnumerable<global::Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Exposes exactly one boundary, the node's own ScopeBoundary, wrapped in a new list on
            // each call.
            return new List<global::Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// When overridden in a derived class, creates a copy of a subtree of AST beginning with the given node. Optionally, escaping condition expressions may also be specified to interrupt subtree copying.
        /// </summary/>
        /// <returns>A structured object corresponding to the AST node requested.</returns/>
        public override global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Duplicates under the current parent by delegating to the overload that takes a
            // parent.
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// When overridden in a derived class, creates a copy of a subtree of AST beginning with the given node. Optionally, escaping condition expressions may also be specified to interrupt subtree copying and a dictionary passed for capturing the mapping of duplicate items.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(global::System.Collections.Generic.Dictionary<global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Reuses the caller's mapping dictionary, so the entries recorded during this
            // duplication are visible to the caller afterwards.
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// When overridden in a derived class, creates a copy of a subtree of AST beginning with the given node. Optionally, escaping condition expressions may also be specified to interrupt subtree copying and the parent node to which the new object should apply.
        /// </summary/>
        /// <param name="parentItem">Specifies the parent node to which the new node should be attached during duplication. If this parameter is set to null, the duplicated node will not be attached.</param/>
        /// <returns>A structured object corresponding to the AST node requested.</returns/>
        public override global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Starts with a fresh mapping dictionary, so nothing is shared with earlier
            // duplication runs.
            return Duplicate(parentItem, new Dictionary<global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        /// <summary>
        /// When overridden in a derived class, creates a copy of a subtree of AST beginning with the given node. Optionally, escaping condition expressions may also be specified to interrupt subtree copying and a dictionary passed for capturing the mapping of duplicate items.
        /// </summary/>
        /// <param name="parentItem">Specifies the parent node to which the new node should be attached during duplication. If this parameter is set to null, the duplicated node will not be attached.</param/>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        public override global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, global::System.Collections.Generic.Dictionary<global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills duplicateMapping. The next two lines index it with this node,
            // so the call must leave an entry keyed by this node; otherwise the lookup throws
            // KeyNotFoundException.
            global::Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Copies the values into the mapped copy and passes the same mapping on to
            // DuplicateInto, and through it to the base copy.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// When overridden in a derived class, creates a copy of a subtree of AST beginning with the given node. Optionally, escaping condition expressions may also be specified to interrupt subtree copying and a dictionary passed for capturing the mapping of duplicate items.
        /// </summary/>
        /// <param name="targetItem">The node which should be duplicated into.</param/>
        /// <param name="duplicateMapping">A dictionary capturing the mapping of duplicate framework items.</param/>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        public override void DuplicateInto(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, global::System.Collections.Generic.Dictionary<global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The base class copies the inherited state first; this step runs before the type
            // check below.
            base.DuplicateInto(targetItem, duplicateMapping);

            // A null target, or one whose type is not this class or derived from it, is rejected
            // with ArgumentException. Subclass instances pass the check.
            if (targetItem == null || !typeof(DataMiningPermission).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            DataMiningPermission targetAsStrongType = (DataMiningPermission)targetItem;

            // Values go through the target's public setters, so the target's read-only check,
            // counters, explicit-set flags and change notifications all apply. On a read-only
            // target with the override off, the copied values are silently dropped.
            targetAsStrongType.CreatedTimestamp = CreatedTimestamp;
            targetAsStrongType.LastSchemaUpdate = LastSchemaUpdate;
            targetAsStrongType.RoleID = RoleID;
            targetAsStrongType.Read = Read;
            targetAsStrongType.Write = Write;
            targetAsStrongType.AllowDrillThrough = AllowDrillThrough;
        }

        /// <summary>
        /// Used internally, generated just the husk of a node with the schema local name retained.
        /// </summary/>
        /// <param name="parentItem">Specifies the parent node to which the new node should be attached during duplication. If this parameter is set to null, the duplicated node will not be attached.</param/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(global::Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The husk is a new, empty node that keeps only the XML mapping's property name and
            // element name, so GetSchemaLocalName on the husk returns the same element name as on
            // this node. No property values are copied.
            return new DataMiningPermission(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        /// <summary>
        /// Gets a JSON serialization of the object.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base members are written first. includeLeadingComma is passed by reference and tells
            // each later entry whether something has already been written before it.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Each entry is written when its value differs from the default, or when
            // includeDefaultValues asks for all of them. Timestamps use the invariant sortable
            // pattern yyyy-MM-ddTHH:mm:ss, quoted and escaped, with no time-zone part.
            if (CreatedTimestamp != default(global::System.DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                // Set after every written entry so that the next entry is preceded by a comma. For
                // example, if nothing came before, CreatedTimestamp opens with no comma and
                // LastSchemaUpdate then starts with one.
                includeLeadingComma = true;
            }
            if (LastSchemaUpdate != default(global::System.DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
                includeLeadingComma = true;
            }
            // RoleID uses includeNullValues rather than includeDefaultValues. When null is
            // requested it is written as the bare JSON literal null; otherwise it is written as an
            // escaped, quoted string.
            if (RoleID != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "roleID" : "RoleID", RoleID == null ? "null" : ("\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(RoleID.ToString()) + "\""));
                includeLeadingComma = true;  
            }
            // Enum values are written as quoted member names, and Allowed is skipped unless
            // defaults are requested.
            if (Read != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "read" : "Read", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Read.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (Write != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "write" : "Write", "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Write.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (AllowDrillThrough || includeDefaultValues)
            {
                // bool.ToString gives True or False, and lowering the case yields the JSON
                // literals true and false, which are written unquoted.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), camelCaseNames ? "allowDrillThrough" : "AllowDrillThrough", AllowDrillThrough.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Returns the <code>PropertyInfo</code> or <code>FieldInfo</code> object associated with the XmlParsePath supplied. XmlParsePaths are used in the Context Sensitive Help APIs, and are generated via the <code>AstNode.GetXmlParsePath()</code> method.
        /// </summary/>
        /// <param name="input">An XmlParsePath corresponding to the desired <code>PropertyInfo</code> or <code>FieldInfo</code>.</param/>
        /// <returns><code>PropertyInfo</code> or <code>FieldInfo</code> object associated with the XmlParsePath supplied, or null if no such object exists.</returns/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "i", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new global::System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are resolved here; a path containing a slash, or a name
            // not matched below, goes to NamedItem. input is dereferenced directly, so it must not
            // be null.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                // Each match returns the public property of this type that has the same name,
                // compared case-sensitively. For example, "Read" returns the Read PropertyInfo,
                // while "Parent/Read" is passed on whole.
                if (input == "CreatedTimestamp")
                {
                    return typeof(DataMiningPermission).GetProperty("CreatedTimestamp");
                }
                if (input == "LastSchemaUpdate")
                {
                    return typeof(DataMiningPermission).GetProperty("LastSchemaUpdate");
                }
                if (input == "RoleID")
                {
                    return typeof(DataMiningPermission).GetProperty("RoleID");
                }
                if (input == "Read")
                {
                    return typeof(DataMiningPermission).GetProperty("Read");
                }
                if (input == "Write")
                {
                    return typeof(DataMiningPermission).GetProperty("Write");
                }
                if (input == "AllowDrillThrough")
                {
                    return typeof(DataMiningPermission).GetProperty("AllowDrillThrough");
                }
            }

            // Calls NamedItem explicitly, because this static method hides the inherited one and
            // has no base call to make.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Returns a collection of all possible Biml parent types which may declare model element. These could include, for example, both Database and Column elements, which can both create a Schema element. The version where we differentiate the name will return the mapped child element name, for instance TableSchema in the example above.
        /// </summary/>
        /// <returns>A collection of PropertyInfo instances that specify a type that the given model item may be a property of.</returns/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2301:EmbeddableTypesInContainersRule", MessageId = "2", Justification = "This object must be shared across component boundaries via WCF.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Lists the two collections that may contain this node. Their names match the
            // PropertyName values that GetSchemaLocalName tests.
            return new List<System.Reflection.PropertyInfo> 
            { 
                typeof(MiningStructure).GetProperty("MiningStructurePermissions"),
                typeof(MiningModel).GetProperty("MiningModelPermissions"),
            };
        }

        /// <summary>
        /// Determines whether a given object instance is structurally equivalent.
        /// </summary/>
        /// <returns>A value indicating whether the equivalency is sufficient to define the elements as identical. This is typically used in copying enough of a parent AST structure to reach the given property.</returns/>
        public override bool StructureEquals(object value)
        {
            // A value that is not a DataMiningPermission, including null, compares as not equal
            // without reaching the typed overload.
            DataMiningPermission typedValue = value as DataMiningPermission;
            return typedValue != null && StructureEquals(typedValue);
        }

        private bool StructureEquals(DataMiningPermission value)
        {
            // Inherited structure is compared first, and each check returns at the first
            // difference it finds.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // DateTime equality compares ticks only, so two timestamps of different Kind but with
            // the same ticks are equal.
            if (CreatedTimestamp != value.CreatedTimestamp)
            {
                return false;
            }
            if (LastSchemaUpdate != value.LastSchemaUpdate)
            {
                return false;
            }
            // The comparison is ordinal and case-sensitive, and two null RoleIDs are equal.
            if (RoleID != value.RoleID)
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
            if (AllowDrillThrough != value.AllowDrillThrough)
            {
                return false;
            }
            // Explicit-set flags and set counters take no part, so two nodes holding equal values
            // are structurally equal however those values were set.
            return true;
        }

        /// <summary>
        /// Gets Biml friendly object type name.
        /// </summary/>
        public static string FriendlyTypeNameStatic
        {
            // The friendly name is fixed and does not follow the XML mapping that
            // GetSchemaLocalName uses.
            get { return "MiningModelPermission"; }
        }

        /// <summary>
        /// Gets Biml friendly object type.
        /// </summary/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "AST node is named after BIML type (PackageConfiguration).")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not Applicable.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.ComponentModel.Browsable(false)]
        public override string FriendlyTypeName 
        {
            // Gives instance access to the same fixed name, so every instance reports it.
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>Parses a child element while loading the object via XML.</summary/>
        /// <param name="child">The XML element being parsed.</param/>
        /// <param name="context">Parser context</param/>
        protected override void ParseChild(XElement child, global::Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Child elements are matched by local name in the language's default namespace. An
            // element in another namespace falls through to the base parser.
            if (child.Name == XName.Get("AllowDrillThrough", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value;
                // bool.TryParse accepts true or false in any letter case, with surrounding
                // whitespace. Text such as 1 or yes fails and leaves the current value untouched,
                // but the element is still annotated below.
                if(bool.TryParse(child.Value, out value))
                {
                    AllowDrillThrough = value;
                }
                // Each recognised element is annotated first with this node and then with the
                // property name, tying the XML to its property even when parsing failed.
                child.AddAnnotation(this);
                child.AddAnnotation("AllowDrillThrough");
                return;
            }
            
            if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
            {
                global::System.DateTime value;
                // DateTime.TryParse uses the current culture. The ISO sortable text that
                // GetBimlChildFragment writes is recognised, while other formats may parse
                // differently or fail and leave the value unchanged.
                if(global::System.DateTime.TryParse(child.Value, out value))
                {
                    CreatedTimestamp = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("CreatedTimestamp");
                return;
            }
            
            if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
            {
                global::System.DateTime value;
                if(global::System.DateTime.TryParse(child.Value, out value))
                {
                    LastSchemaUpdate = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("LastSchemaUpdate");
                return;
            }
            
            if (child.Name == XName.Get("Read", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Enum.Parse ignores case here, so any letter case of a member name matches;
                    // numeric text is also accepted. Any failure, such as an unknown name or empty
                    // text, is swallowed, and Read keeps its prior value.
                    var value = (global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue)Enum.Parse(typeof(global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue), child.Value, true);
                    Read = value;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Read");
                return;
            }
            
            if (child.Name == XName.Get("RoleID", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The raw element text is stored unchanged, so an empty element sets RoleID to an
                // empty string rather than null, and that string is written back out.
                RoleID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("RoleID");
                return;
            }
            
            if (child.Name == XName.Get("Write", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsed the same way as Read: case-insensitive, with failures swallowed, so
                    // Write keeps its prior value on bad input.
                    var value = (global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue)Enum.Parse(typeof(global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue), child.Value, true);
                    Write = value;
                }
                catch(Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation("Write");
                return;
            }
            
            // Elements not named above are handled by the base parser.
            base.ParseChild(child, context);
        }
        
        /// <summary>
        /// Reports DateTime.MinValue, the value that both writers treat as unset for
        /// CreatedTimestamp; the writers compare against default directly rather than reading this
        /// property.
        /// </summary>
        public static global::System.DateTime CreatedTimestampDefaultValue
        {
            get { return default(global::System.DateTime); }
        }
        
        public static global::System.DateTime LastSchemaUpdateDefaultValue
        {
            get { return default(global::System.DateTime); }
        }
        
        /// <summary>
        /// Null is the RoleID value that both writers skip.
        /// </summary>
        public static string RoleIDDefaultValue
        {
            get { return null; }
        }
        
        /// <summary>
        /// Allowed is the Read value that both writers skip and StructureEquals treats like any
        /// other value.
        /// </summary>
        public static global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue ReadDefaultValue
        {
            get { return global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed; }
        }
        
        public static global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue WriteDefaultValue
        {
            get { return global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed; }
        }
        
        /// <summary>
        /// False is the AllowDrillThrough value that both writers skip.
        /// </summary>
        public static bool AllowDrillThroughDefaultValue
        {
            get { return false; }
        }
        
        /// <summary>
        /// Uses the same exact-name matching as GetPropertyValue and returns the boxed defaults.
        /// Unmatched names go to the static lookup in NamedItem.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "CreatedTimestamp")
            {
            
                return CreatedTimestampDefaultValue;
            }
            if (propertyName == "LastSchemaUpdate")
            {
            
                return LastSchemaUpdateDefaultValue;
            }
            if (propertyName == "RoleID")
            {
            
                return RoleIDDefaultValue;
            }
            if (propertyName == "Read")
            {
            
                return ReadDefaultValue;
            }
            if (propertyName == "Write")
            {
            
                return WriteDefaultValue;
            }
            if (propertyName == "AllowDrillThrough")
            {
            
                return AllowDrillThroughDefaultValue;
            }
            
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // Unboxes the result, so T must match the stored type exactly.
            // GetDefaultValue<bool>("AllowDrillThrough") returns false, while asking for int there
            // throws InvalidCastException, and asking for a non-nullable value type for RoleID's
            // null throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Not Applicable.")]
        
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from the XML mapping, so the same class writes
            // MiningStructurePermission or MiningModelPermission depending on its parent
            // collection.
            string elementName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            // Attributes are written into the open start tag before the optional namespace
            // declaration and before the tag is closed.
            GetBimlAttributeFragment(builder);

            // The default namespace attribute is added only when the caller asks for it.
            if (includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\""); }

            // When no child would be written, the element ends as self-closing. For example, a
            // node with every value at its default and no base children produces a single line
            // ending in />.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper than the element, and the closing tag goes
            // back to the element's own indent.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not Applicable.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not Applicable.")]
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Base children come first. The base result is then overwritten, so this method
            // returns true whether or not anything was written.
            bool written = base.GetBimlChildFragment(builder, indentCount);

            written = true;
            // Each value becomes a child element only when it differs from its default, which
            // matches the tests in HasAnyBimlChildNodes. Timestamps use the invariant sortable
            // pattern so that ParseChild can read them back.
            if (CreatedTimestamp != default(global::System.DateTime))
            {
                builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(CreatedTimestamp.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (LastSchemaUpdate != default(global::System.DateTime))
            {
                builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(LastSchemaUpdate.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            // A null RoleID is skipped, while an empty string produces an empty RoleID element.
            if (RoleID != null)
            {
                builder.AppendLine(indentCount, "<RoleID>{0}</RoleID>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(RoleID == null ? string.Empty : RoleID.ToString()));
            }
            // Enum values are written by member name, which the case-insensitive Enum.Parse in
            // ParseChild reads back.
            if (Read != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed)
            {
                builder.AppendLine(indentCount, "<Read>{0}</Read>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(Read.ToString()));
            }
            if (Write != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed)
            {
                builder.AppendLine(indentCount, "<Write>{0}</Write>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(Write.ToString()));
            }
            if (AllowDrillThrough)
            {
                // Only true reaches this line and is written as lowercase true, which
                // bool.TryParse accepts on reload.
                builder.AppendLine(indentCount, "<AllowDrillThrough>{0}</AllowDrillThrough>", AllowDrillThrough.ToString().ToLowerInvariant());
            }
            return written;
        }
        
        /// <summary>
        /// Must stay in step with GetBimlChildFragment. If a value were written there without being
        /// tested here, GetBimlFragment would emit a self-closing element and the value would be
        /// lost.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            if (RoleID != null) { return true; }
            if (CreatedTimestamp != default(global::System.DateTime)) { return true; }
            if (LastSchemaUpdate != default(global::System.DateTime)) { return true; }
            if (Read != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed) { return true; }
            if (Write != global::Ixvatro.Biml.SsasEmitter.Model.PermissionAllowedValue.Allowed) { return true; }
            if (AllowDrillThrough) { return true; }
            // Base children also make the element non-empty, so a node with all six values at
            // their defaults can still get an opening and a closing tag.
            if (base.HasAnyBimlChildNodes())
            {
                return true;
            }
            return false;
        }        
    }
}
