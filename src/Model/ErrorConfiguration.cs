/*
 * Holds eight key-error settings for one node of a markup-driven model tree, and moves them
 * between parsed XML child elements, typed properties, JSON text and regenerated markup.
 * ParseChild turns recognised child elements into property values through the public setters. Each
 * setter checks read-only state, records that the value was set, and raises change notifications.
 * InitializeAstNode, the *DefaultValue properties, GetJson, GetBimlChildFragment and
 * HasAnyBimlChildNodes all share one set of default values, and output leaves out any property
 * that still equals its default, so a default changed in one place must be changed in all of them.
 * Duplication fills a source-to-copy map first, then copies each property onto the copy through
 * its setter.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    public class ErrorConfiguration : AstNode
    {
        /// <summary>
        /// Each setting uses three fields: the stored value, a flag that turns true once the setter
        /// actually changes the value, and a counter of setter calls the read-only gate let
        /// through. The counter rises even when the new value equals the old one.
        /// </summary>
        private ErrorConfigurationKeyDuplicate _keyDuplicate;
        /// <summary>
        /// Once true, this flag is never reset by the code shown here. Setting a value back to its
        /// default leaves the flag true.
        /// </summary>
        private bool _isKeyDuplicateExplicitlySet;
        /// <summary>
        /// Counts accepted calls, not real changes. Two assignments of the same value add 2 here
        /// but set the explicit flag at most once.
        /// </summary>
        private int _countSetKeyDuplicate;
        private ErrorConfigurationKeyErrorAction _keyErrorAction;
        private bool _isKeyErrorActionExplicitlySet;
        private int _countSetKeyErrorAction;
        private long _keyErrorLimit;
        private bool _isKeyErrorLimitExplicitlySet;
        private int _countSetKeyErrorLimit;
        private ErrorConfigurationKeyErrorLimitAction _keyErrorLimitAction;
        private bool _isKeyErrorLimitActionExplicitlySet;
        private int _countSetKeyErrorLimitAction;
        private string _keyErrorLogFile;
        private bool _isKeyErrorLogFileExplicitlySet;
        private int _countSetKeyErrorLogFile;
        private ErrorConfigurationKeyNotFound _keyNotFound;
        private bool _isKeyNotFoundExplicitlySet;
        private int _countSetKeyNotFound;
        private ErrorConfigurationNullKeyConvertedToUnknown _nullKeyConvertedToUnknown;
        private bool _isNullKeyConvertedToUnknownExplicitlySet;
        private int _countSetNullKeyConvertedToUnknown;
        private ErrorConfigurationNullKeyNotAllowed _nullKeyNotAllowed;
        private bool _isNullKeyNotAllowedExplicitlySet;
        private int _countSetNullKeyNotAllowed;
        /// <summary>
        /// Backing store for IsInBrokenLiveBimlScript. It is not among the eight settings and is
        /// not parsed, duplicated, compared or serialised here.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// The base constructor runs first with the parent, then the defaults are written straight
        /// to the fields. Because this skips the setters, building a node raises no change events
        /// and leaves every explicit-set flag and counter at zero.
        /// </summary>
        public ErrorConfiguration(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyDuplicate", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationKeyDuplicate KeyDuplicate
        {
            get
            {
                return this._keyDuplicate;
            }

            set
            {
                // The write goes ahead only if the node is not read-only or the global override is
                // on. Otherwise the assignment is dropped silently, with no exception and no
                // count.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyDuplicate++;
                    // When the change infrastructure is globally disabled, the value is stored
                    // with no events. The explicit flag is still set only when the value differs,
                    // so assigning the current value leaves the flag as it was.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._keyDuplicate != value)
                        {
                            this._isKeyDuplicateExplicitlySet = true;
                        }

                        this._keyDuplicate = value;
                    }
                    else
                    {
                        if (this._keyDuplicate != value)
                        {
                            // The old value is captured before the field is overwritten so that
                            // VulcanOnPropertyChanged receives both the before and after values.
                            // The field is updated first, so handlers see the new value.
                            var oldValue = this._keyDuplicate;
                            this._keyDuplicate = value;
                            this._isKeyDuplicateExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyDuplicate", oldValue, this._keyDuplicate);
                            // The notification target is optional. When it is absent, only the
                            // VulcanOnPropertyChanged path runs, which is why null is checked
                            // before the singleton notification.
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyDuplicate"));
                            }
                        }
                    }
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyErrorAction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationKeyErrorAction KeyErrorAction
        {
            get
            {
                return this._keyErrorAction;
            }

            set
            {
                // Same gate, count, flag and notify sequence as KeyDuplicate, here for the action
                // stored in _keyErrorAction, which defaults to ConvertToUnknown.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyErrorAction++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._keyErrorAction != value)
                        {
                            this._isKeyErrorActionExplicitlySet = true;
                        }

                        this._keyErrorAction = value;
                    }
                    else
                    {
                        if (this._keyErrorAction != value)
                        {
                            var oldValue = this._keyErrorAction;
                            this._keyErrorAction = value;
                            this._isKeyErrorActionExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyErrorAction", oldValue, this._keyErrorAction);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyErrorAction"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A signed 64-bit value whose default is 0. A non-zero value makes the element appear in
        /// markup and JSON. For example, setting 25 changes the field from 0, sets the flag and
        /// raises a change carrying the old value 0 and the new value 25.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyErrorLimit", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public long KeyErrorLimit
        {
            get
            {
                return this._keyErrorLimit;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyErrorLimit++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Equal long values count as unchanged. Assigning 0 to a fresh node only
                        // increments _countSetKeyErrorLimit.
                        if (this._keyErrorLimit != value)
                        {
                            this._isKeyErrorLimitExplicitlySet = true;
                        }

                        this._keyErrorLimit = value;
                    }
                    else
                    {
                        if (this._keyErrorLimit != value)
                        {
                            var oldValue = this._keyErrorLimit;
                            this._keyErrorLimit = value;
                            this._isKeyErrorLimitExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyErrorLimit", oldValue, this._keyErrorLimit);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyErrorLimit"));
                            }
                        }
                    }
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyErrorLimitAction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationKeyErrorLimitAction KeyErrorLimitAction
        {
            get
            {
                return this._keyErrorLimitAction;
            }

            set
            {
                // Gates and notifies like the other settings. The default here is StopProcessing,
                // set in InitializeAstNode.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyErrorLimitAction++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._keyErrorLimitAction != value)
                        {
                            this._isKeyErrorLimitActionExplicitlySet = true;
                        }

                        this._keyErrorLimitAction = value;
                    }
                    else
                    {
                        if (this._keyErrorLimitAction != value)
                        {
                            var oldValue = this._keyErrorLimitAction;
                            this._keyErrorLimitAction = value;
                            this._isKeyErrorLimitActionExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyErrorLimitAction", oldValue, this._keyErrorLimitAction);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyErrorLimitAction"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The only reference-typed setting, and its default is null. Null means omitted from
        /// markup and from JSON unless null values are requested.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyErrorLogFile", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string KeyErrorLogFile
        {
            get
            {
                return this._keyErrorLogFile;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyErrorLogFile++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Here != on strings compares content, so assigning a different string
                        // instance with the same text is not a change. Switching between null and
                        // an empty string is a change.
                        if (this._keyErrorLogFile != value)
                        {
                            this._isKeyErrorLogFileExplicitlySet = true;
                        }

                        this._keyErrorLogFile = value;
                    }
                    else
                    {
                        if (this._keyErrorLogFile != value)
                        {
                            var oldValue = this._keyErrorLogFile;
                            this._keyErrorLogFile = value;
                            this._isKeyErrorLogFileExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyErrorLogFile", oldValue, this._keyErrorLogFile);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyErrorLogFile"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same setter pattern. ReportAndContinue is the value that GetJson, GetBimlChildFragment
        /// and HasAnyBimlChildNodes treat as the default.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("KeyNotFound", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationKeyNotFound KeyNotFound
        {
            get
            {
                return this._keyNotFound;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetKeyNotFound++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._keyNotFound != value)
                        {
                            this._isKeyNotFoundExplicitlySet = true;
                        }

                        this._keyNotFound = value;
                    }
                    else
                    {
                        if (this._keyNotFound != value)
                        {
                            var oldValue = this._keyNotFound;
                            this._keyNotFound = value;
                            this._isKeyNotFoundExplicitlySet = true;
                            VulcanOnPropertyChanged("KeyNotFound", oldValue, this._keyNotFound);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("KeyNotFound"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same setter pattern, with IgnoreError as the omitted default value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("NullKeyConvertedToUnknown", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationNullKeyConvertedToUnknown NullKeyConvertedToUnknown
        {
            get
            {
                return this._nullKeyConvertedToUnknown;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetNullKeyConvertedToUnknown++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._nullKeyConvertedToUnknown != value)
                        {
                            this._isNullKeyConvertedToUnknownExplicitlySet = true;
                        }

                        this._nullKeyConvertedToUnknown = value;
                    }
                    else
                    {
                        if (this._nullKeyConvertedToUnknown != value)
                        {
                            var oldValue = this._nullKeyConvertedToUnknown;
                            this._nullKeyConvertedToUnknown = value;
                            this._isNullKeyConvertedToUnknownExplicitlySet = true;
                            VulcanOnPropertyChanged("NullKeyConvertedToUnknown", oldValue, this._nullKeyConvertedToUnknown);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("NullKeyConvertedToUnknown"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same setter pattern, with ReportAndContinue as the omitted default value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding("NullKeyNotAllowed", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Content, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public ErrorConfigurationNullKeyNotAllowed NullKeyNotAllowed
        {
            get
            {
                return this._nullKeyNotAllowed;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!IsAstNodeReadOnly))
                {
                    this._countSetNullKeyNotAllowed++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this._nullKeyNotAllowed != value)
                        {
                            this._isNullKeyNotAllowedExplicitlySet = true;
                        }

                        this._nullKeyNotAllowed = value;
                    }
                    else
                    {
                        if (this._nullKeyNotAllowed != value)
                        {
                            var oldValue = this._nullKeyNotAllowed;
                            this._nullKeyNotAllowed = value;
                            this._isNullKeyNotAllowedExplicitlySet = true;
                            VulcanOnPropertyChanged("NullKeyNotAllowed", oldValue, this._nullKeyNotAllowed);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("NullKeyNotAllowed"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a setting by its exact, case-sensitive property name and returns it boxed, so
        /// KeyErrorLimit comes back as a boxed long. Names not matched here go to the base class,
        /// which handles inherited properties.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "KeyDuplicate")
            {
                return this.KeyDuplicate;
            }

            if (propertyName == "KeyErrorAction")
            {
                return this.KeyErrorAction;
            }

            if (propertyName == "KeyErrorLimit")
            {
                return this.KeyErrorLimit;
            }

            if (propertyName == "KeyErrorLimitAction")
            {
                return this.KeyErrorLimitAction;
            }

            if (propertyName == "KeyErrorLogFile")
            {
                return this.KeyErrorLogFile;
            }

            if (propertyName == "KeyNotFound")
            {
                return this.KeyNotFound;
            }

            if (propertyName == "NullKeyConvertedToUnknown")
            {
                return this.NullKeyConvertedToUnknown;
            }

            if (propertyName == "NullKeyNotAllowed")
            {
                return this.NullKeyNotAllowed;
            }

            return base.GetPropertyValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws, so copying between nodes of this type goes through Duplicate and
            // DuplicateInto instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws. No merge path exists for this node type.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Always throws. Markup output for this node is produced only as a whole through
            // GetBimlFragment.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Always throws, for any property name or index.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Writes defaults directly to the fields. This bypasses the read-only gate, the counters
        /// and the notifications. The values must match the *DefaultValue properties and the
        /// omission checks used by the output methods.
        /// </summary>
        private void InitializeAstNode()
        {
            this._keyDuplicate = ErrorConfigurationKeyDuplicate.IgnoreError;
            this._keyErrorAction = ErrorConfigurationKeyErrorAction.ConvertToUnknown;
            // KeyErrorLogFile is not assigned here, so it keeps the field default of null, which
            // matches KeyErrorLogFileDefaultValue.
            this._keyErrorLimit = 0L;
            this._keyErrorLimitAction = ErrorConfigurationKeyErrorLimitAction.StopProcessing;
            this._keyNotFound = ErrorConfigurationKeyNotFound.ReportAndContinue;
            this._nullKeyConvertedToUnknown = ErrorConfigurationNullKeyConvertedToUnknown.IgnoreError;
            this._nullKeyNotAllowed = ErrorConfigurationNullKeyNotAllowed.ReportAndContinue;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return this._isInBrokenLiveBimlScript;
            }

            set
            {
                // Only a real change is stored and announced. Unlike the eight settings, this
                // setter has no read-only gate and no explicit-set tracking.
                if (this._isInBrokenLiveBimlScript != value)
                {
                    bool oldValue = this._isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, this._isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        // The singleton notification is raised under the name TemplateIcon16, not
                        // under this property's own name.
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));
                    }
                }
            }
        }

        public override string GetSchemaLocalName()
        {
            // When the mapping has no property name, or names this type, the element name is the
            // type name. Any other mapping name is resolved by the base class.
            if (this.XmlMapping.PropertyName == "ErrorConfiguration" || this.XmlMapping.PropertyName == null)
            {
                return "ErrorConfiguration";
            }

            if (this.XmlMapping.PropertyName == "ErrorConfiguration")
            {
                return "ErrorConfiguration";
            }

            if (this.XmlMapping.PropertyName == "ErrorConfiguration" || this.XmlMapping.PropertyName == null)
            {
                return "ErrorConfiguration";
            }

            if (this.XmlMapping.PropertyName == "ErrorConfiguration")
            {
                return "ErrorConfiguration";
            }

            return base.GetSchemaLocalName();
        }

        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a fresh one-item list holding only this node's own ScopeBoundary, so callers
            // may change the list without affecting the node.
            return new System.Collections.Generic.List<IScopeBoundary>() { this.ScopeBoundary };
        }

        public override IFrameworkItem Duplicate()
        {
            // Copies under the same parent and with a new, empty source-to-copy map, by way of the
            // overloads below.
            return this.Duplicate(this.ParentItem);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Keeps the current parent but reuses the caller's map. Nodes that are already mapped
            // can then be shared across several duplications.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts a new map for a single duplication under the given parent.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call must add an entry for this node to duplicateMapping. The next line reads
            // it with the dictionary indexer, which throws KeyNotFoundException if the entry is
            // missing.
            global::Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // The target is the copy taken from the map, not a new node, so the map decides which
            // object receives the copied values.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base class copies inherited state before the type check runs. A wrong target
            // type therefore throws only after the base copy has already run.
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom accepts this type and any type derived from it. A null target or an
            // unrelated node type is rejected.
            if (targetItem == null || !(typeof(ErrorConfiguration).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedTargetItem = (ErrorConfiguration)targetItem;
            // Values are copied through the setters, not the fields. If the target is read-only
            // and the override is off, each assignment is dropped silently. Values that differ
            // from the target's defaults mark the target's flags and raise its change events.
            typedTargetItem.KeyDuplicate = this.KeyDuplicate;
            typedTargetItem.KeyErrorAction = this.KeyErrorAction;
            typedTargetItem.KeyErrorLimit = this.KeyErrorLimit;
            typedTargetItem.KeyErrorLimitAction = this.KeyErrorLimitAction;
            typedTargetItem.KeyErrorLogFile = this.KeyErrorLogFile;
            typedTargetItem.KeyNotFound = this.KeyNotFound;
            typedTargetItem.NullKeyConvertedToUnknown = this.NullKeyConvertedToUnknown;
            typedTargetItem.NullKeyNotAllowed = this.NullKeyNotAllowed;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty node under the given parent that keeps only the XML mapping names.
            // All eight settings stay at their constructor defaults. DuplicateInto is what fills
            // them in.
            return new ErrorConfiguration(parentItem)
            {
                XmlMapping = 
                {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = this.XmlMapping.XmlElementName
                }
            }
            ;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base class writes its fields first and may set includeLeadingComma. This method
            // continues the same JSON object and leaves the flag updated for any caller that
            // appends more.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A setting is written only when it differs from its default or includeDefaultValues
            // is true. Each write then sets includeLeadingComma so the next pair is preceded by a
            // comma.
            if (this.KeyDuplicate != ErrorConfigurationKeyDuplicate.IgnoreError || includeDefaultValues)
            {
                // Enum settings are written as their quoted member names after JSON escaping. For
                // example, KeyDuplicate set to ReportAndContinue with camelCaseNames and a pending
                // comma gives ,"keyDuplicate": "ReportAndContinue".
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyDuplicate" : "KeyDuplicate", "\"" + this.KeyDuplicate.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (this.KeyErrorAction != ErrorConfigurationKeyErrorAction.ConvertToUnknown || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyErrorAction" : "KeyErrorAction", "\"" + this.KeyErrorAction.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (this.KeyErrorLimit != 0L || includeDefaultValues)
            {
                // The number is unquoted and formatted with the invariant culture, so the output
                // does not depend on the current culture. With KeyErrorLimit set to 1500 and no
                // pending comma, this writes "KeyErrorLimit": 1500 with no group separator.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyErrorLimit" : "KeyErrorLimit", this.KeyErrorLimit.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }

            if (this.KeyErrorLimitAction != ErrorConfigurationKeyErrorLimitAction.StopProcessing || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyErrorLimitAction" : "KeyErrorLimitAction", "\"" + this.KeyErrorLimitAction.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // This setting is controlled by includeNullValues, not includeDefaultValues. When the
            // value is null it appears only if nulls are requested, and it is then written as the
            // bare token null.
            if (this.KeyErrorLogFile != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyErrorLogFile" : "KeyErrorLogFile", this.KeyErrorLogFile == null ? "null" : "\"" + this.KeyErrorLogFile.JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (this.KeyNotFound != ErrorConfigurationKeyNotFound.ReportAndContinue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyNotFound" : "KeyNotFound", "\"" + this.KeyNotFound.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (this.NullKeyConvertedToUnknown != ErrorConfigurationNullKeyConvertedToUnknown.IgnoreError || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nullKeyConvertedToUnknown" : "NullKeyConvertedToUnknown", "\"" + this.NullKeyConvertedToUnknown.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if (this.NullKeyNotAllowed != ErrorConfigurationNullKeyNotAllowed.ReportAndContinue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "nullKeyNotAllowed" : "NullKeyNotAllowed", "\"" + this.NullKeyNotAllowed.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single path segment is matched against this type's settings. Any input
            // containing a slash goes straight to the base lookup.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
            {
                if (input == "KeyDuplicate")
                {
                    // Returns the PropertyInfo, whose binding attribute can be read through the
                    // ICustomAttributeProvider result.
                    return typeof(ErrorConfiguration).GetProperty("KeyDuplicate");
                }

                if (input == "KeyErrorAction")
                {
                    return typeof(ErrorConfiguration).GetProperty("KeyErrorAction");
                }

                if (input == "KeyErrorLimit")
                {
                    return typeof(ErrorConfiguration).GetProperty("KeyErrorLimit");
                }

                if (input == "KeyErrorLimitAction")
                {
                    return typeof(ErrorConfiguration).GetProperty("KeyErrorLimitAction");
                }

                if (input == "KeyErrorLogFile")
                {
                    return typeof(ErrorConfiguration).GetProperty("KeyErrorLogFile");
                }

                if (input == "KeyNotFound")
                {
                    return typeof(ErrorConfiguration).GetProperty("KeyNotFound");
                }

                if (input == "NullKeyConvertedToUnknown")
                {
                    return typeof(ErrorConfiguration).GetProperty("NullKeyConvertedToUnknown");
                }

                if (input == "NullKeyNotAllowed")
                {
                    return typeof(ErrorConfiguration).GetProperty("NullKeyNotAllowed");
                }
            }

            // Reached for unknown names and for every path that contains a slash.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new empty list on every call, so callers find no parent properties for
            // this type.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            // The as cast yields null both for null input and for unrelated types, so either one
            // returns false without throwing. Instances of derived types still reach the typed
            // comparison.
            var typedValue = value as ErrorConfiguration;
            return typedValue != null && this.StructureEquals(typedValue);
        }

        private bool StructureEquals(ErrorConfiguration value)
        {
            // Inherited state is compared first. The settings are then checked in declaration
            // order, and the method returns false at the first difference.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (this.KeyDuplicate != value.KeyDuplicate)
            {
                return false;
            }

            if (this.KeyErrorAction != value.KeyErrorAction)
            {
                return false;
            }

            if (this.KeyErrorLimit != value.KeyErrorLimit)
            {
                return false;
            }

            if (this.KeyErrorLimitAction != value.KeyErrorLimitAction)
            {
                return false;
            }

            // String != here compares content, so two separate log-file strings with the same text
            // are equal. Null equals only null.
            if (this.KeyErrorLogFile != value.KeyErrorLogFile)
            {
                return false;
            }

            if (this.KeyNotFound != value.KeyNotFound)
            {
                return false;
            }

            if (this.NullKeyConvertedToUnknown != value.NullKeyConvertedToUnknown)
            {
                return false;
            }

            if (this.NullKeyNotAllowed != value.NullKeyNotAllowed)
            {
                return false;
            }

            // All eight settings matched. The explicit-set flags, the counters and
            // IsInBrokenLiveBimlScript are not part of structural equality.
            return true;
        }

        public static String FriendlyTypeNameStatic
        {
            get
            {
                return "ErrorConfiguration";
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public override string FriendlyTypeName
        {
            get
            {
                // Forwards to the static name so that type-level and instance-level callers get
                // the same text.
                return ErrorConfiguration.FriendlyTypeNameStatic;
            }
        }

        protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context)
        {
            // Element names are compared as full XNames in the language's default namespace. An
            // element with the right local name in another namespace falls through to the base
            // parser.
            if (child.Name == XName.Get("KeyDuplicate", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Parsing ignores case, so keyduplicate text such as "reportandcontinue" maps
                    // to the enum member. Text that does not parse throws, and the catch below
                    // discards it, so the property keeps its earlier value, usually the default.
                    var newChild = (ErrorConfigurationKeyDuplicate)Enum.Parse(typeof(ErrorConfigurationKeyDuplicate), child.Value, true);
                    this.KeyDuplicate = newChild;
                }
                catch (Exception)
                {
                }

                // The element is tagged with this node and then with the property name, which ties
                // the XML element back to the node and setting it filled. The tags are added even
                // when parsing failed.
                child.AddAnnotation(this);
                child.AddAnnotation("KeyDuplicate");
            }
            else if (child.Name == XName.Get("KeyErrorAction", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Same case-insensitive parse. If the text is not a valid member, the value
                    // stays ConvertToUnknown unless it was set earlier.
                    var newChild = (ErrorConfigurationKeyErrorAction)Enum.Parse(typeof(ErrorConfigurationKeyErrorAction), child.Value, true);
                    this.KeyErrorAction = newChild;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("KeyErrorAction");
            }
            else if (child.Name == XName.Get("KeyErrorLimit", context.LanguageSettings.DefaultXmlNamespace))
            {
                long newChild;
                // TryParse does not throw. Text that is not a whole number, or is outside the long
                // range (for example twenty nines), leaves KeyErrorLimit unchanged.
                if (long.TryParse(child.Value, out newChild))
                {
                    this.KeyErrorLimit = newChild;
                }

                child.AddAnnotation(this);
                child.AddAnnotation("KeyErrorLimit");
            }
            else if (child.Name == XName.Get("KeyErrorLimitAction", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    var newChild = (ErrorConfigurationKeyErrorLimitAction)Enum.Parse(typeof(ErrorConfigurationKeyErrorLimitAction), child.Value, true);
                    this.KeyErrorLimitAction = newChild;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("KeyErrorLimitAction");
            }
            else if (child.Name == XName.Get("KeyErrorLogFile", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The element text is stored as is, with no trimming or parsing. An empty element
                // therefore gives an empty string, not null, and that empty string is later
                // written back out.
                string newChild = child.Value;
                this.KeyErrorLogFile = newChild;
                child.AddAnnotation(this);
                child.AddAnnotation("KeyErrorLogFile");
            }
            else if (child.Name == XName.Get("KeyNotFound", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Invalid text leaves KeyNotFound unchanged, with ReportAndContinue as the
                    // default.
                    var newChild = (ErrorConfigurationKeyNotFound)Enum.Parse(typeof(ErrorConfigurationKeyNotFound), child.Value, true);
                    this.KeyNotFound = newChild;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("KeyNotFound");
            }
            else if (child.Name == XName.Get("NullKeyConvertedToUnknown", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Case-insensitive parse into the IgnoreError-default setting. A failure is
                    // discarded like the other enum parses.
                    var newChild = (ErrorConfigurationNullKeyConvertedToUnknown)Enum.Parse(typeof(ErrorConfigurationNullKeyConvertedToUnknown), child.Value, true);
                    this.NullKeyConvertedToUnknown = newChild;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("NullKeyConvertedToUnknown");
            }
            else if (child.Name == XName.Get("NullKeyNotAllowed", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // The last recognised element. Any other child name goes to the base parser.
                    var newChild = (ErrorConfigurationNullKeyNotAllowed)Enum.Parse(typeof(ErrorConfigurationNullKeyNotAllowed), child.Value, true);
                    this.NullKeyNotAllowed = newChild;
                }
                catch (Exception)
                {
                }

                child.AddAnnotation(this);
                child.AddAnnotation("NullKeyNotAllowed");
            }
            else
            {
                // Elements that are not among the eight settings are left for the base class to
                // parse.
                base.ParseChild(child, context);
            }
        }

        /// <summary>
        /// Each of these properties returns a constant default. The same constants are written into
        /// the fields by InitializeAstNode and used as the omission test in GetJson,
        /// GetBimlChildFragment and HasAnyBimlChildNodes.
        /// </summary>
        public static ErrorConfigurationKeyDuplicate KeyDuplicateDefaultValue
        {
            get
            {
                return ErrorConfigurationKeyDuplicate.IgnoreError;
            }
        }

        public static ErrorConfigurationKeyErrorAction KeyErrorActionDefaultValue
        {
            get
            {
                return ErrorConfigurationKeyErrorAction.ConvertToUnknown;
            }
        }

        public static long KeyErrorLimitDefaultValue
        {
            get
            {
                return 0L;
            }
        }

        public static ErrorConfigurationKeyErrorLimitAction KeyErrorLimitActionDefaultValue
        {
            get
            {
                return ErrorConfigurationKeyErrorLimitAction.StopProcessing;
            }
        }

        /// <summary>
        /// Null is the default, so a log file that was never set produces no markup element.
        /// </summary>
        public static string KeyErrorLogFileDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static ErrorConfigurationKeyNotFound KeyNotFoundDefaultValue
        {
            get
            {
                return ErrorConfigurationKeyNotFound.ReportAndContinue;
            }
        }

        public static ErrorConfigurationNullKeyConvertedToUnknown NullKeyConvertedToUnknownDefaultValue
        {
            get
            {
                return ErrorConfigurationNullKeyConvertedToUnknown.IgnoreError;
            }
        }

        public static ErrorConfigurationNullKeyNotAllowed NullKeyNotAllowedDefaultValue
        {
            get
            {
                return ErrorConfigurationNullKeyNotAllowed.ReportAndContinue;
            }
        }

        /// <summary>
        /// Returns a setting's default by exact, case-sensitive name, boxed. Names not matched here
        /// are looked up on AstNode.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "KeyDuplicate")
            {
                return KeyDuplicateDefaultValue;
            }

            if (propertyName == "KeyErrorAction")
            {
                return KeyErrorActionDefaultValue;
            }

            if (propertyName == "KeyErrorLimit")
            {
                return KeyErrorLimitDefaultValue;
            }

            if (propertyName == "KeyErrorLimitAction")
            {
                return KeyErrorLimitActionDefaultValue;
            }

            if (propertyName == "KeyErrorLogFile")
            {
                return KeyErrorLogFileDefaultValue;
            }

            if (propertyName == "KeyNotFound")
            {
                return KeyNotFoundDefaultValue;
            }

            if (propertyName == "NullKeyConvertedToUnknown")
            {
                return NullKeyConvertedToUnknownDefaultValue;
            }

            if (propertyName == "NullKeyNotAllowed")
            {
                return NullKeyNotAllowedDefaultValue;
            }

            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // This is an unboxing cast, so T must be the exact stored type.
            // GetDefaultValue<long>("KeyErrorLimit") works, but
            // GetDefaultValue<int>("KeyErrorLimit") throws InvalidCastException. Asking a value
            // type for KeyErrorLogFile throws, because the boxed result is null.
            return (T)GetDefaultValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(global::Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from the XML mapping, so the opening and closing tags always
            // agree.
            var schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            // Attributes are written before the optional namespace declaration and before the
            // choice between a self-closing and a full element.
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }

            // This check must match the conditions in GetBimlChildFragment. If every setting is at
            // its default and the base class has nothing to add, the output is a single
            // self-closing element.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Child elements are indented one level deeper than the parent. For example, at indent
            // 0 with KeyErrorLimit set to 10, this writes the opening tag, then
            // <KeyErrorLimit>10</KeyErrorLimit> at indent 1, then the closing tag at indent 0.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override bool GetBimlChildFragment(global::Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            // The base class writes its child elements first, so they come before this type's
            // settings in the output.
            var childRendered = base.GetBimlChildFragment(builder, indentCount);
            childRendered = true;
            // Each setting is written only when it differs from its default, which mirrors the
            // JSON omission rule except that nulls are never forced out here. Enum values are
            // written as member names and escaped as XML text.
            if (this.KeyDuplicate != ErrorConfigurationKeyDuplicate.IgnoreError)
            {
                builder.AppendLine(indentCount, "<KeyDuplicate>{0}</KeyDuplicate>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyDuplicate.ToString()));
            }

            if (this.KeyErrorAction != ErrorConfigurationKeyErrorAction.ConvertToUnknown)
            {
                builder.AppendLine(indentCount, "<KeyErrorAction>{0}</KeyErrorAction>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyErrorAction.ToString()));
            }

            if (this.KeyErrorLimit != 0L)
            {
                // The invariant culture keeps the number free of culture-specific formatting, so
                // the text parses back through ParseChild.
                builder.AppendLine(indentCount, "<KeyErrorLimit>{0}</KeyErrorLimit>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyErrorLimit.ToString(global::System.Globalization.CultureInfo.InvariantCulture)));
            }

            if (this.KeyErrorLimitAction != ErrorConfigurationKeyErrorLimitAction.StopProcessing)
            {
                builder.AppendLine(indentCount, "<KeyErrorLimitAction>{0}</KeyErrorLimitAction>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyErrorLimitAction.ToString()));
            }

            if (this.KeyErrorLogFile != null)
            {
                // The string is escaped for XML, so characters such as < or & in a path come out
                // as entities and the element stays well formed.
                builder.AppendLine(indentCount, "<KeyErrorLogFile>{0}</KeyErrorLogFile>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyErrorLogFile == null ? string.Empty : this.KeyErrorLogFile.ToString()));
            }

            if (this.KeyNotFound != ErrorConfigurationKeyNotFound.ReportAndContinue)
            {
                builder.AppendLine(indentCount, "<KeyNotFound>{0}</KeyNotFound>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.KeyNotFound.ToString()));
            }

            if (this.NullKeyConvertedToUnknown != ErrorConfigurationNullKeyConvertedToUnknown.IgnoreError)
            {
                builder.AppendLine(indentCount, "<NullKeyConvertedToUnknown>{0}</NullKeyConvertedToUnknown>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.NullKeyConvertedToUnknown.ToString()));
            }

            if (this.NullKeyNotAllowed != ErrorConfigurationNullKeyNotAllowed.ReportAndContinue)
            {
                builder.AppendLine(indentCount, "<NullKeyNotAllowed>{0}</NullKeyNotAllowed>", global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.NullKeyNotAllowed.ToString()));
            }

            return childRendered;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Combines every omission test from GetBimlChildFragment with the base check. Adding a
            // new setting means adding its test here too, or a node whose only change is that
            // setting would still be written as a self-closing element and lose it.
            return this.KeyDuplicate != ErrorConfigurationKeyDuplicate.IgnoreError || this.KeyErrorAction != ErrorConfigurationKeyErrorAction.ConvertToUnknown || this.KeyErrorLimit != 0L || this.KeyErrorLimitAction != ErrorConfigurationKeyErrorLimitAction.StopProcessing || this.KeyErrorLogFile != null || this.KeyNotFound != ErrorConfigurationKeyNotFound.ReportAndContinue || this.NullKeyConvertedToUnknown != ErrorConfigurationNullKeyConvertedToUnknown.IgnoreError || this.NullKeyNotAllowed != ErrorConfigurationNullKeyNotAllowed.ReportAndContinue || base.HasAnyBimlChildNodes();
        }
    }
}
