namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Xml;
	using System.Xml.Linq;
	using System.Reflection;
	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using System.Reflection.Emit;
	using System.Linq.Expressions;
	using System.ComponentModel;

	/// <summary>
	///Defines the structure and properties of a set of related cube hierarchies created using
	///any one of several methods, including an explicit definition or generation using the
	///Cube Structure wizard.
	/// </summary>
	public partial class CubeHierarchy : AstNode
	{
		#region PartialMethods
        /// <summary>
        /// Optional hooks. Without an implementing declaration these calls have no effect. The
        /// Changing hook runs while the field still holds the old value and receives the new one.
        /// The Changed hook runs after the field and the explicit-set flag have been updated.
        /// </summary>
        partial void OnHierarchyIDChanged();

        partial void OnHierarchyIDChanging(string value);

        partial void OnOptimizedStateChanged();

        partial void OnOptimizedStateChanging(OptimizedState value);

        partial void OnVisibleChanged();

        partial void OnVisibleChanging(bool value);

        partial void OnEnabledChanged();

        partial void OnEnabledChanging(bool value);
		#endregion

		#region Constructors
		/// <summary>
		/// The parent goes to the base node. The OptimizedState, Visible and Enabled defaults are
		/// applied afterwards by InitializeAstNode.
		/// </summary>
		public CubeHierarchy(IFrameworkItem parentItem) 
			: base(parentItem)
			{
			InitializeAstNode();
		}
		#endregion
		

		#region Properties
		/// <summary>
		/// The ID of the dimension hierarchy on which this cube hierarchy is based.
		/// </summary>
		[AstXNameBinding("HierarchyID")]
		public System.String HierarchyID
		{
			get
			{
				return this._hierarchyID;
			}
		
			set
			{
				// On a read-only node a write is dropped silently unless the global override is
				// on. A dropped write changes nothing, not even the set counter.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// Every accepted write is counted, including a write of the current value, so
					// the count can be higher than the number of real changes.
					this._countSetHierarchyID++;
				
					// With change infrastructure disabled, the value is stored without hooks or
					// notifications. The explicit-set flag is still raised only by a differing
					// value.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._hierarchyID != value)
						{
							this._isHierarchyIDExplicitlySet = true;
						}
						
						this._hierarchyID = value;
					}
					else
					{
						// An equal value ends here, so no hook or notification fires for a
						// non-change.
						if (this._hierarchyID != value)
						{
					    	// Captured before assignment so the notification can report both the
					    	// old and the new value.
					    	var originalValue = this._hierarchyID;
						
							this.OnHierarchyIDChanging(value);
					    	this._hierarchyID = value;
						
							this._isHierarchyIDExplicitlySet = true;
						
							this.OnHierarchyIDChanged();
							// Raised after the Changed hook, so listeners see whatever that hook
							// did.
							VulcanOnPropertyChanged("HierarchyID", originalValue, this._hierarchyID);
							
							// A null target skips only this forwarding step.
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("HierarchyID"));
							}
						}
					}
				
				}
				
				return;
			}

		}

		/// <summary>
		/// Indicates when unused aggregations (performance-related data structures) should be calculated
		/// or whether they should be calculated on demand. Fully optimized 
		/// (FullyOptimized) causes unused aggregations to be calculated during processing.
		/// </summary>
		[AstXNameBinding("OptimizedState")]
		public Ixvatro.Biml.SsasEmitter.Model.OptimizedState OptimizedState
		{
			get
			{
				return this._optimizedState;
			}
		
			set
			{
				// Same write rules as HierarchyID: a read-only guard, a counter on every accepted
				// write, and events only on an actual change.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetOptimizedState++;
				
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._optimizedState != value)
						{
							this._isOptimizedStateExplicitlySet = true;
						}
						
						this._optimizedState = value;
					}
					else
					{
						if (this._optimizedState != value)
						{
					    	var originalValue = this._optimizedState;
						
							this.OnOptimizedStateChanging(value);
					    	this._optimizedState = value;
						
							this._isOptimizedStateExplicitlySet = true;
						
							this.OnOptimizedStateChanged();
							VulcanOnPropertyChanged("OptimizedState", originalValue, this._optimizedState);
							
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("OptimizedState"));
							}
						}
					}
				
				}
				
				return;
			}

		}

		/// <summary>
		/// Defines whether a hierarchy is visible to client applications. True indicates 
		/// that the hierarchy is visible, and False indicates it is not visible. 
		/// </summary>
		[AstXNameBinding("Visible")]
		public System.Boolean Visible
		{
			get
			{
				return this._visible;
			}
		
			set
			{
				// Same write rules as HierarchyID.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetVisible++;
				
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._visible != value)
						{
							this._isVisibleExplicitlySet = true;
						}
						
						this._visible = value;
					}
					else
					{
						if (this._visible != value)
						{
					    	var originalValue = this._visible;
						
							this.OnVisibleChanging(value);
					    	this._visible = value;
						
							this._isVisibleExplicitlySet = true;
						
							this.OnVisibleChanged();
							VulcanOnPropertyChanged("Visible", originalValue, this._visible);
							
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Visible"));
							}
						}
					}
				
				}
				
				return;
			}

		}

		/// <summary>
		/// Defines whether a client application can use the hierarchy. True indicates 
		/// that the hierarchy can be used, and False indicates that it cannot be used.
		/// </summary>
		[AstXNameBinding("Enabled")]
		public System.Boolean Enabled
		{
			get
			{
				return this._enabled;
			}
		
			set
			{
				// Same write rules as HierarchyID.
				if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetEnabled++;
				
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._enabled != value)
						{
							this._isEnabledExplicitlySet = true;
						}
						
						this._enabled = value;
					}
					else
					{
						if (this._enabled != value)
						{
					    	var originalValue = this._enabled;
						
							this.OnEnabledChanging(value);
					    	this._enabled = value;
						
							this._isEnabledExplicitlySet = true;
						
							this.OnEnabledChanged();
							VulcanOnPropertyChanged("Enabled", originalValue, this._enabled);
							
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
							}
						}
					}
				
				}
				
				return;
			}

		}
		#endregion

		#region Fields
		private string _hierarchyID;
		private bool _isHierarchyIDExplicitlySet;
		private int _countSetHierarchyID;
		private Ixvatro.Biml.SsasEmitter.Model.OptimizedState _optimizedState;
		private bool _isOptimizedStateExplicitlySet;
		private int _countSetOptimizedState;
		private bool _visible;
		private bool _isVisibleExplicitlySet;
		private int _countSetVisible;
		private bool _enabled;
		private bool _isEnabledExplicitlySet;
		private int _countSetEnabled;
		#endregion

		#region Methods
		/// <summary>
		/// Returns a property value for a given property name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Names are matched case-sensitively. Unknown names fall through to the base node.
			if (propertyName == "HierarchyID")
			{
				return HierarchyID;
			}
			if (propertyName == "OptimizedState")
			{
				return this.OptimizedState;
			}
			if (propertyName == "Visible")
			{
				return Visible;
			}
			if (propertyName == "Enabled")
			{
				return Enabled;
			}
			return base.GetPropertyValue(propertyName);
		}
		
		/// <summary>
		/// Copies structural content from a source framework item to this framework
		/// item. All framework subitems and structural properties will be copied; 
		/// literal values like names, paths, etc. will not be.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Always throws. Duplicate and DuplicateInto are the copy path this class implements.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// Merges structural content from a source framework item into this framework
		/// item. Framework subitems and structural properties will be merged on an 
		/// individual basis via the framework item designer attribute.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			// Always throws, whatever the arguments.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// Writes out the appropriate XML for a given property on this object. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// Always throws. XML is produced as a whole through GetBimlFragment instead.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		/// <summary>
		/// Writes out the appropriate XML for a given property on this object. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			// Always throws, for every property name and index.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		#endregion
		
		
		#region PrivateMethods
		/// <summary>
		/// Initializes the node into its default state. If you create new properties 
		/// you should explicitly populate them here except for Nodes, XNodes, and 
		/// Properties which are created in the constructor. 
		/// </summary>
		private void InitializeAstNode()
		{
			// Fields are assigned directly, so initialization raises no events and leaves the
			// explicit-set flags false. These values must match the DefaultValue properties and
			// the default checks in GetJson, GetBimlChildFragment and HasAnyBimlChildNodes.
			this._optimizedState = Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized;
			this._visible = true;
			this._enabled = true;
		}
		#endregion
		

		#region Overrides
		/// <summary>
		/// Returns the name of the schema element that is associated with this object.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			// Inside a cube dimension's Hierarchies collection the element is named Hierarchy
			// instead of the base name.
			if (XmlMapping.PropertyName == "Hierarchies")
			{
				return "Hierarchy";
			}
			
			return base.GetSchemaLocalName();
		}

		/// <summary>
		/// Returns a list of ScopeBoundaries that are bindable within this AstNode.  Must return all
		/// bindable nodes so that symbol table search can be restricted properly.  Can be used to restrict
		/// what order scopined nodes are resolved in.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>
			{ 
				 this.ScopeBoundary
			};

		}

		public override IFrameworkItem Duplicate()
		{
			 return this.Duplicate(this.ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			var defaultDuplicateMapping = new Dictionary<IFrameworkItem, IFrameworkItem>();
			return this.Duplicate(parentItem, defaultDuplicateMapping);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Expected to put an entry for this node into duplicateMapping. If that entry is
			// missing, the indexer below throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// The type check runs after the base copy. Any target derived from CubeHierarchy is
			// accepted.
			if ((object)targetItem == null || !typeof(CubeHierarchy).IsAssignableFrom(targetItem.GetType()))
			{
			   throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			var typedTargetItem = (CubeHierarchy)targetItem;
			// Values go through the target's setters, so its read-only guard, set counters and
			// change notifications all apply. On a read-only target these writes are dropped.
			typedTargetItem.HierarchyID = this.HierarchyID;
			typedTargetItem.OptimizedState = this.OptimizedState;
			typedTargetItem.Visible = this.Visible;
			typedTargetItem.Enabled = this.Enabled;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk carries only the XML mapping names. Every property keeps its constructor
			// default.
			var husk = new CubeHierarchy(parentItem) {
				XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName }
			};

			return husk;
		}

		/// <summary>
		/// Gets the JSON for this node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// includeLeadingComma is shared with the base call. Each property written sets it, so
			// the next one is prefixed with a comma.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// A null HierarchyID is written as JSON null only when includeNullValues is set.
			// Otherwise it is omitted.
			if (HierarchyID != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchyID" : "HierarchyID", HierarchyID == null ? "null" : "\"" + JsonExtensions.JsonEscape(HierarchyID.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Default values are skipped unless includeDefaultValues is set. The enum is written
			// as its name in quotes.
			if (this.OptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "optimizedState" : "OptimizedState", "\"" + JsonExtensions.JsonEscape(this.OptimizedState.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (Visible != true || includeDefaultValues)
			{
				// bool.ToString yields True or False, which is lowered to the JSON literals true
				// or false.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "visible" : "Visible", Visible.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			if (Enabled != true || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "enabled" : "Enabled", Enabled.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)	
		{
			// Only slash-free names are resolved here. Any path containing a slash goes straight
			// to AstNode. A null input throws NullReferenceException.
			if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
			{
				if (input == "HierarchyID")
				{
					return typeof(CubeHierarchy).GetProperty("HierarchyID");
				}
				if (input == "OptimizedState")
				{
					return typeof(CubeHierarchy).GetProperty("OptimizedState");
				}
				if (input == "Visible")
				{
					return typeof(CubeHierarchy).GetProperty("Visible");
				}
				if (input == "Enabled")
				{
					return typeof(CubeHierarchy).GetProperty("Enabled");
				}
			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// Returns a list of potential XML parent properties for this object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// CubeDimension.Hierarchies is the only XML parent property of this node.
			return new List<PropertyInfo>{ typeof(CubeDimension).GetProperty("Hierarchies") };
		}

		public override bool StructureEquals(object value)
		{
			var typedValue = value as CubeHierarchy;
			// A null argument, or one of another type, compares unequal.
			return null != typedValue && this.StructureEquals(typedValue);
		}

		private bool StructureEquals(CubeHierarchy value)
		{
			if (!base.StructureEquals(value))
				return false;
			// Ordinal comparison. Null equals only null.
			if (this.HierarchyID != value.HierarchyID)
				return false;
			if (this.OptimizedState != value.OptimizedState)
				return false;
			if (this.Visible != value.Visible)
				return false;
			if (this.Enabled != value.Enabled)
				return false;
			
			return true;
		}

		public new static string FriendlyTypeNameStatic { get{ return "CubeHierarchy";}}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
		public override string FriendlyTypeName { get{ return FriendlyTypeNameStatic; } }

        protected override void ParseChild(XElement child, ParserContext context)
		{
			// Children are matched by local name in the language's default namespace. Anything
			// else, including a same-named element in another namespace, goes to the base parser.
			if(child.Name == XName.Get("Enabled", context.LanguageSettings.DefaultXmlNamespace))
			{
				bool resultEnabled;
				// Unparsable text such as "yes" leaves Enabled unchanged. bool.TryParse accepts
				// true or false in any letter case. The element is annotated either way.
				if (bool.TryParse(child.Value, out resultEnabled))
				{
					this.Enabled = resultEnabled;
				}
				child.AddAnnotation(this);
				child.AddAnnotation("Enabled");
				return;
			}
			if(child.Name == XName.Get("HierarchyID", context.LanguageSettings.DefaultXmlNamespace))
			{
				this.HierarchyID = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("HierarchyID");
				return;
			}
			if(child.Name == XName.Get("OptimizedState", context.LanguageSettings.DefaultXmlNamespace))
			{
				try
				{
					// Parsing ignores case, so "fullyoptimized" is accepted, and Enum.Parse also
					// accepts numeric text. Any failure is swallowed and the current value stays.
					var resultOptimizedState = (Ixvatro.Biml.SsasEmitter.Model.OptimizedState)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.OptimizedState), child.Value, true);
					this.OptimizedState = resultOptimizedState;
				}
				catch (Exception){}
				child.AddAnnotation(this);
				child.AddAnnotation("OptimizedState");
				return;
			}
			if(child.Name == XName.Get("Visible", context.LanguageSettings.DefaultXmlNamespace))
			{
				bool resultVisible;
				if (bool.TryParse(child.Value, out resultVisible))
				{
					this.Visible = resultVisible;
				}
				child.AddAnnotation(this);
				child.AddAnnotation("Visible");
				return;
			}
			base.ParseChild(child, context);
		}
		#endregion

		#region Defaults
		/// <summary>
		/// Default value for the HierarchyID property
		/// </summary>
		public static string HierarchyIDDefaultValue { get { return null; } }

		/// <summary>
		/// Default value for the OptimizedState property
		/// </summary>
		public static Ixvatro.Biml.SsasEmitter.Model.OptimizedState OptimizedStateDefaultValue { get { return Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized; } }

		/// <summary>
		/// Default value for the Visible property
		/// </summary>
		public static bool VisibleDefaultValue { get { return true; } }

		/// <summary>
		/// Default value for the Enabled property
		/// </summary>
		public static bool EnabledDefaultValue { get { return true; } }

		/// <summary>
		/// Retrieve the default value of the specified property
		/// </summary>
		public new static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "HierarchyID")
			{
				return CubeHierarchy.HierarchyIDDefaultValue;
			}
			if (propertyName == "OptimizedState")
			{
				return CubeHierarchy.OptimizedStateDefaultValue;
			}
			if (propertyName == "Visible")
			{
				return CubeHierarchy.VisibleDefaultValue;
			}
			if (propertyName == "Enabled")
			{
				return CubeHierarchy.EnabledDefaultValue;
			}
			return AstNode.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// A strongly-typed method for retrieving default values on a property
		/// </summary>
		public new static T GetDefaultValue<T>(string propertyName)
		{
			// Unboxing needs the exact type. GetDefaultValue<bool>("Visible") works, while
			// GetDefaultValue<int>("Visible") throws InvalidCastException.
			return (T)GetDefaultValue(propertyName);
		}
		#endregion

		#region BimlOutput
		/// <summary>
		/// Gets the Biml fragment for this node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{				
			var elementName = this.GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);
			
			if (includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
			}

			// A self-closing element is written when nothing differs from the defaults. This
			// relies on HasAnyBimlChildNodes matching the conditions in GetBimlChildFragment.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			
			builder.AppendLine(">");
			this.GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
		}
		
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var contentWritten = base.GetBimlChildFragment(builder, indentCount);
			contentWritten = true;
			
			if (HierarchyID != null)           
			{ 
				// The text is XML-escaped, so an ID of a<b is written as a&lt;b.
				builder.AppendLine(indentCount, "<HierarchyID>{0}</HierarchyID>", HierarchyID == null ? string.Empty : UnencodedXml.EscapeXmlText(HierarchyID.ToString()));
			}
			
			if (this.OptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized)           
			{ 
				builder.AppendLine(indentCount, "<OptimizedState>{0}</OptimizedState>", UnencodedXml.EscapeXmlText(this.OptimizedState.ToString()));
			}
			
			if (!Visible)           
			{ 
				// Written as lowercase false. Only the non-default value is emitted.
				builder.AppendLine(indentCount, "<Visible>{0}</Visible>", Visible.ToString().ToLowerInvariant());
			}
			
			if (!Enabled)           
			{ 
				builder.AppendLine(indentCount, "<Enabled>{0}</Enabled>", Enabled.ToString().ToLowerInvariant());
			}
			
			return contentWritten;
		}
		
		protected override bool HasAnyBimlChildNodes()
		{
			// Must list the same conditions as GetBimlChildFragment. If they diverge, a
			// self-closing tag drops real content, or an empty element pair is written.
			return HierarchyID != null || this.OptimizedState != Ixvatro.Biml.SsasEmitter.Model.OptimizedState.FullyOptimized || !Visible || !Enabled || base.HasAnyBimlChildNodes();
		}
		#endregion
	}

}
