/*
 * Holds the proactive caching settings of an SSAS object as a node in the Biml model tree, and
 * moves them between Biml XML, the in-memory tree, JSON and structural comparison. ParseChild
 * reads each recognised child element into a property through its setter. GetBimlFragment and
 * GetBimlChildFragment write the same values back, leaving out any that equal the defaults set in
 * InitializeAstNode. The settings' setters are gated by the node's read-only state and a global
 * override, and outside the global no-notification mode they raise change events only when the
 * value actually differs. The one child node, Source, is carried through parsing, duplication,
 * JSON, reference collection and equality by delegating to its own methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Biml.SsasEmitter.Model;


	
	namespace Ixvatro.Biml.SsasEmitter.Model
	{

		/// <summary>
		/// Core SSAS language component used to describe proactive caching.
		/// </summary>
		
	public class ProactiveCaching : AstNode {

		/// <summary>
		/// InitializeAstNode must run here so that Enabled, AggregationStorage and OnlineMode start
		/// at the values the writers and the DefaultValue properties treat as omitted. The TimeSpan
		/// fields are left at zero, which is also their omitted default.
		/// </summary>
		public ProactiveCaching(IFrameworkItem parentItem) : base(parentItem) { 
			InitializeAstNode();
		}
		
		
		/// <summary>
		/// Each setting has three fields: a backing field, a flag that turns true only when a set
		/// actually changes the value, and a counter of set calls that pass the read-only gate. The
		/// counter includes calls that pass an unchanged value.
		/// </summary>
		private TimeSpan _silenceInterval;
		private bool _isSilenceIntervalExplicitlySet = false;
		private int _countSetSilenceInterval = 0;
		
		/// <summary>
		/// Sets or gets the silence interval. The silence interval is the amount of time that must pass after an update notification before cache refresh occurs.
		/// </summary>
		[AstXNameBinding("SilenceInterval", PropertyRole.Value, SchemaType.Xsd)]
		public TimeSpan SilenceInterval
		{
			get
			{
					{
						return _silenceInterval;
					}
			}
			set
			{
				// A set on a read-only node is dropped without error unless the global override
				// for read-only items is on. When it is dropped, neither the counter nor the field
				// moves.
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetSilenceInterval++;
					// With change events globally disabled, the value is stored directly and no
					// notification fires. The explicit flag still turns on only for a differing
					// value, so assigning zero to a fresh node counts the call but leaves the
					// setting unmarked.
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_silenceInterval != value))
						{
							_isSilenceIntervalExplicitlySet = true;
						}
						_silenceInterval = value;
						return;
					}
					else
					if((_silenceInterval != value))
					{
						// Only a real change reaches this point. The old value is captured before
						// the field is overwritten so VulcanOnPropertyChanged can report both, and
						// then the notification target, when present, gets a plain event carrying
						// the property name.
						TimeSpan originalValue = _silenceInterval;
						_silenceInterval = value;
						_isSilenceIntervalExplicitlySet = true;
						VulcanOnPropertyChanged("SilenceInterval", originalValue, _silenceInterval);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SilenceInterval"));
						}
					}
				}
			}
		}
		/// <summary>
		/// This follows the same field, flag and counter scheme as SilenceInterval, and the setter
		/// below has the same gate and two notification paths.
		/// </summary>
		private TimeSpan _silenceOverrideInterval;
		private bool _isSilenceOverrideIntervalExplicitlySet = false;
		private int _countSetSilenceOverrideInterval = 0;
		
		/// <summary>
		/// Sets or gets the silence override interval. The silence override interval is the amount of time that will pass before aggregations are changed. This value overrides the standard silence interval.
		/// </summary>
		[AstXNameBinding("SilenceOverrideInterval", PropertyRole.Value, SchemaType.Xsd)]
		public TimeSpan SilenceOverrideInterval
		{
			get
			{
					{
						return _silenceOverrideInterval;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetSilenceOverrideInterval++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_silenceOverrideInterval != value))
						{
							_isSilenceOverrideIntervalExplicitlySet = true;
						}
						_silenceOverrideInterval = value;
						return;
					}
					else
					if((_silenceOverrideInterval != value))
					{
						TimeSpan originalValue = _silenceOverrideInterval;
						_silenceOverrideInterval = value;
						_isSilenceOverrideIntervalExplicitlySet = true;
						VulcanOnPropertyChanged("SilenceOverrideInterval", originalValue, _silenceOverrideInterval);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SilenceOverrideInterval"));
						}
					}
				}
			}
		}
		/// <summary>
		/// This follows the same scheme as SilenceInterval. Zero is the omitted default for XML and
		/// JSON output.
		/// </summary>
		private TimeSpan _forceRebuildInterval;
		private bool _isForceRebuildIntervalExplicitlySet = false;
		private int _countSetForceRebuildInterval = 0;
		
		/// <summary>
		/// Sets or gets the force rebuild interval. The force rebuild interval is the maximum amount of time that passes without cache refresh (while nonempty change notifications continue to arrive).
		/// </summary>
		[AstXNameBinding("ForceRebuildInterval", PropertyRole.Value, SchemaType.Xsd)]
		public TimeSpan ForceRebuildInterval
		{
			get
			{
					{
						return _forceRebuildInterval;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetForceRebuildInterval++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_forceRebuildInterval != value))
						{
							_isForceRebuildIntervalExplicitlySet = true;
						}
						_forceRebuildInterval = value;
						return;
					}
					else
					if((_forceRebuildInterval != value))
					{
						TimeSpan originalValue = _forceRebuildInterval;
						_forceRebuildInterval = value;
						_isForceRebuildIntervalExplicitlySet = true;
						VulcanOnPropertyChanged("ForceRebuildInterval", originalValue, _forceRebuildInterval);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ForceRebuildInterval"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Starts false through InitializeAstNode, so setting false on a fresh node counts the call
		/// without marking the value explicit.
		/// </summary>
		private bool _enabled;
		private bool _isEnabledExplicitlySet = false;
		private int _countSetEnabled = 0;
		
		/// <summary>
		/// Enables or disables proactive caching.
		/// </summary>
		[AstXNameBinding("Enabled", PropertyRole.Value, SchemaType.Xsd)]
		public bool Enabled
		{
			get
			{
					{
						return _enabled;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetEnabled++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_enabled != value))
						{
							_isEnabledExplicitlySet = true;
						}
						_enabled = value;
						return;
					}
					else
					if((_enabled != value))
					{
						bool originalValue = _enabled;
						_enabled = value;
						_isEnabledExplicitlySet = true;
						VulcanOnPropertyChanged("Enabled", originalValue, _enabled);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Starts at StorageType.Regular, which the Biml and JSON writers leave out as the default.
		/// </summary>
		private StorageType _aggregationStorage;
		private bool _isAggregationStorageExplicitlySet = false;
		private int _countSetAggregationStorage = 0;
		
		/// <summary>
		/// Gets or sets where the aggregation structures (such as flexible aggregations) will be stored when they are proactively cached.
		/// </summary>
		[AstXNameBinding("AggregationStorage", PropertyRole.Value, SchemaType.Xsd)]
		public StorageType AggregationStorage
		{
			get
			{
					{
						return _aggregationStorage;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetAggregationStorage++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_aggregationStorage != value))
						{
							_isAggregationStorageExplicitlySet = true;
						}
						_aggregationStorage = value;
						return;
					}
					else
					if((_aggregationStorage != value))
					{
						StorageType originalValue = _aggregationStorage;
						_aggregationStorage = value;
						_isAggregationStorageExplicitlySet = true;
						VulcanOnPropertyChanged("AggregationStorage", originalValue, _aggregationStorage);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AggregationStorage"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Source holds a child node rather than a plain value, so it has no explicit-set flag or
		/// set counter. Its equality test below compares references.
		/// </summary>
		private ProactiveCachingSource _source;
		
		/// <summary>
		/// Gets or sets the data sources to be monitored for changes in source data.
		/// </summary>
		[AstXNameBinding("Source", PropertyRole.Value, SchemaType.Xsd)]
		public ProactiveCachingSource Source
		{
			get
			{
					{
						return _source;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					// In the no-notification mode the new child is stored as is, without the
					// XmlMapping.PropertyName tagging that the notifying path applies.
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_source = value;
						return;
					}
					if((_source != value))
					{
						ProactiveCachingSource originalValue = _source;
						_source = value;
						if((_source != null))
						{
							// Records on the child's mapping that it sits under this node's Source
							// property. A null value skips the tagging and just clears the
							// reference before the change is reported.
							_source.XmlMapping.PropertyName = "Source";
						}
						VulcanOnPropertyChanged("Source", originalValue, _source);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Source"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Starts at ProactiveCachingOnlineMode.Immediate through InitializeAstNode. Writers omit
		/// that value.
		/// </summary>
		private ProactiveCachingOnlineMode _onlineMode;
		private bool _isOnlineModeExplicitlySet = false;
		private int _countSetOnlineMode = 0;
		
		/// <summary>
		/// Gets a value that sets the proactive cache online mode. The default value is Immediate.
		/// </summary>
		[AstXNameBinding("OnlineMode", PropertyRole.Value, SchemaType.Xsd)]
		public ProactiveCachingOnlineMode OnlineMode
		{
			get
			{
					{
						return _onlineMode;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetOnlineMode++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_onlineMode != value))
						{
							_isOnlineModeExplicitlySet = true;
						}
						_onlineMode = value;
						return;
					}
					else
					if((_onlineMode != value))
					{
						ProactiveCachingOnlineMode originalValue = _onlineMode;
						_onlineMode = value;
						_isOnlineModeExplicitlySet = true;
						VulcanOnPropertyChanged("OnlineMode", originalValue, _onlineMode);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("OnlineMode"));
						}
					}
				}
			}
		}
		/// <summary>
		/// This follows the same scheme as SilenceInterval, with zero as the omitted default.
		/// </summary>
		private TimeSpan _latency;
		private bool _isLatencyExplicitlySet = false;
		private int _countSetLatency = 0;
		
		/// <summary>
		/// Gets or sets the amount of time that is required to reprocess a partition, dimension, or measure group after it is detected as being changed.
		/// </summary>
		[AstXNameBinding("Latency", PropertyRole.Value, SchemaType.Xsd)]
		public TimeSpan Latency
		{
			get
			{
					{
						return _latency;
					}
			}
			set
			{
				if((((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems)) || (!IsAstNodeReadOnly)))
				{
					_countSetLatency++;
					if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if((_latency != value))
						{
							_isLatencyExplicitlySet = true;
						}
						_latency = value;
						return;
					}
					else
					if((_latency != value))
					{
						TimeSpan originalValue = _latency;
						_latency = value;
						_isLatencyExplicitlySet = true;
						VulcanOnPropertyChanged("Latency", originalValue, _latency);
					    if((PropertyChangeNotificationTarget != null))
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Latency"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Looks a setting up by its exact, case-sensitive name and returns it boxed. Any name not
		/// listed here, including base class properties, is passed to the base lookup.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			
			
			if(propertyName == "SilenceInterval")
			{
				return SilenceInterval;
			}
			
			
			
			
			if(propertyName == "SilenceOverrideInterval")
			{
				return SilenceOverrideInterval;
			}
			
			
			
			
			if(propertyName == "ForceRebuildInterval")
			{
				return ForceRebuildInterval;
			}
			
			
			
			
			if(propertyName == "Enabled")
			{
				return Enabled;
			}
			
			
			
			
			if(propertyName == "AggregationStorage")
			{
				return AggregationStorage;
			}
			
			
			
			
			if(propertyName == "Source")
			{
				return Source;
			}
			
			
			
			
			if(propertyName == "OnlineMode")
			{
				return OnlineMode;
			}
			
			
			
			
			if(propertyName == "Latency")
			{
				return Latency;
			}
			
			return base.GetPropertyValue(propertyName);
		}
		/// <summary>
		/// Copying, merging and both incremental emission methods throw NotImplementedException on
		/// every call. The Duplicate family and GetBimlFragment are the copy and output paths this
		/// class implements.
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
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		/// <summary>
		/// These values must stay in line with the DefaultValue properties and with the default
		/// tests in GetJson, GetBimlChildFragment and HasAnyBimlChildNodes. Otherwise a parsed and
		/// re-emitted node would gain or lose elements.
		/// </summary>
		private void InitializeAstNode()
		{
			
			
			
			// Base Constructor
			{
					_enabled = false;
					
			}
			
			
			
			// Base+Default Constructor
			{
					_aggregationStorage = StorageType.Regular;
					
			}
			
			
			
			
			
			// Default Constructor
			{
					_onlineMode = ProactiveCachingOnlineMode.Immediate;
					
			}
		}
		
		/// <summary>
		/// This setter is not gated by the read-only check. On a change it reports
		/// IsInBrokenLiveBimlScript through VulcanOnPropertyChanged, but it signals the
		/// notification target with the name TemplateIcon16.
		/// </summary>
		private bool _isInBrokenLiveBimlScript;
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
				if(_isInBrokenLiveBimlScript != value)
				{
					bool originalValue = _isInBrokenLiveBimlScript;
					_isInBrokenLiveBimlScript = value;
					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", originalValue, _isInBrokenLiveBimlScript);
				    if((PropertyChangeNotificationTarget != null))
					{
				        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
					}
				}
		    }
		}
		
		
		/// <summary>
		/// Builds a new collection with the base nodes first, then Source when one is set. Changing
		/// the returned collection does not alter this node.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			VulcanCollection<IFrameworkItem> collection = new VulcanCollection<IFrameworkItem>();
			collection.AddRange(base.DefinedAstNodes());
			
			if(_source != null)
			{
				collection.Add(_source);
			}
			return collection;
		}
		/// <summary>
		/// Returns ProactiveCaching when the mapping names that property or names none. Any other
		/// property name falls through to the base result.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			if(((XmlMapping.PropertyName == "ProactiveCaching")) || (XmlMapping.PropertyName == null))
			{
				return "ProactiveCaching";
			}
			
			if(XmlMapping.PropertyName == "ProactiveCaching")
			{
				return "ProactiveCaching";
			}
			
			if(((XmlMapping.PropertyName == "ProactiveCaching")) || (XmlMapping.PropertyName == null))
			{
				return "ProactiveCaching";
			}
			
			if(XmlMapping.PropertyName == "ProactiveCaching")
			{
				return "ProactiveCaching";
			}
			
			
			
			
			return base.GetSchemaLocalName();
		}
		/// <summary>
		/// The list holds only this node's own ScopeBoundary; no boundaries from the base are
		/// added.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			List<IScopeBoundary> list = new System.Collections.Generic.List<IScopeBoundary>();
			
			list.Add(ScopeBoundary);
			
			return list;
		}
		/// <summary>
		/// The parameterless and single-argument overloads funnel into the two-argument version,
		/// supplying the current parent and a fresh mapping dictionary where not given.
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
			return Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The symbol table call must add an entry keyed by this node, because the dictionary
			// indexer in the following statements throws KeyNotFoundException when the key is
			// absent.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Base state is copied into the target before its type is checked, so a target of the
			// wrong type has already received base state when the ArgumentException is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);
			
			if((((targetItem == null) || (!(typeof(ProactiveCaching).IsAssignableFrom(targetItem.GetType()))))))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			// Get target item in subclass type
			ProactiveCaching strongTarget = (ProactiveCaching)targetItem;
			// Assigning through the setters means the target's read-only gate, set counters and
			// change notifications apply just as they do for ordinary edits.
			strongTarget.SilenceInterval = this.SilenceInterval;
			strongTarget.SilenceOverrideInterval = this.SilenceOverrideInterval;
			strongTarget.ForceRebuildInterval = this.ForceRebuildInterval;
			strongTarget.Enabled = this.Enabled;
			strongTarget.AggregationStorage = this.AggregationStorage;
			// A Source found in the mapping is replaced by its duplicate, which is then filled
			// recursively. A Source missing from the mapping is shared by reference between the
			// original and the copy.
			if(Source == null)
			{
				strongTarget.Source = null;
			}
			else if(duplicateMapping.ContainsKey(Source))
			{
				strongTarget.Source = (ProactiveCachingSource)duplicateMapping[Source];
		        Source.DuplicateInto(duplicateMapping[Source], duplicateMapping);
			}
			else
			{
				strongTarget.Source = Source;
			}
			
			strongTarget.OnlineMode = this.OnlineMode;
			strongTarget.Latency = this.Latency;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Creates a blank node under the given parent carrying only the XmlMapping property
			// and element names. All settings stay at their initial defaults until DuplicateInto
			// fills them.
			return new ProactiveCaching(parentItem)
			{
				XmlMapping =
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName
				}
			};
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// Writes this node's members as comma-separated JSON pairs without surrounding braces.
			// includeLeadingComma is passed by reference, so after the base members or any written
			// pair it tells the next pair to start with a comma.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			

			// TimeSpans are written as quoted xsd:duration strings through XmlConvert; for
			// example, 90 seconds becomes "PT1M30S". A zero interval is skipped unless
			// includeDefaultValues is set.
			if(SilenceInterval != default(TimeSpan)
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "silenceInterval" : "SilenceInterval",
					"\"" + XmlConvert.ToString(SilenceInterval) + "\"");
				includeLeadingComma = true;
			}

			if(SilenceOverrideInterval != default(TimeSpan)
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "silenceOverrideInterval" : "SilenceOverrideInterval",
					"\"" + XmlConvert.ToString(SilenceOverrideInterval) + "\"");
				includeLeadingComma = true;
			}

			if(ForceRebuildInterval != default(TimeSpan)
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "forceRebuildInterval" : "ForceRebuildInterval",
					"\"" + XmlConvert.ToString(ForceRebuildInterval) + "\"");
				includeLeadingComma = true;
			}

			// Enabled is written as a bare JSON boolean rather than a quoted string.
			if((Enabled != default(bool))
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "enabled" : "Enabled",
					(Enabled) ? "true" : "false");
				includeLeadingComma = true;
			}

			// Enum values are written as their escaped member names in quotes. The default Regular
			// is left out unless defaults are requested.
			if(AggregationStorage != StorageType.Regular
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "aggregationStorage" : "AggregationStorage",
					"\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.AggregationStorage.ToString()) + "\"");
				includeLeadingComma = true;
			}

			// A missing Source is written as null only when includeNullValues is set. Otherwise it
			// produces no output and leaves the comma flag unchanged.
			var Source = this.Source;
			if(Source == null)
			{
				if(includeNullValues)
				{
					builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
					includeLeadingComma = true;
				}
			}
			else
			{
				// A present Source becomes a nested object whose members start without a leading
				// comma. The closing brace is followed by a line break, and the outer comma flag
				// is then set.
				builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "source" : "Source");
				bool innerIncludeLeadingComma = false;
				Source.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}

			if(OnlineMode != ProactiveCachingOnlineMode.Immediate
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "onlineMode" : "OnlineMode",
					"\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.OnlineMode.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if(Latency != default(TimeSpan)
				|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}",
					includeLeadingComma ? "," : string.Empty,
			        camelCaseNames ? "latency" : "Latency",
					"\"" + XmlConvert.ToString(Latency) + "\"");
				includeLeadingComma = true;
			}

		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// The path is split only at its first slash. For example, "Source/Foo/Bar" passes
			// "Foo/Bar" to ProactiveCachingSource, while a name with no slash maps straight to a
			// property of this type.
			int currentIndex = input.IndexOf("/", StringComparison.Ordinal);
			if(currentIndex < 0)
			{
				if(input == "SilenceInterval")
				{
					return typeof(ProactiveCaching).GetProperty("SilenceInterval");
				}
				
				if(input == "SilenceOverrideInterval")
				{
					return typeof(ProactiveCaching).GetProperty("SilenceOverrideInterval");
				}
				
				if(input == "ForceRebuildInterval")
				{
					return typeof(ProactiveCaching).GetProperty("ForceRebuildInterval");
				}
				
				if(input == "Enabled")
				{
					return typeof(ProactiveCaching).GetProperty("Enabled");
				}
				
				if(input == "AggregationStorage")
				{
					return typeof(ProactiveCaching).GetProperty("AggregationStorage");
				}
				
				if(input == "Source")
				{
					return typeof(ProactiveCaching).GetProperty("Source");
				}
				
				if(input == "OnlineMode")
				{
					return typeof(ProactiveCaching).GetProperty("OnlineMode");
				}
				
				if(input == "Latency")
				{
					return typeof(ProactiveCaching).GetProperty("Latency");
				}
				
			}
			else
			{
				string propertyName = input.Substring(0, currentIndex);
				string newInput = input.Substring(currentIndex + 1);
				
				if(propertyName == "Source")
				{
					return ProactiveCachingSource.GetReflectionInfoFromXmlParsePath(newInput);
				}
				
			}
			
			
			// Any unmatched input is handed to AstNode whole, including a slash path whose first
			// segment is not Source.
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// No parent properties are listed; the returned list is always empty.
			var results = new List<PropertyInfo>();
			return results;
		}
		
		
		/// <summary>
		/// Takes an AST node (such as this component) and compares it to this instance. Will return true if both AST nodes produce identical Biml.
		/// Can be used to efficiently determine whether a given component is already configured correctly.
		/// </summary>
		/// <param name="value">The value of type AstNode to structurally compare against this component.</param>
		public override bool StructureEquals(object value)
		{
			// A null or differently typed value compares unequal instead of throwing.
			ProactiveCaching strongTarget = value as ProactiveCaching;
			if(strongTarget == null)
			{
				return false;
			}
			
			return StructureEquals(strongTarget);
		}
		
		private bool StructureEquals(ProactiveCaching value)
		{
			// Base state is compared first, then each setting in declaration order, stopping at
			// the first difference.
			if(!base.StructureEquals(value))
			{
				return false;
			}
			
			if(this.SilenceInterval != value.SilenceInterval)
			{
				return false;
			}
			
			if(this.SilenceOverrideInterval != value.SilenceOverrideInterval)
			{
				return false;
			}
			
			if(this.ForceRebuildInterval != value.ForceRebuildInterval)
			{
				return false;
			}
			
			if(this.Enabled != value.Enabled)
			{
				return false;
			}
			
			if(this.AggregationStorage != value.AggregationStorage)
			{
				return false;
			}
			
			// Identical references, including both null, pass. A null Source on this side alone
			// fails. Otherwise the decision goes to this Source's StructureEquals with the other
			// Source, which may be null.
			if(this.Source != value.Source)
			{
				if(this.Source == null)
				{
					return false;
				}
				
				if(!this.Source.StructureEquals(value.Source))
				{
					return false;
				}
				
			}
			
			if(this.OnlineMode != value.OnlineMode)
			{
				return false;
			}
			
			if(this.Latency != value.Latency)
			{
				return false;
			}
			
			return true;
		}
		public static string FriendlyTypeNameStatic { get { return "ProactiveCaching"; } }
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var results = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();			
			// Base references come first, then those reported by Source when one is set.
			results.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
						if(this.Source != null)
			{
				results.AddRange(this.Source.GetAllItemsReferencedByDefinedSuccessors());
			}

			return results;
		}
		
			protected override void ParseChild(XElement child, ParserContext context)
			{
				// Each child element is matched by name in the language's default namespace, and
				// each recognised element is handled and returned. Any other element goes to
				// base.ParseChild.
				if(child.Name == XName.Get("AggregationStorage", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Enum type
		
						
						try
						{
							// Names are matched case-insensitively. Text that Enum.Parse rejects
							// throws, and the exception is swallowed, leaving AggregationStorage
							// at its previous value.
							var tempAggregationStorage = (StorageType)System.Enum.Parse(typeof(StorageType), child.Value, true);
							
							AggregationStorage = tempAggregationStorage;
							
						}
						catch(System.Exception)
						{
						}
					
					
					// The element is annotated with this node and the property name even when
					// parsing failed, which links the XML element back to the setting.
					child.AddAnnotation(this);
					child.AddAnnotation("AggregationStorage");
					
					return;
				}
				
				if(child.Name == XName.Get("Enabled", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Base Type Boolean
		
						bool tempEnabled;
						// bool.TryParse accepts only true or false, in any letter case and with
						// surrounding whitespace. A value like 1 leaves Enabled unchanged.
						if(bool.TryParse(child.Value, out tempEnabled))
						{
						Enabled = tempEnabled;
						}
					child.AddAnnotation(this);
					child.AddAnnotation("Enabled");
					
					return;
				}
				
				if(child.Name == XName.Get("ForceRebuildInterval", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Base Type TimeSpan
		
						
						try
						{
							// XmlConvert.ToTimeSpan expects an xsd:duration such as PT5M for five
							// minutes. Other text throws, and the exception is swallowed, keeping
							// the old value.
							var tempForceRebuildInterval = XmlConvert.ToTimeSpan(child.Value);
						
							ForceRebuildInterval = tempForceRebuildInterval;
							
						}
						catch(System.Exception)
						{
						}
					child.AddAnnotation(this);
					child.AddAnnotation("ForceRebuildInterval");
					
					return;
				}
				
				if(child.Name == XName.Get("Latency", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Base Type TimeSpan
		
						
						try
						{
							var tempLatency = XmlConvert.ToTimeSpan(child.Value);
						
							Latency = tempLatency;
							
						}
						catch(System.Exception)
						{
						}
					child.AddAnnotation(this);
					child.AddAnnotation("Latency");
					
					return;
				}
				
				if(child.Name == XName.Get("OnlineMode", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Enum type
		
						
						try
						{
							var tempOnlineMode = (ProactiveCachingOnlineMode)System.Enum.Parse(typeof(ProactiveCachingOnlineMode), child.Value, true);
							
							OnlineMode = tempOnlineMode;
							
						}
						catch(System.Exception)
						{
						}
					
					
					child.AddAnnotation(this);
					child.AddAnnotation("OnlineMode");
					
					return;
				}
				
				if(child.Name == XName.Get("SilenceInterval", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Base Type TimeSpan
		
						
						try
						{
							var tempSilenceInterval = XmlConvert.ToTimeSpan(child.Value);
						
							SilenceInterval = tempSilenceInterval;
							
						}
						catch(System.Exception)
						{
						}
					child.AddAnnotation(this);
					child.AddAnnotation("SilenceInterval");
					
					return;
				}
				
				if(child.Name == XName.Get("SilenceOverrideInterval", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// Base Type TimeSpan
		
						
						try
						{
							var tempSilenceOverrideInterval = XmlConvert.ToTimeSpan(child.Value);
						
							SilenceOverrideInterval = tempSilenceOverrideInterval;
							
						}
						catch(System.Exception)
						{
						}
					child.AddAnnotation(this);
					child.AddAnnotation("SilenceOverrideInterval");
					
					return;
				}
				
				if(child.Name == XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
				{
		
						// The child is created, bound to the current Biml file, tagged as the
						// Source property and given the language's change-tracking switch. Its own
						// elements are then parsed through a sub-context scoped to it, and only
						// afterwards is it assigned, so the setter receives a fully parsed node.
						var tempSource = ProactiveCachingSource.CreateProactiveCachingSource(this, child);
						
						// Apply the current FlowFile to the Definition
						tempSource.BimlFile = context.BimlFile;
						
						tempSource.XmlMapping.PropertyName = "Source";
						
						tempSource.XmlMapping.FlowFile = context.BimlFile;
						
					
						tempSource.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
					
						ParserContext definitionContext = context.CreateSubContext(child, tempSource);
						tempSource.ParseInto(definitionContext);
						
						Source = tempSource;
						
					return;
				}
				
				
				base.ParseChild(child, context);
					return;
			}
		/// <summary>
		/// These defaults mirror InitializeAstNode. Zero intervals, false, Regular and Immediate
		/// are the values the writers omit.
		/// </summary>
		public static TimeSpan SilenceIntervalDefaultValue { get { return default(TimeSpan); } }
		
		public static TimeSpan SilenceOverrideIntervalDefaultValue { get { return default(TimeSpan); } }
		
		public static TimeSpan ForceRebuildIntervalDefaultValue { get { return default(TimeSpan); } }
		
		public static bool EnabledDefaultValue { get { return false; } }
		
		public static StorageType AggregationStorageDefaultValue { get { return StorageType.Regular; } }
		
		
		public static ProactiveCachingOnlineMode OnlineModeDefaultValue { get { return ProactiveCachingOnlineMode.Immediate; } }
		
		public static TimeSpan LatencyDefaultValue { get { return default(TimeSpan); } }
		/// <summary>
		/// Static utility method that can be used to determine the default value for any AST node personality property.
		/// </summary>
		/// <param name="propertyName">The string containing the personality property name.</param>
		public static new object GetDefaultValue(string propertyName)
		{
			if(propertyName == "SilenceInterval")
			{
				return SilenceIntervalDefaultValue;
			}
			
			
			if(propertyName == "SilenceOverrideInterval")
			{
				return SilenceOverrideIntervalDefaultValue;
			}
			
			
			if(propertyName == "ForceRebuildInterval")
			{
				return ForceRebuildIntervalDefaultValue;
			}
			
			
			if(propertyName == "Enabled")
			{
				return EnabledDefaultValue;
			}
			
			
			if(propertyName == "AggregationStorage")
			{
				return AggregationStorageDefaultValue;
			}
			
			
			
			if(propertyName == "OnlineMode")
			{
				return OnlineModeDefaultValue;
			}
			
			
			if(propertyName == "Latency")
			{
				return LatencyDefaultValue;
			}
			
			return AstNode.GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Static utility method that can be used to determine the default value for any AST node personality property.
		/// </summary>
		/// <param name="propertyName">The string containing the personality property name.</param>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			// The cast unboxes the result, so T must match the stored type. For example,
			// GetDefaultValue<bool>("Enabled") works, while GetDefaultValue<int>("Enabled") throws
			// InvalidCastException.
			return (T)GetDefaultValue(propertyName);
		}
		
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the opening tag and attributes, and adds the engine namespace declaration
			// only when asked. The element collapses to a self-closing tag when
			// HasAnyBimlChildNodes finds nothing to write; otherwise its children go one indent
			// level deeper before the closing tag.
			var localName = GetSchemaLocalName();
			
			builder.Append(indentCount, "<{0}", localName);
			
			GetBimlAttributeFragment(builder);
			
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
			// Source is written before the settings, and each setting is written only when it
			// differs from its default.
			bool baseIsVisibleBimlElement = base.GetBimlChildFragment(builder, indentCount);
			
			if(Source != null)
			{
				baseIsVisibleBimlElement = true;
				this.Source.GetBimlFragment(builder, indentCount, false);
			}
			// From this point the result is true no matter which settings follow, so the method
			// returns true on every path, even for a node whose settings are all defaults.
			baseIsVisibleBimlElement = true;
			if(this.SilenceInterval != default(TimeSpan))
			{
				builder.AppendLine(indentCount, "<SilenceInterval>{0}</SilenceInterval>", XmlConvert.ToString(SilenceInterval).EscapeXmlText());
			}
			if(this.SilenceOverrideInterval != default(TimeSpan))
			{
				builder.AppendLine(indentCount, "<SilenceOverrideInterval>{0}</SilenceOverrideInterval>", XmlConvert.ToString(SilenceOverrideInterval).EscapeXmlText());
			}
			if(this.ForceRebuildInterval != default(TimeSpan))
			{
				builder.AppendLine(indentCount, "<ForceRebuildInterval>{0}</ForceRebuildInterval>", XmlConvert.ToString(ForceRebuildInterval).EscapeXmlText());
			}
			// Enabled is written only when true, lowercased, as <Enabled>true</Enabled>; false is
			// never emitted.
			if(this.Enabled)
			{
				builder.AppendLine(indentCount, "<Enabled>{0}</Enabled>", Enabled.ToString().ToLowerInvariant());
			}
			if(this.AggregationStorage != StorageType.Regular)
			{
				builder.AppendLine(indentCount, "<AggregationStorage>{0}</AggregationStorage>", AggregationStorage.ToString().EscapeXmlText());
			}
			if(this.OnlineMode != ProactiveCachingOnlineMode.Immediate)
			{
				builder.AppendLine(indentCount, "<OnlineMode>{0}</OnlineMode>", OnlineMode.ToString().EscapeXmlText());
			}
			if(this.Latency != default(TimeSpan))
			{
				builder.AppendLine(indentCount, "<Latency>{0}</Latency>", XmlConvert.ToString(Latency).EscapeXmlText());
			}
			return baseIsVisibleBimlElement;
		}
		
		protected override bool HasAnyBimlChildNodes()
		{
			// The same default tests as GetBimlChildFragment are used here. A node with only
			// defaults and no Source is therefore written as a self-closing element unless the
			// base reports children.
			if(this.Source != null || this.SilenceInterval != default(TimeSpan) || this.SilenceOverrideInterval != default(TimeSpan) || this.ForceRebuildInterval != default(TimeSpan) || this.Enabled || this.AggregationStorage != StorageType.Regular || this.OnlineMode != ProactiveCachingOnlineMode.Immediate || this.Latency != default(TimeSpan))
			{
				return true;
			}
			return base.HasAnyBimlChildNodes();
		}
	}
	
	
}
