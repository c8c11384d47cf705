/*
 * Measure is a named model node that holds a column source, a format string, an aggregate
 * function, an expression, a list of translations, a data type, a display folder and a visibility
 * flag. Values arrive through ParseChild while XML child elements are read, or through the
 * property setters, which first check the read-only state and then either store silently or raise
 * change notifications. GetJson and GetBimlFragment read the same state back and skip values equal
 * to their defaults. StructureEquals compares it deeply, and the Duplicate overloads build a
 * mapping from originals to husks before DuplicateInto copies the state across. The defaults set
 * in InitializeAstNode, the static *DefaultValue properties and the skip checks in both emitters
 * all name the same values and must change together.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System.Xml;
	using System.Xml.Linq;
	using System.ComponentModel;
	using Ixvatro.Utility.Xml;
	using Ixvatro.Utility.Common;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Collections;
	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	
	/// <summary>
	/// Model node for one measure; GetPotentialParentProperties names MeasureGroup.Measures as the
	/// only parent collection it is placed in.
	/// </summary>
	public class Measure : Ixvatro.Biml.SsasEmitter.Model.NamedItem
	{
		/// <summary>
		/// Child node owned by this measure; the Source setter stamps "Source" into its
		/// XmlMapping.PropertyName so the child knows which property holds it.
		/// </summary>
		private Ixvatro.Biml.SsasEmitter.Model.ColumnSource _source;
		
		private string _formatString;
		
		/// <summary>
		/// Each scalar property has an explicitly-set flag and a set counter; the flag turns true
		/// only when a setter stores a value different from the current one, while the counter
		/// grows on every permitted set call.
		/// </summary>
		private bool _isFormatStringExplicitlySet;
		
		/// <summary>
		/// Counts permitted FormatString assignments, including ones that store an equal value;
		/// read-only rejections are not counted.
		/// </summary>
		private int _countSetFormatString;
		
		private Ixvatro.Biml.SsasEmitter.Model.AggregateFunction _aggregateFunction;
		
		private bool _isAggregateFunctionExplicitlySet;
		
		private int _countSetAggregateFunction;
		
		private string _measureExpression;
		
		private bool _isMeasureExpressionExplicitlySet;
		
		private int _countSetMeasureExpression;
		
		/// <summary>
		/// Created once in InitializeAstNode and never replaced, because Translations has no
		/// setter; items are added and removed through the collection itself.
		/// </summary>
		private Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation> _translations;
		
		private Ixvatro.Biml.SsasEmitter.Model.DataType _dataType;
		
		private bool _isDataTypeExplicitlySet;
		
		private int _countSetDataType;
		
		private string _displayFolder;
		
		private bool _isDisplayFolderExplicitlySet;
		
		private int _countSetDisplayFolder;
		
		private bool _visible;
		
		private bool _isVisibleExplicitlySet;
		
		private int _countSetVisible;
		
		/// <summary>
		/// The defaults are filled in inside the constructor, so they are in place before any parse
		/// or set call runs.
		/// </summary>
		public Measure(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
				base(parentItem)
		{
			// Without this call Translations would be null and AggregateFunction, DataType and
			// Visible would hold their CLR zero values instead of the model defaults.
			this.InitializeAstNode();
		}
		
		/// <summary>
		/// Source is the only reference-typed child property with a setter; unlike the scalar
		/// setters it keeps no counter or explicitly-set flag.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Source", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public Ixvatro.Biml.SsasEmitter.Model.ColumnSource Source
		{
			get
			{
				return this._source;
			}
			set
			{
				// Writes go through only when the global override is on or this node is not
				// read-only; otherwise the assignment is dropped without an exception.
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// With the change infrastructure disabled, the value is stored directly: the
					// child's PropertyName is not stamped and no events are raised.
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						this._source = value;
					}
					else
					{
						// This compares references, so assigning the same instance again raises
						// nothing; two different but structurally equal sources still count as a
						// change.
						if ((this._source != value))
						{
							Ixvatro.Biml.SsasEmitter.Model.ColumnSource oldValue = this._source;
							this._source = value;
							if ((this._source != null))
							{
								// Stamping runs only for a non-null new value; when Source is
								// cleared, the old child keeps its previous mapping name.
								this._source.XmlMapping.PropertyName = "Source";
							}
							// The node's own change event fires before the notification target is
							// told, and both see the value already stored.
							this.VulcanOnPropertyChanged("Source", oldValue, this._source);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Source"));
							}
						}
					}
				}
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("FormatString", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public string FormatString
		{
			get
			{
				return this._formatString;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// The counter goes up before the comparison; on a fresh node, setting null
					// gives count 1 with the flag still false, and then setting "0.00" gives count
					// 2 with the flag true.
					this._countSetFormatString = (this._countSetFormatString + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// C# string != compares contents, so assigning an equal string that is a
						// different instance does not mark the property as explicitly set.
						if ((this._formatString != value))
						{
							this._isFormatStringExplicitlySet = true;
						}
						this._formatString = value;
					}
					else
					{
						if ((this._formatString != value))
						{
							// The old value is kept so that the change event can report both the
							// previous and the new string.
							string oldValue = this._formatString;
							this._formatString = value;
							this._isFormatStringExplicitlySet = true;
							this.VulcanOnPropertyChanged("FormatString", oldValue, this._formatString);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FormatString"));
							}
						}
					}
				}
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("AggregateFunction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public Ixvatro.Biml.SsasEmitter.Model.AggregateFunction AggregateFunction
		{
			get
			{
				return this._aggregateFunction;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// The field starts at Sum, so assigning Sum to a fresh node raises the counter
					// but leaves the explicitly-set flag false and fires no event.
					this._countSetAggregateFunction = (this._countSetAggregateFunction + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if ((this._aggregateFunction != value))
						{
							this._isAggregateFunctionExplicitlySet = true;
						}
						this._aggregateFunction = value;
					}
					else
					{
						if ((this._aggregateFunction != value))
						{
							// Enum values are compared by their numeric value; the old value is
							// captured before it is overwritten so the event can report it.
							Ixvatro.Biml.SsasEmitter.Model.AggregateFunction oldValue = this._aggregateFunction;
							this._aggregateFunction = value;
							this._isAggregateFunctionExplicitlySet = true;
							this.VulcanOnPropertyChanged("AggregateFunction", oldValue, this._aggregateFunction);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AggregateFunction"));
							}
						}
					}
				}
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("MeasureExpression", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public string MeasureExpression
		{
			get
			{
				return this._measureExpression;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// Same pattern as FormatString: count first, then store, flag and notify only
					// on a real change.
					this._countSetMeasureExpression = (this._countSetMeasureExpression + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if ((this._measureExpression != value))
						{
							this._isMeasureExpressionExplicitlySet = true;
						}
						this._measureExpression = value;
					}
					else
					{
						if ((this._measureExpression != value))
						{
							string oldValue = this._measureExpression;
							this._measureExpression = value;
							this._isMeasureExpressionExplicitlySet = true;
							this.VulcanOnPropertyChanged("MeasureExpression", oldValue, this._measureExpression);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MeasureExpression"));
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Collection-valued property without a setter; changes to its contents reach this node
		/// through NotifyCollectionPropertyChanged rather than through a property setter.
		/// </summary>
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Translation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, true)]
		public Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation> Translations
		{
			get
			{
				return this._translations;
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("DataType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public Ixvatro.Biml.SsasEmitter.Model.DataType DataType
		{
			get
			{
				return this._dataType;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// DataType starts at Inherited, which is also the value both emitters leave
					// out.
					this._countSetDataType = (this._countSetDataType + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if ((this._dataType != value))
						{
							this._isDataTypeExplicitlySet = true;
						}
						this._dataType = value;
					}
					else
					{
						if ((this._dataType != value))
						{
							Ixvatro.Biml.SsasEmitter.Model.DataType oldValue = this._dataType;
							this._dataType = value;
							this._isDataTypeExplicitlySet = true;
							this.VulcanOnPropertyChanged("DataType", oldValue, this._dataType);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DataType"));
							}
						}
					}
				}
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("DisplayFolder", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public string DisplayFolder
		{
			get
			{
				return this._displayFolder;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// A null display folder is the default; an empty string counts as a change
					// from null and is later emitted.
					this._countSetDisplayFolder = (this._countSetDisplayFolder + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if ((this._displayFolder != value))
						{
							this._isDisplayFolderExplicitlySet = true;
						}
						this._displayFolder = value;
					}
					else
					{
						if ((this._displayFolder != value))
						{
							string oldValue = this._displayFolder;
							this._displayFolder = value;
							this._isDisplayFolderExplicitlySet = true;
							this.VulcanOnPropertyChanged("DisplayFolder", oldValue, this._displayFolder);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DisplayFolder"));
							}
						}
					}
				}
			}
		}
		
		[Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Visible", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.SingleChild, Ixvatro.Flow.FlowFramework.Markup.SchemaType.AnonymousDefinition, false)]
		public bool Visible
		{
			get
			{
				return this._visible;
			}
			set
			{
				if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
				{
					// Visible starts true, so only a false value marks it explicitly set on a
					// fresh node.
					this._countSetVisible = (this._countSetVisible + 1);
					if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if ((this._visible != value))
						{
							this._isVisibleExplicitlySet = true;
						}
						this._visible = value;
					}
					else
					{
						if ((this._visible != value))
						{
							bool oldValue = this._visible;
							this._visible = value;
							this._isVisibleExplicitlySet = true;
							this.VulcanOnPropertyChanged("Visible", oldValue, this._visible);
							if ((this.PropertyChangeNotificationTarget != null))
							{
								this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Visible"));
							}
						}
					}
				}
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Maps each property name declared here to its getter; any other name, including
			// inherited ones, goes to the base class.
			if ((propertyName == "Source"))
			{
				return this.Source;
			}
			else
			{
				if ((propertyName == "FormatString"))
				{
					return this.FormatString;
				}
				else
				{
					if ((propertyName == "AggregateFunction"))
					{
						return this.AggregateFunction;
					}
					else
					{
						if ((propertyName == "MeasureExpression"))
						{
							return this.MeasureExpression;
						}
						else
						{
							// Returns the live collection rather than a snapshot, so callers can
							// change it.
							if ((propertyName == "Translations"))
							{
								return this.Translations;
							}
							else
							{
								if ((propertyName == "DataType"))
								{
									return this.DataType;
								}
								else
								{
									if ((propertyName == "DisplayFolder"))
									{
										return this.DisplayFolder;
									}
									else
									{
										if ((propertyName == "Visible"))
										{
											return this.Visible;
										}
									}
								}
							}
						}
					}
				}
			}
			return base.GetPropertyValue(propertyName);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only Translations needs local handling; the base class is always called afterwards,
			// whatever the property name.
			if ((propertyName == "Translations"))
			{
				this._translations_CollectionChanged(sender, e);
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		private void _translations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// New items from Add or Replace get "Translations" stamped as their mapping property;
			// Remove, Move and Reset events carry no new items to stamp and just pass through.
			if (((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) 
						|| (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)))
			{
				// Each new item is cast to IXObjectMappingProvider, so an item that does not
				// implement it makes this loop throw InvalidCastException.
				foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem newItem in e.NewItems)
				{
					((Ixvatro.Utility.Xml.IXObjectMappingProvider)(newItem)).XmlMapping.PropertyName = "Translations";
				}
			}
			// The local collection event fires before the notification target hears of the change,
			// matching the order used by the scalar setters.
			this.VulcanOnCollectionPropertyChanged("Translations", e);
			if ((this.PropertyChangeNotificationTarget != null))
			{
				this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Copying is not supported on this node; Duplicate and DuplicateInto are the supported
			// way to clone it.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		
		private void InitializeAstNode()
		{
			// These defaults must match AggregateFunctionDefaultValue, DataTypeDefaultValue and
			// VisibleDefaultValue, and the skip checks in GetJson, GetBimlChildFragment and
			// HasAnyBimlChildNodes.
			this._aggregateFunction = Ixvatro.Biml.SsasEmitter.Model.AggregateFunction.Sum;
			this._translations = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation>();
			// Giving the collection its parent and property name lets collection changes be routed
			// back through NotifyCollectionPropertyChanged under the name "Translations".
			this._translations.ParentItem = this;
			this._translations.PropertyName = "Translations";
			this._dataType = Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited;
			this._visible = true;
		}
		
		public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
		{
			// Collects the child nodes this measure defines: the base class nodes first, then
			// Source if set, then each translation in list order; scalar values are not nodes and
			// are not included.
			Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> returnVal = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			returnVal.AddRange(base.DefinedAstNodes());
			if ((null != this._source))
			{
				returnVal.Add(this._source);
			}
			if ((null != this._translations))
			{
				foreach (Ixvatro.Biml.SsasEmitter.Model.Translation item in this._translations)
				{
					returnVal.Add(item);
				}
			}
			return returnVal;
		}
		
		public override string GetSchemaLocalName()
		{
			// Inside a Measures collection the element is written as "Measure"; under any other
			// property name the base class chooses the element name.
			if ((XmlMapping.PropertyName == "Measures"))
			{
				return "Measure";
			}
			else
			{
				return base.GetSchemaLocalName();
			}
		}
		
		public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> returnVal = new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>();
			// Binding for this node uses only its own scope boundary; the list always has exactly
			// one entry.
			returnVal.Add(this.ScopeBoundary);
			return returnVal;
		}
		
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
		{
			// Duplicates under the current parent with a new, empty mapping via the overloads
			// below.
			return this.Duplicate(this.ParentItem);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// Call the overload for duplicate
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}
		
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// A fresh mapping per call means two separate Duplicate calls share no clones.
			System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping = new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
			return this.Duplicate(parentItem, duplicateMapping);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// Now, fill the duplicate mapping for this node's descendants
			Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			
			// Call the overridden DuplicateInto() method, which was generated for this class
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			// The mapping call above is expected to have added an entry for this node; if it is
			// absent, the indexer throws KeyNotFoundException.
			return duplicateMapping[this];
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
		{
			// Call the version of this method in the base type
			base.DuplicateInto(targetItem, duplicateMapping);
			// The base class copy runs before this type check, so inherited state is already
			// written to the target when a wrong target type causes the throw.
			if (((targetItem == null) 
						|| (typeof(Measure).IsAssignableFrom(targetItem.GetType()) == false)))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			Measure typedItem = ((Measure)(targetItem));
			
			if ((this.Source == null))
			{
				typedItem.Source = null;
			}
			else
			{
				// A Source found in the mapping is inside the duplicated subtree, so the copy
				// points at its clone and fills it recursively; a Source not in the mapping is
				// shared by reference between original and copy.
				if (duplicateMapping.ContainsKey(this.Source))
				{
					typedItem.Source = ((Ixvatro.Biml.SsasEmitter.Model.ColumnSource)(duplicateMapping[this.Source]));
					this.Source.DuplicateInto(duplicateMapping[this.Source], duplicateMapping);
				}
				else
				{
					typedItem.Source = this.Source;
				}
			}
			// Copies go through the public setters, so the target's flags and counters change as
			// they would for a user; copying a non-Sum AggregateFunction onto a fresh husk marks
			// it explicitly set, while copying Sum does not.
			typedItem.FormatString = this.FormatString;
			typedItem.AggregateFunction = this.AggregateFunction;
			typedItem.MeasureExpression = this.MeasureExpression;
			// Every translation must already have a clone in the mapping, or the indexer throws;
			// each clone is added to the target list before its own state is filled in.
			foreach (Ixvatro.Biml.SsasEmitter.Model.Translation item in this.Translations)
			{
				Ixvatro.Flow.FlowFramework.Model.IFrameworkItem translationsClone = duplicateMapping[item];
				typedItem.Translations.Add(((Ixvatro.Biml.SsasEmitter.Model.Translation)(translationsClone)));
				item.DuplicateInto(translationsClone, duplicateMapping);
			}
			// Scalar values are copied last; their order does not matter because none of them
			// depends on another.
			typedItem.DataType = this.DataType;
			typedItem.DisplayFolder = this.DisplayFolder;
			typedItem.Visible = this.Visible;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
		{
			// Create a skeletal duplicate that keeps the property and element name of this node.
			Measure returnVal = new Measure(parentItem);
			// The husk carries only the mapping property name and the element name, so its
			// GetSchemaLocalName result matches the original's; all other state comes later from
			// DuplicateInto.
			returnVal.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
			returnVal.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
			return returnVal;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// First delegate to base implementation for all inherited state members
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// If _source reference is null
			if ((this.Source == null))
			{
				// Only emit null values if asked to
				if (includeNullValues)
				{
					// A null Source is written as an explicit JSON null only on request; otherwise
					// the key is left out and the comma state stays as it was.
					builder.AppendFormat("{0}\"{1}\": null", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "source" : "Source"));
					includeLeadingComma = true;
				}
			}
			else
			{
				// The source is written as a nested object with its own comma state starting
				// false, so its first member gets no leading comma.
				builder.AppendFormat("{0}\"{1}\": {{ ", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "source" : "Source"));
				bool subNodeIncludesLeadingComma = false;
				this.Source.GetJson(builder, ref subNodeIncludesLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				// AppendLine ends the nested object with a line break; the outer comma flag is
				// then set so the next member is preceded by a comma.
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}
			
			// If value of _formatString is set or we're asked to emit values that haven't been set explicitly
			if (((this.FormatString != null) 
						|| includeNullValues))
			{
				// A null FormatString appears only when includeNullValues is set and is written as
				// the JSON literal null; other strings are escaped and quoted.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "formatString" : "FormatString"), ((this.FormatString == null) ? "null" : string.Concat("\"", this.FormatString.ToString().JsonEscape(), "\"")));
				includeLeadingComma = true;
			}
			
			// If value of _aggregateFunction is set or we're asked to emit values that haven't been set explicitly
			if (((this.AggregateFunction != Ixvatro.Biml.SsasEmitter.Model.AggregateFunction.Sum) 
						|| includeDefaultValues))
			{
				// Sum is the default and is left out unless includeDefaultValues is set; other
				// values are written as the quoted enum name.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "aggregateFunction" : "AggregateFunction"), string.Concat("\"", this.AggregateFunction.ToString().JsonEscape(), "\""));
				includeLeadingComma = true;
			}
			
			// If value of _measureExpression is set or we're asked to emit values that haven't been set explicitly
			if (((this.MeasureExpression != null) 
						|| includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "measureExpression" : "MeasureExpression"), ((this.MeasureExpression == null) ? "null" : string.Concat("\"", this.MeasureExpression.ToString().JsonEscape(), "\"")));
				includeLeadingComma = true;
			}
			
			// If the _translations collection is empty, and we've been asked to include empty collections 
			// or the _translations value is set, emit the content of this collection
			if ((includeEmptyCollections 
						|| (this.Translations.Count > 0)))
			{
				// An empty list is still written as [] when includeEmptyCollections is set; the
				// shared JsonEmitter list writer fills in the elements between the brackets.
				builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "translations" : "Translations"));
				builder.AppendLine();
				includeLeadingComma = true;
				
				Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Translations);
				builder.AppendLine("]");
			}
			
			// If value of _dataType is set or we're asked to emit values that haven't been set explicitly
			if (((this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited) 
						|| includeDefaultValues))
			{
				// Same default rule as AggregateFunction, with Inherited as the value that is left
				// out.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "dataType" : "DataType"), string.Concat("\"", this.DataType.ToString().JsonEscape(), "\""));
				includeLeadingComma = true;
			}
			
			// If value of _displayFolder is set or we're asked to emit values that haven't been set explicitly
			if (((this.DisplayFolder != null) 
						|| includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "displayFolder" : "DisplayFolder"), ((this.DisplayFolder == null) ? "null" : string.Concat("\"", this.DisplayFolder.ToString().JsonEscape(), "\"")));
				includeLeadingComma = true;
			}
			
			// If value of _visible does not equal the default value or we're asked to emit values that haven't been set explicitly
			if (((this.Visible != true) 
						|| includeDefaultValues))
			{
				// bool.ToString gives "True" or "False"; lowercasing turns it into the JSON
				// literal true or false.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "visible" : "Visible"), this.Visible.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Resolves a slash-separated parse path one segment at a time; a single segment names
			// a property of Measure and returns its PropertyInfo.
			int nextSeperatorIndex = input.IndexOf("/", System.StringComparison.Ordinal);
			if ((nextSeperatorIndex < 0))
			{
				if ((input == "Source"))
				{
					return typeof(Measure).GetProperty("Source");
				}
				else
				{
					if ((input == "FormatString"))
					{
						return typeof(Measure).GetProperty("FormatString");
					}
					else
					{
						if ((input == "AggregateFunction"))
						{
							return typeof(Measure).GetProperty("AggregateFunction");
						}
						else
						{
							if ((input == "MeasureExpression"))
							{
								return typeof(Measure).GetProperty("MeasureExpression");
							}
							else
							{
								if ((input == "Translations"))
								{
									return typeof(Measure).GetProperty("Translations");
								}
								else
								{
									if ((input == "DataType"))
									{
										return typeof(Measure).GetProperty("DataType");
									}
									else
									{
										if ((input == "DisplayFolder"))
										{
											return typeof(Measure).GetProperty("DisplayFolder");
										}
										else
										{
											if ((input == "Visible"))
											{
												return typeof(Measure).GetProperty("Visible");
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// Splits at the first slash: for "Translations/Translation/Foo" the current part
				// is "Translations" and the next part is "Translation/Foo".
				string currentPart = input.Substring(0, nextSeperatorIndex);
				string nextPart = input.Substring((nextSeperatorIndex + 1));
				if ((currentPart == "Source"))
				{
					// Paths below Source are resolved by ColumnSource against the rest of the
					// path.
					return Ixvatro.Biml.SsasEmitter.Model.ColumnSource.GetReflectionInfoFromXmlParsePath(nextPart);
				}
				else
				{
					if ((currentPart == "Translations"))
					{
						int nextSeperatorIndex3 = nextPart.IndexOf("/", System.StringComparison.Ordinal);
						if ((nextSeperatorIndex3 < 0))
						{
							// "Translations/Translation" with nothing after it returns the
							// Translation Type itself, which also implements
							// ICustomAttributeProvider.
							if ((nextPart == "Translation"))
							{
								return typeof(Ixvatro.Biml.SsasEmitter.Model.Translation);
							}
						}
						else
						{
							// A second split strips the "Translation" item segment, so
							// "Translation/Foo" passes "Foo" to Translation's own resolver.
							currentPart = nextPart.Substring(0, nextSeperatorIndex3);
							nextPart = nextPart.Substring((nextSeperatorIndex3 + 1));
							if ((currentPart == "Translation"))
							{
								return Ixvatro.Biml.SsasEmitter.Model.Translation.GetReflectionInfoFromXmlParsePath(nextPart);
							}
						}
					}
				}
			}
			// Any path not matched above, including a known segment followed by an unknown one, is
			// retried against the NamedItem resolver with the whole input.
			return Ixvatro.Biml.SsasEmitter.Model.NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			System.Collections.Generic.List<System.Reflection.PropertyInfo> returnVal = new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
			// Only MeasureGroup.Measures is listed as a property that can contain a Measure.
			returnVal.Add(typeof(Ixvatro.Biml.SsasEmitter.Model.MeasureGroup).GetProperty("Measures"));
			return returnVal;
		}
		
		public override bool StructureEquals(object value)
		{
			// Non-Measure values, including null, are never structurally equal to this node.
			Measure typedValue = value as Measure;
			if ((typedValue == null))
			{
				return false;
			}
			return this.StructureEquals(typedValue);
		}
		
		private bool StructureEquals(Measure value)
		{
			if ((base.StructureEquals(value) == false))
			{
				return false;
			}
			// The same or both-null Source passes at once; a null Source here against a non-null
			// one fails; otherwise the two children are compared structurally.
			if ((this.Source != value.Source))
			{
				if (((this.Source == null) 
							|| (this.Source.StructureEquals(value.Source) == false)))
				{
					return false;
				}
			}
			if ((this.FormatString != value.FormatString))
			{
				return false;
			}
			if ((this.AggregateFunction != value.AggregateFunction))
			{
				return false;
			}
			if ((this.MeasureExpression != value.MeasureExpression))
			{
				return false;
			}
			// Translations must match in count and then pair by pair by position, so the same
			// translations in a different order are unequal.
			if ((this.Translations.Count != value.Translations.Count))
			{
				return false;
			}
			for (int index = 0; (index < this.Translations.Count); index = (index + 1))
			{
				if ((this.Translations[index] != value.Translations[index]))
				{
					if (((this.Translations[index] == null) 
								|| (this.Translations[index].StructureEquals(value.Translations[index]) == false)))
					{
						return false;
					}
				}
			}
			// Enum and bool values compare by value and strings by content; the first difference
			// found ends the check with false.
			if ((this.DataType != value.DataType))
			{
				return false;
			}
			if ((this.DisplayFolder != value.DisplayFolder))
			{
				return false;
			}
			if ((this.Visible != value.Visible))
			{
				return false;
			}
			return true;
		}
		
		public static string FriendlyTypeNameStatic
		{
			get
			{
				// Fixed display name, available without an instance; the instance property below
				// returns the same value.
				return "Measure";
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return Ixvatro.Biml.SsasEmitter.Model.Measure.FriendlyTypeNameStatic;
			}
		}
		
		public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> returnVal = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
			// Gathers references made by the base class, then by Source, then by each translation,
			// in that order.
			returnVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			if ((null != this.Source))
			{
				returnVal.AddRange(this.Source.GetAllItemsReferencedByDefinedSuccessors());
			}
			foreach (Ixvatro.Biml.SsasEmitter.Model.Translation item in this.Translations)
			{
				returnVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			return returnVal;
		}
		
		protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
			// Each child element is matched by local name in the language's default namespace; an
			// element from another namespace falls through to the base parser.
			if ((child.Name == System.Xml.Linq.XName.Get("AggregateFunction", context.LanguageSettings.DefaultXmlNamespace)))
			{
				try
				{
					// Parsing ignores case, so "sum" gives Sum; an unrecognized text throws, the
					// catch swallows it, and AggregateFunction keeps its earlier value.
					Ixvatro.Biml.SsasEmitter.Model.AggregateFunction typedValue = ((Ixvatro.Biml.SsasEmitter.Model.AggregateFunction)(System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.AggregateFunction), child.Value, true)));
					this.AggregateFunction = typedValue;
				}
				catch (System.Exception)
				{
				}
				// The element is annotated with this node and the property name even when parsing
				// failed, so the element stays linked to this node and property.
				child.AddAnnotation(this);
				child.AddAnnotation("AggregateFunction");
			}
			else
			{
				if ((child.Name == System.Xml.Linq.XName.Get("DataType", context.LanguageSettings.DefaultXmlNamespace)))
				{
					try
					{
						Ixvatro.Biml.SsasEmitter.Model.DataType typedValue = ((Ixvatro.Biml.SsasEmitter.Model.DataType)(System.Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.DataType), child.Value, true)));
						this.DataType = typedValue;
					}
					catch (System.Exception)
					{
					}
					child.AddAnnotation(this);
					child.AddAnnotation("DataType");
				}
				else
				{
					if ((child.Name == System.Xml.Linq.XName.Get("DisplayFolder", context.LanguageSettings.DefaultXmlNamespace)))
					{
						// XElement.Value joins all descendant text, so an empty DisplayFolder
						// element stores an empty string rather than null and is written back out
						// later.
						this.DisplayFolder = child.Value;
						child.AddAnnotation(this);
						child.AddAnnotation("DisplayFolder");
					}
					else
					{
						if ((child.Name == System.Xml.Linq.XName.Get("FormatString", context.LanguageSettings.DefaultXmlNamespace)))
						{
							this.FormatString = child.Value;
							child.AddAnnotation(this);
							child.AddAnnotation("FormatString");
						}
						else
						{
							if ((child.Name == System.Xml.Linq.XName.Get("MeasureExpression", context.LanguageSettings.DefaultXmlNamespace)))
							{
								this.MeasureExpression = child.Value;
								child.AddAnnotation(this);
								child.AddAnnotation("MeasureExpression");
							}
							else
							{
								if ((child.Name == System.Xml.Linq.XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace)))
								{
									// The source is fully parsed in its own sub-context before it
									// is assigned, so the setter's PropertyName stamp and change
									// event happen only after parsing.
									Ixvatro.Biml.SsasEmitter.Model.ColumnSource item = new Ixvatro.Biml.SsasEmitter.Model.ColumnSource(this);
									item.BimlFile = context.BimlFile;
									item.XmlMapping.PropertyName = "Source";
									item.XmlMapping.FlowFile = context.BimlFile;
									item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
									Ixvatro.Flow.FlowFramework.Engine.ParserContext subContext = context.CreateSubContext(child, item);
									item.ParseInto(subContext);
									this.Source = item;
								}
								else
								{
									if ((child.Name == System.Xml.Linq.XName.Get("Translations", context.LanguageSettings.DefaultXmlNamespace)))
									{
										// The index counts only Translation elements; for children
										// Translation, Foo, Translation the two translations get
										// indexes 0 and 1, and Foo is skipped without annotation.
										int currentIndex = 0;
										foreach (System.Xml.Linq.XElement grandChild in child.Elements())
										{
											if ((grandChild.Name == System.Xml.Linq.XName.Get("Translation", context.LanguageSettings.DefaultXmlNamespace)))
											{
												Ixvatro.Biml.SsasEmitter.Model.Translation item = new Ixvatro.Biml.SsasEmitter.Model.Translation(this);
												item.BimlFile = context.BimlFile;
												item.XmlMapping.Index = currentIndex++;
												item.XmlMapping.PropertyName = "Translations";
												item.XmlMapping.FlowFile = context.BimlFile;
												item.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
												Ixvatro.Flow.FlowFramework.Engine.ParserContext subContext = context.CreateSubContext(grandChild, item);
												item.ParseInto(subContext);
												// Adding each translation raises a collection
												// change, which stamps "Translations" on it again
												// through _translations_CollectionChanged.
												this.Translations.Add(item);
											}
										}
									}
									else
									{
										if ((child.Name == System.Xml.Linq.XName.Get("Visible", context.LanguageSettings.DefaultXmlNamespace)))
										{
											bool typedValue;
											// bool.TryParse ignores case and accepts only true or
											// false text; a value such as "1" fails, leaving
											// Visible unchanged, but the element is still
											// annotated.
											if (bool.TryParse(child.Value, out typedValue))
											{
												this.Visible = typedValue;
											}
											child.AddAnnotation(this);
											child.AddAnnotation("Visible");
										}
										else
										{
											// Elements not named above, such as inherited
											// properties, are handled by the base class.
											base.ParseChild(child, context);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Static defaults used by GetDefaultValue; they must agree with InitializeAstNode and with
		/// the skip checks in the emitters.
		/// </summary>
		public static string FormatStringDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.AggregateFunction AggregateFunctionDefaultValue
		{
			get
			{
				return Ixvatro.Biml.SsasEmitter.Model.AggregateFunction.Sum;
			}
		}
		
		public static string MeasureExpressionDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.DataType DataTypeDefaultValue
		{
			get
			{
				return Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited;
			}
		}
		
		public static string DisplayFolderDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static bool VisibleDefaultValue
		{
			get
			{
				return true;
			}
		}
		
		public static object GetDefaultValue(string propertyName)
		{
			// Source and Translations have no entry here, so asking for either goes on to the
			// NamedItem lookup.
			if ((propertyName == "FormatString"))
			{
				return Ixvatro.Biml.SsasEmitter.Model.Measure.FormatStringDefaultValue;
			}
			else
			{
				if ((propertyName == "AggregateFunction"))
				{
					return Ixvatro.Biml.SsasEmitter.Model.Measure.AggregateFunctionDefaultValue;
				}
				else
				{
					if ((propertyName == "MeasureExpression"))
					{
						return Ixvatro.Biml.SsasEmitter.Model.Measure.MeasureExpressionDefaultValue;
					}
					else
					{
						if ((propertyName == "DataType"))
						{
							return Ixvatro.Biml.SsasEmitter.Model.Measure.DataTypeDefaultValue;
						}
						else
						{
							if ((propertyName == "DisplayFolder"))
							{
								return Ixvatro.Biml.SsasEmitter.Model.Measure.DisplayFolderDefaultValue;
							}
							else
							{
								if ((propertyName == "Visible"))
								{
									return Ixvatro.Biml.SsasEmitter.Model.Measure.VisibleDefaultValue;
								}
							}
						}
					}
				}
			}
			return Ixvatro.Biml.SsasEmitter.Model.NamedItem.GetDefaultValue(propertyName);
		}
		
		public static T GetDefaultValue<T>(string propertyName)
		{
			// The object result is cast to T: a mismatched type throws InvalidCastException, and a
			// null result cast to a non-nullable value type throws NullReferenceException.
			return ((T)(Ixvatro.Biml.SsasEmitter.Model.Measure.GetDefaultValue(propertyName)));
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the opening tag with its attributes, then either closes it at once or writes
			// the children one level deeper and a matching closing tag.
			string elementName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			// HasAnyBimlChildNodes decides between a self-closing element and a full element, so
			// its checks must match what GetBimlChildFragment writes.
			if ((this.HasAnyBimlChildNodes() == false))
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");
				this.GetBimlChildFragment(builder, (indentCount + 1));
				builder.AppendLine(indentCount, "</{0}>", elementName);
			}
		}
		
		protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
		{
			// Child order is base children, Translations, Source, then FormatString,
			// AggregateFunction, MeasureExpression, DataType, DisplayFolder and Visible; this
			// differs from the JSON member order.
			bool returnVal = base.GetBimlChildFragment(builder, indentCount);
			if ((this.Translations.Count > 0))
			{
				returnVal = true;
				builder.AppendLine(indentCount, "<Translations>");
				foreach (Ixvatro.Biml.SsasEmitter.Model.Translation item in this.Translations)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Translations>");
			}
			if ((null != this._source))
			{
				returnVal = true;
				// Source writes its own element at the same indent as the other children, without
				// a wrapping property element.
				this._source.GetBimlFragment(builder, indentCount, false);
			}
			returnVal = true;
			if ((null != this.FormatString))
			{
				// The text is escaped before it is placed between the tags; an empty string still
				// produces an empty element.
				builder.AppendLine(indentCount, "<FormatString>{0}</FormatString>", (this.FormatString == null) ? string.Empty : Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.FormatString.ToString()));
			}
			if ((this.AggregateFunction != Ixvatro.Biml.SsasEmitter.Model.AggregateFunction.Sum))
			{
				builder.AppendLine(indentCount, "<AggregateFunction>{0}</AggregateFunction>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.AggregateFunction.ToString()));
			}
			if ((null != this.MeasureExpression))
			{
				builder.AppendLine(indentCount, "<MeasureExpression>{0}</MeasureExpression>", (this.MeasureExpression == null) ? string.Empty : Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.MeasureExpression.ToString()));
			}
			if ((this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited))
			{
				builder.AppendLine(indentCount, "<DataType>{0}</DataType>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DataType.ToString()));
			}
			if ((null != this.DisplayFolder))
			{
				builder.AppendLine(indentCount, "<DisplayFolder>{0}</DisplayFolder>", (this.DisplayFolder == null) ? string.Empty : Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.DisplayFolder.ToString()));
			}
			// Only false is written, in lowercase, because true is the default.
			if ((this.Visible != true))
			{
				builder.AppendLine(indentCount, "<Visible>{0}</Visible>", this.Visible.ToString().ToLowerInvariant());
			}
			return returnVal;
		}
		
		protected override bool HasAnyBimlChildNodes()
		{
			// Returns true as soon as any property differs from its default or a child exists;
			// otherwise the base class decides.
			if ((this.Translations.Count > 0))
			{
				return true;
			}
			if ((null != this._source))
			{
				return true;
			}
			if ((null != this.FormatString))
			{
				return true;
			}
			if ((null != this.MeasureExpression))
			{
				return true;
			}
			if ((null != this.DisplayFolder))
			{
				return true;
			}
			if ((this.AggregateFunction != Ixvatro.Biml.SsasEmitter.Model.AggregateFunction.Sum))
			{
				return true;
			}
			if ((this.DataType != Ixvatro.Biml.SsasEmitter.Model.DataType.Inherited))
			{
				return true;
			}
			if ((this.Visible != true))
			{
				return true;
			}
			return base.HasAnyBimlChildNodes();
		}
	}
}
