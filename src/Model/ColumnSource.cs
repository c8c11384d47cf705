/*
 * Holds the column-source settings of a model node (data type, size, a nested data binding, null
 * handling, collation, format, XML character handling, MIME type and trimming) and moves them
 * between XML markup, the in-memory tree, JSON and emitted XML text. ParseChild fills the
 * properties from child elements through the same setters a caller uses, so parsed values raise
 * change notifications and bump the set counters that Validate later reads. The setters share one
 * pattern: writes are dropped on read-only nodes unless a global override is on, counters and
 * explicit-set flags are updated, and change events fire only when the value differs.
 * Serialization, duplication and structural comparison all walk the same nine properties, and
 * treat Source as a child node rather than a plain value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using System.Linq;
using System.Text;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;


namespace Ixvatro.Biml.SsasEmitter.Model
{
	public class ColumnSource : AstNode
	{
		    /// <summary>
		    /// Backing field for DataType; it gets no value in InitializeAstNode, so it starts at
		    /// the enum's zero value until assigned.
		    /// </summary>
		    private SourceDataType _dataType;
			    /// <summary>
			    /// False until the first accepted DataType write on the normal path, so that first
			    /// write raises change events even when the value equals the current one.
			    /// </summary>
			    private bool __isNotFirstSet__dataType;
			    /// <summary>
			    /// Counts every accepted DataType write, including repeats and writes on the
			    /// event-disabled path; Validate reports the property as missing while this is
			    /// still 0.
			    /// </summary>
			    private int _countSetDataType;
			    private int _dataSize ;
			    /// <summary>
			    /// Set only by a DataSize write that changes the value, so assigning 0 to a fresh
			    /// node leaves it false.
			    /// </summary>
			    private bool _isDataSizeExplicitlySet;
			    private int _countSetDataSize;
			    /// <summary>
			    /// Child node holding the column's binding; it has no counter or explicit-set flag,
			    /// unlike the other properties.
			    /// </summary>
			    private DataBinding _source ;
			    private NullProcessing _nullProcessing ;
			    private bool _isNullProcessingExplicitlySet;
			    private int _countSetNullProcessing;
			    private string _collation ;
			    private bool _isCollationExplicitlySet;
			    private int _countSetCollation;
			    private string _format ;
			    private bool _isFormatExplicitlySet;
			    private int _countSetFormat;
			    private InvalidXmlCharacters _invalidXmlCharacters ;
			    private bool _isInvalidXmlCharactersExplicitlySet;
			    private int _countSetInvalidXmlCharacters;
			    private string _mimeType ;
			    private bool _isMimeTypeExplicitlySet;
			    private int _countSetMimeType;
			    private Trimming _trimming;
			    private bool _isTrimmingExplicitlySet;
			    private int _countSetTrimming;



				/// <summary>
				/// Defaults are written straight into the fields, bypassing the setters, so a new
				/// node starts with all counters at 0, all explicit-set flags false and no change
				/// events raised.
				/// </summary>
				public ColumnSource(IFrameworkItem parentItem) : base(parentItem)
				{
					// Needed to initialize default field values
					InitializeAstNode();
				}





				

					/// <summary>
					/// Required element; Validate flags the node when this setter was never
					/// reached.
					/// </summary>
					[AstXNameBinding("DataType", PropertyRole.Primary, SchemaType.Element)]
					public SourceDataType DataType
					{
						get
						{
							
							return _dataType;
						}

						set
						{
							// On a read-only node the write is silently dropped, with no counter
							// bump, unless the global override lets it through.
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								// Counted before any equality test, so assigning the same value
								// twice still counts as two writes.
								_countSetDataType++;
																// With change infrastructure disabled, the value is
																// stored without events and without setting the
																// first-set flag, so the next normal write still
																// raises events.
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									_dataType = value;
									return ;
								}

								// The second test forces notification on the first normal write;
								// for example, assigning the current value to a fresh node still
								// fires once, and a second identical assignment fires nothing.
								if (_dataType != value || !__isNotFirstSet__dataType)
								{
									__isNotFirstSet__dataType = true;
									SourceDataType oldValue = _dataType;
									_dataType = value;

									// The old value is captured before the overwrite so listeners
									// receive both the old and the new value.
									VulcanOnPropertyChanged("DataType", oldValue , _dataType);

									// The notification target is optional; without one only the
									// local property-changed hook runs.
									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("DataType");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Unlike DataType, equal values never notify here, and the explicit-set flag
					/// marks only a real change.
					/// </summary>
					[AstXNameBinding("DataSize", PropertyRole.Primary, SchemaType.Element)]
					public int DataSize
					{
						get
						{
							
							return _dataSize;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetDataSize++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									// On the event-disabled path the flag is still kept in step,
									// so a silent change still counts as explicit.
									if(_dataSize != value)
										_isDataSizeExplicitlySet = true;
									_dataSize = value;
									return ;
								}

								// For example, a node at 0 assigned 0 gains a count of 1 but stays
								// not explicitly set and raises no events; assigning 8 then sets
								// the flag and fires once.
								if (_dataSize != value)
								{
									int oldValue = _dataSize;

									_dataSize = value;
									_isDataSizeExplicitlySet = true;
									VulcanOnPropertyChanged("DataSize", oldValue , _dataSize );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("DataSize");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Holds a child node rather than a plain value, so duplication, JSON, XML
					/// output and reference collection all recurse into it.
					/// </summary>
					[AstXNameBinding("Source", PropertyRole.Primary, SchemaType.Element)]
					public DataBinding Source
					{
						get
						{
							
							return _source;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								
																// On this path the binding is stored as given and
																// its XML mapping name is not set.
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									_source = value;
									return ;
								}

								// Compared by reference, so assigning a different but identical
								// binding still counts as a change.
								if (_source != value)
								{
									DataBinding oldValue = _source;

									_source = value;
									
									// Tags the incoming binding with the property name it lives
									// under; a null value clears Source without tagging anything.
									if(_source != null)
									{
										_source.XmlMapping.PropertyName = "Source";
									}
									VulcanOnPropertyChanged("Source", oldValue , _source );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("Source");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Follows the DataSize pattern: count every accepted write, flag and notify
					/// only on a real change.
					/// </summary>
					[AstXNameBinding("NullProcessing", PropertyRole.Primary, SchemaType.Element)]
					public NullProcessing NullProcessing
					{
						get
						{
							
							return _nullProcessing;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetNullProcessing++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									if(_nullProcessing != value)
										_isNullProcessingExplicitlySet = true;
									_nullProcessing = value;
									return ;
								}

								if (_nullProcessing != value)
								{
									NullProcessing oldValue = _nullProcessing;

									_nullProcessing = value;
									_isNullProcessingExplicitlySet = true;
									VulcanOnPropertyChanged("NullProcessing", oldValue , _nullProcessing );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("NullProcessing");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// String comparison here is by value, so assigning an equal string held in
					/// another instance is not a change; null and empty are different values.
					/// </summary>
					[AstXNameBinding("Collation", PropertyRole.Primary, SchemaType.Element)]
					public string Collation
					{
						get
						{
							
							return _collation;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetCollation++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									// Keeps the explicit-set flag accurate even when change events
									// are globally switched off.
									if(_collation != value)
										_isCollationExplicitlySet = true;
									_collation = value;
									return ;
								}

								if (_collation != value)
								{
									string oldValue = _collation;

									_collation = value;
									_isCollationExplicitlySet = true;
									VulcanOnPropertyChanged("Collation", oldValue , _collation );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("Collation");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Same write rules as Collation; ParseChild assigns the element text
					/// unchanged, without trimming.
					/// </summary>
					[AstXNameBinding("Format", PropertyRole.Primary, SchemaType.Element)]
					public string Format
					{
						get
						{
							
							return _format;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetFormat++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									if(_format != value)
										_isFormatExplicitlySet = true;
									_format = value;
									return ;
								}

								if (_format != value)
								{
									string oldValue = _format;

									_format = value;
									_isFormatExplicitlySet = true;
									VulcanOnPropertyChanged("Format", oldValue , _format );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("Format");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Enum-valued; defaults to Preserve, which JSON and XML output both leave out.
					/// </summary>
					[AstXNameBinding("InvalidXmlCharacters", PropertyRole.Primary, SchemaType.Element)]
					public InvalidXmlCharacters InvalidXmlCharacters
					{
						get
						{
							
							return _invalidXmlCharacters;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetInvalidXmlCharacters++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									if(_invalidXmlCharacters != value)
										_isInvalidXmlCharactersExplicitlySet = true;
									_invalidXmlCharacters = value;
									return ;
								}

								if (_invalidXmlCharacters != value)
								{
									InvalidXmlCharacters oldValue = _invalidXmlCharacters;

									_invalidXmlCharacters = value;
									_isInvalidXmlCharactersExplicitlySet = true;
									VulcanOnPropertyChanged("InvalidXmlCharacters", oldValue , _invalidXmlCharacters );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("InvalidXmlCharacters");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Same write rules as Collation; null means absent, and output skips it.
					/// </summary>
					[AstXNameBinding("MimeType", PropertyRole.Primary, SchemaType.Element)]
					public string MimeType
					{
						get
						{
							
							return _mimeType;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetMimeType++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									if(_mimeType != value)
										_isMimeTypeExplicitlySet = true;
									_mimeType = value;
									return ;
								}

								if (_mimeType != value)
								{
									string oldValue = _mimeType;

									_mimeType = value;
									_isMimeTypeExplicitlySet = true;
									VulcanOnPropertyChanged("MimeType", oldValue , _mimeType );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("MimeType");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}

					/// <summary>
					/// Defaults to Right; only other values reach JSON unless defaults are
					/// requested, and only other values reach XML output.
					/// </summary>
					[AstXNameBinding("Trimming", PropertyRole.Primary, SchemaType.Element)]
					public Trimming Trimming
					{
						get
						{
							
							return _trimming;
						}

						set
						{
							if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
							{
								_countSetTrimming++;
																if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
								{
									if(_trimming != value)
										_isTrimmingExplicitlySet = true;
									_trimming = value;
									return ;
								}

								if (_trimming != value)
								{
									Trimming oldValue = _trimming;

									_trimming = value;
									_isTrimmingExplicitlySet = true;
									VulcanOnPropertyChanged("Trimming", oldValue , _trimming );

									if (PropertyChangeNotificationTarget != null)
									{
										PropertyChangedEventArgs e = new PropertyChangedEventArgs("Trimming");
										PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, e);
									}

								}
							}

						}
					}






		/// <summary>
		/// Looks a property up by name with ordinal, case-sensitive matching; any name not listed
		/// here goes to the base class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
		  if (propertyName == "DataType") return DataType;
 
			if (propertyName == "DataSize") return DataSize;
 
			if (propertyName == "Source") return Source;
 
			if (propertyName == "NullProcessing") return NullProcessing;
 
			if (propertyName == "Collation") return Collation;
 
			if (propertyName == "Format") return Format;
 
			if (propertyName == "InvalidXmlCharacters") return InvalidXmlCharacters;
 
			if (propertyName == "MimeType") return MimeType;
 
			if (propertyName == "Trimming") return Trimming;
 
			return base.GetPropertyValue(propertyName);
		}


		/// <summary>
		/// Always throws; Duplicate and DuplicateInto are the copying paths this type supports.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem , UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// Always throws, whatever the inputs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem , UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// Always throws; whole-node output goes through GetBimlFragment instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		/// <summary>
		/// Always throws for every property name and index.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}





				/// <summary>
				/// Sets defaults without going through the setters, which matches the DefaultValue
				/// properties for every property except DataType, which is left at its field
				/// default.
				/// </summary>
				private void InitializeAstNode()
				{
			_dataSize = 0;
			_nullProcessing = NullProcessing.Automatic;
			_invalidXmlCharacters = InvalidXmlCharacters.Preserve;
			_trimming = Trimming.Right;

				}





		/// <summary>
		/// Runs base checks first, then adds one error when DataType was never assigned; for
		/// example, if ParseChild met a DataType element whose text failed to parse, the setter was
		/// never called, the counter stays 0 and this error is reported.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			if (_countSetDataType < 1) validationReporter.Report(this, "DataType", Severity.Error, ValidationCode.REQUIRED_PROPERTY_NOT_SUPPLIED, "Required property 'DataType' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'DataType'.");
		}





		/// <summary>
		/// Returns a new collection each call: the base's defined nodes followed by Source when
		/// present.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			VulcanCollection<IFrameworkItem> definedItems = new VulcanCollection<IFrameworkItem>();
			
			definedItems.AddRange(base.DefinedAstNodes());

			if (_source != null) definedItems.Add(_source);

			return definedItems;
		}





		// Returns the AST's XML schema element name (e.g. the element name for
		// this node when serialized as XML).
		public override string GetSchemaLocalName()
		{
			// Picks the element name from the property under which the parent holds this node;
			// plural KeyColumns maps to the singular element KeyColumn, and names not listed fall
			// through to the base.
			if (XmlMapping.PropertyName == "Source") { return  "Source"; }
 
			if (XmlMapping.PropertyName == "KeyColumns") { return  "KeyColumn"; }
 
			if (XmlMapping.PropertyName == "NameColumn") { return  "NameColumn"; }
 
			if (XmlMapping.PropertyName == "ValueColumn") { return  "ValueColumn"; }
 
			if (XmlMapping.PropertyName == "UnaryOperatorColumn") { return  "UnaryOperatorColumn"; }
 
			if (XmlMapping.PropertyName == "CustomRollupColumn") { return  "CustomRollupColumn"; }
 
			if (XmlMapping.PropertyName == "CustomRollupPropertiesColumn") { return  "CustomRollupPropertiesColumn"; }
 
			if (XmlMapping.PropertyName == "KeyColumns") { return  "KeyColumn"; }
 
			if (XmlMapping.PropertyName == "NameColumn") { return  "NameColumn"; }
 
			if (XmlMapping.PropertyName == "KeyColumns") { return  "KeyColumn"; }
 
			return base.GetSchemaLocalName();
		}

		/// <summary>
		/// Returns a single-item list holding this node's own scope boundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary>          BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> { ScopeBoundary };
		}

		/// <summary>
		/// Each overload forwards to the two-argument form, defaulting the parent to the current
		/// one and the mapping to a fresh dictionary.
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

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This call must leave an entry for this node in the mapping; otherwise the indexer
			// below throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// The mapped target is filled before it is returned, so callers get a populated copy.
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			 // Base state is copied before the type check, so a wrong target type throws only
			 // after the base copy has already run.
			 base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !typeof(ColumnSource).IsAssignableFrom(targetItem.GetType())) throw new ArgumentException("Provided target node is not of the correct type.");

			// Writes below go through the public setters, so the target's counters, explicit-set
			// flags and change events update as if a caller had assigned them.
			ColumnSource target = (ColumnSource)targetItem;

			target.DataType = DataType;
 
			target.DataSize = DataSize;
 
			// Three cases: no source gives no source; a mapped source gives the target its
			// duplicate, which is then filled recursively; an unmapped source is shared by
			// reference between both nodes.
			if (Source == null)
			{
				target.Source = null;
			}
			else if (duplicateMapping.ContainsKey(Source))
			{
				// The duplicate is attached before it is filled, so it is briefly empty while held
				// by the target.
				target.Source = ((DataBinding)(duplicateMapping[Source]));
				Source.DuplicateInto(duplicateMapping[Source], duplicateMapping);
			}
			else
			{
				target.Source = Source;
			}
 
			target.NullProcessing = NullProcessing;
 
			target.Collation = Collation;
 
			target.Format = Format;
 
			target.InvalidXmlCharacters = InvalidXmlCharacters;
 
 
			target.MimeType = MimeType;
 
			target.Trimming = Trimming;
 
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Creates an empty node with only the XML mapping names copied, so the husk resolves
			// to the same element name in GetSchemaLocalName.
			ColumnSource target = new ColumnSource(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };

			return target;
		}





		/// <summary>
		/// Appends this node's JSON members after the base ones, threading includeLeadingComma so
		/// that each member after the first is preceded by a comma.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// Enum and number members are written only when they differ from their default or when
			// defaults are requested; for example, DataSize 0 with includeDefaultValues false is
			// left out entirely.
			if ((DataType != SourceDataType.BigInt) || includeDefaultValues)
			{
				// Enum values are written as escaped quoted names, not as numbers.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "dataType" : "DataType", ("\"" + JsonExtensions.JsonEscape(DataType.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			if ((DataSize != 0) || includeDefaultValues)
			{
				// Invariant culture keeps the digits free of culture-specific formatting.
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "dataSize" : "DataSize", (DataSize.ToString(CultureInfo.InvariantCulture)));
				includeLeadingComma = true;
			}
 
			// A null Source is written as a null member only when null values are requested;
			// otherwise it is left out.
			if ((Source == null))
			{
				if (includeNullValues)
				{
					builder.AppendFormat("{0}\"{1}\": null", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "source" : "Source");
					includeLeadingComma = true;
				}
			}
			else
			{
				builder.AppendFormat("{0}\"{1}\": {{ ", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "source" : "Source");
				// The nested object starts a fresh comma flag, so its first member has no leading
				// comma whatever the outer state.
				var innerComma = false;
				Source.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
				// Closes the nested object and also appends a line break after it.
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}
 
			if ((NullProcessing != NullProcessing.Automatic) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "nullProcessing" : "NullProcessing", ("\"" + JsonExtensions.JsonEscape(NullProcessing.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			// Null strings are written as a bare null only when null values are requested;
			// non-null strings are escaped and quoted.
			if ((Collation != null) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "collation" : "Collation", (Collation == null ? ("null") : "\"" + JsonExtensions.JsonEscape(Collation.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			if ((Format != null) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "format" : "Format", (Format == null ? ("null") : "\"" + JsonExtensions.JsonEscape(Format.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			if ((InvalidXmlCharacters != InvalidXmlCharacters.Preserve) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "invalidXmlCharacters" : "InvalidXmlCharacters", ("\"" + JsonExtensions.JsonEscape(InvalidXmlCharacters.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			if ((MimeType != null) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "mimeType" : "MimeType", (MimeType == null ? ("null") : "\"" + JsonExtensions.JsonEscape(MimeType.ToString()) + "\""));
				includeLeadingComma = true;
			}
 
			if ((Trimming != Trimming.Right) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma) ? "," : String.Empty, camelCaseNames ? "trimming" : "Trimming", ("\"" + JsonExtensions.JsonEscape(Trimming.ToString()) + "\""));
				includeLeadingComma = true;
			}

		}





		/// <summary>
		/// Resolves a slash-separated property path to reflection info; only the part before the
		/// first slash is matched here, and names or prefixes not matched fall back to AstNode with
		/// the whole input.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Ordinal search; for example, "Source/A/B" splits into "Source" and "A/B".
			var index = input.IndexOf("/", StringComparison.Ordinal);

			if (index < 0)
			{
				if (input == "DataType") return typeof(ColumnSource).GetProperty("DataType");
 
				if (input == "DataSize") return typeof(ColumnSource).GetProperty("DataSize");
 
				if (input == "Source") return typeof(ColumnSource).GetProperty("Source");
 
				if (input == "NullProcessing") return typeof(ColumnSource).GetProperty("NullProcessing");
 
				if (input == "Collation") return typeof(ColumnSource).GetProperty("Collation");
 
				if (input == "Format") return typeof(ColumnSource).GetProperty("Format");
 
				if (input == "InvalidXmlCharacters") return typeof(ColumnSource).GetProperty("InvalidXmlCharacters");
 
				if (input == "MimeType") return typeof(ColumnSource).GetProperty("MimeType");
 
				if (input == "Trimming") return typeof(ColumnSource).GetProperty("Trimming");
 
			}
			else
			{
				var parent = input.Substring(0, index);
				var child = input.Substring(index + 1);

 
				// The rest of the path is resolved against DataBinding, which may split it
				// further.
				if (parent == "Source") return DataBinding.GetReflectionInfoFromXmlParsePath(child);
 
			}

			// Also reached when a single name or a prefix matches nothing above.
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// Lists the properties on other node types that can hold this node, all of them KeyColumns
		/// collections.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo>
			{
				typeof(Attribute).GetProperty("KeyColumns"),
 
				typeof(MiningStructureColumn).GetProperty("KeyColumns"),
 
				typeof(MeasureGroupDimensionAttribute).GetProperty("KeyColumns")
 
			};
		}





		/// <summary>
		/// Any object that is not a ColumnSource, null included, compares unequal.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			var value1 = value as ColumnSource;

			return value1 != null && StructureEquals(value1);
		}

		private bool StructureEquals(ColumnSource value)
		{
			// Base structure is compared first, so a base mismatch returns false without reading
			// any properties.
			if (!base.StructureEquals(value)) return false;
 
			if (DataType != value.DataType)
			{
				return false;
			}
 
			if (DataSize != value.DataSize)
			{
				return false;
			}
 
			// Identical references, including both null, pass at once; otherwise this node's
			// Source must be non-null and structurally equal to the other one.
			if (Source != value.Source)
			{
				if (Source == null || !Source.StructureEquals(value.Source))
				{
					return false;
				}
			}
 
			if (NullProcessing != value.NullProcessing)
			{
				return false;
			}
 
			// String properties use value equality, which is ordinal and case-sensitive.
			if (Collation != value.Collation)
			{
				return false;
			}
 
			if (Format != value.Format)
			{
				return false;
			}
 
			if (InvalidXmlCharacters != value.InvalidXmlCharacters)
			{
				return false;
			}
 
			if (MimeType != value.MimeType)
			{
				return false;
			}
 
			if (Trimming != value.Trimming)
			{
				return false;
			}
 
			return true;
		}

		/// <summary>
		/// Display name reported for this type; the instance property below returns the same text.
		/// </summary>
		public static string FriendlyTypeNameStatic { get { return "CubeMeasureSource"; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }





		/// <summary>
		/// Gathers referenced items from the base and then from the Source subtree, in that order,
		/// into a new list.
		/// </summary>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

			items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

			if (Source != null)
			{
				items.AddRange(Source.GetAllItemsReferencedByDefinedSuccessors());
			}

			return items;
		}






		/// <summary>
		/// Each known element name is matched in the language's default namespace; anything else,
		/// including the same name in another namespace, goes to the base parser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void ParseChild(XElement child, ParserContext context)
		{
			if (child.Name == XName.Get("Collation", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				// Element text is taken verbatim, so whitespace and an empty element both become
				// the stored value.
				Collation = child.Value;
				
				// Each handled element is annotated with this node and the property name, linking
				// the markup back to the model.
				child.AddAnnotation(this);
				child.AddAnnotation("Collation");
			}
			else if (child.Name == XName.Get("DataSize", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Text that is not an integer is ignored, leaving DataSize, its counter and its
				// flag untouched while the element is still annotated.
				int localValue;
				if (int.TryParse(child.Value, out localValue))
				{
					DataSize = localValue;

				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("DataSize");
			}
			else if (child.Name == XName.Get("DataType", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				try
				{
					// Case-insensitive parse; a value that cannot be parsed skips the setter
					// entirely, so for DataType the counter stays 0.
					var localValue = (SourceDataType)Enum.Parse(typeof(SourceDataType), child.Value, true);
					DataType = localValue;
				}
				catch (Exception)
				{
					// Ignore conversion errors...we'll catch these later...we don't want to halt
					// parsing because of a single invalid value
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("DataType");
			}
			else if (child.Name == XName.Get("Format", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				Format = child.Value;
				
				child.AddAnnotation(this);
				child.AddAnnotation("Format");
			}
			else if (child.Name == XName.Get("InvalidXmlCharacters", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				try
				{
					var localValue = (InvalidXmlCharacters)Enum.Parse(typeof(InvalidXmlCharacters), child.Value, true);
					InvalidXmlCharacters = localValue;
				}
				catch (Exception)
				{
					// Ignore conversion errors...we'll catch these later...we don't want to halt
					// parsing because of a single invalid value
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("InvalidXmlCharacters");
			}
			else if (child.Name == XName.Get("MimeType", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				MimeType = child.Value;
				
				child.AddAnnotation(this);
				child.AddAnnotation("MimeType");
			}
			else if (child.Name == XName.Get("NullProcessing", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				try
				{
					var localValue = (NullProcessing)Enum.Parse(typeof(NullProcessing), child.Value, true);
					NullProcessing = localValue;
				}
				catch (Exception)
				{
					// Ignore conversion errors...we'll catch these later...we don't want to halt
					// parsing because of a single invalid value
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("NullProcessing");
			}
			else if (child.Name == XName.Get("Source", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				{
					// The binding is built, given its file and mapping name and parsed before it
					// is assigned, so Source never holds a half-parsed binding; this branch adds
					// no annotations here.
					var localValue = DataBinding.CreateDataBinding(this, child);
					localValue.BimlFile = context.BimlFile;
					localValue.XmlMapping.PropertyName = "Source";
					localValue.XmlMapping.FlowFile = context.BimlFile;
					localValue.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

					// The sub-context scopes parsing of the child element's content to the new
					// binding.
					var subContext = context.CreateSubContext(child, localValue);
					localValue.ParseInto(subContext);

					Source = localValue;
				}
 
			}
			else if (child.Name == XName.Get("Trimming", context.LanguageSettings.DefaultXmlNamespace))
			{
 
				try
				{
					var localValue = (Trimming)Enum.Parse(typeof(Trimming), child.Value, true);
					Trimming = localValue;
				}
				catch (Exception)
				{
					// Ignore conversion errors...we'll catch these later...we don't want to halt
					// parsing because of a single invalid value
				}
				
				child.AddAnnotation(this);
				child.AddAnnotation("Trimming");
			}
			else
			{
				base.ParseChild(child, context);
			}
		}



		/// <summary>
		/// BigInt is the DataType default that GetJson compares against, not the value
		/// InitializeAstNode sets.
		/// </summary>
		public static SourceDataType DataTypeDefaultValue { get { return SourceDataType.BigInt; } }

		public static int DataSizeDefaultValue { get { return 0; } }

		public static NullProcessing NullProcessingDefaultValue { get { return NullProcessing.Automatic; } }

		public static string CollationDefaultValue { get { return null; } }

		public static string FormatDefaultValue { get { return null; } }

		public static InvalidXmlCharacters InvalidXmlCharactersDefaultValue { get { return InvalidXmlCharacters.Preserve; } }

		public static string MimeTypeDefaultValue { get { return null; } }

		public static Trimming TrimmingDefaultValue { get { return Trimming.Right; } }

		/// <summary>
		/// Hides the base static lookup, answering this type's names first and sending every other
		/// name, Source included, to AstNode.
		/// </summary>
		new public static object GetDefaultValue(string propertyName)
		{
 
			if (propertyName == "DataType") return DataTypeDefaultValue;
 
			if (propertyName == "DataSize") return DataSizeDefaultValue;
 
			if (propertyName == "NullProcessing") return NullProcessingDefaultValue;
 
			if (propertyName == "Collation") return CollationDefaultValue;
 
			if (propertyName == "Format") return FormatDefaultValue;
 
			if (propertyName == "InvalidXmlCharacters") return InvalidXmlCharactersDefaultValue;
 
			if (propertyName == "MimeType") return MimeTypeDefaultValue;
 
			if (propertyName == "Trimming") return TrimmingDefaultValue;
 
			return AstNode.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// The unboxing cast throws InvalidCastException when T does not match; for example,
		/// GetDefaultValue&lt;int&gt;("DataSize") returns 0, while
		/// GetDefaultValue&lt;long&gt;("DataSize") throws.
		/// </summary>
		new public static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}



		/// <summary>
		/// Writes the opening tag with attributes, optionally a fixed default namespace, then the
		/// child elements and the closing tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);
			
			GetBimlAttributeFragment(builder);

			// Only the outermost call asks for the namespace; Source is emitted with false, so
			// nested elements inherit it.
			if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

			// HasAnyBimlChildNodes always returns true here, so the self-closing form is never
			// chosen for this type.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);

			builder.AppendLine(indentCount, "</{0}>", elementName);
		}

		/// <summary>
		/// Emits child elements after the base ones and reports whether any were written.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var any = base.GetBimlChildFragment(builder, indentCount);
			// Processing for child elements

			// Property 'Source' is of type 'DataBinding'
			if(Source != null)
			{
				any = true;
				// The source element is written first, at the same indent as the sibling property
				// elements.
				Source.GetBimlFragment(builder, indentCount, false);
			}

			// Property 'DataType' is of type 'SourceDataType'
			any = true;
			// DataType is written unconditionally, so every node emits at least one child element
			// and the result is always true.
			builder.AppendLine(indentCount, "<DataType>{0}</DataType>", UnencodedXml.EscapeXmlText(DataType.ToString()));
			// Property 'DataSize' is of type 'Int32'
			if(DataSize != 0) {
				builder.AppendLine(indentCount, "<DataSize>{0}</DataSize>", UnencodedXml.EscapeXmlText(DataSize.ToString(CultureInfo.InvariantCulture)));
			}

			// Property 'NullProcessing' is of type 'NullProcessing'
			// Default NullProcessing value is Automatic
			if(NullProcessing != NullProcessing.Automatic) {
				builder.AppendLine(indentCount, "<NullProcessing>{0}</NullProcessing>", UnencodedXml.EscapeXmlText(NullProcessing.ToString()));
			}

			// Property 'Collation' is of type 'String'
			if(Collation != null) {
				builder.AppendLine(indentCount, "<Collation>{0}</Collation>", UnencodedXml.EscapeXmlText(Collation == null ? string.Empty : Collation.ToString()));
			}

			// Property 'Format' is of type 'String'
			if(Format != null) {
				builder.AppendLine(indentCount, "<Format>{0}</Format>", UnencodedXml.EscapeXmlText(Format == null ? string.Empty : Format.ToString()));
			}

			// Property 'InvalidXmlCharacters' is of type 'InvalidXmlCharacters'
			// Default InvalidXmlCharacters value is Preserve
			if(InvalidXmlCharacters != InvalidXmlCharacters.Preserve) {
				builder.AppendLine(indentCount, "<InvalidXmlCharacters>{0}</InvalidXmlCharacters>", UnencodedXml.EscapeXmlText(InvalidXmlCharacters.ToString()));
			}

			// Property 'MimeType' is of type 'String'
			if(MimeType != null) {
				builder.AppendLine(indentCount, "<MimeType>{0}</MimeType>", UnencodedXml.EscapeXmlText(MimeType == null ? string.Empty : MimeType.ToString()));
			}

			// Property 'Trimming' is of type 'Trimming'
			// Default Trimming value is Right
			if(Trimming != Trimming.Right) {
				builder.AppendLine(indentCount, "<Trimming>{0}</Trimming>", UnencodedXml.EscapeXmlText(Trimming.ToString()));
			}
			return any;
		}


		/// <summary>
		/// Always true, because DataType is emitted whatever its value.
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{
			return true;
		}


	}
}
