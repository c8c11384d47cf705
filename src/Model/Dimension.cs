/*
 * Models one dimension node of a Biml object tree: typed scalar properties with defaults, three
 * single child nodes and five child collections, plus conversion to and from XML, JSON and parse
 * paths. Every model setter shares one read-only gate and notification sequence, and
 * NotifyCollectionPropertyChanged routes collection changes to handlers that tag children with
 * their owning property and define or withdraw symbols. ParseAttribute and ParseChild fill a node
 * from XML, GetBimlFragment and its helpers write it back, and GetJson serialises it. Duplicate
 * needs the symbol table to prefill a source-to-copy mapping before DuplicateInto copies values
 * and children.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;
    
    public partial class Dimension : NamedItem, IRootItem
    {
        /// <summary>
        /// Runs the base constructor with the parent item first and only then InitializeAstNode, so
        /// the symbol table, the five collections and the non-null defaults exist before any caller
        /// sees the node. Without that call the collection getters would return null, and parsing,
        /// emitting, JSON output, structure comparison and duplication, which all read Count or
        /// enumerate these collections, would throw NullReferenceException.
        /// </summary>
        public Dimension(IFrameworkItem parentItem) : base(parentItem) 
        {
            this.InitializeAstNode();
        }

        #region Properties

        /// <summary>
        /// Backing field of the Source child node, null until the parser, DuplicateInto or a caller
        /// assigns one. Its setter shows the sequence every node-valued property here uses: the
        /// read-only gate, a quiet-mode shortcut that only stores, a reference comparison, tagging
        /// of the new child with the owning property name, the local change event and finally the
        /// external notification target.
        /// </summary>
        private DataSourceReference _source;
        /// <summary>
        /// Gets or sets the Source property.
        /// </summary>
        [AstXNameBinding("Source", PropertyRole.Normal, SchemaType.Biml, false)]
        public DataSourceReference Source 
        { 
            get 
            { 
                // Reads are never gated: the stored value comes back even when the node is
                // read-only or change tracking is disabled.
                return this._source; 
            }
            set
            {
                // An assignment to a read-only node is dropped without exception or notification
                // unless the global OverrideReadOnlyFrameworkItems switch is on, so code that must
                // write into a frozen node has to turn that switch on first, and a caller cannot
                // tell from the call alone whether the value was taken.
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    // With the change infrastructure disabled the value is simply stored: the new
                    // child's XmlMapping is not tagged with Source and no listener hears of it, so
                    // any code relying on that tag has to set it itself in this mode.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._source = value;
                        
                        return;
                    }
                
                    // Compares references: assigning the instance already held does nothing, while
                    // a different DataSourceReference with identical content still counts as a
                    // change, is tagged and fires both notifications.
                    if(this._source != value)
                    {
                        // The previous child is captured only to hand it to the change event; it
                        // is neither detached from this node nor retagged, so it keeps its old
                        // PropertyName.
                        var oldValue = this._source;
                        this._source = value;
                        // Only a non-null value is tagged, so assigning null clears the slot
                        // without touching anything else; the tag is the name that records which
                        // property of the parent owns this child.
                        if (this._source != null)
                        {
                            this._source.XmlMapping.PropertyName = "Source";
                        }
                        // The local event receives the old and new values and runs before the
                        // external target, the order kept by every setter and collection handler
                        // in this class.
                        this.VulcanOnPropertyChanged("Source", oldValue, this._source);
                        // The external target is optional and is told the property name only; a
                        // listener that needs the new value has to read it back through the getter
                        // or GetPropertyValue.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Source"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of DimensionType plus two bookkeeping fields: the flag becomes true the
        /// first time an accepted assignment changes the value and nothing here sets it back, while
        /// the counter counts every accepted assignment, changed or not. InitializeAstNode writes
        /// Regular straight into the field, so a fresh node reports a zero count and no explicit
        /// set. The value is read from the XML element Type and written back only when it is not
        /// Regular.
        /// </summary>
        private DimensionType _dimensionType;
        private bool _isDimensionTypeExplicitlySet;
        private int _countSetDimensionType;
        /// <summary>
        /// Gets or sets the DimensionType property.
        /// </summary>
        /// <remarks>The default value of this property is: Regular</remarks>
        [AstXNameBinding("Type", PropertyRole.Normal, SchemaType.Biml, false)]
        public DimensionType DimensionType 
        { 
            get 
            { 
                return this._dimensionType; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    // Counted before the change check. Example: setting Regular on a fresh node
                    // leaves the flag false but moves the counter from 0 to 1, and setting it
                    // again makes the counter 2; the counter says how often anyone assigned, the
                    // flag whether the value ever moved.
                    this._countSetDimensionType++;
                    
                    // Quiet mode still updates the flag by the same rule as the normal path below,
                    // so explicit-set tracking stays correct while notifications are off; only the
                    // events and the external notification are skipped.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._dimensionType != value)
                        {
                            this._isDimensionTypeExplicitlySet = true;
                        }
                        this._dimensionType = value;
                        
                        return;
                    }
                
                    // Enum values compare by value; only a real change stores the value, marks it
                    // explicit and raises both notifications.
                    if(this._dimensionType != value)
                    {
                        var oldValue = this._dimensionType;
                        this._dimensionType = value;
                        this._isDimensionTypeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DimensionType", oldValue, this._dimensionType);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DimensionType"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the ErrorConfiguration child node, null by default. ParseChild creates
        /// one from an ErrorConfiguration element, DuplicateInto either assigns its mapped
        /// duplicate or shares the same instance, and GetBimlChildFragment writes it at the same
        /// indent as the scalar elements, with no wrapper around it.
        /// </summary>
        private ErrorConfiguration _errorConfiguration;
        /// <summary>
        /// Gets or sets the ErrorConfiguration property.
        /// </summary>
        [AstXNameBinding("ErrorConfiguration", PropertyRole.Normal, SchemaType.Biml, false)]
        public ErrorConfiguration ErrorConfiguration 
        { 
            get 
            { 
                return this._errorConfiguration; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    // Node-valued properties such as this one keep no explicit-set flag or
                    // counter, so nothing records whether a caller ever assigned them; a null
                    // value is the only sign that the child is absent.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._errorConfiguration = value;
                        
                        return;
                    }
                
                    // A reference comparison again: reassigning the same ErrorConfiguration object
                    // is silent, and assigning a structurally equal copy is not.
                    if(this._errorConfiguration != value)
                    {
                        var oldValue = this._errorConfiguration;
                        this._errorConfiguration = value;
                        // Tagging with ErrorConfiguration matches the PropertyName that ParseChild
                        // sets before parsing, so parsed and assigned children end up carrying the
                        // same tag.
                        if (this._errorConfiguration != null)
                        {
                            this._errorConfiguration.XmlMapping.PropertyName = "ErrorConfiguration";
                        }
                        this.VulcanOnPropertyChanged("ErrorConfiguration", oldValue, this._errorConfiguration);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ErrorConfiguration"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of CurrentStorageMode, with the usual flag and counter. Its default is
        /// Rolap, while StorageMode, of the same enum type, defaults to Molap, so a fresh node
        /// holds two different storage modes; InitializeAstNode, CurrentStorageModeDefaultValue,
        /// the JSON filter, the XML emitter and HasAnyBimlChildNodes all use Rolap for this one,
        /// and its XML element is named CurrentStorageMode.
        /// </summary>
        private StorageMode _currentStorageMode;
        private bool _isCurrentStorageModeExplicitlySet;
        private int _countSetCurrentStorageMode;
        /// <summary>
        /// Gets or sets the CurrentStorageMode property.
        /// </summary>
        /// <remarks>The default value of this property is: Rolap</remarks>
        [AstXNameBinding("CurrentStorageMode", PropertyRole.Normal, SchemaType.Biml, false)]
        public StorageMode CurrentStorageMode 
        { 
            get 
            { 
                return this._currentStorageMode; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    // As with every counted property, the increment sits inside the read-only
                    // gate, so assignments the gate drops are not counted.
                    this._countSetCurrentStorageMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._currentStorageMode != value)
                        {
                            this._isCurrentStorageModeExplicitlySet = true;
                        }
                        this._currentStorageMode = value;
                        
                        return;
                    }
                
                    // Example: assigning Rolap to a fresh node is no change, so no event fires and
                    // the flag stays false; assigning Molap stores it, sets the flag and notifies,
                    // and from then on the emitter writes a CurrentStorageMode element and
                    // HasAnyBimlChildNodes reports true.
                    if(this._currentStorageMode != value)
                    {
                        var oldValue = this._currentStorageMode;
                        this._currentStorageMode = value;
                        this._isCurrentStorageModeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("CurrentStorageMode", oldValue, this._currentStorageMode);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CurrentStorageMode"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of UnknownMemberName, a free text value that defaults to null. ParseChild
        /// copies element text into it, so an empty UnknownMemberName element gives an empty
        /// string, not null; the emitter then treats it as set and writes an empty element back,
        /// and the JSON output writes an empty quoted string.
        /// </summary>
        private string _unknownMemberName;
        private bool _isUnknownMemberNameExplicitlySet;
        private int _countSetUnknownMemberName;
        /// <summary>
        /// Gets or sets the UnknownMemberName property.
        /// </summary>
        /// <remarks>The default value of this property is: null</remarks>
        [AstXNameBinding("UnknownMemberName", PropertyRole.Normal, SchemaType.Biml, false)]
        public string UnknownMemberName 
        { 
            get 
            { 
                return this._unknownMemberName; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetUnknownMemberName++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String != compares contents, so assigning a separate string object with
                        // the same characters is no change and leaves the flag alone, though the
                        // counter above has already moved.
                        if(this._unknownMemberName != value)
                        {
                            this._isUnknownMemberNameExplicitlySet = true;
                        }
                        this._unknownMemberName = value;
                        
                        return;
                    }
                
                    // Assigning null over a set value is a change: the flag turns true and
                    // listeners receive null as the new value.
                    if(this._unknownMemberName != value)
                    {
                        var oldValue = this._unknownMemberName;
                        this._unknownMemberName = value;
                        this._isUnknownMemberNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("UnknownMemberName", oldValue, this._unknownMemberName);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("UnknownMemberName"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the Translations collection, created once in InitializeAstNode with
        /// this node as parent and never replaced, since the property has no setter.
        /// NotifyCollectionPropertyChanged routes changes reported under the name Translations to
        /// _translations_CollectionChanged; in XML the wrapper element is Translations and each
        /// item element is Translation.
        /// </summary>
        private VulcanCollection<Translation> _translations;
        /// <summary>
        /// Gets the Translations property.
        /// </summary>
        [AstXNameBinding("Translation", PropertyRole.Normal, SchemaType.Biml, true)]
        public VulcanCollection<Translation> Translations 
        { 
            get 
            { 
                return this._translations; 
            }
        }
        /// <summary>
        /// Backing field of the Attributes collection. Its items are referenceable, so the change
        /// handler defines a symbol for each added attribute and withdraws it for each removed one;
        /// it is also the first collection AddRootNode and RemoveRootNode test for, and its XML
        /// items are Attribute elements inside an Attributes wrapper.
        /// </summary>
        private VulcanCollection<Attribute> _attributes;
        /// <summary>
        /// Gets the Attributes property.
        /// </summary>
        [AstXNameBinding("Attribute", PropertyRole.Normal, SchemaType.Biml, true)]
        public VulcanCollection<Attribute> Attributes 
        { 
            get 
            { 
                return this._attributes; 
            }
        }
        /// <summary>
        /// Backing field of AttributeAllMemberName, null by default, with the usual flag and
        /// counter. It is read from the AttributeAllMemberName element, written back only when
        /// non-null, and copied by DuplicateInto through the setter, so the copy's counter moves
        /// even when the copied value is null.
        /// </summary>
        private string _attributeAllMemberName;
        private bool _isAttributeAllMemberNameExplicitlySet;
        private int _countSetAttributeAllMemberName;
        /// <summary>
        /// Gets or sets the AttributeAllMemberName property.
        /// </summary>
        /// <remarks>The default value of this property is: null</remarks>
        [AstXNameBinding("AttributeAllMemberName", PropertyRole.Normal, SchemaType.Biml, false)]
        public string AttributeAllMemberName 
        { 
            get 
            { 
                return this._attributeAllMemberName; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetAttributeAllMemberName++;
                    
                    // While quiet mode is on, the counter above still moves but neither the local
                    // event nor the external target learns of the new name.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._attributeAllMemberName != value)
                        {
                            this._isAttributeAllMemberNameExplicitlySet = true;
                        }
                        this._attributeAllMemberName = value;
                        
                        return;
                    }
                
                    if(this._attributeAllMemberName != value)
                    {
                        var oldValue = this._attributeAllMemberName;
                        this._attributeAllMemberName = value;
                        this._isAttributeAllMemberNameExplicitlySet = true;
                        this.VulcanOnPropertyChanged("AttributeAllMemberName", oldValue, this._attributeAllMemberName);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeAllMemberName"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the second Translation list, told apart from Translations by its
        /// property name and by its XML item element, AttributeAllMemberTranslation. The root-node
        /// API sends every Translation here, and emitting, JSON output, duplication and structure
        /// comparison each walk both translation lists in their own positions.
        /// </summary>
        private VulcanCollection<Translation> _attributeAllMemberTranslations;
        /// <summary>
        /// Gets the AttributeAllMemberTranslations property.
        /// </summary>
        [AstXNameBinding("AttributeAllMemberTranslation", PropertyRole.Normal, SchemaType.Biml, true)]
        public VulcanCollection<Translation> AttributeAllMemberTranslations 
        { 
            get 
            { 
                return this._attributeAllMemberTranslations; 
            }
        }
        /// <summary>
        /// Backing field of Language, a free text value defaulting to null; nothing validates the
        /// content, so any string, empty ones included, is stored, compared ordinally by
        /// StructureEquals and escaped only on output.
        /// </summary>
        private string _language;
        private bool _isLanguageExplicitlySet;
        private int _countSetLanguage;
        /// <summary>
        /// Gets or sets the Language property.
        /// </summary>
        /// <remarks>The default value of this property is: null</remarks>
        [AstXNameBinding("Language", PropertyRole.Normal, SchemaType.Biml, false)]
        public string Language 
        { 
            get 
            { 
                return this._language; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetLanguage++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._language != value)
                        {
                            this._isLanguageExplicitlySet = true;
                        }
                        this._language = value;
                        
                        return;
                    }
                
                    // Language changes are reported under the name Language to both the local
                    // event and the external target, the same name GetPropertyValue accepts and
                    // the JSON output uses in Pascal case.
                    if(this._language != value)
                    {
                        var oldValue = this._language;
                        this._language = value;
                        this._isLanguageExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Language", oldValue, this._language);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Language"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of MiningModelID, a free text identifier defaulting to null, stored as
        /// given and escaped only when written as XML or JSON; nothing in this class checks what
        /// the identifier refers to.
        /// </summary>
        private string _miningModelID;
        private bool _isMiningModelIDExplicitlySet;
        private int _countSetMiningModelID;
        /// <summary>
        /// Gets or sets the MiningModelID property.
        /// </summary>
        /// <remarks>The default value of this property is: null</remarks>
        [AstXNameBinding("MiningModelID", PropertyRole.Normal, SchemaType.Biml, false)]
        public string MiningModelID 
        { 
            get 
            { 
                return this._miningModelID; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetMiningModelID++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In quiet mode the explicit-set flag is the only trace left by a changed
                        // identifier, since no event records it.
                        if(this._miningModelID != value)
                        {
                            this._isMiningModelIDExplicitlySet = true;
                        }
                        this._miningModelID = value;
                        
                        return;
                    }
                
                    // A change from one identifier to another reports both values, and the flag is
                    // set at the first such change whether the previous value was null or not.
                    if(this._miningModelID != value)
                    {
                        var oldValue = this._miningModelID;
                        this._miningModelID = value;
                        this._isMiningModelIDExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MiningModelID", oldValue, this._miningModelID);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MiningModelID"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of ProcessingGroup, default ByAttribute. That default appears in
        /// InitializeAstNode, ProcessingGroupDefaultValue, the JSON filter, the XML emitter and
        /// HasAnyBimlChildNodes; if one of them were changed alone, a fresh node would be emitted
        /// with a ProcessingGroup element or a real value would be treated as the default.
        /// </summary>
        private ProcessingGroup _processingGroup;
        private bool _isProcessingGroupExplicitlySet;
        private int _countSetProcessingGroup;
        /// <summary>
        /// Gets or sets the ProcessingGroup property.
        /// </summary>
        /// <remarks>The default value of this property is: ByAttribute</remarks>
        [AstXNameBinding("ProcessingGroup", PropertyRole.Normal, SchemaType.Biml, false)]
        public ProcessingGroup ProcessingGroup 
        { 
            get 
            { 
                return this._processingGroup; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetProcessingGroup++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._processingGroup != value)
                        {
                            this._isProcessingGroupExplicitlySet = true;
                        }
                        this._processingGroup = value;
                        
                        return;
                    }
                
                    // Values parsed from XML come through this same setter, so parsing marks the
                    // property explicit only when the parsed value differs from ByAttribute, and
                    // an explicit ByAttribute in the source leaves the flag false.
                    if(this._processingGroup != value)
                    {
                        var oldValue = this._processingGroup;
                        this._processingGroup = value;
                        this._isProcessingGroupExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ProcessingGroup", oldValue, this._processingGroup);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingGroup"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of ProcessingMode, default Regular; parsed case-insensitively from the
        /// ProcessingMode element and written back only when it is not Regular. It shares the name
        /// Regular with DimensionType's default, but the two are different enum types, each
        /// compared only within its own type.
        /// </summary>
        private ProcessingMode _processingMode;
        private bool _isProcessingModeExplicitlySet;
        private int _countSetProcessingMode;
        /// <summary>
        /// Gets or sets the ProcessingMode property.
        /// </summary>
        /// <remarks>The default value of this property is: Regular</remarks>
        [AstXNameBinding("ProcessingMode", PropertyRole.Normal, SchemaType.Biml, false)]
        public ProcessingMode ProcessingMode 
        { 
            get 
            { 
                return this._processingMode; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    // Example: two assignments of the same non-Regular value move the counter to
                    // 2, while the flag was set by the first one alone.
                    this._countSetProcessingMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._processingMode != value)
                        {
                            this._isProcessingModeExplicitlySet = true;
                        }
                        this._processingMode = value;
                        
                        return;
                    }
                
                    if(this._processingMode != value)
                    {
                        var oldValue = this._processingMode;
                        this._processingMode = value;
                        this._isProcessingModeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ProcessingMode", oldValue, this._processingMode);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingMode"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of ProcessingPriority, an int defaulting to 0. ParseChild reads it with
        /// Int32.TryParse, so text that does not parse leaves the current value, and both the XML
        /// emitter and the JSON output format it with the invariant culture; any int, negative ones
        /// included, is accepted without a range check here.
        /// </summary>
        private int _processingPriority;
        private bool _isProcessingPriorityExplicitlySet;
        private int _countSetProcessingPriority;
        /// <summary>
        /// Gets or sets the ProcessingPriority property.
        /// </summary>
        /// <remarks>The default value of this property is: 0</remarks>
        [AstXNameBinding("ProcessingPriority", PropertyRole.Normal, SchemaType.Biml, false)]
        public int ProcessingPriority 
        { 
            get 
            { 
                return this._processingPriority; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetProcessingPriority++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Example: on a fresh node setting 0 is no change, setting 3 is one, and
                        // setting 0 afterwards is another change that leaves the flag true even
                        // though the value is back at its default.
                        if(this._processingPriority != value)
                        {
                            this._isProcessingPriorityExplicitlySet = true;
                        }
                        this._processingPriority = value;
                        
                        return;
                    }
                
                    if(this._processingPriority != value)
                    {
                        var oldValue = this._processingPriority;
                        this._processingPriority = value;
                        this._isProcessingPriorityExplicitlySet = true;
                        this.VulcanOnPropertyChanged("ProcessingPriority", oldValue, this._processingPriority);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProcessingPriority"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of UnknownMember, default None. In this class it is independent of
        /// UnknownMemberName: each has its own XML element, flag, counter, JSON key and default,
        /// and no code here couples one to the other.
        /// </summary>
        private UnknownMember _unknownMember;
        private bool _isUnknownMemberExplicitlySet;
        private int _countSetUnknownMember;
        /// <summary>
        /// Gets or sets the UnknownMember property.
        /// </summary>
        /// <remarks>The default value of this property is: None</remarks>
        [AstXNameBinding("UnknownMember", PropertyRole.Normal, SchemaType.Biml, false)]
        public UnknownMember UnknownMember 
        { 
            get 
            { 
                return this._unknownMember; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetUnknownMember++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Quiet mode marks the value explicit only when it leaves the stored one;
                        // assigning None on a fresh node is counted but changes nothing.
                        if(this._unknownMember != value)
                        {
                            this._isUnknownMemberExplicitlySet = true;
                        }
                        this._unknownMember = value;
                        
                        return;
                    }
                
                    if(this._unknownMember != value)
                    {
                        var oldValue = this._unknownMember;
                        this._unknownMember = value;
                        this._isUnknownMemberExplicitlySet = true;
                        this.VulcanOnPropertyChanged("UnknownMember", oldValue, this._unknownMember);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("UnknownMember"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of WriteEnabled, default false. ParseChild accepts only what
        /// Boolean.TryParse accepts, the XML emitter writes the element only when the value is
        /// true, and GetJson writes true or false in lower case, skipping false unless defaults are
        /// requested.
        /// </summary>
        private bool _writeEnabled;
        private bool _isWriteEnabledExplicitlySet;
        private int _countSetWriteEnabled;
        /// <summary>
        /// Gets or sets the WriteEnabled property.
        /// </summary>
        /// <remarks>The default value of this property is: False</remarks>
        [AstXNameBinding("WriteEnabled", PropertyRole.Normal, SchemaType.Biml, false)]
        public bool WriteEnabled 
        { 
            get 
            { 
                return this._writeEnabled; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetWriteEnabled++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // For a bool every differing assignment is a flip, so in quiet mode the
                        // first flip marks the property explicit even if a later one restores
                        // false.
                        if(this._writeEnabled != value)
                        {
                            this._isWriteEnabledExplicitlySet = true;
                        }
                        this._writeEnabled = value;
                        
                        return;
                    }
                
                    if(this._writeEnabled != value)
                    {
                        var oldValue = this._writeEnabled;
                        this._writeEnabled = value;
                        this._isWriteEnabledExplicitlySet = true;
                        this.VulcanOnPropertyChanged("WriteEnabled", oldValue, this._writeEnabled);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("WriteEnabled"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of Collation, null by default; treated as an opaque string that is parsed
        /// from element text, compared ordinally by StructureEquals and escaped only on output,
        /// with no check of its form.
        /// </summary>
        private string _collation;
        private bool _isCollationExplicitlySet;
        private int _countSetCollation;
        /// <summary>
        /// Gets or sets the Collation property.
        /// </summary>
        /// <remarks>The default value of this property is: null</remarks>
        [AstXNameBinding("Collation", PropertyRole.Normal, SchemaType.Biml, false)]
        public string Collation 
        { 
            get 
            { 
                return this._collation; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetCollation++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._collation != value)
                        {
                            this._isCollationExplicitlySet = true;
                        }
                        this._collation = value;
                        
                        return;
                    }
                
                    // Changing Collation after parsing changes the next emitted Collation element,
                    // since GetBimlChildFragment reads the property rather than the original XML.
                    if(this._collation != value)
                    {
                        var oldValue = this._collation;
                        this._collation = value;
                        this._isCollationExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Collation", oldValue, this._collation);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Collation"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of MdxMissingMemberMode, default Default. It follows the enum pattern:
        /// parsed case-insensitively with Enum.Parse, a failed parse ignored, and the element
        /// written back only when the value differs from Default.
        /// </summary>
        private MdxMissingMemberMode _mdxMissingMemberMode;
        private bool _isMdxMissingMemberModeExplicitlySet;
        private int _countSetMdxMissingMemberMode;
        /// <summary>
        /// Gets or sets the MdxMissingMemberMode property.
        /// </summary>
        /// <remarks>The default value of this property is: Default</remarks>
        [AstXNameBinding("MdxMissingMemberMode", PropertyRole.Normal, SchemaType.Biml, false)]
        public MdxMissingMemberMode MdxMissingMemberMode 
        { 
            get 
            { 
                return this._mdxMissingMemberMode; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetMdxMissingMemberMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._mdxMissingMemberMode != value)
                        {
                            this._isMdxMissingMemberModeExplicitlySet = true;
                        }
                        this._mdxMissingMemberMode = value;
                        
                        return;
                    }
                
                    // Assigning Default to a fresh node is no change; any other member is stored,
                    // flagged and reported under MdxMissingMemberMode.
                    if(this._mdxMissingMemberMode != value)
                    {
                        var oldValue = this._mdxMissingMemberMode;
                        this._mdxMissingMemberMode = value;
                        this._isMdxMissingMemberModeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("MdxMissingMemberMode", oldValue, this._mdxMissingMemberMode);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MdxMissingMemberMode"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of ProactiveCaching, the third node-valued property after Source and
        /// ErrorConfiguration; like them it is null by default, compared by reference, tagged with
        /// its property name on assignment, parsed from its own element and written at the current
        /// indent without a wrapper.
        /// </summary>
        private ProactiveCaching _proactiveCaching;
        /// <summary>
        /// Gets or sets the ProactiveCaching property.
        /// </summary>
        [AstXNameBinding("ProactiveCaching", PropertyRole.Normal, SchemaType.Biml, false)]
        public ProactiveCaching ProactiveCaching 
        { 
            get 
            { 
                return this._proactiveCaching; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._proactiveCaching = value;
                        
                        return;
                    }
                
                    if(this._proactiveCaching != value)
                    {
                        var oldValue = this._proactiveCaching;
                        this._proactiveCaching = value;
                        // Setting null clears the slot; the old child keeps whatever tag it had,
                        // since only the incoming value is tagged.
                        if (this._proactiveCaching != null)
                        {
                            this._proactiveCaching.XmlMapping.PropertyName = "ProactiveCaching";
                        }
                        this.VulcanOnPropertyChanged("ProactiveCaching", oldValue, this._proactiveCaching);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ProactiveCaching"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of StorageMode, default Molap. It shares its enum type with
        /// CurrentStorageMode but is a separate field with its own flag, counter, XML element
        /// StorageMode and default, so parsing one never affects the other.
        /// </summary>
        private StorageMode _storageMode;
        private bool _isStorageModeExplicitlySet;
        private int _countSetStorageMode;
        /// <summary>
        /// Gets or sets the StorageMode property.
        /// </summary>
        /// <remarks>The default value of this property is: Molap</remarks>
        [AstXNameBinding("StorageMode", PropertyRole.Normal, SchemaType.Biml, false)]
        public StorageMode StorageMode 
        { 
            get 
            { 
                return this._storageMode; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetStorageMode++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._storageMode != value)
                        {
                            this._isStorageModeExplicitlySet = true;
                        }
                        this._storageMode = value;
                        
                        return;
                    }
                
                    // Example: parsing a StorageMode element containing rolap, in any case, stores
                    // Rolap here, which differs from Molap, so the flag turns true and the emitter
                    // writes StorageMode back as Rolap.
                    if(this._storageMode != value)
                    {
                        var oldValue = this._storageMode;
                        this._storageMode = value;
                        this._isStorageModeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("StorageMode", oldValue, this._storageMode);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StorageMode"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the Hierarchies collection; its items are referenceable, so adding or
        /// removing one runs DefineSymbol or Undefine through _hierarchies_CollectionChanged, and
        /// each item appears in XML as a Hierarchy element inside a Hierarchies wrapper.
        /// </summary>
        private VulcanCollection<Hierarchy> _hierarchies;
        /// <summary>
        /// Gets the Hierarchies property.
        /// </summary>
        [AstXNameBinding("Hierarchy", PropertyRole.Normal, SchemaType.Biml, true)]
        public VulcanCollection<Hierarchy> Hierarchies 
        { 
            get 
            { 
                return this._hierarchies; 
            }
        }
        /// <summary>
        /// Backing field of the DimensionPermissions collection, handled like Attributes and
        /// Hierarchies: referenceable items, symbol definition on add and withdrawal on remove, and
        /// one DimensionPermission element per item inside a DimensionPermissions wrapper.
        /// </summary>
        private VulcanCollection<DimensionPermission> _dimensionPermissions;
        /// <summary>
        /// Gets the DimensionPermissions property.
        /// </summary>
        [AstXNameBinding("DimensionPermission", PropertyRole.Normal, SchemaType.Biml, true)]
        public VulcanCollection<DimensionPermission> DimensionPermissions 
        { 
            get 
            { 
                return this._dimensionPermissions; 
            }
        }
        
        /// <summary>
        /// Backing field of the xmlns:xsd declaration value, null when the source had none.
        /// ParseAttribute is the only code here that fills it from XML, matching the
        /// namespace-declaration attribute with the xsd prefix, and GetBimlAttributeFragment writes
        /// it back as the first of the six declarations.
        /// </summary>
        private string _xsdNamespace;
        private bool _isXsdNamespaceExplicitlySet;
        private int _countSetXsdNamespace;
        /// <summary>
        /// Gets or sets the "xsd" namespace declaration of the resource. This namespace defines the "xsd" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}xsd", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string XsdNamespace 
        { 
            get 
            { 
                return this._xsdNamespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetXsdNamespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._xsdNamespace != value)
                        {
                            this._isXsdNamespaceExplicitlySet = true;
                        }
                        this._xsdNamespace = value;
                        
                        return;
                    }
                
                    // The value is the namespace string taken from the attribute as is; a change
                    // after parsing alters the declaration the next emit writes, because the
                    // emitter reads this property rather than the source XML.
                    if(this._xsdNamespace != value)
                    {
                        var oldValue = this._xsdNamespace;
                        this._xsdNamespace = value;
                        this._isXsdNamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("XsdNamespace", oldValue, this._xsdNamespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsdNamespace"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the xmlns:xsi declaration value; one of six namespace properties, each
        /// with its own field, flag and counter, none of them given a value by InitializeAstNode.
        /// </summary>
        private string _xsiNamespace;
        private bool _isXsiNamespaceExplicitlySet;
        private int _countSetXsiNamespace;
        /// <summary>
        /// Gets or sets the "xsi" namespace declaration of the resource. This namespace defines the "xsi" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}xsi", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string XsiNamespace 
        { 
            get 
            { 
                return this._xsiNamespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetXsiNamespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._xsiNamespace != value)
                        {
                            this._isXsiNamespaceExplicitlySet = true;
                        }
                        this._xsiNamespace = value;
                        
                        return;
                    }
                
                    if(this._xsiNamespace != value)
                    {
                        var oldValue = this._xsiNamespace;
                        this._xsiNamespace = value;
                        this._isXsiNamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("XsiNamespace", oldValue, this._xsiNamespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiNamespace"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the xmlns:ddl2 declaration value, stored as the raw attribute value
        /// with no validation and compared ordinally by StructureEquals.
        /// </summary>
        private string _ddl2Namespace;
        private bool _isDdl2NamespaceExplicitlySet;
        private int _countSetDdl2Namespace;
        /// <summary>
        /// Gets or sets the "ddl2" namespace declaration of the resource. This namespace defines the "ddl2" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl2", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string Ddl2Namespace 
        { 
            get 
            { 
                return this._ddl2Namespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetDdl2Namespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._ddl2Namespace != value)
                        {
                            this._isDdl2NamespaceExplicitlySet = true;
                        }
                        this._ddl2Namespace = value;
                        
                        return;
                    }
                
                    if(this._ddl2Namespace != value)
                    {
                        var oldValue = this._ddl2Namespace;
                        this._ddl2Namespace = value;
                        this._isDdl2NamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Ddl2Namespace", oldValue, this._ddl2Namespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl2Namespace"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the xmlns:ddl2_2 declaration value. The property name drops the
        /// underscore, so Ddl22Namespace is the name used for events, GetPropertyValue, parse paths
        /// and JSON keys, while the XML keeps the prefix ddl2_2.
        /// </summary>
        private string _ddl22Namespace;
        private bool _isDdl22NamespaceExplicitlySet;
        private int _countSetDdl22Namespace;
        /// <summary>
        /// Gets or sets the "ddl2_2" namespace declaration of the resource. This namespace defines the "ddl2_2" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl2_2", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string Ddl22Namespace 
        { 
            get 
            { 
                return this._ddl22Namespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetDdl22Namespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._ddl22Namespace != value)
                        {
                            this._isDdl22NamespaceExplicitlySet = true;
                        }
                        this._ddl22Namespace = value;
                        
                        return;
                    }
                
                    if(this._ddl22Namespace != value)
                    {
                        var oldValue = this._ddl22Namespace;
                        this._ddl22Namespace = value;
                        this._isDdl22NamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Ddl22Namespace", oldValue, this._ddl22Namespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl22Namespace"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the xmlns:ddl100_100 declaration value; by the same naming rule the
        /// prefix ddl100_100 becomes the property Ddl100100Namespace and the camel-case JSON key
        /// ddl100100Namespace.
        /// </summary>
        private string _ddl100100Namespace;
        private bool _isDdl100100NamespaceExplicitlySet;
        private int _countSetDdl100100Namespace;
        /// <summary>
        /// Gets or sets the "ddl100_100" namespace declaration of the resource. This namespace defines the "ddl100_100" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}ddl100_100", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string Ddl100100Namespace 
        { 
            get 
            { 
                return this._ddl100100Namespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetDdl100100Namespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._ddl100100Namespace != value)
                        {
                            this._isDdl100100NamespaceExplicitlySet = true;
                        }
                        this._ddl100100Namespace = value;
                        
                        return;
                    }
                
                    if(this._ddl100100Namespace != value)
                    {
                        var oldValue = this._ddl100100Namespace;
                        this._ddl100100Namespace = value;
                        this._isDdl100100NamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Ddl100100Namespace", oldValue, this._ddl100100Namespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl100100Namespace"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Backing field of the xmlns:dwd declaration value, the last namespace property and the
        /// last declaration GetBimlAttributeFragment writes.
        /// </summary>
        private string _dwdNamespace;
        private bool _isDwdNamespaceExplicitlySet;
        private int _countSetDwdNamespace;
        /// <summary>
        /// Gets or sets the "dwd" namespace declaration of the resource. This namespace defines the "dwd" prefix for use in within the resource.
        /// </summary>
        [AstXNameBinding("{http://www.w3.org/2000/xmlns/}dwd", PropertyRole.Normal, SchemaType.Namespace, false)]
        public string DwdNamespace 
        { 
            get 
            { 
                return this._dwdNamespace; 
            }
            set
            {
                if((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == true) || (this.IsAstNodeReadOnly == false))
                {
                    this._countSetDwdNamespace++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if(this._dwdNamespace != value)
                        {
                            this._isDwdNamespaceExplicitlySet = true;
                        }
                        this._dwdNamespace = value;
                        
                        return;
                    }
                
                    if(this._dwdNamespace != value)
                    {
                        var oldValue = this._dwdNamespace;
                        this._dwdNamespace = value;
                        this._isDwdNamespaceExplicitlySet = true;
                        this.VulcanOnPropertyChanged("DwdNamespace", oldValue, this._dwdNamespace);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DwdNamespace"));
                        }
                    }
                }
            }
        }
        #endregion
        #region Structural Navigation

        /// <summary>
        /// Provides the ability to get the value of properties on this type by-name. 
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve.</param>
        /// <returns>The requested property value.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            
            // Resolves a property by exact, case-sensitive name through a chain of comparisons
            // that follows declaration order, so a name late in the list, such as DwdNamespace, is
            // reached after 27 failed comparisons. Enum, int and bool values come back boxed.
            if (propertyName == "Source")
            {
                return this.Source;
            }
            if (propertyName == "DimensionType")
            {
                // Returns the enum boxed, so a caller compares it with Equals or unboxes it as
                // DimensionType; unboxing it as int throws InvalidCastException.
                return this.DimensionType;
            }
            if (propertyName == "ErrorConfiguration")
            {
                return this.ErrorConfiguration;
            }
            if (propertyName == "CurrentStorageMode")
            {
                return this.CurrentStorageMode;
            }
            if (propertyName == "UnknownMemberName")
            {
                return this.UnknownMemberName;
            }
            if (propertyName == "Translations")
            {
                // Collections come back as the live instances, so adding to a returned collection
                // changes this node and goes through its change handler.
                return this.Translations;
            }
            if (propertyName == "Attributes")
            {
                return this.Attributes;
            }
            if (propertyName == "AttributeAllMemberName")
            {
                return this.AttributeAllMemberName;
            }
            if (propertyName == "AttributeAllMemberTranslations")
            {
                return this.AttributeAllMemberTranslations;
            }
            if (propertyName == "Language")
            {
                return this.Language;
            }
            if (propertyName == "MiningModelID")
            {
                return this.MiningModelID;
            }
            if (propertyName == "ProcessingGroup")
            {
                return this.ProcessingGroup;
            }
            if (propertyName == "ProcessingMode")
            {
                return this.ProcessingMode;
            }
            if (propertyName == "ProcessingPriority")
            {
                return this.ProcessingPriority;
            }
            if (propertyName == "UnknownMember")
            {
                return this.UnknownMember;
            }
            if (propertyName == "WriteEnabled")
            {
                return this.WriteEnabled;
            }
            if (propertyName == "Collation")
            {
                return this.Collation;
            }
            if (propertyName == "MdxMissingMemberMode")
            {
                return this.MdxMissingMemberMode;
            }
            if (propertyName == "ProactiveCaching")
            {
                return this.ProactiveCaching;
            }
            if (propertyName == "StorageMode")
            {
                return this.StorageMode;
            }
            if (propertyName == "Hierarchies")
            {
                return this.Hierarchies;
            }
            if (propertyName == "DimensionPermissions")
            {
                return this.DimensionPermissions;
            }
            if (propertyName == "XsdNamespace")
            {
                return this.XsdNamespace;
            }
            if (propertyName == "XsiNamespace")
            {
                return this.XsiNamespace;
            }
            if (propertyName == "Ddl2Namespace")
            {
                return this.Ddl2Namespace;
            }
            if (propertyName == "Ddl22Namespace")
            {
                return this.Ddl22Namespace;
            }
            if (propertyName == "Ddl100100Namespace")
            {
                return this.Ddl100100Namespace;
            }
            if (propertyName == "DwdNamespace")
            {
                return this.DwdNamespace;
            }

            // Any name not declared on Dimension, a misspelling or different casing included,
            // falls through to the base lookup, which decides what such a name yields.
            return base.GetPropertyValue(propertyName);
        }
        /// <summary>
        /// Provides the ability to notify this object of collection changes by property.
        /// </summary>
        /// <param name="sender">Source of the notification.</param>
        /// <param name="propertyName">The name of the collection property.</param>
        /// <param name="e">Native argument for the collection change event.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Dispatches a collection change to its handler by property name. The five names are
            // distinct, so at most one handler runs, and a name none of them matches goes only to
            // the base.
            if (propertyName == "Translations")
            {
                this._translations_CollectionChanged(sender, e);
            }
            if (propertyName == "Attributes")
            {
                this._attributes_CollectionChanged(sender, e);
            }
            if (propertyName == "AttributeAllMemberTranslations")
            {
                this._attributeAllMemberTranslations_CollectionChanged(sender, e);
            }
            if (propertyName == "Hierarchies")
            {
                this._hierarchies_CollectionChanged(sender, e);
            }
            if (propertyName == "DimensionPermissions")
            {
                this._dimensionPermissions_CollectionChanged(sender, e);
            }

            // The base is notified after the handler, for every name, whether or not a handler
            // here ran.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        /// <summary>
        /// Handles a change to Translations: new or replacing items are tagged with the property
        /// name, then the change is forwarded. Translation items are not treated as referenceable
        /// here, so no symbol is defined or withdrawn, unlike the Attributes, Hierarchies and
        /// DimensionPermissions handlers.
        /// </summary>
        private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove, Move and Reset carry no new items to tag and are only forwarded; for a Reset
            // NewItems is null, so the loop runs only for Add and Replace.
            if ((e.Action == NotifyCollectionChangedAction.Add) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var child in e.NewItems)
                {
                    // The cast throws InvalidCastException for an item that does not implement
                    // IXObjectMappingProvider, before any notification is sent.
                    var node = ((IXObjectMappingProvider)child);
                    node.XmlMapping.PropertyName = "Translations";
                }
            }
            
            // Forwarded for every action, including those that tagged nothing, so listeners see
            // removals, moves and resets too.
            this.VulcanOnCollectionPropertyChanged("Translations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
            }
        }
        /// <summary>
        /// Handles a change to Attributes in three steps: removed or replaced items withdraw their
        /// symbols, new or replacing items are tagged and define theirs, then the change is
        /// forwarded. Withdrawal runs first, so during a Replace the outgoing attribute's symbol is
        /// gone before the incoming one is defined.
        /// </summary>
        private void _attributes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.Action == NotifyCollectionChangedAction.Remove) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                // OldItems is filled for Remove and Replace; each old item must be referenceable
                // or the cast throws InvalidCastException.
                foreach (var child in e.OldItems)
                {
                    ((IReferenceableItem)child).Undefine();
                }
            }
            if ((e.Action == NotifyCollectionChangedAction.Add) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                // The foreach casts each new item to IReferenceableItem, so a non-referenceable
                // item throws InvalidCastException before it is tagged.
                foreach (IReferenceableItem child in e.NewItems)
                {
                    var node = ((IXObjectMappingProvider)child);
                    node.XmlMapping.PropertyName = "Attributes";
                    // The symbol is defined after tagging, so the item already carries its owning
                    // property name when DefineSymbol runs.
                    child.DefineSymbol();
                }
            }
            
            this.VulcanOnCollectionPropertyChanged("Attributes", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Attributes", e);
            }
        }
        /// <summary>
        /// Same handling as Translations, tagging items with AttributeAllMemberTranslations, which
        /// keeps items of the two Translation lists distinguishable by their
        /// XmlMapping.PropertyName.
        /// </summary>
        private void _attributeAllMemberTranslations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.Action == NotifyCollectionChangedAction.Add) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var child in e.NewItems)
                {
                    var node = ((IXObjectMappingProvider)child);
                    node.XmlMapping.PropertyName = "AttributeAllMemberTranslations";
                }
            }
            
            this.VulcanOnCollectionPropertyChanged("AttributeAllMemberTranslations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttributeAllMemberTranslations", e);
            }
        }
        /// <summary>
        /// Handles Hierarchies with the same withdraw-then-define sequence as Attributes, tagging
        /// new items with Hierarchies; example: replacing one hierarchy with another calls Undefine
        /// on the old one and then DefineSymbol on the new one.
        /// </summary>
        private void _hierarchies_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.Action == NotifyCollectionChangedAction.Remove) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var child in e.OldItems)
                {
                    ((IReferenceableItem)child).Undefine();
                }
            }
            if ((e.Action == NotifyCollectionChangedAction.Add) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (IReferenceableItem child in e.NewItems)
                {
                    var node = ((IXObjectMappingProvider)child);
                    node.XmlMapping.PropertyName = "Hierarchies";
                    child.DefineSymbol();
                }
            }
            
            this.VulcanOnCollectionPropertyChanged("Hierarchies", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Hierarchies", e);
            }
        }
        /// <summary>
        /// Handles DimensionPermissions with the same symbol handling, so each permission added
        /// calls DefineSymbol and each removed or replaced one calls Undefine before the change is
        /// forwarded.
        /// </summary>
        private void _dimensionPermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.Action == NotifyCollectionChangedAction.Remove) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var child in e.OldItems)
                {
                    ((IReferenceableItem)child).Undefine();
                }
            }
            if ((e.Action == NotifyCollectionChangedAction.Add) ||
                (e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (IReferenceableItem child in e.NewItems)
                {
                    var node = ((IXObjectMappingProvider)child);
                    node.XmlMapping.PropertyName = "DimensionPermissions";
                    child.DefineSymbol();
                }
            }
            
            this.VulcanOnCollectionPropertyChanged("DimensionPermissions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DimensionPermissions", e);
            }
        }
        
        #endregion

        #region InterfaceMethods

        /// <summary>
        /// Copies the contents of the incoming frameworkItem into the current node. The parent language is not interactive, so this operation is not supported.
        /// </summary>
        /// <param name="frameworkItem">Incoming framework item that would have its contents copied into the calling object</param>
        /// <param name="unboundReferences">Optional argument that tracks references that are to be bound during the copy operation</param>
        /// <exception cref="System.NotImplementedException">Always thrown, because the parent language does not support object copying</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying from another item is not supported for Dimension: every call throws
            // NotImplementedException whatever the arguments, so Duplicate and DuplicateInto are
            // the ways to copy one here.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <summary>
        /// Merges the contents of the incoming frameworkItem into the current node. The parent language is not interactive, so this operation is not supported.
        /// </summary>
        /// <param name="frameworkItem">Incoming framework item that would have its contents merged into the calling object</param>
        /// <param name="unboundReferences">Optional argument that tracks references that are to be bound during the copy operation</param>
        /// <param name="mergeBoundXObjects">For any data-bound items in the calling collection, this parameter determines whether the previous XObject binding is retained through the copy/merge operation</param>
        /// <exception cref="System.NotImplementedException">Always thrown, because the parent language does not support object merging</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is likewise unsupported and throws for every argument combination,
            // mergeBoundXObjects included.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        /// <summary>
        /// Incrementally regenerates XML code constructs for the incoming AstEnginePropertyAction. The parent language is not interactive, so this operation is not supported.
        /// </summary>
        /// <param name="action">Contains information about the property change that would trigger the incremental emitter call</param>
        /// <exception cref="System.NotImplementedException">Always thrown, because the parent language does not support incremental XML emission</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
             // Incremental emission for an action always throws; Biml text for this node comes
             // from the full GetBimlFragment pass instead.
             throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        /// <summary>
        /// Incrementally regenerates XML code constructs for a specific property and optional index. The parent language is not interactive, so this operation is not supported.
        /// </summary>
        /// <param name="propertyName">Name of the property that is changing</param>
        /// <param name="index">Specifies the instance of the property if it should be an index</param> 
        /// <exception cref="System.NotImplementedException">Always thrown, because the parent language does not support incremental XML emission</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // The per-property variant also throws, regardless of propertyName or index.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        #endregion
        #region Initialization

        /// <summary>
        /// Initializes the Native AST properties
        /// </summary>
        private void InitializeAstNode()
        {
            // Creates this node's symbol table with the node as owner; Duplicate relies on it to
            // build the source-to-copy mapping, so it has to exist before any duplication.
            this.SymbolTable = new SymbolTable(this);
            // Defaults are written to the fields directly, bypassing the setters, so construction
            // fires no events, moves no counter and sets no explicit flag; each value here must
            // match its DefaultValue getter and the filters in GetJson, GetBimlChildFragment and
            // HasAnyBimlChildNodes.
            this._dimensionType = Ixvatro.Biml.SsasEmitter.Model.DimensionType.Regular;
            this._currentStorageMode = Ixvatro.Biml.SsasEmitter.Model.StorageMode.Rolap;
            // Each collection records this node as its parent and a property name equal to the one
            // NotifyCollectionPropertyChanged dispatches on.
            this._translations = new VulcanCollection<Translation> { ParentItem = this, PropertyName = "Translations" };
            this._attributes = new VulcanCollection<Attribute> { ParentItem = this, PropertyName = "Attributes" };
            this._attributeAllMemberTranslations = new VulcanCollection<Translation> { ParentItem = this, PropertyName = "AttributeAllMemberTranslations" };
            this._processingGroup = Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup.ByAttribute;
            this._processingMode = Ixvatro.Biml.SsasEmitter.Model.ProcessingMode.Regular;
            // Strings, the three child nodes and the namespace values are not assigned and keep
            // null; ProcessingPriority and WriteEnabled are set to 0 and false explicitly, which
            // equals their type defaults.
            this._processingPriority = 0;
            this._unknownMember = Ixvatro.Biml.SsasEmitter.Model.UnknownMember.None;
            this._writeEnabled = false;
            this._mdxMissingMemberMode = Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode.Default;
            this._storageMode = Ixvatro.Biml.SsasEmitter.Model.StorageMode.Molap;
            this._hierarchies = new VulcanCollection<Hierarchy> { ParentItem = this, PropertyName = "Hierarchies" };
            this._dimensionPermissions = new VulcanCollection<DimensionPermission> { ParentItem = this, PropertyName = "DimensionPermissions" };
        }
        
        #endregion
        
        /// <summary>
        /// Backing field of the membership flag for the parent BimlScript's error list. Unlike the
        /// model properties it has no read-only gate and no quiet-mode shortcut, so an assignment
        /// always takes effect, and it keeps no explicit-set flag or counter.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;
        /// <summary>
        /// Gets or sets a flag indicating whether or not this item is in the ItemsWithErrors collection on the parent BimlScript.
        /// </summary>
        /// <remarks>This is a purely internal/visualization related property, used to indicate whether or not to display that this node has warnings or errors to parent constructs</remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get { return this._isInBrokenLiveBimlScript; }
            set
            {
                // Only a real flip notifies; setting the same value twice does nothing the second
                // time.
                if (this._isInBrokenLiveBimlScript != value)
                {
                    var oldValue = this._isInBrokenLiveBimlScript;
                    this._isInBrokenLiveBimlScript = value;
                    
                    this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, this._isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        // The external target is told that TemplateIcon16 changed, not this
                        // property's name, while the local event above is raised under
                        // IsInBrokenLiveBimlScript.
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));

                    }
                }
            }
        }
        
        #region Frame Navigation
        /// <summary>
        /// Gets  all defined AST nodes. This returns an indefinite list and does not respect conditional nodes.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Builds a new flat list of direct child nodes: the base's first, then Source,
            // ErrorConfiguration, the items of Translations, Attributes and
            // AttributeAllMemberTranslations, ProactiveCaching, then Hierarchies and
            // DimensionPermissions, following declaration order; grandchildren are not added and
            // scalar properties never appear.
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            // Null child nodes are skipped, so a fresh node lists only what the base contributes,
            // its collections being empty.
            if (this._source != null) { nodes.Add(this._source); }
            if (this._errorConfiguration != null) { nodes.Add(this._errorConfiguration); }
            if (this._translations != null) { foreach (IFrameworkItem astObject in this._translations) { nodes.Add(astObject); } }
            if (this._attributes != null) { foreach (IFrameworkItem astObject in this._attributes) { nodes.Add(astObject); } }
            if (this._attributeAllMemberTranslations != null) { foreach (IFrameworkItem astObject in this._attributeAllMemberTranslations) { nodes.Add(astObject); } }
            if (this._proactiveCaching != null) { nodes.Add(this._proactiveCaching); }
            if (this._hierarchies != null) { foreach (IFrameworkItem astObject in this._hierarchies) { nodes.Add(astObject); } }
            if (this._dimensionPermissions != null) { foreach (IFrameworkItem astObject in this._dimensionPermissions) { nodes.Add(astObject); } }
            
            return nodes;
        }
        
        /// <summary>
        /// Gets the Xsd schema element name corresponding to the current object
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // A node without a parent, or one whose owning property was never recorded, is always
            // named Dimension.
            if(this.ParentItem == null || this.XmlMapping.PropertyName == null)
                return "Dimension";

            // A node held in a Dimensions collection, the parent slot GetPotentialParentProperties
            // lists on Database, also uses Dimension; any other owning property defers to the base
            // naming rule.
            if (this.XmlMapping.PropertyName == "Dimensions" || this.XmlMapping.PropertyName == null)
                return "Dimension";
            
            return base.GetSchemaLocalName();
        }
        
        #endregion
        
        /// <summary>
        /// This method returns a list of scope boundaries that a given scope is permitted to reference symbols knowledge from
        /// </summary>
        /// <returns>A list of scope boundaries that the current scope can refer to symbols from</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a new one-element list holding this node's ScopeBoundary, so the only
            // boundary offered for symbol lookups from this node's scope is its own.
            return new List<IScopeBoundary> 
            {
                ScopeBoundary
            };
        }

        #region Duplication
        
        /// <summary>
        /// Duplicates the current object, creating a duplicate that isn't bound in the parent language
        /// </summary>
        /// <returns>Object containing a cloned copy of the existing AST parameters from the calling object</returns>
        public override IFrameworkItem Duplicate()
        {
            // Gives the copy the same parent as this node and lets the next overload start a fresh
            // mapping.
            return this.Duplicate(this.ParentItem);
        }
        
        /// <summary>
        /// Duplicates the current object, using replacement nodes for child objects where defined, creating a duplicate that isn't bound in the parent language
        /// </summary>
        /// <param name="duplicateMapping">Contains the new and prior framework items for a given take and all of its children. If child items need to be duplicated, they can reference the duplicate mapping to find a new definition for their prior symbol within the duplicate graph.</param>
        /// <returns>Object containing a cloned copy of the existing AST parameters from the calling object</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Passes the caller's mapping through unchanged with the current parent; entries the
            // caller has already placed in it are visible to the mapping step and to
            // DuplicateInto.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates the current object, creating a duplicate that isn't bound in the parent language, assigning the duplicate the incoming parent node value
        /// </summary>
        /// <param name="parentItem">The parent item that the newly duplicated item should be assigned to</param>
        /// <returns>Object containing a cloned copy of the existing AST parameters from the calling object</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts from an empty mapping, so every duplicate target is supplied by the symbol
            // table's mapping step.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Duplicates the current object, using replacement nodes for child objects where defined, creating a duplicate that isn't bound in the parent language, assigning the duplicate the incoming parent node value. This is a hierarchical duplication operation
        /// </summary>
        /// <param name="parentItem">The parent item that the newly duplicated item should be assigned to</param>
        /// <param name="duplicateMapping">Contains the new and prior framework items for a given take and all of its children. If child items need to be duplicated, they can reference the duplicate mapping to find a new definition for their prior symbol within the duplicate graph</param>
        /// <returns>Object containing a cloned copy of the existing AST parameters from the calling object</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            #region Duplicate Node

            // The symbol table fills duplicateMapping with targets for this node and its children
            // first; the lookup on the next line and the one returned both index the mapping with
            // this node, so a mapping without that entry throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Copies values and children into the mapped target, which is what the caller
            // receives.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            #endregion

            return duplicateMapping[this];
        }
       
        ///<summary>
        /// Duplicates the current object, using replacement nodes for child objects where defined, creating a duplicate that isn't bound in the parent language
        /// </summary>
        /// <param name="targetItem">The item that was created from a previous duplication operation. The new source item's properties and children should be copied into this target item's properties and children.</param>
        /// <param name="duplicateMapping">Contains the new and prior framework items for a given take and all of its children. If child items need to be duplicated, they can reference the duplicate mapping to find a new definition for their prior symbol within the duplicate graph.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base-level state is copied first; the rest copies every Dimension property, in
            // declaration order, through the target's public setters.
            base.DuplicateInto(targetItem, duplicateMapping);

            // A null target, or one that is neither a Dimension nor a subclass, raises
            // ArgumentException, so the typed cast below cannot fail.
            if (targetItem == null || !typeof(Dimension).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            Dimension typedTarget = (Dimension)targetItem;

            // Child nodes follow three cases: null on the source sets null on the target, a child
            // with a mapping entry assigns its duplicate and fills it recursively, and a child
            // without an entry is assigned as the same instance, so source and copy then share it.
            if (this.Source == null)
            {
                typedTarget.Source = null;
            }
            else if (duplicateMapping.ContainsKey(this.Source))
            {
                typedTarget.Source = (DataSourceReference)duplicateMapping[this.Source];
                // The duplicate is assigned before it is filled, so the target's setter tags it
                // with Source while it is still empty, and the recursive call then copies the
                // source child's content into it.
                this.Source.DuplicateInto(duplicateMapping[this.Source], duplicateMapping);
            }
            else
            {
                typedTarget.Source = this.Source;
            }

            // Scalars pass through the target's setters, so the target's read-only gate applies
            // and its explicit flags turn on only where the copied value differs from the target's
            // current value. Example: copying Regular onto a fresh target only moves its counter
            // to 1.
            typedTarget.DimensionType = this.DimensionType;

            if (this.ErrorConfiguration == null)
            {
                typedTarget.ErrorConfiguration = null;
            }
            else if (duplicateMapping.ContainsKey(this.ErrorConfiguration))
            {
                typedTarget.ErrorConfiguration = (ErrorConfiguration)duplicateMapping[this.ErrorConfiguration];
                this.ErrorConfiguration.DuplicateInto(duplicateMapping[this.ErrorConfiguration], duplicateMapping);
            }
            else
            {
                typedTarget.ErrorConfiguration = this.ErrorConfiguration;
            }

            typedTarget.CurrentStorageMode = this.CurrentStorageMode;

            typedTarget.UnknownMemberName = this.UnknownMemberName;

            // Every collection child must have a mapping entry; a missing one throws
            // KeyNotFoundException, unlike the child-node branches above, which fall back to
            // sharing the instance.
            foreach (Translation child in this.Translations)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[child];
                // Each duplicate joins the target collection before its content is copied, so the
                // target's change handler tags it at once; for Attributes, Hierarchies and
                // DimensionPermissions it also runs DefineSymbol on the still-empty duplicate.
                typedTarget.Translations.Add((Translation)duplicatedItem);
                // Children keep source order and are appended after anything the target collection
                // already holds.
                child.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            foreach (Attribute child in this.Attributes)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[child];
                typedTarget.Attributes.Add((Attribute)duplicatedItem);
                child.DuplicateInto(duplicatedItem, duplicateMapping);
            }

            typedTarget.AttributeAllMemberName = this.AttributeAllMemberName;

            foreach (Translation child in this.AttributeAllMemberTranslations)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[child];
                typedTarget.AttributeAllMemberTranslations.Add((Translation)duplicatedItem);
                child.DuplicateInto(duplicatedItem, duplicateMapping);
            }

            typedTarget.Language = this.Language;

            typedTarget.MiningModelID = this.MiningModelID;

            typedTarget.ProcessingGroup = this.ProcessingGroup;

            typedTarget.ProcessingMode = this.ProcessingMode;

            typedTarget.ProcessingPriority = this.ProcessingPriority;

            typedTarget.UnknownMember = this.UnknownMember;

            typedTarget.WriteEnabled = this.WriteEnabled;

            typedTarget.Collation = this.Collation;

            typedTarget.MdxMissingMemberMode = this.MdxMissingMemberMode;

            // ProactiveCaching follows the same three-way rule as Source and ErrorConfiguration.
            if (this.ProactiveCaching == null)
            {
                typedTarget.ProactiveCaching = null;
            }
            else if (duplicateMapping.ContainsKey(this.ProactiveCaching))
            {
                typedTarget.ProactiveCaching = (ProactiveCaching)duplicateMapping[this.ProactiveCaching];
                this.ProactiveCaching.DuplicateInto(duplicateMapping[this.ProactiveCaching], duplicateMapping);
            }
            else
            {
                typedTarget.ProactiveCaching = this.ProactiveCaching;
            }

            typedTarget.StorageMode = this.StorageMode;

            // Hierarchies and permissions follow the collection rule above, so their duplicates
            // define symbols on the target as they are added.
            foreach (Hierarchy child in this.Hierarchies)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[child];
                typedTarget.Hierarchies.Add((Hierarchy)duplicatedItem);
                child.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            foreach (DimensionPermission child in this.DimensionPermissions)
            {
                IFrameworkItem duplicatedItem = duplicateMapping[child];
                typedTarget.DimensionPermissions.Add((DimensionPermission)duplicatedItem);
                child.DuplicateInto(duplicatedItem, duplicateMapping);
            }

            // Namespace declarations are copied as plain strings, so the duplicate writes the same
            // xmlns attributes when emitted.
            typedTarget.XsdNamespace = this.XsdNamespace;

            typedTarget.XsiNamespace = this.XsiNamespace;

            typedTarget.Ddl2Namespace = this.Ddl2Namespace;

            typedTarget.Ddl22Namespace = this.Ddl22Namespace;

            typedTarget.Ddl100100Namespace = this.Ddl100100Namespace;

            typedTarget.DwdNamespace = this.DwdNamespace;
        }
        
        #endregion
        
        #region DuplicateHusk

        /// <summary>
        /// Duplicates the current object, creating a node that is functionally identical to the AST parent API calls for creating a node that represents the current object schema element.
        /// </summary>
        /// <param name="parentItem">The parent item that the newly duplicated item should be assigned to as part of the duplicate function call</param>
        /// <returns>An IFrameworkItem containing a clone of the object, not bound into the parent language and with all custom parameters removed</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty Dimension under the given parent and copies only the XmlMapping
            // property and element names, through a nested initializer on the new node's existing
            // XmlMapping; every other value stays at its construction default until something such
            // as DuplicateInto fills it.
            return new Dimension(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }
        
        #endregion
        
        #region GetJson
        
        /// <summary>
        /// Gets a Json representation of the current node.
        /// </summary>
        /// <param name="builder">The StringBuilder containing the JSON output</param>
        /// <param name="includeLeadingComma">Whether or not to include a leading comma, which is managed by the individual components</param>
        /// <param name="includeGuid">Whether or not to include the Guid in JSON output</param>
        /// <param name="includeScopedName">Whether or not to include the ScopedName in JSON output</param>
        /// <param name="camelCaseNames">Whether or not to emit property names in camelCase</param>
        /// <param name="includeObjectType">Whether or not to include the object type in the JSON output</param>
        /// <param name="includeDefaultValues">Whether or not to include properties set to their default values</param>
        /// <param name="includeNullValues">Whether or not to include null properties</param>
        /// <param name="includeEmptyCollections">Whether or not to include empty collections</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Writes this node's members into a JSON object the caller has already opened, after
            // the base members. includeLeadingComma records whether anything has been written, so
            // every member after the first gets a leading comma, and the caller sees true once any
            // member is out.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Child nodes give either a null member, only when includeNullValues is set, or a
            // nested object; nothing is written for a null child otherwise.
            if (this.Source == null)
            {
                if(includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Nested object: an opening brace, the child's members written with a fresh comma
                // flag so its first member has no comma, then a closing brace and a line break.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
                var innerIncludeLeadingComma = false;
                this.Source.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                // Raised after the nested object whatever the child wrote, since the key itself is
                // already out.
                includeLeadingComma = true;
            }
            // Enum members are skipped at their default unless includeDefaultValues is set, and
            // are written as the quoted, escaped enum name, not its number.
            if((this.DimensionType != DimensionType.Regular) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensionType" : "DimensionType", "\"" + this.DimensionType.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (this.ErrorConfiguration == null)
            {
                if(includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "errorConfiguration" : "ErrorConfiguration");
                var innerIncludeLeadingComma = false;
                this.ErrorConfiguration.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            // Example: with nothing written yet and CurrentStorageMode set to Molap, this writes
            // "CurrentStorageMode": "Molap" with no comma, or currentStorageMode when
            // camelCaseNames is set, and raises the flag so the next member gets a comma.
            if((this.CurrentStorageMode != StorageMode.Rolap) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "currentStorageMode" : "CurrentStorageMode", "\"" + this.CurrentStorageMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // String members are tested against null rather than a default and gated by
            // includeNullValues, not includeDefaultValues; a null writes the bare literal null and
            // a set value is quoted and escaped.
            if((this.UnknownMemberName != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "unknownMemberName" : "UnknownMemberName", this.UnknownMemberName == null ? "null" : "\"" + this.UnknownMemberName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Collections are written only when non-empty unless includeEmptyCollections is set.
            if(includeEmptyCollections || this.Translations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
                builder.AppendLine();
                // The flag is raised before the list because the key is already out; the items
                // start with their own flag false, so the first item has no comma.
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Translations);
                // Closes the array on a line of its own after the emitter has written the items.
                builder.AppendLine("]");
            }
            if(includeEmptyCollections || this.Attributes.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributes" : "Attributes");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Attributes);
                builder.AppendLine("]");
            }
            if((this.AttributeAllMemberName != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeAllMemberName" : "AttributeAllMemberName", this.AttributeAllMemberName == null ? "null" : "\"" + this.AttributeAllMemberName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if(includeEmptyCollections || this.AttributeAllMemberTranslations.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeAllMemberTranslations" : "AttributeAllMemberTranslations");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.AttributeAllMemberTranslations);
                builder.AppendLine("]");
            }
            if((this.Language != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "language" : "Language", this.Language == null ? "null" : "\"" + this.Language.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.MiningModelID != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "miningModelID" : "MiningModelID", this.MiningModelID == null ? "null" : "\"" + this.MiningModelID.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.ProcessingGroup != ProcessingGroup.ByAttribute) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingGroup" : "ProcessingGroup", "\"" + this.ProcessingGroup.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.ProcessingMode != ProcessingMode.Regular) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingMode" : "ProcessingMode", "\"" + this.ProcessingMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // Formatted with the invariant culture and not quoted, so a priority of -5 is written
            // as -5 whatever culture the process runs under.
            if((this.ProcessingPriority != 0) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "processingPriority" : "ProcessingPriority", this.ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if((this.UnknownMember != UnknownMember.None) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "unknownMember" : "UnknownMember", "\"" + this.UnknownMember.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // True or False from bool.ToString is lower-cased into a JSON literal; false is
            // skipped unless defaults are requested.
            if(this.WriteEnabled || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "writeEnabled" : "WriteEnabled", this.WriteEnabled.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            if((this.Collation != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "collation" : "Collation", this.Collation == null ? "null" : "\"" + this.Collation.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.MdxMissingMemberMode != MdxMissingMemberMode.Default) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "mdxMissingMemberMode" : "MdxMissingMemberMode", "\"" + this.MdxMissingMemberMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if(this.ProactiveCaching == null)
            {
                if(includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                    includeLeadingComma = true;
                }
            }
            else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "proactiveCaching" : "ProactiveCaching");
                var innerIncludeLeadingComma = false;
                this.ProactiveCaching.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
            // The default checked here is Molap, while CurrentStorageMode's check above uses
            // Rolap, matching their separate initial values.
            if((this.StorageMode != StorageMode.Molap) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "storageMode" : "StorageMode", "\"" + this.StorageMode.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if(includeEmptyCollections || this.Hierarchies.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchies" : "Hierarchies");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Hierarchies);
                builder.AppendLine("]");
            }
            if(includeEmptyCollections || this.DimensionPermissions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensionPermissions" : "DimensionPermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.DimensionPermissions);
                builder.AppendLine("]");
            }
            // Namespace values follow the string rule: written when set, or as null when nulls are
            // requested.
            if((this.XsdNamespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsdNamespace" : "XsdNamespace", this.XsdNamespace == null ? "null" : "\"" + this.XsdNamespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.XsiNamespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiNamespace" : "XsiNamespace", this.XsiNamespace == null ? "null" : "\"" + this.XsiNamespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.Ddl2Namespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl2Namespace" : "Ddl2Namespace", this.Ddl2Namespace == null ? "null" : "\"" + this.Ddl2Namespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.Ddl22Namespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl22Namespace" : "Ddl22Namespace", this.Ddl22Namespace == null ? "null" : "\"" + this.Ddl22Namespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.Ddl100100Namespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ddl100100Namespace" : "Ddl100100Namespace", this.Ddl100100Namespace == null ? "null" : "\"" + this.Ddl100100Namespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if((this.DwdNamespace != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dwdNamespace" : "DwdNamespace", this.DwdNamespace == null ? "null" : "\"" + this.DwdNamespace.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }
        
        #endregion
        
        #region Custom Parsing

        /// <summary>
        /// Gets the native Type of the object that corresponds to an Xml element provided by the incoming parse path parameter.
        /// </summary>
        /// <param name="input">The incoming xml parsing path</param>
        /// <returns>A <see cref="Type" /> that corresponds to the object referenced in the parsing path.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Accepts only paths rooted at Biml: the root alone maps to the Dimension type, a
            // Biml/ prefix is cut off by its five characters, and any other input returns null; a
            // null input throws NullReferenceException at StartsWith.
            if (input.StartsWith("Biml/", StringComparison.Ordinal))
            {
                input = input.Substring(5);
            }
            else if (input == "Biml")
            {
                return typeof(Dimension);
            }
            else
            {
                return null;
            }

            // Example: Biml/ProcessingMode leaves ProcessingMode, which has no slash, so the
            // lookup below returns the ProcessingMode PropertyInfo; Biml/Source/Name splits into
            // Source and Name instead.
            int delimIndex = input.IndexOf("/", StringComparison.Ordinal);
            if (delimIndex < 0)
            {
                // Single segments are matched against property names, not XML element names, so
                // DimensionType is found here but the element name Type is not.
                if (input == "Source")
                {
                    return typeof(Dimension).GetProperty("Source");
                }
                if (input == "DimensionType")
                {
                    return typeof(Dimension).GetProperty("DimensionType");
                }
                if (input == "ErrorConfiguration")
                {
                    return typeof(Dimension).GetProperty("ErrorConfiguration");
                }
                if (input == "CurrentStorageMode")
                {
                    return typeof(Dimension).GetProperty("CurrentStorageMode");
                }
                if (input == "UnknownMemberName")
                {
                    return typeof(Dimension).GetProperty("UnknownMemberName");
                }
                if (input == "Translations")
                {
                    return typeof(Dimension).GetProperty("Translations");
                }
                if (input == "Attributes")
                {
                    return typeof(Dimension).GetProperty("Attributes");
                }
                if (input == "AttributeAllMemberName")
                {
                    return typeof(Dimension).GetProperty("AttributeAllMemberName");
                }
                if (input == "AttributeAllMemberTranslations")
                {
                    return typeof(Dimension).GetProperty("AttributeAllMemberTranslations");
                }
                if (input == "Language")
                {
                    return typeof(Dimension).GetProperty("Language");
                }
                if (input == "MiningModelID")
                {
                    return typeof(Dimension).GetProperty("MiningModelID");
                }
                if (input == "ProcessingGroup")
                {
                    return typeof(Dimension).GetProperty("ProcessingGroup");
                }
                if (input == "ProcessingMode")
                {
                    return typeof(Dimension).GetProperty("ProcessingMode");
                }
                if (input == "ProcessingPriority")
                {
                    return typeof(Dimension).GetProperty("ProcessingPriority");
                }
                if (input == "UnknownMember")
                {
                    return typeof(Dimension).GetProperty("UnknownMember");
                }
                if (input == "WriteEnabled")
                {
                    return typeof(Dimension).GetProperty("WriteEnabled");
                }
                if (input == "Collation")
                {
                    return typeof(Dimension).GetProperty("Collation");
                }
                if (input == "MdxMissingMemberMode")
                {
                    return typeof(Dimension).GetProperty("MdxMissingMemberMode");
                }
                if (input == "ProactiveCaching")
                {
                    return typeof(Dimension).GetProperty("ProactiveCaching");
                }
                if (input == "StorageMode")
                {
                    return typeof(Dimension).GetProperty("StorageMode");
                }
                if (input == "Hierarchies")
                {
                    return typeof(Dimension).GetProperty("Hierarchies");
                }
                if (input == "DimensionPermissions")
                {
                    return typeof(Dimension).GetProperty("DimensionPermissions");
                }
                if (input == "XsdNamespace")
                {
                    return typeof(Dimension).GetProperty("XsdNamespace");
                }
                if (input == "XsiNamespace")
                {
                    return typeof(Dimension).GetProperty("XsiNamespace");
                }
                if (input == "Ddl2Namespace")
                {
                    return typeof(Dimension).GetProperty("Ddl2Namespace");
                }
                if (input == "Ddl22Namespace")
                {
                    return typeof(Dimension).GetProperty("Ddl22Namespace");
                }
                if (input == "Ddl100100Namespace")
                {
                    return typeof(Dimension).GetProperty("Ddl100100Namespace");
                }
                if (input == "DwdNamespace")
                {
                    return typeof(Dimension).GetProperty("DwdNamespace");
                }
            }
            else
            {
                // Splits at the first slash only: curValue is the first segment and childPath
                // keeps everything after it, further slashes included.
                string curValue = input.Substring(0, delimIndex);
                string childPath = input.Substring(delimIndex + 1);

                // Child-node segments hand the remainder to that type's own resolver.
                if (curValue == "Source")
                {
                    return DataSourceReference.GetReflectionInfoFromXmlParsePath(childPath);
                }
                if (curValue == "ErrorConfiguration")
                {
                    return Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration.GetReflectionInfoFromXmlParsePath(childPath);
                }
                // Collection segments expect the item element name next: Translations/Translation
                // gives the Translation type, Translations/Translation/Value asks Translation's
                // resolver about Value, and an unmatched item name drops through to the later
                // checks.
                if (curValue == "Translations")
                {
                    delimIndex = childPath.IndexOf("/", StringComparison.Ordinal);
                    if (delimIndex < 0)
                    {
                        if (childPath == "Translation")
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        curValue = childPath.Substring(0, delimIndex);
                        childPath = childPath.Substring(delimIndex + 1);
                        if (curValue == "Translation")
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(childPath);
                        }
                    }
                }
                // Example: Biml/Attributes/Attribute returns the Attribute type itself, while
                // Biml/Attributes/Attribute/Name returns whatever Attribute's resolver gives for
                // Name.
                if (curValue == "Attributes")
                {
                    delimIndex = childPath.IndexOf("/", StringComparison.Ordinal);
                    if (delimIndex < 0)
                    {
                        if (childPath == "Attribute")
                        {
                            return typeof(Attribute);
                        }
                    }
                    else
                    {
                        curValue = childPath.Substring(0, delimIndex);
                        childPath = childPath.Substring(delimIndex + 1);
                        if (curValue == "Attribute")
                        {
                            return Attribute.GetReflectionInfoFromXmlParsePath(childPath);
                        }
                    }
                }
                // The AttributeAllMemberTranslations segment uses the item name
                // AttributeAllMemberTranslation yet resolves to the same Translation type as
                // Translations.
                if (curValue == "AttributeAllMemberTranslations")
                {
                    delimIndex = childPath.IndexOf("/", StringComparison.Ordinal);
                    if (delimIndex < 0)
                    {
                        if (childPath == "AttributeAllMemberTranslation")
                        {
                            return typeof(Translation);
                        }
                    }
                    else
                    {
                        curValue = childPath.Substring(0, delimIndex);
                        childPath = childPath.Substring(delimIndex + 1);
                        if (curValue == "AttributeAllMemberTranslation")
                        {
                            return Translation.GetReflectionInfoFromXmlParsePath(childPath);
                        }
                    }
                }
                if (curValue == "ProactiveCaching")
                {
                    return Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching.GetReflectionInfoFromXmlParsePath(childPath);
                }
                if (curValue == "Hierarchies")
                {
                    delimIndex = childPath.IndexOf("/", StringComparison.Ordinal);
                    if (delimIndex < 0)
                    {
                        if (childPath == "Hierarchy")
                        {
                            return typeof(Hierarchy);
                        }
                    }
                    else
                    {
                        curValue = childPath.Substring(0, delimIndex);
                        childPath = childPath.Substring(delimIndex + 1);
                        if (curValue == "Hierarchy")
                        {
                            return Hierarchy.GetReflectionInfoFromXmlParsePath(childPath);
                        }
                    }
                }
                if (curValue == "DimensionPermissions")
                {
                    delimIndex = childPath.IndexOf("/", StringComparison.Ordinal);
                    if (delimIndex < 0)
                    {
                        if (childPath == "DimensionPermission")
                        {
                            return typeof(DimensionPermission);
                        }
                    }
                    else
                    {
                        curValue = childPath.Substring(0, delimIndex);
                        childPath = childPath.Substring(delimIndex + 1);
                        if (curValue == "DimensionPermission")
                        {
                            return DimensionPermission.GetReflectionInfoFromXmlParsePath(childPath);
                        }
                    }
                }
            }
            // Anything unmatched, one segment or many, is passed to NamedItem's resolver with the
            // Biml/ prefix already removed.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// Returns a list of PropertyInfo objects that are valid parents for this object
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Database's Dimensions property is the single parent slot listed; a new list is built
            // on each call, and GetProperty yields null inside it if Database has no such public
            // property.
            return new List<PropertyInfo>
            {
                typeof(Database).GetProperty("Dimensions"),
            };
        }
        
        /// <summary>
        /// Gets whether the current object and the parameter have an identical structure.
        /// </summary>
        /// <param name="value">The object value to evaluate structure changes against.</param>
        /// <returns>A boolean value representing whether the current node and the parameter have the same structure.</returns>
        public override bool StructureEquals(object value)
        {
            // Anything that is not a Dimension, null included, is structurally unequal; otherwise
            // the typed overload decides.
            var typedValue = value as Dimension;
            return typedValue != null && this.StructureEquals(typedValue);
        }
        
        /// <summary>
        /// Gets whether the current object and the parameter have an identical structure.
        /// </summary>
        /// <param name="value">The object value to evaluate structure changes against.</param>
        /// <returns>A boolean value representing whether the current node and the parameter have the same structure.</returns>
        private bool StructureEquals(Dimension value)
        {
            // Base structure is compared first and any difference ends the walk; the checks then
            // follow declaration order and return false at the first mismatch, so later properties
            // are never read once one differs.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // Child nodes: the same instance, or both null, counts as equal; a null here against a
            // non-null there is unequal; otherwise this child's StructureEquals decides, receiving
            // the other side as is, null included.
            if (this.Source != value.Source) {
                if (this.Source == null || !this.Source.StructureEquals(value.Source)) {
                    return false;
                }
            }
            if (this.DimensionType != value.DimensionType)
            {
                return false;
            }

            if (this.ErrorConfiguration != value.ErrorConfiguration) {
                if (this.ErrorConfiguration == null || !this.ErrorConfiguration.StructureEquals(value.ErrorConfiguration)) {
                    return false;
                }
            }
            if (this.CurrentStorageMode != value.CurrentStorageMode)
            {
                return false;
            }

            // String != is ordinal and case-sensitive, and null differs from the empty string, so
            // a name parsed from an empty element does not equal an unset one.
            if (this.UnknownMemberName != value.UnknownMemberName)
            {
                return false;
            }

            // Collections must match in length and then position by position, so [A, B] against
            // [B, A] compares A with B and fails unless those two are structurally equal.
            if (this.Translations.Count != value.Translations.Count) { return false; }
            
            for (int childIndex = 0; childIndex < this.Translations.Count; childIndex++)
            {
                if (this.Translations[childIndex] != value.Translations[childIndex]) {
                    if (this.Translations[childIndex] == null || !this.Translations[childIndex].StructureEquals(value.Translations[childIndex])) {
                        return false;
                    }
                }
            }
            if (this.Attributes.Count != value.Attributes.Count) { return false; }
            
            for (int childIndex = 0; childIndex < this.Attributes.Count; childIndex++)
            {
                if (this.Attributes[childIndex] != value.Attributes[childIndex]) {
                    if (this.Attributes[childIndex] == null || !this.Attributes[childIndex].StructureEquals(value.Attributes[childIndex])) {
                        return false;
                    }
                }
            }
            if (this.AttributeAllMemberName != value.AttributeAllMemberName)
            {
                return false;
            }

            if (this.AttributeAllMemberTranslations.Count != value.AttributeAllMemberTranslations.Count) { return false; }
            
            for (int childIndex = 0; childIndex < this.AttributeAllMemberTranslations.Count; childIndex++)
            {
                if (this.AttributeAllMemberTranslations[childIndex] != value.AttributeAllMemberTranslations[childIndex]) {
                    if (this.AttributeAllMemberTranslations[childIndex] == null || !this.AttributeAllMemberTranslations[childIndex].StructureEquals(value.AttributeAllMemberTranslations[childIndex])) {
                        return false;
                    }
                }
            }
            if (this.Language != value.Language)
            {
                return false;
            }

            if (this.MiningModelID != value.MiningModelID)
            {
                return false;
            }

            if (this.ProcessingGroup != value.ProcessingGroup)
            {
                return false;
            }

            if (this.ProcessingMode != value.ProcessingMode)
            {
                return false;
            }

            if (this.ProcessingPriority != value.ProcessingPriority)
            {
                return false;
            }

            if (this.UnknownMember != value.UnknownMember)
            {
                return false;
            }

            if (this.WriteEnabled != value.WriteEnabled)
            {
                return false;
            }

            if (this.Collation != value.Collation)
            {
                return false;
            }

            if (this.MdxMissingMemberMode != value.MdxMissingMemberMode)
            {
                return false;
            }

            if (this.ProactiveCaching != value.ProactiveCaching) {
                if (this.ProactiveCaching == null || !this.ProactiveCaching.StructureEquals(value.ProactiveCaching)) {
                    return false;
                }
            }
            if (this.StorageMode != value.StorageMode)
            {
                return false;
            }

            if (this.Hierarchies.Count != value.Hierarchies.Count) { return false; }
            
            for (int childIndex = 0; childIndex < this.Hierarchies.Count; childIndex++)
            {
                if (this.Hierarchies[childIndex] != value.Hierarchies[childIndex]) {
                    if (this.Hierarchies[childIndex] == null || !this.Hierarchies[childIndex].StructureEquals(value.Hierarchies[childIndex])) {
                        return false;
                    }
                }
            }
            if (this.DimensionPermissions.Count != value.DimensionPermissions.Count) { return false; }
            
            for (int childIndex = 0; childIndex < this.DimensionPermissions.Count; childIndex++)
            {
                if (this.DimensionPermissions[childIndex] != value.DimensionPermissions[childIndex]) {
                    if (this.DimensionPermissions[childIndex] == null || !this.DimensionPermissions[childIndex].StructureEquals(value.DimensionPermissions[childIndex])) {
                        return false;
                    }
                }
            }
            // Namespace declarations count as structure, so two dimensions differing only in an
            // xmlns value are unequal.
            if (this.XsdNamespace != value.XsdNamespace)
            {
                return false;
            }

            if (this.XsiNamespace != value.XsiNamespace)
            {
                return false;
            }

            if (this.Ddl2Namespace != value.Ddl2Namespace)
            {
                return false;
            }

            if (this.Ddl22Namespace != value.Ddl22Namespace)
            {
                return false;
            }

            if (this.Ddl100100Namespace != value.Ddl100100Namespace)
            {
                return false;
            }

            if (this.DwdNamespace != value.DwdNamespace)
            {
                return false;
            }

            // Reached only when every property and child matched.
            return true;
        }
        
        #endregion
        
        #region Friendly Type Navigation

        /// <summary>
        /// Provides the ability to retrieve the friendly name of the current type.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            // The same text, Dimension, is also returned by RootItemXsdName and by
            // GetSchemaLocalName's fallbacks.
            get { return "Dimension"; }
        }
        /// <summary>
        /// Provides the ability to retrieve the friendly name of the current type at runtime.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Sets of all items referenced by any successors (children, branches) defined on this object. This is an essential tool for the Livework style programming model.
        /// </summary>
        /// <returns>A list of all defined symbols that this object refers to, in its entirety, in all successors (children) defined on this object</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Gathers references from the base and then from every child node in declaration
            // order, each child reporting through its own implementation; the lists are
            // concatenated without removing duplicates, so an item referenced twice appears twice.
            var allItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            allItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // Null child nodes contribute nothing; empty collections are walked and add nothing.
            if (this.Source != null) { allItems.AddRange(this.Source.GetAllItemsReferencedByDefinedSuccessors()); }
            if (this.ErrorConfiguration != null) { allItems.AddRange(this.ErrorConfiguration.GetAllItemsReferencedByDefinedSuccessors()); }
            foreach (Translation item in this.Translations) { allItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
            foreach (Attribute item in this.Attributes) { allItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
            foreach (Translation item in this.AttributeAllMemberTranslations) { allItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
            if (this.ProactiveCaching != null) { allItems.AddRange(this.ProactiveCaching.GetAllItemsReferencedByDefinedSuccessors()); }
            foreach (Hierarchy item in this.Hierarchies) { allItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
            foreach (DimensionPermission item in this.DimensionPermissions) { allItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors()); }
            
            return allItems;
        }
        #endregion
        #region Root Collection API

                /// <summary>
        /// Gets the list of remaining allowed node types for the given root item node based on the currently configured tier member
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Type TierFilteredRootItemType 
        { 
            // No tier filtering applies to Dimension; every call returns null.
            get 
            { 
                return null; 
            } 
        }

        /// <summary>
        /// This method adds a given root node to the root item component
        /// </summary>
        /// <param name="frameworkItem">The item to add</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AddRootNode(IFrameworkItem frameworkItem)
        {
            
            // Routes an item to the collection for its runtime type, testing Attribute, Hierarchy,
            // DimensionPermission and then Translation; the as-casts also match subclasses, and an
            // item of any other type, or null, is ignored without error.
            Attribute astAttribute = frameworkItem as Attribute;
            if (astAttribute != null) 
            {
                // Adding through the collection runs its change handler, which tags the attribute
                // and defines its symbol.
                this.Attributes.Add(astAttribute); 
                return;
            }
            Hierarchy astHierarchy = frameworkItem as Hierarchy;
            if (astHierarchy != null) 
            {
                this.Hierarchies.Add(astHierarchy); 
                return;
            }
            DimensionPermission astDimensionPermission = frameworkItem as DimensionPermission;
            if (astDimensionPermission != null) 
            {
                this.DimensionPermissions.Add(astDimensionPermission); 
                return;
            }
            // Every Translation is added to AttributeAllMemberTranslations.
            Translation astTranslation = frameworkItem as Translation;
            if (astTranslation != null) 
            {
                this.AttributeAllMemberTranslations.Add(astTranslation); 
                return;
            }
            Translation astKey = frameworkItem as Translation;
            if (astKey != null) 
            {
                this.Translations.Add(astKey);
            }
        }
        /// <summary>
        /// This method removes a given root node from the root item component
        /// </summary>
        /// <param name="frameworkItem">The item to remove</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool RemoveRootNode(IFrameworkItem frameworkItem)
        {
            
            // Mirrors AddRootNode's type order and returns the collection's Remove result, which
            // is false when the item is not in that list; unsupported types and null also give
            // false.
            Attribute astAttribute = frameworkItem as Attribute;
            if (astAttribute != null) 
            {
                return this.Attributes.Remove(astAttribute); 
            }

            Hierarchy astHierarchy = frameworkItem as Hierarchy;
            if (astHierarchy != null) 
            {
                return this.Hierarchies.Remove(astHierarchy); 
            }

            DimensionPermission astDimensionPermission = frameworkItem as DimensionPermission;
            if (astDimensionPermission != null) 
            {
                return this.DimensionPermissions.Remove(astDimensionPermission); 
            }

            // A Translation is looked for in AttributeAllMemberTranslations, and that list's
            // Remove result is returned.
            Translation astTranslation = frameworkItem as Translation;
            if (astTranslation != null) 
            {
                return this.AttributeAllMemberTranslations.Remove(astTranslation); 
            }

            Translation astKey = frameworkItem as Translation;
            if (astKey != null) 
            {
                return this.Translations.Remove(astKey);
            }
            return false;
        }
        /// <summary>
        /// This method returns whether a given IFrameworkItem collection is a root collection
        /// </summary>
        /// <param name="collection">The collection to interrogate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollection(object collection)
        {
            
            
            // Compares by reference against the five live collections, so only these exact
            // instances qualify; another list holding the same items returns false.
            if(collection == this.Translations)
            {
                return true;
            }
            if(collection == this.Attributes)
            {
                return true;
            }
            if(collection == this.AttributeAllMemberTranslations)
            {
                return true;
            }
            if(collection == this.Hierarchies)
            {
                return true;
            }
            if(collection == this.DimensionPermissions)
            {
                return true;
            }
            
            return false;
        }
        /// <summary>
        /// This method returns whether a given collection type is a supported root collection
        /// </summary>
        /// <param name="type">The collection type to interrogate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsRootCollectionObjectType(Type type)
        {
            
            // Uses IsAssignableFrom, so subclasses of the listed item types also qualify; a null
            // type makes IsAssignableFrom false, so the answer is false.
            if (typeof(Translation).IsAssignableFrom(type))
            {
                return true;
            }
            
            if (typeof(Attribute).IsAssignableFrom(type))
            {
                return true;
            }
            
            if (typeof(Translation).IsAssignableFrom(type))
            {
                return true;
            }
            
            if (typeof(Hierarchy).IsAssignableFrom(type))
            {
                return true;
            }
            
            if (typeof(DimensionPermission).IsAssignableFrom(type))
            {
                return true;
            }
            
            return false;
        }
        /// <summary>
        /// This method returns whether a given IFrameworkItem object is a valid root item for this node
        /// </summary>
        /// <param name="frameworkItem">The item to interrogate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
        {
            // True exactly when GetRootCollectionName finds a collection for the item, which keeps
            // the two answers consistent.
            return this.GetRootCollectionName(frameworkItem) != null;
        }
        /// <summary>
        /// This method returns the root item collection name that corresponds to the incoming IFrameworkItem object
        /// </summary>
        /// <param name="frameworkItem">The item to interrogate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(IFrameworkItem frameworkItem)
        {
            
            // Matches with is, so subclasses count and a null item matches nothing and yields
            // null; types are tried in the same order as AddRootNode.
            if (frameworkItem is Attribute)
            {
                return "Attributes";
            }
            
            if (frameworkItem is Hierarchy)
            {
                return "Hierarchies";
            }
            
            if (frameworkItem is DimensionPermission)
            {
                return "DimensionPermissions";
            }
            
            // Every Translation yields AttributeAllMemberTranslations, the same list AddRootNode
            // adds it to.
            if (frameworkItem is Translation)
            {
                return "AttributeAllMemberTranslations";
            }
            
            if (frameworkItem is Translation)
            {
                return "Translations";
            }
            
            return null;
        }
        /// <summary>
        /// This method gets the root collection name based on the incoming object type
        /// </summary>
        /// <param name="type">The collection type to interrogate</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(Type type)
        {
            
            // Compares types exactly, so unlike the item overload and IsRootCollectionObjectType,
            // a subclass of Attribute, for example, yields null here.
            if (type == typeof(Attribute))
            {
                return "Attributes";
            }
            
            if (type == typeof(Hierarchy))
            {
                return "Hierarchies";
            }
            
            if (type == typeof(DimensionPermission))
            {
                return "DimensionPermissions";
            }
            
            if (type == typeof(Translation))
            {
                return "AttributeAllMemberTranslations";
            }
            
            if (type == typeof(Translation))
            {
                return "Translations";
            }
            
            return null;
        }
        /// <summary>
        /// This method gets the root collection name based on the incoming object type
        /// </summary>
        /// <param name="collectionName">The collection name to interrogate</param>
        /// <param name="elementName">The element name to interrogate</param>
        public Type GetRootItemType(string collectionName, string elementName)
        {
            
            // Collection name and item element name must match as a pair; for example Attributes
            // with Hierarchy returns null, as does any unknown name.
            if (collectionName == "Attributes")
            {
                if (elementName == "Attribute")
                {
                    return typeof(Attribute);
                }
            }
            
            if (collectionName == "Hierarchies")
            {
                if (elementName == "Hierarchy")
                {
                    return typeof(Hierarchy);
                }
            }
            
            if (collectionName == "DimensionPermissions")
            {
                if (elementName == "DimensionPermission")
                {
                    return typeof(DimensionPermission);
                }
            }
            
            // Both translation collections resolve to Translation, each through its own item
            // element name.
            if (collectionName == "AttributeAllMemberTranslations")
            {
                if (elementName == "AttributeAllMemberTranslation")
                {
                    return typeof(Translation);
                }
            }
            
            if (collectionName == "Translations")
            {
                if (elementName == "Translation")
                {
                    return typeof(Translation);
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the Xsd schema name that this node corresponds to
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string RootItemXsdName
        {
            get { return "Dimension"; }
    
        }
        #endregion

                #region Friendly Type Name API
        
        /// <summary>
        /// One static table shared by every Dimension, mapping short type names to full type names.
        /// Most keys equal the class name, but some do not: CubeMeasureSource maps to ColumnSource,
        /// MiningModelPermission to DataMiningPermission and DataModel to DataItem. Lookups use the
        /// default comparer, so they are case-sensitive.
        /// </summary>
        private static Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string>
        {
            { "AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode" },
            { "NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem" },
            { "Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube" },
            { "CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension" },
            { "Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective" },
            { "MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup" },
            { "Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure" },
            { "MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript" },
            { "Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi" },
            { "Action", "Ixvatro.Biml.SsasEmitter.Model.Action" },
            { "StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction" },
            { "DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction" },
            { "ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction" },
            { "Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension" },
            { "Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute" },
            { "Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy" },
            { "HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel" },
            { "Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition" },
            { "AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign" },
            { "Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation" },
            { "NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission" },
            { "DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission" },
            { "CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission" },
            { "DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission" },
            { "DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission" },
            { "DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource" },
            { "Role", "Ixvatro.Biml.SsasEmitter.Model.Role" },
            { "MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure" },
            { "MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel" },
            { "MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn" },
            { "MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn" },
            { "MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission" },
            { "Database", "Ixvatro.Biml.SsasEmitter.Model.Database" },
            { "DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView" },
            { "Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation" },
            { "AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation" },
            { "CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute" },
            { "CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy" },
            { "PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension" },
            { "PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup" },
            { "PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure" },
            { "PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation" },
            { "PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi" },
            { "PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction" },
            { "DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference" },
            { "CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource" },
            { "DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding" },
            { "MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding" },
            { "CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding" },
            { "ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding" },
            { "RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding" },
            { "CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding" },
            { "MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension" },
            { "MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension" },
            { "MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension" },
            { "MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension" },
            { "MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension" },
            { "MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension" },
            { "MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand" },
            { "MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty" },
            { "ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration" },
            { "AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship" },
            { "ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching" },
            { "ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter" },
            { "PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource" },
            { "QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource" },
            { "DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource" },
            { "DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource" },
            { "AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension" },
            { "AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute" },
            { "AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension" },
            { "AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute" },
            { "AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission" },
            { "CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission" },
            { "ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo" },
            { "RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember" },
            { "ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource" },
            { "TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource" },
            { "QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource" },
            { "IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource" },
            { "ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification" },
            { "ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification" },
            { "ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification" },
            { "DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag" },
            { "DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn" },
            { "MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters" },
            { "MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter" },
            { "MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue" },
            { "MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute" },
            { "MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition" },
            { "CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition" },
            { "PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute" },
            { "PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy" },
            { "DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem" },
            { "CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission" },
        };
        
        
        /// <summary>
        /// Resolves a type name to the fully qualified name.
        /// </summary>
        /// <param name="friendlyTypeName">The non-fully qualified type name.</param>
        /// <returns>The fully qualified type name.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static string ResolveFriendlyTypeName(string friendlyTypeName)
        {
            string result;
            // Example: CubeMeasureSource resolves to the full ColumnSource name, while an unknown
            // name such as Foo comes back unchanged; a null name throws ArgumentNullException from
            // the dictionary.
            if (_friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out result))
            {
                return result;
            }
            return friendlyTypeName;
        }
        
        
        /// <summary>
        /// Provides the name and fully qualified type of every type that is permitted to be a child of this object.
        /// </summary>
        /// <returns>The dictionary of all friendly type name to type mappings.</returns>
        public static Dictionary<string, string> GetFriendlyTypeNames()
        {
            // Returns the shared dictionary itself, not a copy, so a caller that adds or removes
            // entries changes what ResolveFriendlyTypeName returns for every Dimension.
            return _friendlyTypeNameMapping;
        }
        
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            // Explicit IFrameworkItem implementation; calls through the interface reach the base
            // method with the same property name.
            base.ForceNotifyPropertyChanged(propertyName);
        }
        #endregion
        #region AST Validation Implementation

        /// <summary>
        /// Executes the parsing implementation for the current language node.
        /// </summary>
        /// <param name="context">Contains the parser context for the current parsing operation.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Parse(ParserContext context)
        {
            // Ignores a context built for another item, so a shared context only parses into the
            // node it was created for.
            if (context.FrameworkItem != this)
            {
                return;
            }

            // Hands the context's element and the context itself to the two-argument Parse
            // overload.
            Parse(context.XElement, context); 
        }
        /// <summary>
        /// Parses the incoming XAttribute and populates the current node with supported attribute information
        /// </summary>
        /// <param name="attribute">The XAttribute that is being parsed</param>
        /// <param name="context">Contains the parser context for the current parsing operation.</param>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // Names are compared as XNames in the xmlns namespace, so only namespace declarations
            // with these six prefixes are handled here; the value goes through the setter, so the
            // usual gate, flag and events apply.
            if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl100_100")
            {
                this.Ddl100100Namespace = attribute.Value;
                // The two annotations tie the XML attribute back to this node and to the property
                // it filled.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Ddl100100Namespace");
                return;
            }
            else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl2_2")
            {
                this.Ddl22Namespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Ddl22Namespace");
                return;
            }
            else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}ddl2")
            {
                this.Ddl2Namespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Ddl2Namespace");
                return;
            }
            else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}dwd")
            {
                this.DwdNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("DwdNamespace");
                return;
            }
            else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}xsd")
            {
                this.XsdNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsdNamespace");
                return;
            }
            else if (attribute.Name == "{http://www.w3.org/2000/xmlns/}xsi")
            {
                this.XsiNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("XsiNamespace");
                return;
            }

            // Any other attribute, ordinary ones and other xmlns prefixes alike, goes to the base
            // parser.
            base.ParseAttribute(attribute, context);
        }
        /// <summary>
        /// Parses the incoming XElement and populates the current node with supported child information
        /// </summary>
        /// <param name="child">The XElement that is being parsed</param>
        /// <param name="context">Contains the parser context for the current parsing operation.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Element names are matched in the language's default XML namespace; an element with a
            // matching local name in another namespace falls through to the base parser.
            if (child.Name == XName.Get("AttributeAllMemberName", context.LanguageSettings.DefaultXmlNamespace))
            {
                // child.Value joins all descendant text, and an empty element gives an empty
                // string rather than null, which counts as set when emitting.
                this.AttributeAllMemberName = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("AttributeAllMemberName");
            }
            else if (child.Name == XName.Get("AttributeAllMemberTranslations", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Only AttributeAllMemberTranslation elements inside the wrapper are parsed, other
                // elements are skipped silently, and the counter numbers just the matched ones 0,
                // 1, 2.
                int instanceCount = 0;
                foreach (XElement element in child.Elements())
                {
                    if (element.Name == XName.Get("AttributeAllMemberTranslation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Each item is created with this node as parent and stamped with file,
                        // index, property name and the tracking setting before it parses its own
                        // element.
                        Translation astChild = new Translation(this);
                        astChild.BimlFile = context.BimlFile;
                        astChild.XmlMapping.Index = instanceCount++;
                        astChild.XmlMapping.PropertyName = "AttributeAllMemberTranslations";
                        astChild.XmlMapping.FlowFile = context.BimlFile;
                        astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext astContext = context.CreateSubContext(element, astChild);
                        // The item parses before it is added, so the collection handler sees a
                        // fully parsed item.
                        astChild.ParseInto(astContext);
                        this.AttributeAllMemberTranslations.Add(astChild);
                    }
                }
            }
            else if (child.Name == XName.Get("Attributes", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The index restarts at zero for each Attributes wrapper element the parser meets.
                int instanceCount = 0;
                foreach (XElement element in child.Elements())
                {
                    if (element.Name == XName.Get("Attribute", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        Attribute astChild = new Attribute(this);
                        astChild.BimlFile = context.BimlFile;
                        astChild.XmlMapping.Index = instanceCount++;
                        astChild.XmlMapping.PropertyName = "Attributes";
                        astChild.XmlMapping.FlowFile = context.BimlFile;
                        astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext astContext = context.CreateSubContext(element, astChild);
                        astChild.ParseInto(astContext);
                        // For attributes the add runs DefineSymbol after the item has already
                        // parsed its own content.
                        this.Attributes.Add(astChild);
                    }
                }
            }
            else if (child.Name == XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Stored through the setter like every parsed value, so the flag, counter and
                // events behave as for a caller's assignment.
                this.Collation = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Collation");
            }
            else if (child.Name == XName.Get("CurrentStorageMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    // Enum.Parse with ignoreCase accepts molap for Molap and also numeric text;
                    // text that fails throws, the empty catch discards it, and the property keeps
                    // its previous value.
                    Ixvatro.Biml.SsasEmitter.Model.StorageMode value = (Ixvatro.Biml.SsasEmitter.Model.StorageMode)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.StorageMode), child.Value, true);
                    this.CurrentStorageMode = value;
                }
                catch (Exception) { }
                // Annotations are added whether or not the value parsed, so a bad value still
                // leaves the element tied to this node and property.
                child.AddAnnotation(this);
                child.AddAnnotation("CurrentStorageMode");
            }
            else if (child.Name == XName.Get("DimensionPermissions", context.LanguageSettings.DefaultXmlNamespace))
            {
                int instanceCount = 0;
                foreach (XElement element in child.Elements())
                {
                    if (element.Name == XName.Get("DimensionPermission", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        DimensionPermission astChild = new DimensionPermission(this);
                        astChild.BimlFile = context.BimlFile;
                        astChild.XmlMapping.Index = instanceCount++;
                        astChild.XmlMapping.PropertyName = "DimensionPermissions";
                        astChild.XmlMapping.FlowFile = context.BimlFile;
                        astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext astContext = context.CreateSubContext(element, astChild);
                        astChild.ParseInto(astContext);
                        // Permissions are added after parsing, so DefineSymbol runs on a
                        // permission whose content is already in place.
                        this.DimensionPermissions.Add(astChild);
                    }
                }
            }
            else if (child.Name == XName.Get("Type", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The XML element for DimensionType is named Type, which is also the name recorded
                // in its AstXNameBinding.
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.DimensionType value = (Ixvatro.Biml.SsasEmitter.Model.DimensionType)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.DimensionType), child.Value, true);
                    this.DimensionType = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("DimensionType");
            }
            else if (child.Name == XName.Get("ErrorConfiguration", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Child-node elements create a new node each time, parse into it and then assign
                // it, so a repeated element replaces the node built from the earlier one.
                Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration value = new Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration(this);
                value.BimlFile = context.BimlFile;
                value.XmlMapping.PropertyName = "ErrorConfiguration";
                value.XmlMapping.FlowFile = context.BimlFile;
                value.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext innerContext = context.CreateSubContext(child, value);
                value.ParseInto(innerContext);
                // The assignment goes through the setter, which retags the child with
                // ErrorConfiguration and raises the change events.
                this.ErrorConfiguration = value;
            }
            else if (child.Name == XName.Get("Hierarchies", context.LanguageSettings.DefaultXmlNamespace))
            {
                int instanceCount = 0;
                foreach (XElement element in child.Elements())
                {
                    if (element.Name == XName.Get("Hierarchy", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        Hierarchy astChild = new Hierarchy(this);
                        astChild.BimlFile = context.BimlFile;
                        astChild.XmlMapping.Index = instanceCount++;
                        astChild.XmlMapping.PropertyName = "Hierarchies";
                        astChild.XmlMapping.FlowFile = context.BimlFile;
                        astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext astContext = context.CreateSubContext(element, astChild);
                        astChild.ParseInto(astContext);
                        this.Hierarchies.Add(astChild);
                    }
                }
            }
            else if (child.Name == XName.Get("Language", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.Language = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Language");
            }
            else if (child.Name == XName.Get("MdxMissingMemberMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode value = (Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode), child.Value, true);
                    this.MdxMissingMemberMode = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("MdxMissingMemberMode");
            }
            else if (child.Name == XName.Get("MiningModelID", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.MiningModelID = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("MiningModelID");
            }
            else if (child.Name == XName.Get("ProactiveCaching", context.LanguageSettings.DefaultXmlNamespace))
            {
                Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching value = new Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching(this);
                value.BimlFile = context.BimlFile;
                value.XmlMapping.PropertyName = "ProactiveCaching";
                value.XmlMapping.FlowFile = context.BimlFile;
                value.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext innerContext = context.CreateSubContext(child, value);
                value.ParseInto(innerContext);
                this.ProactiveCaching = value;
            }
            else if (child.Name == XName.Get("ProcessingGroup", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup value = (Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup), child.Value, true);
                    this.ProcessingGroup = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingGroup");
            }
            else if (child.Name == XName.Get("ProcessingMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.ProcessingMode value = (Ixvatro.Biml.SsasEmitter.Model.ProcessingMode)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.ProcessingMode), child.Value, true);
                    this.ProcessingMode = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingMode");
            }
            else if (child.Name == XName.Get("ProcessingPriority", context.LanguageSettings.DefaultXmlNamespace))
            {
                int value;
                // Int32.TryParse uses the current culture and allows surrounding whitespace: " 7 "
                // sets 7, while 7.5, abc or a number beyond int range leaves the priority
                // unchanged.
                if (Int32.TryParse(child.Value, out value))
                {
                    this.ProcessingPriority = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("ProcessingPriority");
            }
            else if (child.Name == XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
            {
                Ixvatro.Biml.SsasEmitter.Model.DataSourceReference value = new Ixvatro.Biml.SsasEmitter.Model.DataSourceReference(this);
                value.BimlFile = context.BimlFile;
                value.XmlMapping.PropertyName = "Source";
                value.XmlMapping.FlowFile = context.BimlFile;
                value.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext innerContext = context.CreateSubContext(child, value);
                value.ParseInto(innerContext);
                // Source is assigned only after its element is parsed, so listeners of the Source
                // change see the finished child.
                this.Source = value;
            }
            else if (child.Name == XName.Get("StorageMode", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.StorageMode value = (Ixvatro.Biml.SsasEmitter.Model.StorageMode)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.StorageMode), child.Value, true);
                    this.StorageMode = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("StorageMode");
            }
            else if (child.Name == XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace))
            {
                int instanceCount = 0;
                foreach (XElement element in child.Elements())
                {
                    if (element.Name == XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        Translation astChild = new Translation(this);
                        astChild.BimlFile = context.BimlFile;
                        astChild.XmlMapping.Index = instanceCount++;
                        astChild.XmlMapping.PropertyName = "Translations";
                        astChild.XmlMapping.FlowFile = context.BimlFile;
                        astChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext astContext = context.CreateSubContext(element, astChild);
                        astChild.ParseInto(astContext);
                        this.Translations.Add(astChild);
                    }
                }
            }
            else if (child.Name == XName.Get("UnknownMember", context.LanguageSettings.DefaultXmlNamespace))
            {
                try
                {
                    Ixvatro.Biml.SsasEmitter.Model.UnknownMember value = (Ixvatro.Biml.SsasEmitter.Model.UnknownMember)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.UnknownMember), child.Value, true);
                    this.UnknownMember = value;
                }
                catch (Exception) { }
                child.AddAnnotation(this);
                child.AddAnnotation("UnknownMember");
            }
            else if (child.Name == XName.Get("UnknownMemberName", context.LanguageSettings.DefaultXmlNamespace))
            {
                this.UnknownMemberName = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("UnknownMemberName");
            }
            else if (child.Name == XName.Get("WriteEnabled", context.LanguageSettings.DefaultXmlNamespace))
            {
                bool value;
                // Boolean.TryParse accepts true or false in any case, with surrounding whitespace;
                // 1 or yes fails and leaves the current value.
                if (Boolean.TryParse(child.Value, out value))
                {
                    this.WriteEnabled = value;
                }
                child.AddAnnotation(this);
                child.AddAnnotation("WriteEnabled");
            }
            else
            {
                // Elements not handled here go to the base parser.
                base.ParseChild(child, context);
            }
        }
        
        #endregion
        #region Defaults

        /// <summary>
        /// Retrieves the default value of property 'DimensionType'.
        /// </summary>
        public static DimensionType DimensionTypeDefaultValue
        {
            get
            {
                // Each default getter repeats the value InitializeAstNode assigns and the JSON and
                // XML filters test; changing one alone makes a fresh node disagree with what is
                // reported or emitted as default.
                return Ixvatro.Biml.SsasEmitter.Model.DimensionType.Regular;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'CurrentStorageMode'.
        /// </summary>
        public static StorageMode CurrentStorageModeDefaultValue
        {
            get
            {
                // Rolap here, while StorageModeDefaultValue is Molap.
                return Ixvatro.Biml.SsasEmitter.Model.StorageMode.Rolap;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'UnknownMemberName'.
        /// </summary>
        public static string UnknownMemberNameDefaultValue
        {
            get
            {
                // String defaults are null, the C# default of the unassigned fields.
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'AttributeAllMemberName'.
        /// </summary>
        public static string AttributeAllMemberNameDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'Language'.
        /// </summary>
        public static string LanguageDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'MiningModelID'.
        /// </summary>
        public static string MiningModelIDDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'ProcessingGroup'.
        /// </summary>
        public static ProcessingGroup ProcessingGroupDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup.ByAttribute;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'ProcessingMode'.
        /// </summary>
        public static ProcessingMode ProcessingModeDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.ProcessingMode.Regular;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'ProcessingPriority'.
        /// </summary>
        public static int ProcessingPriorityDefaultValue
        {
            get
            {
                // Returned boxed as an int through GetDefaultValue, so GetDefaultValue<int>
                // unboxes it and other numeric T do not.
                return 0;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'UnknownMember'.
        /// </summary>
        public static UnknownMember UnknownMemberDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.UnknownMember.None;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'WriteEnabled'.
        /// </summary>
        public static bool WriteEnabledDefaultValue
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'Collation'.
        /// </summary>
        public static string CollationDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'MdxMissingMemberMode'.
        /// </summary>
        public static MdxMissingMemberMode MdxMissingMemberModeDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode.Default;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'StorageMode'.
        /// </summary>
        public static StorageMode StorageModeDefaultValue
        {
            get
            {
                return Ixvatro.Biml.SsasEmitter.Model.StorageMode.Molap;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'XsdNamespace'.
        /// </summary>
        public static string XsdNamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'XsiNamespace'.
        /// </summary>
        public static string XsiNamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'Ddl2Namespace'.
        /// </summary>
        public static string Ddl2NamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'Ddl22Namespace'.
        /// </summary>
        public static string Ddl22NamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'Ddl100100Namespace'.
        /// </summary>
        public static string Ddl100100NamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Retrieves the default value of property 'DwdNamespace'.
        /// </summary>
        public static string DwdNamespaceDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the default value of a given property if one is defined.
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve.</param>
        /// <returns>Property default value.</returns>
        public new static object GetDefaultValue(string propertyName)
        {
            // Looks up a default by exact property name; child nodes, collections and unknown
            // names have no entry here and fall through to NamedItem's defaults.
            if (propertyName == "DimensionType")
            {
                return DimensionTypeDefaultValue;
            }
            if (propertyName == "CurrentStorageMode")
            {
                return CurrentStorageModeDefaultValue;
            }
            if (propertyName == "UnknownMemberName")
            {
                return UnknownMemberNameDefaultValue;
            }
            if (propertyName == "AttributeAllMemberName")
            {
                return AttributeAllMemberNameDefaultValue;
            }
            if (propertyName == "Language")
            {
                return LanguageDefaultValue;
            }
            if (propertyName == "MiningModelID")
            {
                return MiningModelIDDefaultValue;
            }
            if (propertyName == "ProcessingGroup")
            {
                return ProcessingGroupDefaultValue;
            }
            if (propertyName == "ProcessingMode")
            {
                return ProcessingModeDefaultValue;
            }
            if (propertyName == "ProcessingPriority")
            {
                return ProcessingPriorityDefaultValue;
            }
            if (propertyName == "UnknownMember")
            {
                return UnknownMemberDefaultValue;
            }
            if (propertyName == "WriteEnabled")
            {
                return WriteEnabledDefaultValue;
            }
            if (propertyName == "Collation")
            {
                return CollationDefaultValue;
            }
            if (propertyName == "MdxMissingMemberMode")
            {
                return MdxMissingMemberModeDefaultValue;
            }
            if (propertyName == "StorageMode")
            {
                return StorageModeDefaultValue;
            }
            if (propertyName == "XsdNamespace")
            {
                return XsdNamespaceDefaultValue;
            }
            if (propertyName == "XsiNamespace")
            {
                return XsiNamespaceDefaultValue;
            }
            if (propertyName == "Ddl2Namespace")
            {
                return Ddl2NamespaceDefaultValue;
            }
            if (propertyName == "Ddl22Namespace")
            {
                return Ddl22NamespaceDefaultValue;
            }
            if (propertyName == "Ddl100100Namespace")
            {
                return Ddl100100NamespaceDefaultValue;
            }
            if (propertyName == "DwdNamespace")
            {
                return DwdNamespaceDefaultValue;
            }
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Returns the default value of a given property if one is defined
        /// </summary>
        /// <param name="propertyName">Name of the property to retrieve.</param>
        /// <returns>Property default value.</returns>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            // Unboxes with a direct cast: GetDefaultValue<int>("ProcessingPriority") gives 0,
            // asking for long throws InvalidCastException, and a value type T for a name whose
            // default is null throws NullReferenceException.
            return (T)Dimension.GetDefaultValue(propertyName);
        }
        #endregion

        #region Biml Document Emitter
    
        /// <summary>
        /// Emits a BimlFragment containing the XML Data for the current Node. This is the top-level API for pulling Xml from the Node and is called by all other external consumers.
        /// </summary>
        /// <param name="builder">Contains the contents of the Xml Data that were emitted from the current Node.</param>
        /// <param name="indentCount">Number indentations that will be added to each row of emitted data.</param>
        /// <param name="includeDefaultNamespace">Whether or not to include the default namespace in the output</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the start tag with the schema name, the attributes, and the default namespace
            // when requested, then picks a self-closing tag or a full element from
            // HasAnyBimlChildNodes.
            string schemaLocalName = this.GetSchemaLocalName();
            
            // Element Start
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            
            // Child items are always emitted with false here, so among the elements this class
            // writes only the outermost call can carry the default namespace.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }

            // HasAnyBimlChildNodes must be true whenever GetBimlChildFragment would write
            // something, or that content is lost behind a self-closing tag. Example: a fresh node
            // whose base reports no children gives one self-closing Dimension element.
            if (!this.HasAnyBimlChildNodes())
            {
                // Element End
                builder.AppendLine(" />");
                return;
            }
            else
            {
                builder.AppendLine(">");
            }

            // Children are indented one level deeper than the start and end tags.
            this.GetBimlChildFragment(builder, indentCount + 1);

            // Element End
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }
        
        /// <summary>
        /// Emits a BimlAttribuiteFragment containing the XML attribute data for the current Node.
        /// </summary>
        /// <param name="builder">Receives the contents of the Xml attribute Data that were emitted from the current Node.</param>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Base attributes come first, then one xmlns declaration per set namespace in a fixed
            // order, xsd, xsi, ddl2, ddl2_2, ddl100_100 and dwd, whatever their order in the
            // source XML; values are attribute-escaped.
            base.GetBimlAttributeFragment(builder);

            
            if (this.XsdNamespace != null)
            {
                builder.Append(@" xmlns:xsd=""{0}""", this.XsdNamespace == null ? String.Empty : this.XsdNamespace.ToString().EscapeXmlAttribute());
            }

            if (this.XsiNamespace != null)
            {
                builder.Append(@" xmlns:xsi=""{0}""", this.XsiNamespace == null ? String.Empty : this.XsiNamespace.ToString().EscapeXmlAttribute());
            }

            if (this.Ddl2Namespace != null)
            {
                builder.Append(@" xmlns:ddl2=""{0}""", this.Ddl2Namespace == null ? String.Empty : this.Ddl2Namespace.ToString().EscapeXmlAttribute());
            }

            if (this.Ddl22Namespace != null)
            {
                builder.Append(@" xmlns:ddl2_2=""{0}""", this.Ddl22Namespace == null ? String.Empty : this.Ddl22Namespace.ToString().EscapeXmlAttribute());
            }

            if (this.Ddl100100Namespace != null)
            {
                builder.Append(@" xmlns:ddl100_100=""{0}""", this.Ddl100100Namespace == null ? String.Empty : this.Ddl100100Namespace.ToString().EscapeXmlAttribute());
            }

            if (this.DwdNamespace != null)
            {
                builder.Append(@" xmlns:dwd=""{0}""", this.DwdNamespace == null ? String.Empty : this.DwdNamespace.ToString().EscapeXmlAttribute());
            }
        }
        
        /// <summary>
        /// Emits a BimlFragment containing the XML Data for all child nodes on the current Node.
        /// </summary>
        /// <param name="builder">Receives the contents of the Xml child data that were emitted from the current Node.</param>
        /// <param name="indentCount">Number indentations that will be added to each row of emitted data.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Writes base children first, then the five collections, each in a wrapper named after
            // the property, then the three child nodes, then scalar elements, so the XML element
            // order differs from the declaration order the other methods use.
            bool retValue = base.GetBimlChildFragment(builder, indentCount);
             if (this.Translations.Count > 0)
            {
                retValue = true;
                // Wrappers are written only for non-empty collections, and their items go one
                // level deeper, without the default namespace.
                builder.AppendLine(indentCount, "<Translations>");
                foreach (Translation item in this.Translations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Translations>");
            }
            if (this.Attributes.Count > 0)
            {
                retValue = true;
                builder.AppendLine(indentCount, "<Attributes>");
                foreach (Attribute item in this.Attributes)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Attributes>");
            }
            if (this.AttributeAllMemberTranslations.Count > 0)
            {
                retValue = true;
                builder.AppendLine(indentCount, "<AttributeAllMemberTranslations>");
                foreach (Translation item in this.AttributeAllMemberTranslations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</AttributeAllMemberTranslations>");
            }
            if (this.Hierarchies.Count > 0)
            {
                retValue = true;
                builder.AppendLine(indentCount, "<Hierarchies>");
                foreach (Hierarchy item in this.Hierarchies)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Hierarchies>");
            }
            if (this.DimensionPermissions.Count > 0)
            {
                retValue = true;
                builder.AppendLine(indentCount, "<DimensionPermissions>");
                foreach (DimensionPermission item in this.DimensionPermissions)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</DimensionPermissions>");
            }
            if (this.Source != null)
            {
                retValue = true;
                // Child nodes write their own element at the current indent, with no wrapper.
                this.Source.GetBimlFragment(builder, indentCount, false);
            }
            if (this.ErrorConfiguration != null)
            {
                retValue = true;
                this.ErrorConfiguration.GetBimlFragment(builder, indentCount, false);
            }
            if (this.ProactiveCaching != null)
            {
                retValue = true;
                this.ProactiveCaching.GetBimlFragment(builder, indentCount, false);
            }
            retValue = true;
            // Scalars are written only when they differ from their defaults, so a round trip drops
            // explicit defaults: a StorageMode element holding Molap is parsed but not written
            // back.
            if (this.DimensionType != Ixvatro.Biml.SsasEmitter.Model.DimensionType.Regular)
            {
                builder.AppendLine(indentCount, "<Type>{0}</Type>", this.DimensionType.ToString().EscapeXmlText());
            }
            if (this.CurrentStorageMode != Ixvatro.Biml.SsasEmitter.Model.StorageMode.Rolap)
            {
                builder.AppendLine(indentCount, "<CurrentStorageMode>{0}</CurrentStorageMode>", this.CurrentStorageMode.ToString().EscapeXmlText());
            }
            // Strings are written whenever non-null, so an empty string gives an empty element;
            // text is XML-escaped.
            if (this.UnknownMemberName != null)
            {
                builder.AppendLine(indentCount, "<UnknownMemberName>{0}</UnknownMemberName>", (this.UnknownMemberName == null ? String.Empty : this.UnknownMemberName.ToString()).EscapeXmlText());
            }
            if (this.AttributeAllMemberName != null)
            {
                builder.AppendLine(indentCount, "<AttributeAllMemberName>{0}</AttributeAllMemberName>", (this.AttributeAllMemberName == null ? String.Empty : this.AttributeAllMemberName.ToString()).EscapeXmlText());
            }
            if (this.Language != null)
            {
                builder.AppendLine(indentCount, "<Language>{0}</Language>", (this.Language == null ? String.Empty : this.Language.ToString()).EscapeXmlText());
            }
            if (this.MiningModelID != null)
            {
                builder.AppendLine(indentCount, "<MiningModelID>{0}</MiningModelID>", (this.MiningModelID == null ? String.Empty : this.MiningModelID.ToString()).EscapeXmlText());
            }
            if (this.ProcessingGroup != Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup.ByAttribute)
            {
                builder.AppendLine(indentCount, "<ProcessingGroup>{0}</ProcessingGroup>", this.ProcessingGroup.ToString().EscapeXmlText());
            }
            if (this.ProcessingMode != Ixvatro.Biml.SsasEmitter.Model.ProcessingMode.Regular)
            {
                builder.AppendLine(indentCount, "<ProcessingMode>{0}</ProcessingMode>", this.ProcessingMode.ToString().EscapeXmlText());
            }
            if (this.ProcessingPriority != 0)
            {
                // Formatted with the invariant culture before escaping, matching the JSON output.
                builder.AppendLine(indentCount, "<ProcessingPriority>{0}</ProcessingPriority>", this.ProcessingPriority.ToString(System.Globalization.CultureInfo.InvariantCulture).EscapeXmlText());
            }
            if (this.UnknownMember != Ixvatro.Biml.SsasEmitter.Model.UnknownMember.None)
            {
                builder.AppendLine(indentCount, "<UnknownMember>{0}</UnknownMember>", this.UnknownMember.ToString().EscapeXmlText());
            }
            if (this.WriteEnabled)
            {
                // Reached only when true, so this always writes true.
                builder.AppendLine(indentCount, "<WriteEnabled>{0}</WriteEnabled>", (this.WriteEnabled == false ? "false" : "true"));
            }
            if (this.Collation != null)
            {
                builder.AppendLine(indentCount, "<Collation>{0}</Collation>", (this.Collation == null ? String.Empty : this.Collation.ToString()).EscapeXmlText());
            }
            if (this.MdxMissingMemberMode != Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode.Default)
            {
                builder.AppendLine(indentCount, "<MdxMissingMemberMode>{0}</MdxMissingMemberMode>", this.MdxMissingMemberMode.ToString().EscapeXmlText());
            }
            if (this.StorageMode != Ixvatro.Biml.SsasEmitter.Model.StorageMode.Molap)
            {
                builder.AppendLine(indentCount, "<StorageMode>{0}</StorageMode>", this.StorageMode.ToString().EscapeXmlText());
            }
            return retValue;
        }
        
        /// <summary>
        /// Gets a value that represents whether there are any child nodes on the current object.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            // Returns true at the first collection, child node or non-default scalar it finds;
            // these tests mirror the conditions in GetBimlChildFragment, so a property added there
            // needs a matching test here.
            if (this.Translations.Count > 0) { return true; }
            if (this.Attributes.Count > 0) { return true; }
            if (this.AttributeAllMemberTranslations.Count > 0) { return true; }
            if (this.Hierarchies.Count > 0) { return true; }
            if (this.DimensionPermissions.Count > 0) { return true; }
            if (this.Source != null) { return true; }
            if (this.ErrorConfiguration != null) { return true; }
            if (this.DimensionType != Ixvatro.Biml.SsasEmitter.Model.DimensionType.Regular) { return true; }
            if (this.CurrentStorageMode != Ixvatro.Biml.SsasEmitter.Model.StorageMode.Rolap) { return true; }
            if (this.UnknownMemberName != null) { return true; }
            if (this.AttributeAllMemberName != null) { return true; }
            if (this.Language != null) { return true; }
            if (this.MiningModelID != null) { return true; }
            if (this.ProcessingGroup != Ixvatro.Biml.SsasEmitter.Model.ProcessingGroup.ByAttribute) { return true; }
            if (this.ProcessingMode != Ixvatro.Biml.SsasEmitter.Model.ProcessingMode.Regular) { return true; }
            if (this.ProcessingPriority != 0) { return true; }
            if (this.UnknownMember != Ixvatro.Biml.SsasEmitter.Model.UnknownMember.None) { return true; }
            if (this.WriteEnabled) { return true; }
            if (this.Collation != null) { return true; }
            if (this.MdxMissingMemberMode != Ixvatro.Biml.SsasEmitter.Model.MdxMissingMemberMode.Default) { return true; }
            if (this.StorageMode != Ixvatro.Biml.SsasEmitter.Model.StorageMode.Molap) { return true; }
            if (this.ProactiveCaching != null) { return true; }
            // With nothing of its own to write, the answer comes from the base.
            return base.HasAnyBimlChildNodes(); 
        }
        
        #endregion
    }
}
