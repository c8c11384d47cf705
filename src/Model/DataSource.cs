/*
 * Models one DataSource node: connection, security, isolation, timeout and namespace-declaration
 * values, plus an optional ImpersonationInfo child and a collection of DataSourcePermission
 * children. ParseAttribute and ParseChild fill the properties from XML through guarded setters,
 * which count each accepted assignment and raise change notifications. Validate later reads those
 * counts to report required properties that were never assigned. GetBimlFragment and GetJson write
 * the values back out, and DuplicateInto, StructureEquals and DefinedAstNodes walk the same two
 * kinds of child. The root-collection members expose DataSourcePermissions as the only collection
 * that accepts root nodes.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using NamedItem=Ixvatro.Biml.SsasEmitter.Model.NamedItem;
using Attribute=Ixvatro.Biml.SsasEmitter.Model.Attribute;
namespace Ixvatro.Biml.SsasEmitter.Model
{
    ///<summary>
    ///Represents an SQL Server Analysis Services data source.
    ///</summary>
    ///<remarks>
    ///The root element for a DataSource object is &lt;DataSource /&gt;. The &lt;ConnectionStringSecurity /&gt;, &lt;Isolation /&gt;, &lt;MaxActiveConnections /&gt; and &lt;Timeout /&gt; elements and the xsi:type attribute are required.
    ///The &lt;DataSourcePermissions /&gt; element is optional.
    ///</remarks>
    /// <dev-team-notes>
    ///Ssas 9 Biml Elements missing from Biml are: <add>"ProcessingPriority"</add><add>"ReadWriteMode"</add><add>"SafetyOptions"</add><add>"Source"</add><add>"Traces"</add>.
    ///Further details in http://msdn.microsoft.com/en-us/library/ms212402(v=sql.90).aspx.
    /// </dev-team-notes>
    ///<example><source>None</source></example>
    public class DataSource : NamedItem, IRootItem, ISymbolTableProvider, IFrameworkItem, INotifyPropertyChanged, IXObjectMappingProvider, IValidationInfo, IDataErrorInfo
    {
        /// <summary>
        /// Each scalar property keeps a backing field, a flag and a set counter. For
        /// CreatedTimestamp the flag turns true only when an assignment actually changes the value.
        /// The counter grows on every assignment that passes the read-only gate, whether or not the
        /// value is equal.
        /// </summary>
        private System.DateTime _createdTimestamp;
        private bool _isCreatedTimestampExplicitlySet;
        private int _countSetCreatedTimestamp;

        /// <summary>
        /// Same trio as CreatedTimestamp. LastSchemaUpdate is not among the properties Validate
        /// requires, so Validate never reads this counter.
        /// </summary>
        private System.DateTime _lastSchemaUpdate;
        private bool _isLastSchemaUpdateExplicitlySet;
        private int _countSetLastSchemaUpdate;

        /// <summary>
        /// ConnectionString uses the change-only flag as well. Null is allowed: it is omitted from
        /// XML and, unless includeNullValues is set, from JSON.
        /// </summary>
        private string _connectionString;
        private bool _isConnectionStringExplicitlySet;
        private int _countSetConnectionString;

        /// <summary>
        /// The required properties (ConnectionStringSecurity, Timeout, MaxActiveConnections,
        /// Isolation, DataSourceType) use a not-first-set flag instead. It makes the first
        /// event-enabled assignment raise change events even when the value equals the field's zero
        /// default. Their counters are what Validate checks.
        /// </summary>
        private DataSourceSecurity _connectionStringSecurity;
        private bool __isNotFirstSet__connectionStringSecurity;
        private int _countSetConnectionStringSecurity;

        /// <summary>
        /// ImpersonationInfo has no flag or counter. It is an owned child node, compared by
        /// reference in its setter and included in DefinedAstNodes, duplication, structural
        /// equality and both output formats.
        /// </summary>
        private ImpersonationInfo _impersonationInfo;

        private System.TimeSpan _timeout;
        private bool __isNotFirstSet__timeout;
        private int _countSetTimeout;

        /// <summary>
        /// Assigned only by InitializeAstNode during construction and never replaced, so the
        /// expression-bodied DataSourcePermissions property does not return null once the
        /// constructor has finished.
        /// </summary>
        private VulcanCollection<DataSourcePermission> _dataSourcePermissions;

        private int _maxActiveConnections;
        private bool __isNotFirstSet__maxActiveConnections;
        private int _countSetMaxActiveConnections;

        private DataSourceIsolation _isolation;
        private bool __isNotFirstSet__isolation;
        private int _countSetIsolation;

        private XsiDataSourceType _dataSourceType;
        private bool __isNotFirstSet__dataSourceType;
        private int _countSetDataSourceType;

        /// <summary>
        /// The six namespace strings hold the values of namespace-declaration attributes. Each is
        /// written as an xmlns attribute only when non-null, so leaving one at null drops it from
        /// the output.
        /// </summary>
        private string _xsdNamespace;
        private bool _isXsdNamespaceExplicitlySet;
        private int _countSetXsdNamespace;

        private string _xsiNamespace;
        private bool _isXsiNamespaceExplicitlySet;
        private int _countSetXsiNamespace;

        private string _ddl2Namespace;
        private bool _isDdl2NamespaceExplicitlySet;
        private int _countSetDdl2Namespace;

        private string _ddl22Namespace;
        private bool _isDdl22NamespaceExplicitlySet;
        private int _countSetDdl22Namespace;

        private string _ddl100100Namespace;
        private bool _isDdl100100NamespaceExplicitlySet;
        private int _countSetDdl100100Namespace;

        private string _dwdNamespace;
        private bool _isDwdNamespaceExplicitlySet;
        private int _countSetDwdNamespace;

        /// <summary>
        /// Backing field for IsInBrokenLiveBimlScript; unlike the modelled properties it has no
        /// read-only gate and no counter.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSource"/> class.
        /// </summary>
        ///<param name="parentItem">The new item's parent.</param>
        public DataSource(IFrameworkItem parentItem) : base(parentItem)
        {
            // Runs after the base constructor, so the symbol table and the permissions collection
            // do not yet exist while the base constructor executes.
            InitializeAstNode();
        }

        /// <summary>
        /// Gets the <see cref="SymbolTable"/> of the current node.
        /// </summary>
        ///<value>The <see cref="SymbolTable"/> of the current node.</value>
        public SymbolTable SymbolTable { get; private set; }

        public VulcanCollection<IFrameworkItem> Items { get; private set; }

        /// <summary>
        /// Gets or sets the build settings of the current node.
        /// </summary>
        /// <remarks>This property is potentially null, and for most use cases should not be accessed directly.</remarks>
        ///<value>The <see cref="IBuildSettings"/> of the current node as resolved from the hosting build file.</value>
        public IBuildSettings BuildSettings { get; set; }

        /// <summary>
        /// Gets or sets the DataSource <c>CreatedTimestamp</c> property.
        /// </summary>
        ///<value>A value indicating the time when the DataSource .</value>
        ///<remarks>
        ///Defaults to <c>0001-01-01T00:00Z</c>.
        ///The Timestamp is generated automatically by SSAS as the last time the DataSource was created.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"CreatedTimestamp", PropertyRole.Regular, SchemaType.Element)]
        public System.DateTime CreatedTimestamp
        {
            get
            {
                return _createdTimestamp;
            }
            set
            {
                // If the node is read-only and no override is active, the assignment is dropped
                // silently: the counter does not move and no event fires. Otherwise the counter
                // grows on every accepted assignment, so setting the value the field already holds
                // still counts as supplied.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetCreatedTimestamp++;
                    // With change events switched off, the value is stored directly and the
                    // explicit-set flag is still updated on a real change, but no notification of
                    // any kind is raised.
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_createdTimestamp != value) _isCreatedTimestampExplicitlySet = true;
                        _createdTimestamp = value;
                        return;
                    }
                    // Events fire only on a real change. Old and new values go to
                    // VulcanOnPropertyChanged first, and then the notification target, if one is
                    // attached, receives a singleton change under the same property name.
                    if (_createdTimestamp != value)
                    {
                        var oldValue = _createdTimestamp;
                        _createdTimestamp = value;
                        _isCreatedTimestampExplicitlySet = true;
                        VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>LastSchemaUpdate</c> property.
        /// </summary>
        ///<value>A value indicating the time when the Datasource schema was last updated.</value>
        ///<remarks>
        ///Defaults to <c>0001-01-01T00:00Z</c>.
        ///Timestamp is generated automatically by SSAS as the last time the structure of a DataSource has changed.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"LastSchemaUpdate", PropertyRole.Regular, SchemaType.Element)]
        public System.DateTime LastSchemaUpdate
        {
            get
            {
                return _lastSchemaUpdate;
            }
            set
            {
                // Same order as CreatedTimestamp: read-only gate, counter, quiet path when events
                // are off, otherwise notify only on a real change.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetLastSchemaUpdate++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_lastSchemaUpdate != value) _isLastSchemaUpdateExplicitlySet = true;
                        _lastSchemaUpdate = value;
                        return;
                    }
                    if (_lastSchemaUpdate != value)
                    {
                        var oldValue = _lastSchemaUpdate;
                        _lastSchemaUpdate = value;
                        _isLastSchemaUpdateExplicitlySet = true;
                        VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, _lastSchemaUpdate);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastSchemaUpdate"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>ConnectionString</c> property.
        /// </summary>
        ///<value>A value indicating a string to connect to a valid Microsoft provider that is a valid OLE DB or ADO .NET client.</value>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"ConnectionString", PropertyRole.Regular, SchemaType.Element)]
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                // Strings compare by value here. Assigning an equal but distinct string instance
                // counts as an assignment, but it raises no event and leaves the explicit-set flag
                // unchanged.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetConnectionString++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_connectionString != value) _isConnectionStringExplicitlySet = true;
                        _connectionString = value;
                        return;
                    }
                    if (_connectionString != value)
                    {
                        var oldValue = _connectionString;
                        _connectionString = value;
                        _isConnectionStringExplicitlySet = true;
                        VulcanOnPropertyChanged("ConnectionString", oldValue, _connectionString);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ConnectionString"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>ConnectionStringSecurity</c> property.
        /// </summary>
        ///<value>A value indicating the type of security to use when passing a connection string.</value>
        ///<remarks>
        ///The enum is DataSourceSecurity.Unchanged = 1 or DataSourceSecurity.SensitiveInfo = 2.
        ///Defaults to <c>DataSourceSecurity.Unchanged.</c>
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"ConnectionStringSecurity", PropertyRole.Regular, SchemaType.Element)]
        public DataSourceSecurity ConnectionStringSecurity
        {
            get
            {
                return _connectionStringSecurity;
            }
            set
            {
                // When the XML text cannot be parsed as the enum, this setter is never called. The
                // counter then stays at zero and Validate reports the property as missing.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetConnectionStringSecurity++;
                    // The quiet path stores the value without setting the not-first-set flag. The
                    // first later assignment with events enabled therefore still notifies, even if
                    // the value is unchanged.
                    if (DisableAllChangedEventInfrastructure)
                    {
                        _connectionStringSecurity = value;
                        return;
                    }
                    // The second condition forces one notification on the first event-enabled
                    // assignment. For example, assigning the enum's zero value to a fresh node
                    // still raises ConnectionStringSecurity once; repeating the same assignment
                    // afterwards raises nothing.
                    if (_connectionStringSecurity != value || !__isNotFirstSet__connectionStringSecurity)
                    {
                        __isNotFirstSet__connectionStringSecurity = true;
                        var oldValue = _connectionStringSecurity;
                        _connectionStringSecurity = value;
                        VulcanOnPropertyChanged("ConnectionStringSecurity", oldValue, _connectionStringSecurity);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ConnectionStringSecurity"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>ImpersonationInfo</c> property.
        /// </summary>
        ///<value>An <see cref="ImpersonationInfo"/> object that represents the credentials of the user Analysis Services uses when impersonating another user.</value>
        ///<remarks>None</remarks>
        [AstXNameBindingAttribute(@"ImpersonationInfo", PropertyRole.Regular, SchemaType.Element)]
        public ImpersonationInfo ImpersonationInfo
        {
            get
            {
                return _impersonationInfo;
            }
            set
            {
                // ImpersonationInfo assignments pass the same read-only gate but are not counted,
                // so Validate never reports this child as missing.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {

                    if (DisableAllChangedEventInfrastructure)
                    {
                        // The quiet path stores the child without setting its
                        // XmlMapping.PropertyName.
                        _impersonationInfo = value;
                        return;
                    }
                    // This is a reference comparison. Replacing the child with a structurally
                    // equal but different instance counts as a change and raises events.
                    if ((object)_impersonationInfo != (object)value)
                    {
                        var oldValue = _impersonationInfo;
                        _impersonationInfo = value;

                        // Tags the incoming child with the property name used for XML mapping; the
                        // replaced child is left as it was. Assigning null clears the child and
                        // still notifies.
                        if (_impersonationInfo != null)
                        {
                            _impersonationInfo.XmlMapping.PropertyName = @"ImpersonationInfo";
                        }

                        VulcanOnPropertyChanged("ImpersonationInfo", oldValue, _impersonationInfo);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ImpersonationInfo"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>Timeout</c> property.
        /// </summary>
        ///<value>Only valid when the DataSource is using OLEDB. A timespan that stands for the number of seconds that a connection can remain alive before idle.</value>
        ///<remarks>Zero (0) indicates that the connection can remain alive indefinitely.
        ///The default value is zero (0).
        ///</remarks>
        [AstXNameBindingAttribute(@"Timeout", PropertyRole.Regular, SchemaType.Element)]
        public System.TimeSpan Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Timeout is required and Validate reads this count. A zero duration assigned
                    // explicitly satisfies the check just as well as any other value.
                    _countSetTimeout++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        _timeout = value;
                        return;
                    }
                    // As with ConnectionStringSecurity, the first event-enabled assignment always
                    // notifies, even when the value equals the current one.
                    if (_timeout != value || !__isNotFirstSet__timeout)
                    {
                        __isNotFirstSet__timeout = true;
                        var oldValue = _timeout;
                        _timeout = value;
                        VulcanOnPropertyChanged("Timeout", oldValue, _timeout);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Timeout"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="DataSourcePermission"/> objects.</summary>
        ///<value>A collection that represents the permissions to read the data from the data source.</value>
        ///<remarks>
        ///This property always returns a non-null value, and cannot be null when set.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute("DataSourcePermission", PropertyRole.Regular, SchemaType.Element, true)]
        public VulcanCollection<DataSourcePermission> DataSourcePermissions => _dataSourcePermissions;

        /// <summary>
        /// Gets or sets the DataSource <c>MaxActiveConnections</c> property.
        /// </summary>
        ///<value>An identifier that species the maximum number of connections that can simultaneously connect to a data source.</value>
        ///<remarks>
        ///Zero (0) indicated the data source has no limit to its number of connections.
        ///Defaults to <c>0.</c>
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"MaxActiveConnections", PropertyRole.Regular, SchemaType.Element)]
        public int MaxActiveConnections
        {
            get
            {
                return _maxActiveConnections;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counted for Validate. Zero is accepted as a supplied value because only the
                    // count is checked, never the number itself.
                    _countSetMaxActiveConnections++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        _maxActiveConnections = value;
                        return;
                    }
                    if (_maxActiveConnections != value || !__isNotFirstSet__maxActiveConnections)
                    {
                        __isNotFirstSet__maxActiveConnections = true;
                        var oldValue = _maxActiveConnections;
                        _maxActiveConnections = value;
                        VulcanOnPropertyChanged("MaxActiveConnections", oldValue, _maxActiveConnections);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MaxActiveConnections"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>Isolation</c> property.
        /// </summary>
        ///<value>A value that specifies the locking behavior of the underlying data provider.</value>
        ///<remarks>
        ///The enum is DataSourceIsolation.ReadCommitted = 1 or DataSourceIsolation.Snapshot = 2.
        ///Defaults to DataSourceIsolation.ReadCommitted.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"Isolation", PropertyRole.Regular, SchemaType.Element)]
        public DataSourceIsolation Isolation
        {
            get
            {
                return _isolation;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Isolation follows the required-property pattern: every accepted assignment
                    // is counted, and the first event-enabled one always notifies.
                    _countSetIsolation++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        _isolation = value;
                        return;
                    }
                    if (_isolation != value || !__isNotFirstSet__isolation)
                    {
                        __isNotFirstSet__isolation = true;
                        var oldValue = _isolation;
                        _isolation = value;
                        VulcanOnPropertyChanged("Isolation", oldValue, _isolation);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Isolation"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>DataSourceType</c> property.
        /// </summary>
        ///<value>A value that determines the type of DataSource that will be generated. The enum is DataSourceType.RelationalDataSource = 1 or DataSourceType.AnalysisServicesDataSource = 2.</value>
        ///<remarks>
        ///If DataSourceType.RelationalDataSource is selected, only the elements for the Relational data sources may be used.
        ///If DataSourceType.AnalysisServicesDataSource is selected, XsdNamespace, XsiNamespace, Ddl2Namespace, Ddl22Namespace, Ddl100100Namespace and DwdNamespace elements are used.
        ///Currently DataSourceType.AnalysisServicesDataSource is unsupported in Biml.
        ///Defaults to <c>DataSourceType.RelationalDataSource</c>.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2001/XMLSchema-instance}type", PropertyRole.Regular, SchemaType.Attribute)]
        public XsiDataSourceType DataSourceType
        {
            get
            {
                return _dataSourceType;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // DataSourceType is bound to the xsi:type attribute and follows the
                    // required-property pattern. It is the only required value read from an
                    // attribute rather than from a child element.
                    _countSetDataSourceType++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        _dataSourceType = value;
                        return;
                    }
                    if (_dataSourceType != value || !__isNotFirstSet__dataSourceType)
                    {
                        __isNotFirstSet__dataSourceType = true;
                        var oldValue = _dataSourceType;
                        _dataSourceType = value;
                        VulcanOnPropertyChanged("DataSourceType", oldValue, _dataSourceType);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSourceType"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>XsdNamespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://www.w3.org/2001/XMLSchema'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}xsd", PropertyRole.Regular, SchemaType.Attribute)]
        public string XsdNamespace
        {
            get
            {
                return _xsdNamespace;
            }
            set
            {
                // The namespace strings follow the ConnectionString pattern: counted, explicit-set
                // flag raised on a real change, and no check on the content of the value.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetXsdNamespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_xsdNamespace != value) _isXsdNamespaceExplicitlySet = true;
                        _xsdNamespace = value;
                        return;
                    }
                    if (_xsdNamespace != value)
                    {
                        var oldValue = _xsdNamespace;
                        _xsdNamespace = value;
                        _isXsdNamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("XsdNamespace", oldValue, _xsdNamespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsdNamespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>XsiNamespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://www.w3.org/2001/XMLSchema-instance'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}xsi", PropertyRole.Regular, SchemaType.Attribute)]
        public string XsiNamespace
        {
            get
            {
                return _xsiNamespace;
            }
            set
            {
                // Same pattern as XsdNamespace; the value becomes the xmlns:xsi declaration when
                // written.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetXsiNamespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_xsiNamespace != value) _isXsiNamespaceExplicitlySet = true;
                        _xsiNamespace = value;
                        return;
                    }
                    if (_xsiNamespace != value)
                    {
                        var oldValue = _xsiNamespace;
                        _xsiNamespace = value;
                        _isXsiNamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("XsiNamespace", oldValue, _xsiNamespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiNamespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>Ddl2Namespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://schemas.microsoft.com/analysisservices/ddl'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}ddl2", PropertyRole.Regular, SchemaType.Attribute)]
        public string Ddl2Namespace
        {
            get
            {
                return _ddl2Namespace;
            }
            set
            {
                // Same pattern; written as the xmlns:ddl2 declaration when non-null.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDdl2Namespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_ddl2Namespace != value) _isDdl2NamespaceExplicitlySet = true;
                        _ddl2Namespace = value;
                        return;
                    }
                    if (_ddl2Namespace != value)
                    {
                        var oldValue = _ddl2Namespace;
                        _ddl2Namespace = value;
                        _isDdl2NamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("Ddl2Namespace", oldValue, _ddl2Namespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl2Namespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>Ddl22Namespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://schemas.microsoft.com/analysisservices/2007/engine/2'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}ddl2_2", PropertyRole.Regular, SchemaType.Attribute)]
        public string Ddl22Namespace
        {
            get
            {
                return _ddl22Namespace;
            }
            set
            {
                // Same pattern. The XML prefix is ddl2_2, while the property is named
                // Ddl22Namespace.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDdl22Namespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_ddl22Namespace != value) _isDdl22NamespaceExplicitlySet = true;
                        _ddl22Namespace = value;
                        return;
                    }
                    if (_ddl22Namespace != value)
                    {
                        var oldValue = _ddl22Namespace;
                        _ddl22Namespace = value;
                        _isDdl22NamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("Ddl22Namespace", oldValue, _ddl22Namespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl22Namespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>Ddl100100Namespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://schemas.microsoft.com/analysisservices/2008/engine/100/100'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}ddl100_100", PropertyRole.Regular, SchemaType.Attribute)]
        public string Ddl100100Namespace
        {
            get
            {
                return _ddl100100Namespace;
            }
            set
            {
                // Same pattern. The XML prefix is ddl100_100, while the property is named
                // Ddl100100Namespace.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDdl100100Namespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_ddl100100Namespace != value) _isDdl100100NamespaceExplicitlySet = true;
                        _ddl100100Namespace = value;
                        return;
                    }
                    if (_ddl100100Namespace != value)
                    {
                        var oldValue = _ddl100100Namespace;
                        _ddl100100Namespace = value;
                        _isDdl100100NamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("Ddl100100Namespace", oldValue, _ddl100100Namespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ddl100100Namespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataSource <c>DwdNamespace</c> property.
        /// </summary>
        ///<value>The default value according to the SSAS Schema is 'http://schemas.microsoft.com/DataWarehouse/Designer/1.0'.</value>
        ///<remarks>
        ///The company may change this value if necessary to meet data definition standards or internal conventions.
        ///</remarks>
        ///<example><source>None</source></example>
        [AstXNameBindingAttribute(@"{http://www.w3.org/2000/xmlns/}dwd", PropertyRole.Regular, SchemaType.Attribute)]
        public string DwdNamespace
        {
            get
            {
                return _dwdNamespace;
            }
            set
            {
                // Same pattern; written as the xmlns:dwd declaration when non-null.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetDwdNamespace++;
                    if (DisableAllChangedEventInfrastructure)
                    {
                        if (_dwdNamespace != value) _isDwdNamespaceExplicitlySet = true;
                        _dwdNamespace = value;
                        return;
                    }
                    if (_dwdNamespace != value)
                    {
                        var oldValue = _dwdNamespace;
                        _dwdNamespace = value;
                        _isDwdNamespaceExplicitlySet = true;
                        VulcanOnPropertyChanged("DwdNamespace", oldValue, _dwdNamespace);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DwdNamespace"));
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the exact, case-sensitive property name and reads through the public
        /// getters, so value types come back boxed. For example, "Timeout" returns a boxed
        /// TimeSpan, while "timeout" matches nothing here and goes to the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == @"CreatedTimestamp")
            {
                return CreatedTimestamp;
            }
            if (propertyName == @"LastSchemaUpdate")
            {
                return LastSchemaUpdate;
            }
            if (propertyName == @"ConnectionString")
            {
                return ConnectionString;
            }
            if (propertyName == @"ConnectionStringSecurity")
            {
                return ConnectionStringSecurity;
            }
            if (propertyName == @"ImpersonationInfo")
            {
                return ImpersonationInfo;
            }
            if (propertyName == @"Timeout")
            {
                return Timeout;
            }
            if (propertyName == @"DataSourcePermissions")
            {
                return DataSourcePermissions;
            }
            if (propertyName == @"MaxActiveConnections")
            {
                return MaxActiveConnections;
            }
            if (propertyName == @"Isolation")
            {
                return Isolation;
            }
            if (propertyName == @"DataSourceType")
            {
                return DataSourceType;
            }
            if (propertyName == @"XsdNamespace")
            {
                return XsdNamespace;
            }
            if (propertyName == @"XsiNamespace")
            {
                return XsiNamespace;
            }
            if (propertyName == @"Ddl2Namespace")
            {
                return Ddl2Namespace;
            }
            if (propertyName == @"Ddl22Namespace")
            {
                return Ddl22Namespace;
            }
            if (propertyName == @"Ddl100100Namespace")
            {
                return Ddl100100Namespace;
            }
            if (propertyName == @"DwdNamespace")
            {
                return DwdNamespace;
            }
            // Any name not matched above, including inherited property names, is resolved by the
            // base implementation.
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Collection changes named DataSourcePermissions go to the local handler first; the base
        /// then processes every collection change, whatever its name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if (propertyName == @"DataSourcePermissions")
            {
                _dataSourcePermissions_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Keeps the symbol definitions of permission children in step with collection membership,
        /// then forwards the change. Each old or new item is cast to IReferenceableItem in the
        /// foreach, so an item that does not implement it throws InvalidCastException.
        /// </summary>
        private void _dataSourcePermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace is handled by both branches: old items are undefined first, then new items
            // are defined. Reset and Move match neither branch, so only the notifications at the
            // end run.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem removedItem in e.OldItems)
                {
                    removedItem.Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Each added item is tagged with the collection's property name before its symbol
                // is defined.
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    ((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = @"DataSourcePermissions";
                    newItem.DefineSymbol();
                }
            }

            // Notifications are raised after the symbol updates, so listeners see the children
            // already defined or undefined.
            VulcanOnCollectionPropertyChanged(@"DataSourcePermissions", e);
            if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, @"DataSourcePermissions", e);
        }

        /// <summary>
        /// Copying, merging and incremental XML emission are not supported for this node type; this
        /// override and the three that follow always throw NotImplementedException.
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
        public override void EmitXmlForProperty(string propertyName, Int32 index)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        /// <summary>
        /// Creates the symbol table owned by this node and the permissions collection with this
        /// node as its parent. The PropertyName given here is the same string that
        /// NotifyCollectionPropertyChanged tests for.
        /// </summary>
        private void InitializeAstNode()
        {
            SymbolTable = new SymbolTable(this);
            _dataSourcePermissions = new VulcanCollection<DataSourcePermission> {ParentItem = this, PropertyName = @"DataSourcePermissions"};
        }

        /// <summary>
        /// When the value changes, the framework event is raised under this property's own name,
        /// but the notification target receives a TemplateIcon16 change. No read-only gate applies
        /// to this setter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsInBrokenLiveBimlScript
        {
            get
            {
                return _isInBrokenLiveBimlScript;
            }
            set
            {
                if (_isInBrokenLiveBimlScript != value)
                {
                    var oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                }
            }
        }

        /// <summary>
        /// Runs the base checks first, then reports one error for each required property whose
        /// setter never accepted an assignment. The test is on the count, not the value. A node
        /// parsed from &lt;Timeout&gt;PT0S&lt;/Timeout&gt; passes, but one whose Isolation text
        /// failed to parse is reported, because the failed parse never reached the setter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            if (_countSetConnectionStringSecurity < 1)
            {
                validationReporter.Report(this, @"ConnectionStringSecurity", Severity.Error, ValidationCode.RequiredPropertyMissing, @"Required property 'ConnectionStringSecurity' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'ConnectionStringSecurity'.");
            }
            if (_countSetTimeout < 1)
            {
                validationReporter.Report(this, @"Timeout", Severity.Error, ValidationCode.RequiredPropertyMissing, @"Required property 'Timeout' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'Timeout'.");
            }
            if (_countSetMaxActiveConnections < 1)
            {
                validationReporter.Report(this, @"MaxActiveConnections", Severity.Error, ValidationCode.RequiredPropertyMissing, @"Required property 'MaxActiveConnections' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'MaxActiveConnections'.");
            }
            if (_countSetIsolation < 1)
            {
                validationReporter.Report(this, @"Isolation", Severity.Error, ValidationCode.RequiredPropertyMissing, @"Required property 'Isolation' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'Isolation'.");
            }
            if (_countSetDataSourceType < 1)
            {
                validationReporter.Report(this, @"DataSourceType", Severity.Error, ValidationCode.RequiredPropertyMissing, @"Required property 'DataSourceType' was not supplied for '" + ItemLabel + @"'.", @"Supply a value for 'DataSourceType'.");
            }
        }

        /// <summary>
        /// Builds a new collection on each call: base-defined nodes first, then the
        /// ImpersonationInfo child if present, then each permission in collection order.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var ret = new VulcanCollection<IFrameworkItem>();
            ret.AddRange(base.DefinedAstNodes());
            if (_impersonationInfo != null)
            {
                ret.Add(_impersonationInfo);
            }
            // The field tested here is set during construction by InitializeAstNode, so in
            // practice the loop always runs over the collection.
            if (_dataSourcePermissions != null) foreach (var item in _dataSourcePermissions)
            {
                ret.Add(item);
            }
            return ret;
        }

        /// <summary>
        /// Chooses the XML element name. It is DataSource when the node has no parent, has no
        /// mapping property name, or sits in a DataSources collection; any other placement defers
        /// to the base. GetBimlFragment uses the result for both the start and end tags.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (ParentItem == null || XmlMapping.PropertyName == null)
            {
                return @"DataSource";
            }
            if (XmlMapping.PropertyName == @"DataSources" || XmlMapping.PropertyName == null)
            {
                return @"DataSource";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// The node's own ScopeBoundary is its only binding scope boundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>{ScopeBoundary};
        }

        /// <summary>
        /// Every Duplicate overload ends in Duplicate(parentItem, duplicateMapping). The forms
        /// without a parent reuse the current ParentItem, and the forms without a mapping start
        /// from an empty dictionary.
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

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// The symbol table fills duplicateMapping with source-to-copy entries. The indexer then
        /// requires an entry for this node and throws KeyNotFoundException if none was added. The
        /// mapped copy is populated by DuplicateInto and returned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Copies base state first, then checks that the target is a DataSource or a subclass. A
        /// null or foreign target throws ArgumentException only after the base copy has run. Values
        /// go through the target's public setters, so the target's counters rise and its Validate
        /// sees every required property as supplied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(DataSource).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");
            var castedNode = (DataSource)targetItem;
            castedNode.CreatedTimestamp = CreatedTimestamp;
            castedNode.LastSchemaUpdate = LastSchemaUpdate;
            castedNode.ConnectionString = ConnectionString;
            castedNode.ConnectionStringSecurity = ConnectionStringSecurity;
            // There are three cases for the child. A null child is copied as null. A child present
            // in the mapping is replaced by its mapped copy, which is then filled recursively. An
            // unmapped child is shared by reference between source and target.
            if (ImpersonationInfo == null)
            {
                castedNode.ImpersonationInfo = null;
            }
            else if (duplicateMapping.ContainsKey(ImpersonationInfo))
            {
                castedNode.ImpersonationInfo = (ImpersonationInfo)duplicateMapping[ImpersonationInfo];
                ImpersonationInfo.DuplicateInto(duplicateMapping[ImpersonationInfo], duplicateMapping);
            }
            else
            {
                castedNode.ImpersonationInfo = ImpersonationInfo;
            }
            castedNode.Timeout = Timeout;
            // Every permission must already have a mapped copy, or the indexer throws
            // KeyNotFoundException. The copy is added to the target collection before its own
            // values are copied, so collection handlers see it before DuplicateInto fills it.
            foreach (var item in DataSourcePermissions)
            {
                var duplicatedItem = duplicateMapping[item];
                castedNode.DataSourcePermissions.Add((DataSourcePermission)duplicatedItem);
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            castedNode.MaxActiveConnections = MaxActiveConnections;
            castedNode.Isolation = Isolation;
            castedNode.DataSourceType = DataSourceType;
            castedNode.XsdNamespace = XsdNamespace;
            castedNode.XsiNamespace = XsiNamespace;
            castedNode.Ddl2Namespace = Ddl2Namespace;
            castedNode.Ddl22Namespace = Ddl22Namespace;
            castedNode.Ddl100100Namespace = Ddl100100Namespace;
            castedNode.DwdNamespace = DwdNamespace;
        }

        /// <summary>
        /// Creates an empty DataSource under the given parent that carries only the XML mapping
        /// property and element names. No property values or children are copied; that is left to
        /// DuplicateInto.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new DataSource(parentItem) {XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName}};
        }

        /// <summary>
        /// Appends this node's JSON members after the base members. includeLeadingComma carries the
        /// comma state across calls: each member written sets it true, so the next member gets a
        /// leading comma. Value-type members are skipped when equal to default(T) unless
        /// includeDefaultValues is set; string members are skipped when null unless
        /// includeNullValues is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Dates use the sortable "s" pattern with the invariant culture, giving
            // yyyy-MM-ddTHH:mm:ss with no time-zone part; the result is then JSON-escaped and
            // quoted.
            if (CreatedTimestamp != default(System.DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"createdTimestamp" : @"CreatedTimestamp", @"""" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (LastSchemaUpdate != default(System.DateTime) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"lastSchemaUpdate" : @"LastSchemaUpdate", @"""" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (ConnectionString != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"connectionString" : @"ConnectionString", ConnectionString == null ? @"null" : @"""" + ConnectionString.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            // Enums are compared with default(T), the enum's zero value, not with the
            // ...DefaultValue properties below. They are written as the quoted name returned by
            // ToString.
            if (ConnectionStringSecurity != default(DataSourceSecurity) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"connectionStringSecurity" : @"ConnectionStringSecurity", @"""" + ConnectionStringSecurity.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            // A null child is written as an explicit null only when includeNullValues is set;
            // otherwise the member is omitted entirely.
            if (ImpersonationInfo == null)
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "impersonationInfo" : "ImpersonationInfo");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // The doubled brace in the format string emits a single opening brace. The nested
                // object gets its own comma flag set to false, so the child's first member has no
                // leading comma. AppendLine after the closing brace inserts a newline into the
                // output.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "impersonationInfo" : "ImpersonationInfo");
                var builderCopy = false;
                ImpersonationInfo.GetJson(builder, ref builderCopy, includeGuid,  includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(@" } ");
                includeLeadingComma = true;
            }
            if (Timeout != default(System.TimeSpan) || includeDefaultValues)
            {
                // TimeSpan is written through XmlConvert as an ISO 8601 duration string; for
                // example, 90 seconds becomes "PT1M30S".
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"timeout" : @"Timeout", @"""" + System.Xml.XmlConvert.ToString(Timeout) + @"""");
                includeLeadingComma = true;
            }
            // The array is written when it is non-empty or when includeEmptyCollections is set,
            // and JsonEmitter.ProcessJsonPropertyList formats the items. The comma flag is set
            // before the items because the array member itself has already been written.
            if (includeEmptyCollections || DataSourcePermissions.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"dataSourcePermissions" : @"DataSourcePermissions");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DataSourcePermissions);
                builder.AppendLine(@"]");
            }
            if (MaxActiveConnections != default(System.Int32) || includeDefaultValues)
            {
                // This is the only unquoted member. MaxActiveConnections 10 with camelCaseNames,
                // after an earlier member, becomes ,"maxActiveConnections": 10.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"maxActiveConnections" : @"MaxActiveConnections", MaxActiveConnections.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            if (Isolation != default(DataSourceIsolation) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"isolation" : @"Isolation", @"""" + Isolation.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (DataSourceType != default(XsiDataSourceType) || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"dataSourceType" : @"DataSourceType", @"""" + DataSourceType.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            // The namespace strings follow the same null rule as ConnectionString. A null value
            // with includeNullValues writes the bare literal null, not a quoted string.
            if (XsdNamespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"xsdNamespace" : @"XsdNamespace", XsdNamespace == null ? @"null" : @"""" + XsdNamespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (XsiNamespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"xsiNamespace" : @"XsiNamespace", XsiNamespace == null ? @"null" : @"""" + XsiNamespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (Ddl2Namespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"ddl2Namespace" : @"Ddl2Namespace", Ddl2Namespace == null ? @"null" : @"""" + Ddl2Namespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (Ddl22Namespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"ddl22Namespace" : @"Ddl22Namespace", Ddl22Namespace == null ? @"null" : @"""" + Ddl22Namespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (Ddl100100Namespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"ddl100100Namespace" : @"Ddl100100Namespace", Ddl100100Namespace == null ? @"null" : @"""" + Ddl100100Namespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
            if (DwdNamespace != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"dwdNamespace" : @"DwdNamespace", DwdNamespace == null ? @"null" : @"""" + DwdNamespace.ToString().JsonEscape() + @"""");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Maps a slash-separated parse path to the type or property it names. The path must be
        /// exactly Biml or start with Biml/; any other path returns null, and a null input throws
        /// NullReferenceException from StartsWith. For example, Biml/Timeout is stripped to Timeout
        /// and yields the Timeout PropertyInfo.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            if (input.StartsWith(@"Biml/", StringComparison.Ordinal))
            {
                // Five characters is the length of the Biml/ prefix, so the remainder starts at
                // the first segment after it.
                input = input.Substring(5);
            }
            else if (input == @"Biml")
            {
                return typeof(DataSource);
            }
            else
            {
                return null;
            }
            // A slash in the remainder means a child path. The first segment selects
            // ImpersonationInfo or DataSourcePermissions, and the rest of the path is delegated.
            var i = input.IndexOf(@"/", StringComparison.Ordinal);
            if (i < 0)
            {
                if (input == @"CreatedTimestamp")
                {
                    return typeof(DataSource).GetProperty(@"CreatedTimestamp");
                }
                if (input == @"LastSchemaUpdate")
                {
                    return typeof(DataSource).GetProperty(@"LastSchemaUpdate");
                }
                if (input == @"ConnectionString")
                {
                    return typeof(DataSource).GetProperty(@"ConnectionString");
                }
                if (input == @"ConnectionStringSecurity")
                {
                    return typeof(DataSource).GetProperty(@"ConnectionStringSecurity");
                }
                if (input == @"ImpersonationInfo")
                {
                    return typeof(DataSource).GetProperty(@"ImpersonationInfo");
                }
                if (input == @"Timeout")
                {
                    return typeof(DataSource).GetProperty(@"Timeout");
                }
                if (input == @"DataSourcePermissions")
                {
                    return typeof(DataSource).GetProperty(@"DataSourcePermissions");
                }
                if (input == @"MaxActiveConnections")
                {
                    return typeof(DataSource).GetProperty(@"MaxActiveConnections");
                }
                if (input == @"Isolation")
                {
                    return typeof(DataSource).GetProperty(@"Isolation");
                }
                if (input == @"DataSourceType")
                {
                    return typeof(DataSource).GetProperty(@"DataSourceType");
                }
                if (input == @"XsdNamespace")
                {
                    return typeof(DataSource).GetProperty(@"XsdNamespace");
                }
                if (input == @"XsiNamespace")
                {
                    return typeof(DataSource).GetProperty(@"XsiNamespace");
                }
                if (input == @"Ddl2Namespace")
                {
                    return typeof(DataSource).GetProperty(@"Ddl2Namespace");
                }
                if (input == @"Ddl22Namespace")
                {
                    return typeof(DataSource).GetProperty(@"Ddl22Namespace");
                }
                if (input == @"Ddl100100Namespace")
                {
                    return typeof(DataSource).GetProperty(@"Ddl100100Namespace");
                }
                if (input == @"DwdNamespace")
                {
                    return typeof(DataSource).GetProperty(@"DwdNamespace");
                }
            }
            else
            {
                var rootPath = input.Substring(0, i);
                var remainingPath = input.Substring(i + 1);
                if (rootPath == @"ImpersonationInfo")
                {
                    return ImpersonationInfo.GetReflectionInfoFromXmlParsePath(remainingPath);
                }
                // Permission paths need an extra item segment.
                // Biml/DataSourcePermissions/DataSourcePermission/Name is stripped to
                // DataSourcePermission/Name, the item name matches, and Name is passed to
                // DataSourcePermission. DataSourcePermissions/DataSourcePermission on its own
                // returns the item type.
                if (rootPath == @"DataSourcePermissions")
                {
                    i = remainingPath.IndexOf(@"/", StringComparison.Ordinal);
                    if (i < 0)
                    {
                        if (remainingPath == @"DataSourcePermission")
                        {
                            return typeof(DataSourcePermission);
                        }
                    }
                    else
                    {
                        rootPath = remainingPath.Substring(0, i);
                        remainingPath = remainingPath.Substring(i + 1);
                        if (rootPath == @"DataSourcePermission")
                        {
                            return DataSourcePermission.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                    }
                }
            }
            // Unmatched single segments and unmatched child paths fall back to NamedItem, with the
            // Biml/ prefix already removed.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// A DataSource can only be placed under the DataSources property of Database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>
            {
                typeof(Database).GetProperty(@"DataSources")
            };
        }

        /// <summary>
        /// Any argument that is not a DataSource, including null, is never structurally equal.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            var item = value as DataSource;
            return item != null && StructureEquals(item);
        }

        /// <summary>
        /// Compares base state first, then each property in declaration order, and returns false at
        /// the first difference. Children count as equal when they are the same reference or
        /// structurally equal. A null child here against a non-null child on the other node makes
        /// the nodes unequal.
        /// </summary>
        private bool StructureEquals(DataSource value)
        {
            if (!base.StructureEquals(value)) return false;
            if (CreatedTimestamp != value.CreatedTimestamp) return false;
            if (LastSchemaUpdate != value.LastSchemaUpdate) return false;
            if (ConnectionString != value.ConnectionString) return false;
            if (ConnectionStringSecurity != value.ConnectionStringSecurity) return false;
            if ((object)ImpersonationInfo != (object)value.ImpersonationInfo)
                if (ImpersonationInfo == null || !ImpersonationInfo.StructureEquals(value.ImpersonationInfo)) return false;
            if (Timeout != value.Timeout) return false;
            // Permissions are compared position by position, so the same items in a different
            // order make the nodes unequal.
            if (DataSourcePermissions.Count != value.DataSourcePermissions.Count) return false;
            for (var i = 0; i < DataSourcePermissions.Count; i++)
                if ((object)DataSourcePermissions[i] != (object)value.DataSourcePermissions[i])
                    if (DataSourcePermissions[i] == null || !DataSourcePermissions[i].StructureEquals(value.DataSourcePermissions[i])) return false;
            if (MaxActiveConnections != value.MaxActiveConnections) return false;
            if (Isolation != value.Isolation) return false;
            if (DataSourceType != value.DataSourceType) return false;
            if (XsdNamespace != value.XsdNamespace) return false;
            if (XsiNamespace != value.XsiNamespace) return false;
            if (Ddl2Namespace != value.Ddl2Namespace) return false;
            if (Ddl22Namespace != value.Ddl22Namespace) return false;
            if (Ddl100100Namespace != value.Ddl100100Namespace) return false;
            if (DwdNamespace != value.DwdNamespace) return false;
            return true;
        }

        /// <summary>
        /// The static and instance friendly names both return DataSource.
        /// </summary>
        public new static string FriendlyTypeNameStatic => @"DataSource";

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName => FriendlyTypeNameStatic;

        /// <summary>
        /// Builds a new list of referenced-item tuples: first from the base, then from the
        /// ImpersonationInfo child if present, then from each permission.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var ret = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            ret.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (ImpersonationInfo != null)
            {
                ret.AddRange(ImpersonationInfo.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var item in DataSourcePermissions)
            {
                ret.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return ret;
        }

        /// <summary>
        /// No tier-filtering type applies to this root item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Type TierFilteredRootItemType => null;

        /// <summary>
        /// DataSourcePermission is the only kind of item this node accepts as a root node. Any
        /// other item is ignored without error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void AddRootNode(IFrameworkItem frameworkItem)
        {
            var dataSourcePermission = frameworkItem as DataSourcePermission;
            if (dataSourcePermission != null)
                DataSourcePermissions.Add(dataSourcePermission);
        }

        /// <summary>
        /// Returns false for non-permission items and for permissions that are not in the
        /// collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool RemoveRootNode(IFrameworkItem frameworkItem)
        {
            var dataSourcePermission = frameworkItem as DataSourcePermission;
            return dataSourcePermission != null && DataSourcePermissions.Remove(dataSourcePermission);
        }

        /// <summary>
        /// This is a reference check: only the instance returned by DataSourcePermissions counts as
        /// the root collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollection(object collection)
        {
            return collection == DataSourcePermissions;
        }

        /// <summary>
        /// Accepts DataSourcePermission and any subclass of it, whereas GetRootCollectionName(Type)
        /// below matches only the exact type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsRootCollectionObjectType(Type type)
        {
            return typeof(DataSourcePermission).IsAssignableFrom(type);
        }

        /// <summary>
        /// An item counts as a root collection object exactly when GetRootCollectionName finds a
        /// name for it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
        {
            return GetRootCollectionName(frameworkItem) != null;
        }

        /// <summary>
        /// The is test here also accepts subclasses of DataSourcePermission.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(IFrameworkItem frameworkItem)
        {
            if (frameworkItem is DataSourcePermission)
                return @"DataSourcePermissions";
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string GetRootCollectionName(Type type)
        {
            if (type == typeof(DataSourcePermission))
                return @"DataSourcePermissions";
            return null;
        }

        /// <summary>
        /// Both names must match exactly and case-sensitively; any other pair returns null.
        /// </summary>
        public Type GetRootItemType(string collectionName, string elementName)
        {
            if (collectionName == @"DataSourcePermissions" && elementName == @"DataSourcePermission")
                return typeof(DataSourcePermission);
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string RootItemXsdName => @"DataSource";

        /// <summary>
        /// Looks the short name up in the shared mapping and returns the full type name, or the
        /// input unchanged when it is absent. MiningModelPermission resolves to the full
        /// DataMiningPermission name, while an unknown name such as Foo comes back as Foo. The
        /// lookup is case-sensitive, and a null key throws ArgumentNullException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static string ResolveFriendlyTypeName(string friendlyTypeName)
        {
            string resolvedName;
            return _friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out resolvedName) ? resolvedName : friendlyTypeName;
         }

        /// <summary>
        /// Returns the static dictionary itself, not a copy, so any change a caller makes affects
        /// every later ResolveFriendlyTypeName call.
        /// </summary>
        public new static Dictionary<string, string> GetFriendlyTypeNames()
        {
            return _friendlyTypeNameMapping;
        }

        /// <summary>
        /// Parses only when the context is bound to this very instance; a context for any other
        /// item makes the call a no-op.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Parse(ParserContext context)
        {
            if ((object)context.FrameworkItem != (object)this)
            {
                return;
            }
            Parse(context.XElement, context);
        }

        /// <summary>
        /// Handles the xsi:type attribute and the six namespace-declaration attributes by exact
        /// expanded name. Each matched attribute is annotated with this node and the property name.
        /// Unmatched attributes go to the base.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if (attribute.Name == @"{http://www.w3.org/2001/XMLSchema-instance}type")
            {
                try
                {
                    // Enum.Parse ignores case here, so relationaldatasource is accepted. An
                    // unknown name throws and the exception is swallowed, which leaves
                    // DataSourceType unassigned so that Validate reports it.
                    DataSourceType = (XsiDataSourceType)Enum.Parse(typeof(XsiDataSourceType), attribute.Value, true);
                }
                catch (Exception)
                {
                }
                // The annotations are attached even when the parse failed, so the attribute is
                // still marked as belonging to DataSourceType.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"DataSourceType");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}ddl100_100")
            {
                Ddl100100Namespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"Ddl100100Namespace");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}ddl2_2")
            {
                Ddl22Namespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"Ddl22Namespace");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}ddl2")
            {
                Ddl2Namespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"Ddl2Namespace");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}dwd")
            {
                DwdNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"DwdNamespace");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}xsd")
            {
                XsdNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"XsdNamespace");
                return;
            }
            if (attribute.Name == @"{http://www.w3.org/2000/xmlns/}xsi")
            {
                XsiNamespace = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"XsiNamespace");
                return;
            }
            base.ParseAttribute(attribute, context);
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Child elements are matched in the language's default XML namespace. An element with
            // the right local name but a different namespace is passed to the base.
            var defaultNamespace = context.LanguageSettings.DefaultXmlNamespace;
            if (child.Name == XName.Get(@"ConnectionString", defaultNamespace))
            {
                // XElement.Value concatenates all descendant text, so any markup inside the
                // element is reduced to its text.
                ConnectionString = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation(@"ConnectionString");
                return;
            }
            if (child.Name == XName.Get(@"ConnectionStringSecurity", defaultNamespace))
            {
                // A failed parse is swallowed. The annotations are still attached, so the element
                // is marked as belonging to this property even though the property was never
                // assigned.
                try
                {
                    ConnectionStringSecurity = (DataSourceSecurity)Enum.Parse(typeof(DataSourceSecurity), child.Value, true);
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"ConnectionStringSecurity");
                return;
            }
            if (child.Name == XName.Get(@"CreatedTimestamp", defaultNamespace))
            {
                System.DateTime createdTimestamp;
                // DateTime.TryParse uses the current culture, so the same text can parse
                // differently on another machine. Text it cannot read leaves CreatedTimestamp
                // unassigned.
                if (System.DateTime.TryParse(child.Value, out createdTimestamp))
                {
                    CreatedTimestamp = createdTimestamp;
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"CreatedTimestamp");
                return;
            }
            // Each DataSourcePermission element becomes a child, parsed with its own sub-context
            // and added after parsing. The index counts only matching elements: for elements A,
            // other, B the permissions get indices 0 and 1. Other element names are skipped
            // silently, and the wrapper element itself is not annotated. A second wrapper appends
            // more items and restarts the index at 0.
            if (child.Name == XName.Get(@"DataSourcePermissions", defaultNamespace))
            {
                var index = 0;
                foreach (var permissionElement in child.Elements())
                {
                    if (permissionElement.Name == XName.Get(@"DataSourcePermission", defaultNamespace))
                    {
                        // Before ParseInto runs, the new child receives the file, its mapping
                        // index and property name, and the change-tracking mode from the context.
                        var dataSourcePermission = new DataSourcePermission(this);
                        dataSourcePermission.BimlFile = context.BimlFile;
                        dataSourcePermission.XmlMapping.Index = index++;
                        dataSourcePermission.XmlMapping.PropertyName = @"DataSourcePermissions";
                        dataSourcePermission.XmlMapping.FlowFile = context.BimlFile;
                        dataSourcePermission.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(permissionElement, dataSourcePermission);
                        dataSourcePermission.ParseInto(subContext);
                        DataSourcePermissions.Add(dataSourcePermission);
                    }
                }
                return;
            }
            // Builds and parses a fresh ImpersonationInfo, then assigns it through the setter. A
            // repeated element replaces the previous child, and this element is not annotated.
            if (child.Name == XName.Get(@"ImpersonationInfo", defaultNamespace))
            {
                var impersonationInfo = new ImpersonationInfo(this);
                impersonationInfo.BimlFile = context.BimlFile;
                impersonationInfo.XmlMapping.PropertyName = @"ImpersonationInfo";
                impersonationInfo.XmlMapping.FlowFile = context.BimlFile;
                impersonationInfo.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                var subContext = context.CreateSubContext(child, impersonationInfo);
                impersonationInfo.ParseInto(subContext);
                ImpersonationInfo = impersonationInfo;
                return;
            }
            if (child.Name == XName.Get(@"Isolation", defaultNamespace))
            {
                try
                {
                    Isolation = (DataSourceIsolation)Enum.Parse(typeof(DataSourceIsolation), child.Value, true);
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"Isolation");
                return;
            }
            if (child.Name == XName.Get(@"LastSchemaUpdate", defaultNamespace))
            {
                System.DateTime lastSchemaUpdate;
                if (System.DateTime.TryParse(child.Value, out lastSchemaUpdate))
                {
                    LastSchemaUpdate = lastSchemaUpdate;
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"LastSchemaUpdate");
                return;
            }
            if (child.Name == XName.Get(@"MaxActiveConnections", defaultNamespace))
            {
                int maxActiveConnections;
                // Non-numeric or out-of-range text fails TryParse, the setter is not called, and
                // Validate later reports MaxActiveConnections as missing.
                if (int.TryParse(child.Value, out maxActiveConnections))
                {
                    MaxActiveConnections = maxActiveConnections;
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"MaxActiveConnections");
                return;
            }
            if (child.Name == XName.Get(@"Timeout", defaultNamespace))
            {
                try
                {
                    // XmlConvert.ToTimeSpan expects an ISO 8601 duration such as PT30S. Plain 30
                    // throws FormatException, which is swallowed, so Timeout stays unassigned and
                    // Validate reports it.
                    Timeout = XmlConvert.ToTimeSpan(child.Value);
                }
                catch (Exception)
                {
                }
                child.AddAnnotation(this);
                child.AddAnnotation(@"Timeout");
                return;
            }
            // Elements not handled here go to the base parser.
            base.ParseChild(child, context);
        }

        /// <summary>
        /// Per-property static defaults, returned by GetDefaultValue. Nothing in this class assigns
        /// them to the backing fields, which start at their type's zero value.
        /// </summary>
        public static System.DateTime CreatedTimestampDefaultValue => default(System.DateTime);

        public static System.DateTime LastSchemaUpdateDefaultValue => default(System.DateTime);

        public static string ConnectionStringDefaultValue => null;

        public static DataSourceSecurity ConnectionStringSecurityDefaultValue => DataSourceSecurity.Unchanged;

        public static System.TimeSpan TimeoutDefaultValue => default(System.TimeSpan);

        public static int MaxActiveConnectionsDefaultValue => 0;

        public static DataSourceIsolation IsolationDefaultValue => DataSourceIsolation.ReadCommitted;

        public static XsiDataSourceType DataSourceTypeDefaultValue => XsiDataSourceType.RelationalDataSource;

        public static string XsdNamespaceDefaultValue => null;

        public static string XsiNamespaceDefaultValue => null;

        public static string Ddl2NamespaceDefaultValue => null;

        public static string Ddl22NamespaceDefaultValue => null;

        public static string Ddl100100NamespaceDefaultValue => null;

        public static string DwdNamespaceDefaultValue => null;

        /// <summary>
        /// Looks up a default by exact property name. ImpersonationInfo and DataSourcePermissions
        /// are not listed and, like inherited names, fall through to NamedItem.
        /// </summary>
        public new static object GetDefaultValue(string propertyName)
        {
            if (propertyName == @"CreatedTimestamp")
            {
                return CreatedTimestampDefaultValue;
            }
            if (propertyName == @"LastSchemaUpdate")
            {
                return LastSchemaUpdateDefaultValue;
            }
            if (propertyName == @"ConnectionString")
            {
                return ConnectionStringDefaultValue;
            }
            if (propertyName == @"ConnectionStringSecurity")
            {
                return ConnectionStringSecurityDefaultValue;
            }
            if (propertyName == @"Timeout")
            {
                return TimeoutDefaultValue;
            }
            if (propertyName == @"MaxActiveConnections")
            {
                return MaxActiveConnectionsDefaultValue;
            }
            if (propertyName == @"Isolation")
            {
                return IsolationDefaultValue;
            }
            if (propertyName == @"DataSourceType")
            {
                return DataSourceTypeDefaultValue;
            }
            if (propertyName == @"XsdNamespace")
            {
                return XsdNamespaceDefaultValue;
            }
            if (propertyName == @"XsiNamespace")
            {
                return XsiNamespaceDefaultValue;
            }
            if (propertyName == @"Ddl2Namespace")
            {
                return Ddl2NamespaceDefaultValue;
            }
            if (propertyName == @"Ddl22Namespace")
            {
                return Ddl22NamespaceDefaultValue;
            }
            if (propertyName == @"Ddl100100Namespace")
            {
                return Ddl100100NamespaceDefaultValue;
            }
            if (propertyName == @"DwdNamespace")
            {
                return DwdNamespaceDefaultValue;
            }
            return NamedItem.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Casts the boxed result to T. A mismatched T throws InvalidCastException, and a null
        /// default with a value-type T throws NullReferenceException.
        /// </summary>
        public new static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Writes the start tag, this node's attributes, the default namespace declaration when
        /// requested, then the child elements one indent deeper, and finally the end tag. Because
        /// HasAnyBimlChildNodes always returns true, the self-closing branch below is never taken.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var localName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", localName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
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

        /// <summary>
        /// xsi:type is always written from the enum name. Each namespace declaration appears only
        /// when its string is non-null, and every value is attribute-escaped.
        /// </summary>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            builder.Append(@" xsi:type=""{0}""", UnencodedXml.EscapeXmlAttribute(DataSourceType.ToString()));
            if (XsdNamespace != null)
            {
                builder.Append(@" xmlns:xsd=""{0}""", UnencodedXml.EscapeXmlAttribute(XsdNamespace));
            }
            if (XsiNamespace != null)
            {
                builder.Append(@" xmlns:xsi=""{0}""", UnencodedXml.EscapeXmlAttribute(XsiNamespace));
            }
            if (Ddl2Namespace != null)
            {
                builder.Append(@" xmlns:ddl2=""{0}""", UnencodedXml.EscapeXmlAttribute(Ddl2Namespace));
            }
            if (Ddl22Namespace != null)
            {
                builder.Append(@" xmlns:ddl2_2=""{0}""", UnencodedXml.EscapeXmlAttribute(Ddl22Namespace));
            }
            if (Ddl100100Namespace != null)
            {
                builder.Append(@" xmlns:ddl100_100=""{0}""", UnencodedXml.EscapeXmlAttribute(Ddl100100Namespace));
            }
            if (DwdNamespace != null)
            {
                builder.Append(@" xmlns:dwd=""{0}""", UnencodedXml.EscapeXmlAttribute(DwdNamespace));
            }
        }

        /// <summary>
        /// Emits children after the base children. In order: the wrapped permission list when
        /// non-empty, the ImpersonationInfo child, the two timestamps when not default, and
        /// ConnectionString when non-null. ConnectionStringSecurity, Timeout, MaxActiveConnections
        /// and Isolation follow unconditionally. Child fragments are written without a default
        /// namespace declaration.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            var hasChildNodes = base.GetBimlChildFragment(builder, indentCount);
            if (DataSourcePermissions.Count > 0)
            {
                hasChildNodes = true;
                builder.AppendLine(indentCount, "<DataSourcePermissions>");
                foreach (var dataSourcePermission in DataSourcePermissions)
                {
                    dataSourcePermission.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</DataSourcePermissions>");
            }
            if (ImpersonationInfo != null)
            {
                hasChildNodes = true;
                ImpersonationInfo.GetBimlFragment(builder, indentCount, false);
            }
            // Set unconditionally because the four required elements below are always written.
            hasChildNodes = true;
            // A timestamp equal to default(DateTime) is left out, so a value parsed as that
            // default does not round-trip as an element.
            if (CreatedTimestamp != default(System.DateTime))
            {
                builder.AppendLine(indentCount, "<CreatedTimestamp>{0}</CreatedTimestamp>", UnencodedXml.EscapeXmlText(CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture)));
            }
            if (LastSchemaUpdate != default(System.DateTime))
            {
                builder.AppendLine(indentCount, "<LastSchemaUpdate>{0}</LastSchemaUpdate>", UnencodedXml.EscapeXmlText(LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture)));
            }
            if (ConnectionString != null)
            {
                builder.AppendLine(indentCount, "<ConnectionString>{0}</ConnectionString>", UnencodedXml.EscapeXmlText(ConnectionString));
            }
            builder.AppendLine(indentCount, "<ConnectionStringSecurity>{0}</ConnectionStringSecurity>", UnencodedXml.EscapeXmlText(ConnectionStringSecurity.ToString()));
            // Timeout uses the ISO 8601 duration form, the same form ParseChild reads back; 90
            // seconds gives <Timeout>PT1M30S</Timeout>.
            builder.AppendLine(indentCount, "<Timeout>{0}</Timeout>", UnencodedXml.EscapeXmlText(XmlConvert.ToString(Timeout)));
            builder.AppendLine(indentCount, "<MaxActiveConnections>{0}</MaxActiveConnections>", UnencodedXml.EscapeXmlText(MaxActiveConnections.ToString(CultureInfo.InvariantCulture)));
            builder.AppendLine(indentCount, "<Isolation>{0}</Isolation>", UnencodedXml.EscapeXmlText(Isolation.ToString()));
            return hasChildNodes;
        }

        /// <summary>
        /// Always true, because GetBimlChildFragment always writes the required elements.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return true;
        }
        
        /// <summary>
        /// Static map from short friendly names to full type names, shared across the model
        /// namespace. Most keys match the type's simple name, but a few do not: CubeMeasureSource
        /// maps to ColumnSource, DataModel to DataItem, and MiningModelPermission to
        /// DataMiningPermission.
        /// </summary>
        private static Dictionary<string, string> _friendlyTypeNameMapping = new Dictionary<string, string>
        {
            { @"AstNode", @"Ixvatro.Biml.SsasEmitter.Model.AstNode" },
            { @"NamedItem", @"Ixvatro.Biml.SsasEmitter.Model.NamedItem" },
            { @"Cube", @"Ixvatro.Biml.SsasEmitter.Model.Cube" },
            { @"CubeDimension", @"Ixvatro.Biml.SsasEmitter.Model.CubeDimension" },
            { @"Perspective", @"Ixvatro.Biml.SsasEmitter.Model.Perspective" },
            { @"MeasureGroup", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroup" },
            { @"Measure", @"Ixvatro.Biml.SsasEmitter.Model.Measure" },
            { @"MdxScript", @"Ixvatro.Biml.SsasEmitter.Model.MdxScript" },
            { @"Kpi", @"Ixvatro.Biml.SsasEmitter.Model.Kpi" },
            { @"Action", @"Ixvatro.Biml.SsasEmitter.Model.Action" },
            { @"StandardAction", @"Ixvatro.Biml.SsasEmitter.Model.StandardAction" },
            { @"DrillthroughAction", @"Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction" },
            { @"ReportAction", @"Ixvatro.Biml.SsasEmitter.Model.ReportAction" },
            { @"Dimension", @"Ixvatro.Biml.SsasEmitter.Model.Dimension" },
            { @"Attribute", @"Ixvatro.Biml.SsasEmitter.Model.Attribute" },
            { @"Hierarchy", @"Ixvatro.Biml.SsasEmitter.Model.Hierarchy" },
            { @"HierarchyLevel", @"Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel" },
            { @"Partition", @"Ixvatro.Biml.SsasEmitter.Model.Partition" },
            { @"AggregationDesign", @"Ixvatro.Biml.SsasEmitter.Model.AggregationDesign" },
            { @"Aggregation", @"Ixvatro.Biml.SsasEmitter.Model.Aggregation" },
            { @"NamedPermission", @"Ixvatro.Biml.SsasEmitter.Model.NamedPermission" },
            { @"DimensionPermission", @"Ixvatro.Biml.SsasEmitter.Model.DimensionPermission" },
            { @"CubePermission", @"Ixvatro.Biml.SsasEmitter.Model.CubePermission" },
            { @"DataSourcePermission", @"Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission" },
            { @"DatabasePermission", @"Ixvatro.Biml.SsasEmitter.Model.DatabasePermission" },
            { @"DataSource", @"Ixvatro.Biml.SsasEmitter.Model.DataSource" },
            { @"Role", @"Ixvatro.Biml.SsasEmitter.Model.Role" },
            { @"MiningStructure", @"Ixvatro.Biml.SsasEmitter.Model.MiningStructure" },
            { @"MiningModel", @"Ixvatro.Biml.SsasEmitter.Model.MiningModel" },
            { @"MiningStructureColumn", @"Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn" },
            { @"MiningModelColumn", @"Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn" },
            { @"MiningModelPermission", @"Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission" },
            { @"Database", @"Ixvatro.Biml.SsasEmitter.Model.Database" },
            { @"DataSourceView", @"Ixvatro.Biml.SsasEmitter.Model.DataSourceView" },
            { @"Translation", @"Ixvatro.Biml.SsasEmitter.Model.Translation" },
            { @"AttributeTranslation", @"Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation" },
            { @"CubeAttribute", @"Ixvatro.Biml.SsasEmitter.Model.CubeAttribute" },
            { @"CubeHierarchy", @"Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy" },
            { @"PerspectiveDimension", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension" },
            { @"PerspectiveMeasureGroup", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup" },
            { @"PerspectiveMeasure", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure" },
            { @"PerspectiveCalculation", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation" },
            { @"PerspectiveKpi", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi" },
            { @"PerspectiveAction", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction" },
            { @"DataSourceReference", @"Ixvatro.Biml.SsasEmitter.Model.DataSourceReference" },
            { @"CubeMeasureSource", @"Ixvatro.Biml.SsasEmitter.Model.ColumnSource" },
            { @"DataBinding", @"Ixvatro.Biml.SsasEmitter.Model.DataBinding" },
            { @"MeasureBinding", @"Ixvatro.Biml.SsasEmitter.Model.MeasureBinding" },
            { @"CubeAttributeBinding", @"Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding" },
            { @"ColumnBinding", @"Ixvatro.Biml.SsasEmitter.Model.ColumnBinding" },
            { @"RowBinding", @"Ixvatro.Biml.SsasEmitter.Model.RowBinding" },
            { @"CubeDimensionBinding", @"Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding" },
            { @"MeasureGroupDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension" },
            { @"MeasureGroupRegularDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension" },
            { @"MeasureGroupDegenerateDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension" },
            { @"MeasureGroupManyToManyDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension" },
            { @"MeasureGroupReferencedDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension" },
            { @"MeasureGroupDataMiningDimension", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension" },
            { @"MdxScriptCommand", @"Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand" },
            { @"MdxScriptCalculationProperty", @"Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty" },
            { @"ErrorConfiguration", @"Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration" },
            { @"AttributeRelationship", @"Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship" },
            { @"ProactiveCaching", @"Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching" },
            { @"ReportActionParameter", @"Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter" },
            { @"PartitionSource", @"Ixvatro.Biml.SsasEmitter.Model.PartitionSource" },
            { @"QueryPartitionSource", @"Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource" },
            { @"DatabaseTablePartitionSource", @"Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource" },
            { @"DsvTablePartitionSource", @"Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource" },
            { @"AggregationDesignDimension", @"Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension" },
            { @"AggregationDesignAttribute", @"Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute" },
            { @"AggregationDimension", @"Ixvatro.Biml.SsasEmitter.Model.AggregationDimension" },
            { @"AggregationAttribute", @"Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute" },
            { @"AttributePermission", @"Ixvatro.Biml.SsasEmitter.Model.AttributePermission" },
            { @"CellPermission", @"Ixvatro.Biml.SsasEmitter.Model.CellPermission" },
            { @"ImpersonationInfo", @"Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo" },
            { @"RoleMember", @"Ixvatro.Biml.SsasEmitter.Model.RoleMember" },
            { @"ProactiveCachingSource", @"Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource" },
            { @"TableNotificationProactiveCachingSource", @"Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource" },
            { @"QueryNotificationProactiveCachingSource", @"Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource" },
            { @"IncrementalNotificationProactiveCachingSource", @"Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource" },
            { @"ProactiveCachingTableNotification", @"Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification" },
            { @"ProactiveCachingQueryNotification", @"Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification" },
            { @"ProactiveCachingIncrementalNotification", @"Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification" },
            { @"DataMiningModelingFlag", @"Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag" },
            { @"DataMiningClassifiedColumn", @"Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn" },
            { @"MiningModelFoldingParameters", @"Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters" },
            { @"MiningModelAlgorithmParameter", @"Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter" },
            { @"MiningModelAlgorithmParameterValue", @"Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue" },
            { @"MeasureGroupDimensionAttribute", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute" },
            { @"MeasureGroupPartition", @"Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition" },
            { @"CubePartition", @"Ixvatro.Biml.SsasEmitter.Model.CubePartition" },
            { @"PerspectiveAttribute", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute" },
            { @"PerspectiveHierarchy", @"Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy" },
            { @"DataModel", @"Ixvatro.Biml.SsasEmitter.Model.DataItem" },
            { @"CubeDimensionPermission", @"Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission" }
        };
        /// <summary>
        /// Explicit interface implementation that forwards to the inherited
        /// ForceNotifyPropertyChanged.
        /// </summary>
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
        {
            ForceNotifyPropertyChanged(propertyName);
        }
    }
}
