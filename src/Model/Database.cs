/*
 * Models one analysis database as a node in a parsed object tree. It holds five scalar values, an
 * optional impersonation child and six child collections, and keeps them in step with the
 * framework's change tracking, symbol definitions, parsing, duplication, comparison and XML and
 * JSON output. The constructor builds the symbol table and the empty collections, and every later
 * member relies on them. Input arrives through Parse and ParseChild, which create child objects,
 * parse each one through its own sub-context and add it to a collection; collection changes
 * delivered to NotifyCollectionPropertyChanged go to a handler for that collection, which defines
 * or removes symbols. Output leaves through GetBimlFragment and GetJson, which walk the same
 * members in a fixed order and omit most values that equal their defaults. Duplicate obtains a
 * source-to-copy mapping from the symbol table, and DuplicateInto then copies values and wires the
 * copies into the target's collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Principal;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Common;
namespace Ixvatro.Biml.SsasEmitter.Model
{
	/// <summary>
	/// Represents an AS database
	/// </summary>
	/// <seealso href="http://msdn.microsoft.com/en-us/library/ms365244(v=SQL.110).aspx">DatabaseSchema Element (ASSL) on MSDN</seealso>
	/// <remarks>
	/// <para type="format">
	/// BimlScript<sup>&#174;</sup> file extension: <b>.ssasbimlscript</b><br />
	/// The BimlScript<sup>&#174;</sup> API can be found in the Ixvatro.Biml.SsasEmitter namespace
	/// </para>
	/// </remarks>
	///<summary>
	/// Root node for databases in Biml file.
	///</summary>
	public class Database : NamedItem, IRootItem, IFrameworkItem
	{
		/// <summary>
		/// Passes the parent to the base and then creates the symbol table and the six empty
		/// collections. Any member that reads a collection depends on this having run, because the
		/// collection fields are otherwise null.
		/// </summary>
		public Database(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}
		
		/// <summary>
		/// Created once in InitializeAstNode with this database as its owner. Duplicate asks it for
		/// the source-to-copy mapping, so it must exist before any duplication.
		/// </summary>
		public SymbolTable SymbolTable { get; private set; }
		
		public VulcanCollection<IFrameworkItem> Items { get; private set; }
		public IBuildSettings BuildSettings { get; set; }
		
		/// <summary>
		/// Converts a principal and its permission node into a DatabasePermission through the role
		/// translator, passing this database as context. It appends the result to
		/// DatabasePermissions, the same collection that parsing and AddRootNode fill.
		/// </summary>
		public void AddDatabasePermission(AstPrincipalNode principal, AstAnalysisDatabasePermissionNode permission)
		{
		    DatabasePermissions.Add(
		        Translators.RoleTranslator.ToDatabasePermission(principal, permission, this)
			);
		}
		

		#region Properties

		/// <summary>
		/// Backing state for CreatedTimestamp: the value itself, a flag raised once a set actually
		/// changes the value, and a count of every set that passed the read-only check, whether or
		/// not the value changed. The same trio of fields backs LastSchemaUpdate, LastProcessed and
		/// State.
		/// </summary>
		private DateTime _createdTimestamp;
		private bool _isCreatedTimestampExplicitlySet;
		private int _countSetCreatedTimestamp;
		[AstXNameBinding("CreatedTimestamp", PropertyRole.Primary, SchemaType.Element)]
		public DateTime CreatedTimestamp
		{
		    get 
			{ 
				return _createdTimestamp;
			}
			set 
			{ 
			    // When the node is read-only and the global override is off, the write is dropped
			    // without error, and the counter is not touched either.
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    _countSetCreatedTimestamp++;
				    // With the change infrastructure disabled, the value is stored directly and no
				    // events fire. The explicit-set flag is still raised when the value differs,
				    // so both paths agree on that flag.
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						if (_createdTimestamp != value) 
							_isCreatedTimestampExplicitlySet = true;
						_createdTimestamp = value;
				    }
			        else if (_createdTimestamp != value)
			        {
			            // Only a real change raises events. The old value is captured first so
			            // that VulcanOnPropertyChanged receives both sides, and the optional
			            // notification target hears of it after the local handlers. Setting the
			            // same value again only advances the counter.
			            var oldValue = _createdTimestamp;
			            _createdTimestamp = value;
			            _isCreatedTimestampExplicitlySet = true;
			            VulcanOnPropertyChanged("CreatedTimestamp", oldValue, _createdTimestamp);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CreatedTimestamp"));
			        }
			    }
			}
		}
		/// <summary>
		/// Same pattern as CreatedTimestamp. A value that ParseChild fails to parse leaves all
		/// three fields untouched, including the counter.
		/// </summary>
		private DateTime _lastSchemaUpdate;
		private bool _isLastSchemaUpdateExplicitlySet;
		private int _countSetLastSchemaUpdate;
		[AstXNameBinding("LastSchemaUpdate", PropertyRole.Primary, SchemaType.Element)]
		public DateTime LastSchemaUpdate
		{
		    get 
			{ 
				return _lastSchemaUpdate;
			}
			set 
			{ 
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    _countSetLastSchemaUpdate++;
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						if (_lastSchemaUpdate != value) 
							_isLastSchemaUpdateExplicitlySet = true;
						_lastSchemaUpdate = value;
				    }
			        else if (_lastSchemaUpdate != value)
			        {
			            var oldValue = _lastSchemaUpdate;
			            _lastSchemaUpdate = value;
			            _isLastSchemaUpdateExplicitlySet = true;
			            VulcanOnPropertyChanged("LastSchemaUpdate", oldValue, _lastSchemaUpdate);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastSchemaUpdate"));
			        }
			    }
			}
		}
		/// <summary>
		/// Same pattern again; the default reported by LastProcessedDefaultValue is
		/// default(DateTime), which is also the value output methods omit.
		/// </summary>
		private DateTime _lastProcessed;
		private bool _isLastProcessedExplicitlySet;
		private int _countSetLastProcessed;
		/// <seealso href="http://msdn.microsoft.com/en-us/library/ms365244(v=SQL.110).aspx">DatabaseSchema Element (ASSL) on MSDN</seealso>
		/// <value>Default value is <c>default(DateTime)</c>.</value>
		[AstXNameBinding("LastProcessed", PropertyRole.Primary, SchemaType.Element)]
		public DateTime LastProcessed
		{
		    get 
			{ 
				return _lastProcessed;
			}
			set 
			{ 
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    _countSetLastProcessed++;
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						if (_lastProcessed != value) 
							_isLastProcessedExplicitlySet = true;
						_lastProcessed = value;
				    }
			        else if (_lastProcessed != value)
			        {
			            var oldValue = _lastProcessed;
			            _lastProcessed = value;
			            _isLastProcessedExplicitlySet = true;
			            VulcanOnPropertyChanged("LastProcessed", oldValue, _lastProcessed);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastProcessed"));
			        }
			    }
			}
		}
		
		/// <summary>
		/// Starts at CubeState.Unprocessed, assigned in InitializeAstNode rather than through the
		/// setter. That same constant is the default returned by StateDefaultValue and the value
		/// that XML and JSON output skip.
		/// </summary>
		private CubeState _state;
		private bool _isStateExplicitlySet;
		private int _countSetState;
		/// <seealso href="http://msdn.microsoft.com/en-us/library/ms365244(v=SQL.110).aspx">DatabaseSchema Element (ASSL) on MSDN</seealso>
		/// <value>Default value is <c>CubeState.Unprocessed</c>.</value>
		[AstXNameBinding("State", PropertyRole.Primary, SchemaType.Element)]
		public CubeState State
		{
		    get 
			{ 
				return _state;
			}
			set 
			{ 
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    _countSetState++;
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						if (_state != value) 
							_isStateExplicitlySet = true;
						_state = value;
				    }
			        else if (_state != value)
			        {
			            var oldValue = _state;
			            _state = value;
			            _isStateExplicitlySet = true;
			            VulcanOnPropertyChanged("State", oldValue, _state);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
			        }
			    }
			}
		}
		/// <summary>
		/// LastUpdate is required, so its fields differ from the other scalars. Instead of an
		/// explicit-set flag it tracks whether any change-tracked set has happened yet, and
		/// Validate reads its counter.
		/// </summary>
		private DateTime _lastUpdate;
		private bool __isNotFirstSet__lastUpdate;
		private int _countSetLastUpdate;
		///<summary>
		/// Required property.
		///</summary>
		/// <seealso href="http://msdn.microsoft.com/en-us/library/ms365244(v=SQL.110).aspx">DatabaseSchema Element (ASSL) on MSDN</seealso>
		[AstXNameBinding("LastUpdate", PropertyRole.Primary, SchemaType.Element)]
		public DateTime LastUpdate
		{
		    get 
			{ 
				return _lastUpdate;
			}
			set 
			{ 
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    // Every accepted set increments this counter, including one that stores an
				    // unchanged value. Validate treats any count of one or more as supplied.
				    _countSetLastUpdate++;
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						// On this path the first-set flag stays false, so a later tracked set of
						// the same value will still fire once.
						_lastUpdate = value;
				    }
			        else if (_lastUpdate != value || ! __isNotFirstSet__lastUpdate)
			        {
			            // The first tracked set always fires, even when the value equals the
			            // current one. Example: on a new node LastUpdate is default(DateTime).
			            // Setting default(DateTime) raises a change because the flag was false; a
			            // second identical set raises nothing.
			            __isNotFirstSet__lastUpdate = true;
			            var oldValue = _lastUpdate;
			            _lastUpdate = value;
			            VulcanOnPropertyChanged("LastUpdate", oldValue, _lastUpdate);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LastUpdate"));
			        }
			    }
			}
		}
		
		/// <summary>
		/// Holds at most one child object. Unlike the scalar properties it keeps no counter and no
		/// explicit-set flag.
		/// </summary>
		private ImpersonationInfo _dataSourceImpersonationInfo;
		///<summary>
		/// Single object.
		///</summary>
		[AstXNameBinding("DataSourceImpersonation", PropertyRole.Primary, SchemaType.Element)]
		public ImpersonationInfo DataSourceImpersonationInfo
		{
		    get 
			{ 
				return _dataSourceImpersonationInfo;
			}
			set 
			{ 
			    if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || ! IsAstNodeReadOnly)
			    {
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
						_dataSourceImpersonationInfo = value;
				    }
			        else if (_dataSourceImpersonationInfo != value)
			        {
			            var oldValue = _dataSourceImpersonationInfo;
			            _dataSourceImpersonationInfo = value;
				        // Stamps the new child's XML mapping with this property name so that the
				        // child knows which slot of its parent it fills; assigning null skips the
				        // stamp. The disabled-infrastructure path does not stamp either, which is
				        // why ParseChild sets the same name when it creates the child.
				        if (_dataSourceImpersonationInfo != null)
				            _dataSourceImpersonationInfo.XmlMapping.PropertyName = "DataSourceImpersonationInfo";
			            VulcanOnPropertyChanged("DataSourceImpersonationInfo", oldValue, _dataSourceImpersonationInfo);
			            if (PropertyChangeNotificationTarget != null)
			                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSourceImpersonationInfo"));
			        }
			    }
			}
		}
		/// <summary>
		/// Each collection is exposed as a get-only reference. It is created once in
		/// InitializeAstNode with this database as parent and a property name that matches the
		/// strings used by the change handlers, GetPropertyValue and output. Callers change the
		/// contents, never the collection itself.
		/// </summary>
		private VulcanCollection<DatabasePermission> _databasePermissions;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("DatabasePermission", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<DatabasePermission> DatabasePermissions
		{ 
		    get
		    {
				return _databasePermissions; 
		    }
		}
		private VulcanCollection<Dimension> _dimensions;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("Dimension", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<Dimension> Dimensions
		{ 
		    get
		    {
				return _dimensions; 
		    }
		}
		private VulcanCollection<Cube> _cubes;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("Cube", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<Cube> Cubes
		{ 
		    get
		    {
				return _cubes; 
		    }
		}
		private VulcanCollection<DataSource> _dataSources;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("DataSource", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<DataSource> DataSources
		{ 
		    get
		    {
				return _dataSources; 
		    }
		}
		private VulcanCollection<DataSourceView> _dataSourceViews;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("DataSourceView", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<DataSourceView> DataSourceViews
		{ 
		    get
		    {
				return _dataSourceViews; 
		    }
		}
		private VulcanCollection<Role> _roles;
		///<summary>
		/// Collection of child objects.
		///</summary>
		[AstXNameBinding("Role", PropertyRole.Primary, SchemaType.Element, true)]
		public VulcanCollection<Role> Roles
		{ 
		    get
		    {
				return _roles; 
		    }
		}
		#endregion
		#region Notifications

		/// <summary>
		/// Maps a property name string to its current value, boxed. Names are the property names,
		/// so the impersonation child is found under DataSourceImpersonationInfo, not under its XML
		/// element name. Any other name, including inherited ones, goes to the base implementation.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case "CreatedTimestamp":
					return this.CreatedTimestamp;
				case "LastSchemaUpdate":
					return this.LastSchemaUpdate;
				case "LastProcessed":
					return this.LastProcessed;
				case "State":
					return this.State;
				case "LastUpdate":
					return this.LastUpdate;
				case "DataSourceImpersonationInfo":
					return this.DataSourceImpersonationInfo;
				case "DatabasePermissions":
					return this.DatabasePermissions;
				case "Dimensions":
					return this.Dimensions;
				case "Cubes":
					return this.Cubes;
				case "DataSources":
					return this.DataSources;
				case "DataSourceViews":
					return this.DataSourceViews;
				case "Roles":
					return this.Roles;
				default:
					return base.GetPropertyValue(propertyName);
			}
		}
		
		/// <summary>
		/// Routes a change in one of the six collections to its handler and then always calls the
		/// base, so an unrecognised property name still reaches the base. For known names the
		/// handler runs first: symbols are defined or removed before the base sees the change.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			switch (propertyName)
			{
				case "DatabasePermissions":
					this._databasePermissions_CollectionChanged(sender, e);
					break;
				case "Dimensions":
					this._dimensions_CollectionChanged(sender, e);
					break;
				case "Cubes":
					this._cubes_CollectionChanged(sender, e);
					break;
				case "DataSources":
					this._dataSources_CollectionChanged(sender, e);
					break;
				case "DataSourceViews":
					this._dataSourceViews_CollectionChanged(sender, e);
					break;
				case "Roles":
					this._roles_CollectionChanged(sender, e);
					break;
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		
		/// <summary>
		/// Keeps symbol registration in step with the collection contents. Removed or replaced
		/// items are undefined; added or replaced items receive their mapping property name and are
		/// defined. Undefining comes first, so during a Replace the old and new items are never
		/// registered at once. Reset or Move actions enter neither branch and are only forwarded.
		/// Every item must implement IReferenceableItem and IXObjectMappingProvider, or the casts
		/// throw InvalidCastException.
		/// </summary>
		private void _databasePermissions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "DatabasePermissions";
		            newReferenceableItem.DefineSymbol();
		        }
		    // Forwards the change to local listeners first and then to the optional notification
		    // target, the same order the scalar setters use.
		    base.VulcanOnCollectionPropertyChanged("DatabasePermissions", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DatabasePermissions", e);
		}
		
		/// <summary>
		/// Same steps as the permission handler, with Dimensions as the property name stamped on
		/// each added item.
		/// </summary>
		private void _dimensions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "Dimensions";
		            newReferenceableItem.DefineSymbol();
		        }
		    base.VulcanOnCollectionPropertyChanged("Dimensions", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Dimensions", e);
		}
		
		/// <summary>
		/// Same steps, stamping Cubes on added items.
		/// </summary>
		private void _cubes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "Cubes";
		            newReferenceableItem.DefineSymbol();
		        }
		    base.VulcanOnCollectionPropertyChanged("Cubes", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Cubes", e);
		}
		
		/// <summary>
		/// Same steps, stamping DataSources on added items.
		/// </summary>
		private void _dataSources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "DataSources";
		            newReferenceableItem.DefineSymbol();
		        }
		    base.VulcanOnCollectionPropertyChanged("DataSources", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DataSources", e);
		}
		
		/// <summary>
		/// Same steps, stamping DataSourceViews on added items.
		/// </summary>
		private void _dataSourceViews_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "DataSourceViews";
		            newReferenceableItem.DefineSymbol();
		        }
		    base.VulcanOnCollectionPropertyChanged("DataSourceViews", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DataSourceViews", e);
		}
		
		/// <summary>
		/// Same steps, stamping Roles on added items.
		/// </summary>
		private void _roles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem referenceableItem in e.OldItems)
		            referenceableItem.Undefine();

		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
		        foreach (IReferenceableItem newReferenceableItem in e.NewItems)
		        {
		            ((IXObjectMappingProvider)newReferenceableItem).XmlMapping.PropertyName = "Roles";
		            newReferenceableItem.DefineSymbol();
		        }
		    base.VulcanOnCollectionPropertyChanged("Roles", e);
		    if (PropertyChangeNotificationTarget != null)
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Roles", e);
		}
		#endregion

		#region IFrameworkItem Members

		/// <summary>
		/// Copying, merging and incremental XML emission are not offered by this node type. Each of
		/// these four overrides always throws NotImplementedException with a message saying so;
		/// whole-object copies go through Duplicate.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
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
		
		/// <summary>
		/// Explicit interface implementation that forwards to the base method, making it callable
		/// through an IFrameworkItem reference.
		/// </summary>
		void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
		{
			base.ForceNotifyPropertyChanged(propertyName);
		}
		
		#endregion
		#region AstNode Members

		/// <summary>
		/// Runs once, from the constructor. Besides creating the symbol table and collections, it
		/// sets State through the field, which bypasses the setter: the State counter stays at zero
		/// and no change event is raised.
		/// </summary>
		private void InitializeAstNode()
		{
			SymbolTable = new SymbolTable(this);

			_state = CubeState.Unprocessed;
			_databasePermissions = new VulcanCollection<DatabasePermission>{ParentItem = this, PropertyName = "DatabasePermissions"};
			_dimensions = new VulcanCollection<Dimension>{ParentItem = this, PropertyName = "Dimensions"};
			_cubes = new VulcanCollection<Cube>{ParentItem = this, PropertyName = "Cubes"};
			_dataSources = new VulcanCollection<DataSource>{ParentItem = this, PropertyName = "DataSources"};
			_dataSourceViews = new VulcanCollection<DataSourceView>{ParentItem = this, PropertyName = "DataSourceViews"};
			_roles = new VulcanCollection<Role>{ParentItem = this, PropertyName = "Roles"};
		}
		
		/// <summary>
		/// Runs base validation and then reports an error when LastUpdate's setter was never
		/// accepted. Example: if the LastUpdate element's text fails DateTime.TryParse, the setter
		/// is never called and the count stays 0. The error is reported even though the element was
		/// present. Any accepted set, even of default(DateTime), prevents it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			if (_countSetLastUpdate < 1)
				validationReporter.Report(this, "LastUpdate", Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'LastUpdate' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'LastUpdate'.");		
		}
		
		/// <summary>
		/// Builds a fresh collection of the nodes this database directly owns. Base results come
		/// first, then the impersonation child if set, then the items of each collection in
		/// declaration order. It does not descend into those children.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
		    var results = new VulcanCollection<IFrameworkItem>();
		    results.AddRange(base.DefinedAstNodes());
			if (_dataSourceImpersonationInfo != null)
				results.Add(_dataSourceImpersonationInfo);
			if (_databasePermissions != null)
				foreach (var collectionItem in _databasePermissions)
					results.Add(collectionItem);
			if (_dimensions != null)
				foreach (var collectionItem in _dimensions)
					results.Add(collectionItem);
			if (_cubes != null)
				foreach (var collectionItem in _cubes)
					results.Add(collectionItem);
			if (_dataSources != null)
				foreach (var collectionItem in _dataSources)
					results.Add(collectionItem);
			if (_dataSourceViews != null)
				foreach (var collectionItem in _dataSourceViews)
					results.Add(collectionItem);
			if (_roles != null)
				foreach (var collectionItem in _roles)
					results.Add(collectionItem);
		    return results;
		}
		
		/// <summary>
		/// A database with no parent, or without a mapped property name, is a top-level element
		/// named Database; otherwise the base derives the name from the mapping. GetBimlFragment
		/// uses this name for both the opening and the closing tag.
		/// </summary>
		public override string GetSchemaLocalName()
		{
		    if (ParentItem == null || XmlMapping.PropertyName == null)
		        return "Database";
		    return base.GetSchemaLocalName();
		}
		
		/// <summary>
		/// Exposes exactly one scope boundary, this node's own, in a new list on each call.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
		    return new List<IScopeBoundary>{ScopeBoundary};
		}
		
		/// <summary>
		/// These overloads funnel into the four-argument Duplicate. A missing parent defaults to
		/// the current parent, and a missing mapping defaults to a new empty dictionary.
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
		/// Asks the symbol table to map this node and its defined descendants to new copies under
		/// the given parent, then fills the copies. Afterwards the mapping must contain this node
		/// and each collection item, because the indexers here and in DuplicateInto throw
		/// KeyNotFoundException on a missing key.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Base members are copied before the type check, so a target of the wrong type has
			// already received the base values when the ArgumentException is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);

			if (targetItem == null || ! typeof(Database).IsAssignableFrom(targetItem.GetType()))
				throw new ArgumentException("Provided target node is not of the correct type.");
			
			var t = (Database)targetItem;
			
			// Scalars go through the target's setters, so the target's counters advance unless the
			// target is read-only. As a result the copy passes LastUpdate validation even when the
			// source's own LastUpdate was never set.
			t.CreatedTimestamp = CreatedTimestamp;
			t.LastSchemaUpdate = LastSchemaUpdate;
			t.LastProcessed = LastProcessed;
			t.State = State;
			t.LastUpdate = LastUpdate;
			if (DataSourceImpersonationInfo == null)
			{
				t.DataSourceImpersonationInfo = null;
			}
			else
			{
				// A mapped impersonation child is replaced by its duplicate, which is then filled.
				// An unmapped one is not copied: the target shares the very same instance as the
				// source.
				if (duplicateMapping.ContainsKey(DataSourceImpersonationInfo))
				{
					t.DataSourceImpersonationInfo = (ImpersonationInfo)duplicateMapping[DataSourceImpersonationInfo];
					DataSourceImpersonationInfo.DuplicateInto(duplicateMapping[DataSourceImpersonationInfo], duplicateMapping);
				}
				else
					t.DataSourceImpersonationInfo = DataSourceImpersonationInfo;
			}
			// Each duplicate child is added to the target collection before its own DuplicateInto
			// fills it. The order within each collection follows the source.
			foreach (var databasePermission in DatabasePermissions)
			{
				var duplicateDatabasePermissionItem = (DatabasePermission)duplicateMapping[databasePermission];
				t.DatabasePermissions.Add(duplicateDatabasePermissionItem);
				databasePermission.DuplicateInto(duplicateDatabasePermissionItem, duplicateMapping);	
			}
			foreach (var dimension in Dimensions)
			{
				var duplicateDimensionItem = (Dimension)duplicateMapping[dimension];
				t.Dimensions.Add(duplicateDimensionItem);
				dimension.DuplicateInto(duplicateDimensionItem, duplicateMapping);	
			}
			foreach (var cube in Cubes)
			{
				var duplicateCubeItem = (Cube)duplicateMapping[cube];
				t.Cubes.Add(duplicateCubeItem);
				cube.DuplicateInto(duplicateCubeItem, duplicateMapping);	
			}
			foreach (var dataSource in DataSources)
			{
				var duplicateDataSourceItem = (DataSource)duplicateMapping[dataSource];
				t.DataSources.Add(duplicateDataSourceItem);
				dataSource.DuplicateInto(duplicateDataSourceItem, duplicateMapping);	
			}
			foreach (var dataSourceView in DataSourceViews)
			{
				var duplicateDataSourceViewItem = (DataSourceView)duplicateMapping[dataSourceView];
				t.DataSourceViews.Add(duplicateDataSourceViewItem);
				dataSourceView.DuplicateInto(duplicateDataSourceViewItem, duplicateMapping);	
			}
			foreach (var role in Roles)
			{
				var duplicateRoleItem = (Role)duplicateMapping[role];
				t.Roles.Add(duplicateRoleItem);
				role.DuplicateInto(duplicateRoleItem, duplicateMapping);	
			}
		}

		/// <summary>
		/// Creates an empty database under the given parent. It carries only this node's XML
		/// property and element names, with none of its values or children.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			return new Database(parentItem){XmlMapping = {PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName}};
		}

		#endregion	
		#region Structure Equals

		/// <summary>
		/// Anything that is not a Database, null included, is unequal; otherwise the typed overload
		/// compares member by member.
		/// </summary>
		public override bool StructureEquals(Object value)
		{
			var n = value as Database;
			if (null == n)
                return false;
			return StructureEquals(n);
		}


		/// <summary>
		/// Comparison is structural and order-sensitive. Scalars are compared with Equals; the
		/// impersonation child and every collection item are compared by reference first and with
		/// StructureEquals otherwise. Example: Cubes holding structurally equal cubes A and B, in
		/// the order A,B against B,A, compare unequal because index 0 pairs A with B.
		/// </summary>
		private bool StructureEquals(Database value)
		{
			if (! base.StructureEquals(value))
				return false;
			if (! CreatedTimestamp.Equals(value.CreatedTimestamp))
				return false;
			if (! LastSchemaUpdate.Equals(value.LastSchemaUpdate))
				return false;
			if (! LastProcessed.Equals(value.LastProcessed))
				return false;
			if (! State.Equals(value.State))
				return false;
			if (! LastUpdate.Equals(value.LastUpdate))
				return false;
			// Identical references, both null included, count as equal. A null on this side
			// against a non-null on the other side is unequal.
			if (DataSourceImpersonationInfo != value.DataSourceImpersonationInfo)
				if (DataSourceImpersonationInfo == null || ! DataSourceImpersonationInfo.StructureEquals(value.DataSourceImpersonationInfo))
					return false;
			// Counts are checked before indexing, which also keeps the loop from reading past the
			// end of the other collection.
			if (DatabasePermissions.Count != value.DatabasePermissions.Count)
				return false;
			for (var i = 0; i < DatabasePermissions.Count; i++)
				if (DatabasePermissions[i] != value.DatabasePermissions[i])
					if (DatabasePermissions[i] == null || ! DatabasePermissions[i].StructureEquals(value.DatabasePermissions[i]))
						return false;
			if (Dimensions.Count != value.Dimensions.Count)
				return false;
			for (var i = 0; i < Dimensions.Count; i++)
				if (Dimensions[i] != value.Dimensions[i])
					if (Dimensions[i] == null || ! Dimensions[i].StructureEquals(value.Dimensions[i]))
						return false;
			if (Cubes.Count != value.Cubes.Count)
				return false;
			for (var i = 0; i < Cubes.Count; i++)
				if (Cubes[i] != value.Cubes[i])
					if (Cubes[i] == null || ! Cubes[i].StructureEquals(value.Cubes[i]))
						return false;
			if (DataSources.Count != value.DataSources.Count)
				return false;
			for (var i = 0; i < DataSources.Count; i++)
				if (DataSources[i] != value.DataSources[i])
					if (DataSources[i] == null || ! DataSources[i].StructureEquals(value.DataSources[i]))
						return false;
			if (DataSourceViews.Count != value.DataSourceViews.Count)
				return false;
			for (var i = 0; i < DataSourceViews.Count; i++)
				if (DataSourceViews[i] != value.DataSourceViews[i])
					if (DataSourceViews[i] == null || ! DataSourceViews[i].StructureEquals(value.DataSourceViews[i]))
						return false;
			if (Roles.Count != value.Roles.Count)
				return false;
			for (var i = 0; i < Roles.Count; i++)
				if (Roles[i] != value.Roles[i])
					if (Roles[i] == null || ! Roles[i].StructureEquals(value.Roles[i]))
						return false;
			return true;
		}

		#endregion
		#region INamedItem Members

		/// <summary>
		/// Represents the friendly type name of item for Biml emitting. Different BimlScript hosts may emit a different name.
		/// </summary>

		public static new string FriendlyTypeNameStatic 
		{
			get { return "Database"; }
		}

		/// <summary>
		/// The instance name returns the static one, which hides the base's static member, so both
		/// give Database for this type.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName 
		{
			get { return FriendlyTypeNameStatic; }
		}

		#endregion
		#region ILogicalGrouping<IFrameworkItem> Members

		/// <summary>
		/// Collects reference tuples from the base and then from the impersonation child and every
		/// collection item, asking each of them for its own successors. The order matches
		/// DefinedAstNodes, and the result is a new list on each call.
		/// </summary>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
		    var results = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
		    results.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			if (DataSourceImpersonationInfo != null)
				results.AddRange(DataSourceImpersonationInfo.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var databasePermission in DatabasePermissions)
				results.AddRange(databasePermission.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var dimension in Dimensions)
				results.AddRange(dimension.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var cube in Cubes)
				results.AddRange(cube.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var dataSource in DataSources)
				results.AddRange(dataSource.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var dataSourceView in DataSourceViews)
				results.AddRange(dataSourceView.GetAllItemsReferencedByDefinedSuccessors());
			foreach (var role in Roles)
				results.AddRange(role.GetAllItemsReferencedByDefinedSuccessors());
            return results;
		}

		#endregion
		#region IRootItem Members
		
		/// <summary>
		/// Specifies the class related to the database root item that should be registered to the root discovery service.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Type TierFilteredRootItemType
		{
			// Returns null, so no separate tier-filtered type is offered for this root.
			get { return null; }
		}
		
		/// <summary>
		/// Adds a new child to the Database root item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void AddRootNode(IFrameworkItem frameworkItem)
		{
			// Tries each child type in turn and adds the item to the first matching collection. An
			// item of any other type, or null, is ignored without error.
			var databasePermission = frameworkItem as DatabasePermission;
			if (databasePermission != null)
			{
				DatabasePermissions.Add(databasePermission);
				return;
			}
			var dimension = frameworkItem as Dimension;
			if (dimension != null)
			{
				Dimensions.Add(dimension);
				return;
			}
			var cube = frameworkItem as Cube;
			if (cube != null)
			{
				Cubes.Add(cube);
				return;
			}
			var dataSource = frameworkItem as DataSource;
			if (dataSource != null)
			{
				DataSources.Add(dataSource);
				return;
			}
			var dataSourceView = frameworkItem as DataSourceView;
			if (dataSourceView != null)
			{
				DataSourceViews.Add(dataSourceView);
				return;
			}
			var role = frameworkItem as Role;
			if (role != null)
			{
				Roles.Add(role);
				return;
			}
		}
	
		/// <summary>
		/// Removed a child from the Database root item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool RemoveRootNode(IFrameworkItem frameworkItem)
		{
			// Mirrors AddRootNode. For a recognised type it returns the collection's Remove
			// result; for null or any other type it returns false.
			var databasePermission = frameworkItem as DatabasePermission;
			if (databasePermission != null)
				return DatabasePermissions.Remove(databasePermission);
			var dimension = frameworkItem as Dimension;
			if (dimension != null)
				return Dimensions.Remove(dimension);
			var cube = frameworkItem as Cube;
			if (cube != null)
				return Cubes.Remove(cube);
			var dataSource = frameworkItem as DataSource;
			if (dataSource != null)
				return DataSources.Remove(dataSource);
			var dataSourceView = frameworkItem as DataSourceView;
			if (dataSourceView != null)
				return DataSourceViews.Remove(dataSourceView);
			var role = frameworkItem as Role;
			if (role != null)
				return Roles.Remove(role);
			return false;
		}
	
		/// <summary>
		/// Checks if the collection is a root collection of the Database root item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRootCollection(object collection)
		{
			// Compares by reference, so only this database's own collection instances match, not
			// other collections with the same contents.
			return collection == DatabasePermissions || collection == Dimensions || collection == Cubes || collection == DataSources || collection == DataSourceViews || collection == Roles;
		}
	
		/// <summary>
		/// Checks if the type provided is a root item type of the Database root item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool IsRootCollectionObjectType(Type type)
		{
			// Uses IsAssignableFrom, so subclasses of the six child types count as root types. The
			// Type overload of GetRootCollectionName matches exact types only: for a subclass this
			// method returns true while that one returns null.
			return typeof(DatabasePermission).IsAssignableFrom(type) || typeof(Dimension).IsAssignableFrom(type) || typeof(Cube).IsAssignableFrom(type) || typeof(DataSource).IsAssignableFrom(type) || typeof(DataSourceView).IsAssignableFrom(type) || typeof(Role).IsAssignableFrom(type);
		}
	
		/// <summary>
		/// Checks if the frameworkItem provided is a root item of the Database root item.
		/// </summary>
	
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
		{
			// Relies on the item overload of GetRootCollectionName, which uses is checks; a null
			// item gives null and therefore false.
			return GetRootCollectionName(frameworkItem) != null;
		}
	
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(IFrameworkItem frameworkItem)
		{
			// The is checks let a subclass map to its base type's collection. The returned names
			// equal the property names used by the change handlers.
			if (frameworkItem is DatabasePermission)
				return "DatabasePermissions";
			if (frameworkItem is Dimension)
				return "Dimensions";
			if (frameworkItem is Cube)
				return "Cubes";
			if (frameworkItem is DataSource)
				return "DataSources";
			if (frameworkItem is DataSourceView)
				return "DataSourceViews";
			if (frameworkItem is Role)
				return "Roles";
			return null;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string GetRootCollectionName(Type type)
		{
			// Exact type comparison, so a subclass of Cube, for example, gives null here.
			if (type == typeof(DatabasePermission))
			    return "DatabasePermissions";
			if (type == typeof(Dimension))
			    return "Dimensions";
			if (type == typeof(Cube))
			    return "Cubes";
			if (type == typeof(DataSource))
			    return "DataSources";
			if (type == typeof(DataSourceView))
			    return "DataSourceViews";
			if (type == typeof(Role))
			    return "Roles";
			return null;
		}
		
		/// <summary>
		/// The collection name and the element name must match as a pair. Example: ("Cubes",
		/// "Cube") gives typeof(Cube), but ("Cubes", "Dimension") gives null.
		/// </summary>
		public Type GetRootItemType(string collectionName, string elementName)
		{
			if (collectionName == "DatabasePermissions" && elementName == "DatabasePermission")
				return typeof(DatabasePermission);
			if (collectionName == "Dimensions" && elementName == "Dimension")
				return typeof(Dimension);
			if (collectionName == "Cubes" && elementName == "Cube")
				return typeof(Cube);
			if (collectionName == "DataSources" && elementName == "DataSource")
				return typeof(DataSource);
			if (collectionName == "DataSourceViews" && elementName == "DataSourceView")
				return typeof(DataSourceView);
			if (collectionName == "Roles" && elementName == "Role")
				return typeof(Role);
			return null;
		}
	
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public string RootItemXsdName
		{
			get { return "Database"; }
		}

		#endregion

		#region BindingRevolution Members

		/// <summary>
		/// Maps short friendly type names to full type names in this model namespace. Most keys
		/// equal the final name segment, but MiningModelPermission, CubeMeasureSource and DataModel
		/// map to types with different names.
		/// </summary>
		private static readonly Dictionary<string, string> _friendlyTypeNameMapping = 
			new Dictionary<string, string>{{"AstNode", "Ixvatro.Biml.SsasEmitter.Model.AstNode"}
			, {"NamedItem", "Ixvatro.Biml.SsasEmitter.Model.NamedItem"}
			, {"Cube", "Ixvatro.Biml.SsasEmitter.Model.Cube"}
			, {"CubeDimension", "Ixvatro.Biml.SsasEmitter.Model.CubeDimension"}
			, {"Perspective", "Ixvatro.Biml.SsasEmitter.Model.Perspective"}
			, {"MeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroup"}
			, {"Measure", "Ixvatro.Biml.SsasEmitter.Model.Measure"}
			, {"MdxScript", "Ixvatro.Biml.SsasEmitter.Model.MdxScript"}
			, {"Kpi", "Ixvatro.Biml.SsasEmitter.Model.Kpi"}
			, {"Action", "Ixvatro.Biml.SsasEmitter.Model.Action"}
			, {"StandardAction", "Ixvatro.Biml.SsasEmitter.Model.StandardAction"}
			, {"DrillthroughAction", "Ixvatro.Biml.SsasEmitter.Model.DrillthroughAction"}
			, {"ReportAction", "Ixvatro.Biml.SsasEmitter.Model.ReportAction"}
			, {"Dimension", "Ixvatro.Biml.SsasEmitter.Model.Dimension"}
			, {"Attribute", "Ixvatro.Biml.SsasEmitter.Model.Attribute"}
			, {"Hierarchy", "Ixvatro.Biml.SsasEmitter.Model.Hierarchy"}
			, {"HierarchyLevel", "Ixvatro.Biml.SsasEmitter.Model.HierarchyLevel"}
			, {"Partition", "Ixvatro.Biml.SsasEmitter.Model.Partition"}
			, {"AggregationDesign", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesign"}
			, {"Aggregation", "Ixvatro.Biml.SsasEmitter.Model.Aggregation"}
			, {"NamedPermission", "Ixvatro.Biml.SsasEmitter.Model.NamedPermission"}
			, {"DimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.DimensionPermission"}
			, {"CubePermission", "Ixvatro.Biml.SsasEmitter.Model.CubePermission"}
			, {"DataSourcePermission", "Ixvatro.Biml.SsasEmitter.Model.DataSourcePermission"}
			, {"DatabasePermission", "Ixvatro.Biml.SsasEmitter.Model.DatabasePermission"}
			, {"DataSource", "Ixvatro.Biml.SsasEmitter.Model.DataSource"}
			, {"Role", "Ixvatro.Biml.SsasEmitter.Model.Role"}
			, {"MiningStructure", "Ixvatro.Biml.SsasEmitter.Model.MiningStructure"}
			, {"MiningModel", "Ixvatro.Biml.SsasEmitter.Model.MiningModel"}
			, {"MiningStructureColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningStructureColumn"}
			, {"MiningModelColumn", "Ixvatro.Biml.SsasEmitter.Model.MiningModelColumn"}
			, {"MiningModelPermission", "Ixvatro.Biml.SsasEmitter.Model.DataMiningPermission"}
			, {"Database", "Ixvatro.Biml.SsasEmitter.Model.Database"}
			, {"DataSourceView", "Ixvatro.Biml.SsasEmitter.Model.DataSourceView"}
			, {"Translation", "Ixvatro.Biml.SsasEmitter.Model.Translation"}
			, {"AttributeTranslation", "Ixvatro.Biml.SsasEmitter.Model.AttributeTranslation"}
			, {"CubeAttribute", "Ixvatro.Biml.SsasEmitter.Model.CubeAttribute"}
			, {"CubeHierarchy", "Ixvatro.Biml.SsasEmitter.Model.CubeHierarchy"}
			, {"PerspectiveDimension", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveDimension"}
			, {"PerspectiveMeasureGroup", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasureGroup"}
			, {"PerspectiveMeasure", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveMeasure"}
			, {"PerspectiveCalculation", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveCalculation"}
			, {"PerspectiveKpi", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveKpi"}
			, {"PerspectiveAction", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAction"}
			, {"DataSourceReference", "Ixvatro.Biml.SsasEmitter.Model.DataSourceReference"}
			, {"CubeMeasureSource", "Ixvatro.Biml.SsasEmitter.Model.ColumnSource"}
			, {"DataBinding", "Ixvatro.Biml.SsasEmitter.Model.DataBinding"}
			, {"MeasureBinding", "Ixvatro.Biml.SsasEmitter.Model.MeasureBinding"}
			, {"CubeAttributeBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeAttributeBinding"}
			, {"ColumnBinding", "Ixvatro.Biml.SsasEmitter.Model.ColumnBinding"}
			, {"RowBinding", "Ixvatro.Biml.SsasEmitter.Model.RowBinding"}
			, {"CubeDimensionBinding", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionBinding"}
			, {"MeasureGroupDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimension"}
			, {"MeasureGroupRegularDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupRegularDimension"}
			, {"MeasureGroupDegenerateDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDegenerateDimension"}
			, {"MeasureGroupManyToManyDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupManyToManyDimension"}
			, {"MeasureGroupReferencedDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupReferencedDimension"}
			, {"MeasureGroupDataMiningDimension", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDataMiningDimension"}
			, {"MdxScriptCommand", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCommand"}
			, {"MdxScriptCalculationProperty", "Ixvatro.Biml.SsasEmitter.Model.MdxScriptCalculationProperty"}
			, {"ErrorConfiguration", "Ixvatro.Biml.SsasEmitter.Model.ErrorConfiguration"}
			, {"AttributeRelationship", "Ixvatro.Biml.SsasEmitter.Model.AttributeRelationship"}
			, {"ProactiveCaching", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCaching"}
			, {"ReportActionParameter", "Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter"}
			, {"PartitionSource", "Ixvatro.Biml.SsasEmitter.Model.PartitionSource"}
			, {"QueryPartitionSource", "Ixvatro.Biml.SsasEmitter.Model.QueryPartitionSource"}
			, {"DatabaseTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DatabaseTablePartitionSource"}
			, {"DsvTablePartitionSource", "Ixvatro.Biml.SsasEmitter.Model.DsvTablePartitionSource"}
			, {"AggregationDesignDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignDimension"}
			, {"AggregationDesignAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationDesignAttribute"}
			, {"AggregationDimension", "Ixvatro.Biml.SsasEmitter.Model.AggregationDimension"}
			, {"AggregationAttribute", "Ixvatro.Biml.SsasEmitter.Model.AggregationAttribute"}
			, {"AttributePermission", "Ixvatro.Biml.SsasEmitter.Model.AttributePermission"}
			, {"CellPermission", "Ixvatro.Biml.SsasEmitter.Model.CellPermission"}
			, {"ImpersonationInfo", "Ixvatro.Biml.SsasEmitter.Model.ImpersonationInfo"}
			, {"RoleMember", "Ixvatro.Biml.SsasEmitter.Model.RoleMember"}
			, {"ProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingSource"}
			, {"TableNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.TableNotificationProactiveCachingSource"}
			, {"QueryNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.QueryNotificationProactiveCachingSource"}
			, {"IncrementalNotificationProactiveCachingSource", "Ixvatro.Biml.SsasEmitter.Model.IncrementalNotificationProactiveCachingSource"}
			, {"ProactiveCachingTableNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingTableNotification"}
			, {"ProactiveCachingQueryNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingQueryNotification"}
			, {"ProactiveCachingIncrementalNotification", "Ixvatro.Biml.SsasEmitter.Model.ProactiveCachingIncrementalNotification"}
			, {"DataMiningModelingFlag", "Ixvatro.Biml.SsasEmitter.Model.DataMiningModelingFlag"}
			, {"DataMiningClassifiedColumn", "Ixvatro.Biml.SsasEmitter.Model.DataMiningClassifiedColumn"}
			, {"MiningModelFoldingParameters", "Ixvatro.Biml.SsasEmitter.Model.MiningModelFoldingParameters"}
			, {"MiningModelAlgorithmParameter", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameter"}
			, {"MiningModelAlgorithmParameterValue", "Ixvatro.Biml.SsasEmitter.Model.MiningModelAlgorithmParameterValue"}
			, {"MeasureGroupDimensionAttribute", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupDimensionAttribute"}
			, {"MeasureGroupPartition", "Ixvatro.Biml.SsasEmitter.Model.MeasureGroupPartition"}
			, {"CubePartition", "Ixvatro.Biml.SsasEmitter.Model.CubePartition"}
			, {"PerspectiveAttribute", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveAttribute"}
			, {"PerspectiveHierarchy", "Ixvatro.Biml.SsasEmitter.Model.PerspectiveHierarchy"}
			, {"DataModel", "Ixvatro.Biml.SsasEmitter.Model.DataItem"}
			, {"CubeDimensionPermission", "Ixvatro.Biml.SsasEmitter.Model.CubeDimensionPermission"}
			};
		
		/// <summary>
		/// Looks the name up exactly, using the dictionary's default case-sensitive comparison; an
		/// unknown name comes back unchanged. Example: "Cube" resolves to the full Cube type name,
		/// while "cube" is returned as "cube".
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static string ResolveFriendlyTypeName(string friendlyTypeName)
		{
			string resultName;
			if (_friendlyTypeNameMapping.TryGetValue(friendlyTypeName, out resultName))
				return resultName;
			return friendlyTypeName;
		}
		
		/// <summary>
		/// Returns the shared static dictionary itself, not a copy, so changes made through the
		/// result are seen by ResolveFriendlyTypeName.
		/// </summary>
		public static Dictionary<string, string> GetFriendlyTypeNames()
		{
			return _friendlyTypeNameMapping;
		}
		
		/// <summary>
		/// Parses only when the context belongs to this node; a context carrying another item is
		/// ignored. It then passes the context's element and the context to the two-argument Parse
		/// overload.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Parse(ParserContext context)
		{
			if (context.FrameworkItem != this)
				return;
				
			Parse(context.XElement, context);
		}

		/// <summary>
		/// Handles one child element of the database element, matched by exact name in the
		/// language's default namespace; anything unmatched goes to the base. Scalar children are
		/// parsed and annotated, collection wrappers are walked for their item elements, and the
		/// impersonation element becomes a single child object.
		/// </summary>
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == XName.Get("CreatedTimestamp", context.LanguageSettings.DefaultXmlNamespace))
			{
				// DateTime.TryParse uses the current culture. A rejected value leaves the property
				// and its counter untouched. The element is annotated with this node and the
				// property name either way, linking the XML back to the model.
				DateTime annotationValue1;
				if (DateTime.TryParse(child.Value, out annotationValue1))
					this.CreatedTimestamp = annotationValue1;
				child.AddAnnotation(this);
				child.AddAnnotation("CreatedTimestamp");
			}
			else if (child.Name == XName.Get("Cubes", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The index counts only matching item elements. Example: a Cubes wrapper holding
				// Cube, another element, then Cube gives the two cubes indexes 0 and 1, and the
				// other element is skipped.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("Cube", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        // Each child is created with this database as parent and fully parsed
				        // through its own sub-context before it is added, so the collection
				        // receives a complete item.
				        var clone = new Cube(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "Cubes", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        Cubes.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("DatabasePermissions", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same pattern as Cubes, for DatabasePermission items; the index starts again at 0
				// for every wrapper element.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("DatabasePermission", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        var clone = new DatabasePermission(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "DatabasePermissions", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        DatabasePermissions.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("DataSourceImpersonation", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The impersonation element is parsed in place, without a wrapper. Its mapping
				// records the element name DataSourceImpersonation against the property
				// DataSourceImpersonationInfo.
				var clone = new ImpersonationInfo(this){
			                BimlFile = context.BimlFile,
			                XmlMapping = {XmlElementName = "DataSourceImpersonation", PropertyName = "DataSourceImpersonationInfo", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				var itemContext = context.CreateSubContext(child, clone);
				clone.ParseInto(itemContext);
				// Assignment replaces any impersonation child set earlier, so when the element
				// appears twice the later one is kept.
				this.DataSourceImpersonationInfo = clone;
			}
			else if (child.Name == XName.Get("DataSources", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same pattern as Cubes, for DataSource items.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("DataSource", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        var clone = new DataSource(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "DataSources", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        DataSources.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("DataSourceViews", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same pattern as Cubes, for DataSourceView items.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("DataSourceView", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        var clone = new DataSourceView(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "DataSourceViews", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        DataSourceViews.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("Dimensions", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same pattern as Cubes, for Dimension items.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("Dimension", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        var clone = new Dimension(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "Dimensions", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        Dimensions.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("LastProcessed", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same parse-then-annotate steps as CreatedTimestamp.
				DateTime annotationValue2;
				if (DateTime.TryParse(child.Value, out annotationValue2))
					this.LastProcessed = annotationValue2;
				child.AddAnnotation(this);
				child.AddAnnotation("LastProcessed");
			}
			else if (child.Name == XName.Get("LastSchemaUpdate", context.LanguageSettings.DefaultXmlNamespace))
			{
				DateTime annotationValue3;
				if (DateTime.TryParse(child.Value, out annotationValue3))
					this.LastSchemaUpdate = annotationValue3;
				child.AddAnnotation(this);
				child.AddAnnotation("LastSchemaUpdate");
			}
			else if (child.Name == XName.Get("LastUpdate", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Only a successful parse calls the setter, and the setter's counter is what
				// Validate checks. A malformed LastUpdate therefore still produces the
				// required-property error.
				DateTime annotationValue4;
				if (DateTime.TryParse(child.Value, out annotationValue4))
					this.LastUpdate = annotationValue4;
				child.AddAnnotation(this);
				child.AddAnnotation("LastUpdate");
			}
			else if (child.Name == XName.Get("Roles", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Same pattern as Cubes, for Role items.
				var i = 0;
				foreach (var grandChild in child.Elements())
				    if (grandChild.Name == XName.Get("Role", context.LanguageSettings.DefaultXmlNamespace))
				    {
				        var clone = new Role(this){
			                BimlFile = context.BimlFile,
				            XmlMapping = {Index = i++, PropertyName = "Roles", FlowFile = context.BimlFile},
			                ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking
			            };
				        var itemContext = context.CreateSubContext(grandChild, clone);
				        clone.ParseInto(itemContext);
				        Roles.Add(clone);
				    }
			}
			else if (child.Name == XName.Get("State", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Enum.Parse here ignores case and also accepts numeric text. Any failure is
				// caught and discarded, so State keeps its previous value, and the annotations are
				// still added.
				try {var annotationValue5 = (CubeState)Enum.Parse(typeof(CubeState), child.Value, true);
					this.State = annotationValue5;
				} 
				catch (Exception) { }
				child.AddAnnotation(this);
				child.AddAnnotation("State");
			}
			else
				base.ParseChild(child, context);
		}

		#endregion
		#region Default Values

		/// <summary>
		/// These defaults match what the output methods omit: default(DateTime) for the timestamps
		/// and Unprocessed for State, which InitializeAstNode also assigns. Changing one of them
		/// without the others would make the defaults and the output disagree.
		/// </summary>
		public static DateTime CreatedTimestampDefaultValue
		{
			get { return default(DateTime); } 
		}
		public static DateTime LastSchemaUpdateDefaultValue
		{
			get { return default(DateTime); } 
		}
		public static DateTime LastProcessedDefaultValue
		{
			get { return default(DateTime); } 
		}
		public static CubeState StateDefaultValue
		{
			get { return CubeState.Unprocessed; } 
		}
		public static DateTime LastUpdateDefaultValue
		{
			get { return default(DateTime); } 
		}

		/// <summary>
		/// Returns the boxed default for this type's scalar properties and passes any other name to
		/// NamedItem.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			switch (propertyName)
			{
				case "CreatedTimestamp":
					return CreatedTimestampDefaultValue;
				case "LastSchemaUpdate":
					return LastSchemaUpdateDefaultValue;
				case "LastProcessed":
					return LastProcessedDefaultValue;
				case "State":
					return StateDefaultValue;
				case "LastUpdate":
					return LastUpdateDefaultValue;
				default:
					return NamedItem.GetDefaultValue(propertyName);
			}
		}

		/// <summary>
		/// Unboxes the result, so T must be the exact property type. Example:
		/// GetDefaultValue&lt;CubeState&gt;("State") returns Unprocessed, but
		/// GetDefaultValue&lt;DateTime&gt;("State") throws InvalidCastException.
		/// </summary>
		public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}

		#endregion
		#region Xml Emitting

		/// <summary>
		/// Writes the element at the given indent, with its attributes and, on request, the default
		/// namespace declaration. HasAnyBimlChildNodes always returns true, so the self-closing
		/// form is never chosen; children are written one level deeper, followed by the closing
		/// tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var prefixText = GetSchemaLocalName();
			builder.Append(indentCount, @"<{0}", prefixText);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(@" />");
				return;
			}
			builder.AppendLine(@">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, @"</{0}>", prefixText);
		}
		
		/// <summary>
		/// Emits the base children first, then each non-empty collection wrapped in its plural
		/// element, then the impersonation child, then the scalars. Empty collections,
		/// default-valued timestamps and an Unprocessed State are left out, but LastUpdate is
		/// written every time, so the method always reports children.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var hasChildren = base.GetBimlChildFragment(builder, indentCount);
		
			// Each wrapper opens and closes at the current indent. Its items are written one level
			// deeper, without their own namespace declaration.
			if (DatabasePermissions.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<DatabasePermissions>");
				foreach (var item in DatabasePermissions)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</DatabasePermissions>");
			}
			if (Dimensions.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<Dimensions>");
				foreach (var item in Dimensions)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</Dimensions>");
			}
			if (Cubes.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<Cubes>");
				foreach (var item in Cubes)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</Cubes>");
			}
			if (DataSources.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<DataSources>");
				foreach (var item in DataSources)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</DataSources>");
			}
			if (DataSourceViews.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<DataSourceViews>");
				foreach (var item in DataSourceViews)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</DataSourceViews>");
			}
			if (Roles.Count > 0)
			{
				hasChildren = true;
				builder.AppendLine(indentCount, @"<Roles>");
				foreach (var item in Roles)
					item.GetBimlFragment(builder, indentCount + 1, false);
				builder.AppendLine(indentCount, @"</Roles>");
			}
			if (DataSourceImpersonationInfo != null)
			{
				hasChildren = true;
				// Written at the same indent as the collection wrappers, with no wrapper of its
				// own.
				DataSourceImpersonationInfo.GetBimlFragment(builder, indentCount, false);
			}
			hasChildren = true;
			// Dates use the sortable "s" format under the invariant culture, a yyyy-MM-ddTHH:mm:ss
			// pattern with no fraction and no offset, and are then XML-escaped.
			if (CreatedTimestamp != default(DateTime))
				builder.AppendLine(indentCount, @"<CreatedTimestamp>{0}</CreatedTimestamp>", CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
			if (LastSchemaUpdate != default(DateTime))
				builder.AppendLine(indentCount, @"<LastSchemaUpdate>{0}</LastSchemaUpdate>", LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
			if (LastProcessed != default(DateTime))
				builder.AppendLine(indentCount, @"<LastProcessed>{0}</LastProcessed>", LastProcessed.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
			// State is written by its enum name, which the case-insensitive Enum.Parse in
			// ParseChild reads back.
			if (State != CubeState.Unprocessed)
				builder.AppendLine(indentCount, @"<State>{0}</State>", State.ToString().EscapeXmlText());
			// Written even at default(DateTime), in keeping with its required status.
			builder.AppendLine(indentCount, @"<LastUpdate>{0}</LastUpdate>", LastUpdate.ToString("s", CultureInfo.InvariantCulture).EscapeXmlText());
	 		return hasChildren;
		}
		
		/// <summary>
		/// Always true because LastUpdate is always emitted, so a database element always has
		/// content.
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{		
			return true;
		}

		#endregion
		#region JSON Emitting

		
		/// <summary>
		/// Appends this node's JSON properties after the base's. It threads includeLeadingComma so
		/// that every property after the first gets a leading comma. Example: if the base wrote
		/// nothing and only State is set, State is written without a comma and the flag becomes
		/// true, so a collection that follows starts with a comma.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// Scalars are skipped at their defaults unless includeDefaultValues is set, and names
			// switch to lower camel case when camelCaseNames is set.
			if (CreatedTimestamp != default(DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "createdTimestamp" : "CreatedTimestamp", "\"" + CreatedTimestamp.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (LastSchemaUpdate != default(DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastSchemaUpdate" : "LastSchemaUpdate", "\"" + LastSchemaUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (LastProcessed != default(DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastProcessed" : "LastProcessed", "\"" + LastProcessed.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (State != CubeState.Unprocessed || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", "\"" + State.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (LastUpdate != default(DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "lastUpdate" : "LastUpdate", "\"" + LastUpdate.ToString("s", CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (DataSourceImpersonationInfo != null)
			{
				// The nested object gets its own comma flag, starting false, so its first property
				// has no leading comma whatever the outer state is.
				builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSourceImpersonationInfo" : "DataSourceImpersonationInfo");
				var secondaryLeadingComma = false;
				DataSourceImpersonationInfo.GetJson(builder, ref secondaryLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}
			else if (includeNullValues)
			{
				// A null impersonation child is written as an explicit null only when
				// includeNullValues is set; otherwise it is left out.
				builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSourceImpersonationInfo" : "DataSourceImpersonationInfo");
				includeLeadingComma = true;				
			}
			// A collection appears when it is non-empty or when includeEmptyCollections is set.
			// The shared emitter writes its items, and the list starts without a leading comma.
			if (includeEmptyCollections || DatabasePermissions.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "databasePermissions" : "DatabasePermissions");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DatabasePermissions);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || Dimensions.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dimensions" : "Dimensions");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Dimensions);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || Cubes.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "cubes" : "Cubes");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Cubes);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || DataSources.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSources" : "DataSources");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DataSources);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || DataSourceViews.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSourceViews" : "DataSourceViews");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, DataSourceViews);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || Roles.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "roles" : "Roles");
				builder.AppendLine();
				includeLeadingComma = true;
				Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Roles);
				builder.AppendLine("]");
			}
		}
		
		#endregion	
		#region Reflection Helpers

		///<summary>
		/// Gets the reflection info for an Xml parse path.
		///</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
		    // Only paths rooted at Biml are handled. The bare root maps to the Database type, a
		    // Biml/ prefix is stripped, and any other input yields null.
		    if (input.StartsWith("Biml/", StringComparison.Ordinal))
		        input = input.Substring(5);
			else if (input == "Biml")
				return typeof(Database);
			else 
		        return null;
		    
		    var remainder = input;
			// Example: "Biml/Cubes/Cube/Name" becomes "Cubes/Cube/Name" and splits into parent
			// Cubes and remainder "Cube/Name". That splits again into Cube and "Name", which goes
			// to Cube's own resolver. A single segment such as "State" resolves to a property of
			// this type.
			var pathPiece = remainder.IndexOf("/", StringComparison.Ordinal);
			if (pathPiece < 0)
			{
				switch (remainder)
				{
					case "CreatedTimestamp":
						return typeof(Database).GetProperty("CreatedTimestamp");
					case "LastSchemaUpdate":
						return typeof(Database).GetProperty("LastSchemaUpdate");
					case "LastProcessed":
						return typeof(Database).GetProperty("LastProcessed");
					case "State":
						return typeof(Database).GetProperty("State");
					case "LastUpdate":
						return typeof(Database).GetProperty("LastUpdate");
					case "DataSourceImpersonationInfo":
						return typeof(Database).GetProperty("DataSourceImpersonationInfo");
					case "DatabasePermissions":
						return typeof(Database).GetProperty("DatabasePermissions");
					case "Dimensions":
						return typeof(Database).GetProperty("Dimensions");
					case "Cubes":
						return typeof(Database).GetProperty("Cubes");
					case "DataSources":
						return typeof(Database).GetProperty("DataSources");
					case "DataSourceViews":
						return typeof(Database).GetProperty("DataSourceViews");
					case "Roles":
						return typeof(Database).GetProperty("Roles");
				}
			}
			else
			{
				var parent = remainder.Substring(0, pathPiece);
				remainder = remainder.Substring(pathPiece + 1);
				// Nested impersonation paths use the XML element name DataSourceImpersonation,
				// while the single-segment case uses the property name
				// DataSourceImpersonationInfo.
				if (parent == "DataSourceImpersonation")
					return ImpersonationInfo.GetReflectionInfoFromXmlParsePath(remainder);
				if (parent == "DatabasePermissions")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "DatabasePermission")
							return typeof(DatabasePermission);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "DatabasePermission")
							return DatabasePermission.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
				if (parent == "Dimensions")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "Dimension")
							return typeof(Dimension);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "Dimension")
							return Dimension.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
				if (parent == "Cubes")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "Cube")
							return typeof(Cube);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "Cube")
							return Cube.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
				if (parent == "DataSources")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "DataSource")
							return typeof(DataSource);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "DataSource")
							return DataSource.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
				if (parent == "DataSourceViews")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "DataSourceView")
							return typeof(DataSourceView);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "DataSourceView")
							return DataSourceView.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
				if (parent == "Roles")
				{
					var pathPiece2 = remainder.IndexOf("/", StringComparison.Ordinal);
					if (pathPiece2 < 0)
					{
						if (remainder == "Role")
							return typeof(Role);
					}
					else
					{
						parent = remainder.Substring(0, pathPiece2);
						remainder = remainder.Substring(pathPiece2 + 1);
						if (parent == "Role")
							return Role.GetReflectionInfoFromXmlParsePath(remainder);
					}
				}
			}
		    // Paths this type does not recognise fall through to NamedItem with the Biml/ prefix
		    // already removed. Example: "Biml/Name" arrives there as "Name", and
		    // "Biml/Cubes/Other" as "Cubes/Other".
		    return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}
		
		/// <summary>
		/// Gets a list of properties that can be used as the parent of the Database item
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Returns a new empty list: no property of another type is listed as a parent for a
			// database.
			return new List<PropertyInfo>();
		}
		#endregion
	}

}
