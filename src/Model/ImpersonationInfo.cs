/*
 * Holds one impersonation setting as a tree node: a mode, a data source security value and an
 * optional account, each read from child XML elements and written back out as child elements. All
 * three setters follow one pattern: they ignore writes on a read-only node unless a global
 * override is on, they count every accepted write, and they raise change notifications unless
 * notifications are globally disabled. Those write counts are what Validate later checks, so
 * parsing or duplication must go through the setters for the required values to count as supplied.
 * Copy, merge and incremental emission throw, while duplication, JSON output and full markup
 * output are supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	public class ImpersonationInfo : AstNode
	{
		private ImpersonationMode _impersonationMode;
		/// <summary>
		/// Stays false until the first notifying set, so that first assignment raises a change even
		/// when the new value equals the current one.
		/// </summary>
		private bool __isNotFirstSet__impersonationMode;
		/// <summary>
		/// Counts every accepted set, including repeats of the same value; Validate treats zero as
		/// not supplied.
		/// </summary>
		private int _countSetImpersonationMode;
		private DataSourceSecurity _impersonationInfoSecurity;
		private bool __isNotFirstSet__impersonationInfoSecurity;
		private int _countSetImpersonationInfoSecurity;
		private string _account;
		/// <summary>
		/// Becomes true once a different value is stored; this class never sets it back to false.
		/// </summary>
		private bool _isAccountExplicitlySet;
		private int _countSetAccount;

		public ImpersonationInfo(IFrameworkItem parentItem) : base(parentItem) { InitializeAstNode(); }

		#region Properties

		[AstXNameBinding("ImpersonationMode", PropertyRole.Attribute, SchemaType.Text, false)]
		public ImpersonationMode ImpersonationMode
		{
			get
			{
				return _impersonationMode;
			}

			set
			{
				// A write on a read-only node without the override is dropped silently and does
				// not bump the counter, so it does not count as supplied.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// Incremented before the equality check, so setting the same value twice still
					// counts as two supplies.
					_countSetImpersonationMode++;

					// With notifications globally disabled the value is stored without any event,
					// and the first-set flag is left as it was.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_impersonationMode = value;
						return;
					}

					// Example: on a new node, setting ImpersonateAccount raises a change, and
					// setting ImpersonateAccount again raises none.
					if (_impersonationMode != value || !__isNotFirstSet__impersonationMode)
					{
						__isNotFirstSet__impersonationMode = true;
						var previousValue = _impersonationMode;
						_impersonationMode = value;

						// The node's own change event fires first, then the optional shared target
						// is told that this single property changed.
						VulcanOnPropertyChanged("ImpersonationMode", previousValue, _impersonationMode);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
								this,
								new PropertyChangedEventArgs("ImpersonationMode"));
						}
					}
				}
			}
		}

		[AstXNameBinding("ImpersonationInfoSecurity", PropertyRole.Attribute, SchemaType.Text, false)]
		public DataSourceSecurity ImpersonationInfoSecurity
		{
			get
			{
				return _impersonationInfoSecurity;
			}

			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetImpersonationInfoSecurity++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_impersonationInfoSecurity = value;
						return;
					}

					if (_impersonationInfoSecurity != value || !__isNotFirstSet__impersonationInfoSecurity)
					{
						__isNotFirstSet__impersonationInfoSecurity = true;
						var previousValue = _impersonationInfoSecurity;
						_impersonationInfoSecurity = value;

						VulcanOnPropertyChanged("ImpersonationInfoSecurity", previousValue, _impersonationInfoSecurity);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
								this,
								new PropertyChangedEventArgs("ImpersonationInfoSecurity"));
						}
					}
				}
			}
		}

		[AstXNameBinding("Account", PropertyRole.Attribute, SchemaType.Text, false)]
		public string Account
		{
			get
			{
				return _account;
			}

			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// Validate does not check this counter, so Account is optional while the other
					// two values are required.
					_countSetAccount++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_account != value)
						{
							_isAccountExplicitlySet = true;
						}
						_account = value;
						return;
					}

					// There is no first-set flag here: assigning null to a fresh node raises no
					// event and leaves _isAccountExplicitlySet false, although the counter still
					// goes up.
					if (_account != value)
					{
						var previousValue = _account;
						_account = value;
						_isAccountExplicitlySet = true;

						VulcanOnPropertyChanged("Account", previousValue, _account);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
								this,
								new PropertyChangedEventArgs("Account"));
						}
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) 
		{
			// Lookup by exact, case-sensitive name; any other name is passed to the base node.
			if (propertyName == "ImpersonationMode") return ImpersonationMode;
			if (propertyName == "ImpersonationInfoSecurity") return ImpersonationInfoSecurity;
			if (propertyName == "Account") return Account;
			return base.GetPropertyValue(propertyName);
		}

		#endregion

		#region Copying, Merging, and Validation

		/// <summary>
		/// Copy, merge and incremental emission below all throw NotImplementedException; use
		/// Duplicate to clone this node instead.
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

		private void InitializeAstNode()
		{
		}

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
				// Only the node's own change event carries this property's name; the shared target
				// is notified under the name TemplateIcon16.
				if (_isInBrokenLiveBimlScript != value)
				{
					var previousValue = _isInBrokenLiveBimlScript;
					_isInBrokenLiveBimlScript = value;

					VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", previousValue, _isInBrokenLiveBimlScript);

					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
							this,
							new PropertyChangedEventArgs("TemplateIcon16"));
					}
				}
			}
		}

		private bool _isInBrokenLiveBimlScript;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // Example: if the ImpersonationMode element held text that is not an enum name,
            // parsing left the counter at zero, so this reports a RequiredPropertyNotSet error.
            if (_countSetImpersonationMode < 1) validationReporter.Report(this, "ImpersonationMode", Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'ImpersonationMode' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ImpersonationMode'.");
            if (_countSetImpersonationInfoSecurity < 1) validationReporter.Report(this, "ImpersonationInfoSecurity", Severity.Error, ValidationCode.RequiredPropertyNotSet, "Required property 'ImpersonationInfoSecurity' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ImpersonationInfoSecurity'.");
        }
        #endregion

        #region Schema

        public override string GetSchemaLocalName() 
        {
            // A null or ImpersonationInfo property name maps to the element name
            // ImpersonationInfo, and DataSourceImpersonationInfo maps to DataSourceImpersonation;
            // other names fall back to the base.
            if (XmlMapping.PropertyName == "ImpersonationInfo" || XmlMapping.PropertyName == null) return "ImpersonationInfo";
            if (XmlMapping.PropertyName == "DataSourceImpersonationInfo" || XmlMapping.PropertyName == null) return "DataSourceImpersonation";
            return base.GetSchemaLocalName();
        }

		#endregion

		#region Bindings and Scoping

		/// <summary>
		/// The node's own scope is its only binding boundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() { return new List<IScopeBoundary> { ScopeBoundary }; }

		#endregion

		#region Copying and Merging

        public override IFrameworkItem Duplicate() { return Duplicate(ParentItem); }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) { return Duplicate(ParentItem, duplicateMapping); }

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) { return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>()); }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			// The symbol table call must add an entry for this node to duplicateMapping, because
			// the next line indexes it directly and a missing key would throw
			// KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// The base part is copied before the type check, so a wrong target type throws only
			// after the base copy has already run.
			if (targetItem == null || !(typeof(ImpersonationInfo).IsAssignableFrom(targetItem.GetType()))) throw new ArgumentException("Provided target node is not of the correct type.");
			var castedTargetItem = (ImpersonationInfo) targetItem;
			// Values go through the target's setters, so they bump its counters and pass Validate;
			// on a read-only target they are dropped.
			castedTargetItem.ImpersonationMode = ImpersonationMode;
			castedTargetItem.ImpersonationInfoSecurity = ImpersonationInfoSecurity;
			castedTargetItem.Account = Account;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// Only the XML mapping names are carried over; the three values are not, so the husk's
			// counters start at zero.
			var targetItem = new ImpersonationInfo(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
			return targetItem;
		}
		#endregion

		#region JSON

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, 
                                     ref bool    includeLeadingComma, 
                                     bool        includeGuid, 
                                     bool        includeScopedName, 
                                     bool        camelCaseNames, 
                                     bool        includeObjectType, 
                                     bool        includeDefaultValues, 
                                     bool        includeNullValues, 
                                     bool        includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// An enum is written as its name string when it is nonzero or defaults are requested;
			// ImpersonateDefault is -1, so it is always written.
			if ((ImpersonationMode != (ImpersonationMode)0) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "impersonationMode" : "ImpersonationMode", "\"" + ImpersonationMode.ToString().JsonEscape() + "\"");
				// After each written pair the flag turns on, so the next pair is prefixed by a
				// comma, for example ,"impersonationMode": "ImpersonateAccount".
				includeLeadingComma = true;
			}

			if ((ImpersonationInfoSecurity != (DataSourceSecurity)0) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "impersonationInfoSecurity" : "ImpersonationInfoSecurity", "\"" + ImpersonationInfoSecurity.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			// A null Account is written as a bare JSON null only when includeNullValues is set;
			// otherwise it is left out.
			if ((Account != null) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "account" : "Account", Account == null ? "null" : ("\"" + Account.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
		}
		#endregion

		#region Reflection

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only bare names without a slash are resolved here; any path containing a slash goes
			// straight to AstNode.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "ImpersonationMode") return typeof(ImpersonationInfo).GetProperty("ImpersonationMode");
				if (input == "ImpersonationInfoSecurity") return typeof(ImpersonationInfo).GetProperty("ImpersonationInfoSecurity");
				if (input == "Account") return typeof(ImpersonationInfo).GetProperty("Account");
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// No parent properties are listed for this node type.
			return new List<PropertyInfo>();
		}

		public override bool StructureEquals(object value)
		{
			// Null or any object that is not an ImpersonationInfo compares unequal.
			ImpersonationInfo castedValue = value as ImpersonationInfo;
			if (castedValue == null) return false;
			return StructureEquals(castedValue);
		}

		private bool StructureEquals(ImpersonationInfo value)
		{
			if (!base.StructureEquals(value)) return false;
			if (ImpersonationMode != value.ImpersonationMode) return false;
			if (ImpersonationInfoSecurity != value.ImpersonationInfoSecurity) return false;
			// String inequality here is ordinal and case-sensitive, and two null accounts count as
			// equal.
			if (Account != value.Account) return false;
			return true;
		}

		#endregion

		
		#region Flow Interactivity

		public static string FriendlyTypeNameStatic
		{
			get
			{
                return "ImpersonationInfo";
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}
		#endregion

		#region Xml Parsing

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Children are matched by local name in the language's default namespace; a matched
			// child is tagged with this node and the property name, then the method returns so the
			// base parser never sees it.
			if (child.Name == XName.Get("Account", context.LanguageSettings.DefaultXmlNamespace))
			{
                
				Account = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation("Account");
				return;
			}

			if (child.Name == XName.Get("ImpersonationInfoSecurity", context.LanguageSettings.DefaultXmlNamespace))
			{
                
				try
				{
					// Enum.Parse ignores case and also accepts numeric text. Any parse failure is
					// swallowed, so the property and its counter stay untouched, while the child
					// is still annotated below.
					DataSourceSecurity enumVildImpersonationInfoSecurity = (DataSourceSecurity)Enum.Parse(typeof(DataSourceSecurity), child.Value, true);
					ImpersonationInfoSecurity = enumVildImpersonationInfoSecurity;
				}
				catch (Exception)
				{
				}
				child.AddAnnotation(this);
				child.AddAnnotation("ImpersonationInfoSecurity");
				return;
			}

			if (child.Name == XName.Get("ImpersonationMode", context.LanguageSettings.DefaultXmlNamespace))
			{
                
				try
				{
					ImpersonationMode enumValImpersonationMode = (ImpersonationMode)Enum.Parse(typeof(ImpersonationMode), child.Value, true);
					ImpersonationMode = enumValImpersonationMode;
				}
				catch (Exception)
				{
				}
				child.AddAnnotation(this);
				child.AddAnnotation("ImpersonationMode");
				return;
			}

			base.ParseChild(child, context);
		}
		#endregion

		#region Static Property Information

		#region ImpersonationMode

		/// <summary>
		/// These static defaults are only returned by name through GetDefaultValue; this class does
		/// not assign them to new instances.
		/// </summary>
		public static ImpersonationMode ImpersonationModeDefaultValue
		{
			get
			{
				return ImpersonationMode.ImpersonateAccount;
			}
		}
		#endregion

		#region ImpersonationInfoSecurity

		public static DataSourceSecurity ImpersonationInfoSecurityDefaultValue
		{
			get
			{
				return DataSourceSecurity.Unchanged;
			}
		}
		#endregion

		#region Account

		public static string AccountDefaultValue
		{
			get
			{
				return null;
			}
		}
		#endregion

		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "ImpersonationMode")return ImpersonationModeDefaultValue;
			if (propertyName == "ImpersonationInfoSecurity")return ImpersonationInfoSecurityDefaultValue;
			if (propertyName == "Account")return AccountDefaultValue;
			return AstNode.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// The result is cast to T, so asking for Account with a value type T, or for an enum
			// with an unrelated T, throws at the cast.
			return (T)GetDefaultValue(propertyName);
		}
		#endregion

		#region Bimlify

		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);
			// The namespace attribute is added only when the caller asks for it, normally for the
			// outermost element.
			if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");

			// HasAnyBimlChildNodes always returns true here, so the self-closing form is never
			// produced and the element always gets a closing tag.
			if(!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			bool wroteChildNodes = base.GetBimlChildFragment(builder, indentCount);
			wroteChildNodes = true;

			// Both enum elements are always written. An undefined value such as zero prints as its
			// number, so an unset mode comes out as <ImpersonationMode>0</ImpersonationMode>.
			builder.AppendLine(indentCount, "<ImpersonationMode>{0}</ImpersonationMode>", ImpersonationMode.ToString().UnencodedXmlEscapeText());
			builder.AppendLine(indentCount, "<ImpersonationInfoSecurity>{0}</ImpersonationInfoSecurity>", ImpersonationInfoSecurity.ToString().UnencodedXmlEscapeText());
			// Account is written only when it is non-null, with its text escaped for XML.
			if (Account != null) builder.AppendLine(indentCount, "<Account>{0}</Account>", (Account == null ? string.Empty : Account.ToString()).UnencodedXmlEscapeText());
			return wroteChildNodes;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Returns true because the mode and security elements are written on every call.
			return true;
		}
		#endregion
	}
}
