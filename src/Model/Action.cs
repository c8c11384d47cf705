/*
 * Models an action as an abstract node of a markup tree. It reads its properties from XML
 * attributes and child elements, keeps them behind change-notifying setters, and writes them back
 * out as markup or JSON. Parsing starts in CreateAction, which picks a concrete subclass from the
 * xsi:type attribute. ParseAttribute and ParseChild then route each XML piece to a setter, and
 * each setter call that gets past the read-only check bumps a per-property counter. Validate later
 * reads the counters for TargetType, ActionType and XsiActionType and reports any that were never
 * assigned. Translation children live in one owned collection, which parsing, duplication,
 * equality, JSON and markup output all walk in order.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Versioning;

using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;

using AstXNameBinding = Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute;

namespace Ixvatro.Biml.SsasEmitter.Model
{
	#region Action

	/// <summary>
	/// Abstract base for the action kinds that CreateAction builds. Every Duplicate overload and
	/// DuplicateHusk throw here, so concrete subclasses must create their own instances.
	/// DuplicateInto then fills those instances with this type's state.
	/// </summary>
	public  abstract class Action : NamedItem
	{
		/// <summary>
		/// Each settable property keeps three fields: the value, a flag that turns true once a
		/// setter really changes the value, and a count of setter calls that got past the read-only
		/// check, whether or not the value changed.
		/// </summary>
		private System.String _application = null;
		private bool _isApplicationExplicitlySet = false;
		private int _countSetApplication = 0;
		private System.String _caption = null;
		private bool _isCaptionExplicitlySet = false;
		private int _countSetCaption = 0;
		private System.Boolean _captionIsMdx;
		private bool _isCaptionIsMdxExplicitlySet = false;
		private int _countSetCaptionIsMdx = 0;
		private System.String _condition = null;
		private bool _isConditionExplicitlySet = false;
		private int _countSetCondition = 0;
		/// <summary>
		/// Starts at Interactive. InvocationDefaultValue reports the same value, and JSON and
		/// markup output both treat it as omittable.
		/// </summary>
		private Ixvatro.Biml.SsasEmitter.Model.ActionInvocation _invocation = ActionInvocation.Interactive;
		private bool _isInvocationExplicitlySet = false;
		private int _countSetInvocation = 0;
		private System.String _target = null;
		private bool _isTargetExplicitlySet = false;
		private int _countSetTarget = 0;
		/// <summary>
		/// The three enum properties that Validate treats as required use a first-set flag instead
		/// of an explicit-set flag. This lets their very first normal assignment raise change
		/// notification even when the new value equals the field's starting value.
		/// </summary>
		private Ixvatro.Biml.SsasEmitter.Model.ActionTargetType _targetType;
		private bool __isNotFirstSet__targetType = false;
		private int _countSetTargetType = 0;
		private Ixvatro.Biml.SsasEmitter.Model.ActionType _actionType;
		private bool __isNotFirstSet__actionType = false;
		private int _countSetActionType = 0;
		/// <summary>
		/// Created in InitializeAstNode, so it is non-null after construction. It has no setter, so
		/// callers change its contents rather than replace it.
		/// </summary>
		private Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation> _translations = null;
		private Ixvatro.Biml.SsasEmitter.Model.XsiActionType _xsiActionType;
		private bool __isNotFirstSet__xsiActionType = false;
		private int _countSetXsiActionType = 0;
		/// <summary>
		/// Backs IsInBrokenLiveBimlScript. Unlike the model properties, it has no counter, no
		/// read-only guard and no disabled-infrastructure path.
		/// </summary>
		private bool _isInBrokenLiveBimlScript = false;

		/// <summary>
		/// The base constructor runs before InitializeAstNode, so the defaults and the translation
		/// collection exist before any parsing touches the node.
		/// </summary>
		protected Action(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
			: base(parentItem)
		{
			InitializeAstNode();
		}

		[AstXNameBinding("Application", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public System.String Application
		{
			get { return _application; }
			// The write is silently dropped when the node is read-only, unless the global override
			// is on. A dropped write does not bump the counter either.
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				// Counted before the equality test, so assigning the same value again still counts
				// as supplied for validation purposes.
				_countSetApplication++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					// With change infrastructure disabled, the value is stored and the explicit
					// flag still tracks real changes, but no change hook or notification target is
					// reached.
					if (_application != value)
					{
						_isApplicationExplicitlySet = true;
					}
					_application = value; return; 
				}
				// On the normal path, only a real change stores, flags and notifies. String
				// inequality here compares values, so setting "a" over "a" raises nothing.
				if (_application != value) 
                {
					var oldPropertyValue = _application;
					_application = value;
					_isApplicationExplicitlySet = true;
					// The local change hook receives the old and new values first. The optional
					// notification target then gets a plain property-changed signal that carries
					// only the name.
					VulcanOnPropertyChanged("Application", oldPropertyValue, _application);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Application"));
				}
			} }
		}
		
		[AstXNameBinding("Caption", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public System.String Caption
		{
			get { return _caption; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetCaption++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_caption != value)
					{
						_isCaptionExplicitlySet = true;
					}
					_caption = value; return; 
				}
				if (_caption != value) 
                {
					var oldPropertyValue = _caption;
					_caption = value;
					_isCaptionExplicitlySet = true;
					VulcanOnPropertyChanged("Caption", oldPropertyValue, _caption);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Caption"));
				}
			} }
		}
		
		/// <summary>
		/// Defaults to false. JSON and markup output write it only when true, unless JSON defaults
		/// are requested.
		/// </summary>
		[AstXNameBinding("CaptionIsMdx", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public System.Boolean CaptionIsMdx
		{
			get { return _captionIsMdx; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetCaptionIsMdx++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_captionIsMdx != value)
					{
						_isCaptionIsMdxExplicitlySet = true;
					}
					_captionIsMdx = value; return; 
				}
				if (_captionIsMdx != value) 
                {
					var oldPropertyValue = _captionIsMdx;
					_captionIsMdx = value;
					_isCaptionIsMdxExplicitlySet = true;
					VulcanOnPropertyChanged("CaptionIsMdx", oldPropertyValue, _captionIsMdx);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CaptionIsMdx"));
				}
			} }
		}
		
		[AstXNameBinding("Condition", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public System.String Condition
		{
			get { return _condition; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetCondition++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_condition != value)
					{
						_isConditionExplicitlySet = true;
					}
					_condition = value; return; 
				}
				if (_condition != value) 
                {
					var oldPropertyValue = _condition;
					_condition = value;
					_isConditionExplicitlySet = true;
					VulcanOnPropertyChanged("Condition", oldPropertyValue, _condition);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Condition"));
				}
			} }
		}
		
		[AstXNameBinding("Invocation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public Ixvatro.Biml.SsasEmitter.Model.ActionInvocation Invocation
		{
			get { return _invocation; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetInvocation++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_invocation != value)
					{
						_isInvocationExplicitlySet = true;
					}
					_invocation = value; return; 
				}
				if (_invocation != value) 
                {
					var oldPropertyValue = _invocation;
					_invocation = value;
					_isInvocationExplicitlySet = true;
					VulcanOnPropertyChanged("Invocation", oldPropertyValue, _invocation);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Invocation"));
				}
			} }
		}
		
		[AstXNameBinding("Target", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public System.String Target
		{
			get { return _target; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetTarget++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_target != value)
					{
						_isTargetExplicitlySet = true;
					}
					_target = value; return; 
				}
				if (_target != value) 
                {
					var oldPropertyValue = _target;
					_target = value;
					_isTargetExplicitlySet = true;
					VulcanOnPropertyChanged("Target", oldPropertyValue, _target);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Target"));
				}
			} }
		}
		
		[AstXNameBinding("TargetType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public Ixvatro.Biml.SsasEmitter.Model.ActionTargetType TargetType
		{
			get { return _targetType; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetTargetType++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					// Unlike the string setters, this path leaves the first-set flag untouched. A
					// later normal assignment of an equal value therefore still notifies once.
					_targetType = value; return; 
				}
				// The first normal assignment always notifies; after that, only real changes do.
				// For example, a fresh node that sets TargetType to the value already in the field
				// raises one event, and a second identical set raises none.
				if (_targetType != value || !__isNotFirstSet__targetType) 
                {
					__isNotFirstSet__targetType = true;
					var oldPropertyValue = _targetType;
					_targetType = value;
					VulcanOnPropertyChanged("TargetType", oldPropertyValue, _targetType);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TargetType"));
				}
			} }
		}
		
		/// <summary>
		/// Bound to the XML name Type but exposed as ActionType. XML path lookups use "Type", while
		/// GetPropertyValue and GetDefaultValue use "ActionType".
		/// </summary>
		[AstXNameBinding("Type", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, false)]
		public Ixvatro.Biml.SsasEmitter.Model.ActionType ActionType
		{
			get { return _actionType; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetActionType++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					_actionType = value; return; 
				}
				if (_actionType != value || !__isNotFirstSet__actionType) 
                {
					__isNotFirstSet__actionType = true;
					var oldPropertyValue = _actionType;
					_actionType = value;
					VulcanOnPropertyChanged("ActionType", oldPropertyValue, _actionType);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ActionType"));
				}
			} }
		}
		
		/// <summary>
		/// Read-only reference to the owned collection. Items are Translation nodes whose parent is
		/// this action.
		/// </summary>
		[AstXNameBinding("Translation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Analysis, true)]
		public Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.Translation> Translations
		{
			get { return _translations; }
		}
		
		/// <summary>
		/// Bound to the xsi:type attribute rather than a child element. Its value decides which
		/// subclass CreateAction builds, and markup output writes it as an attribute.
		/// </summary>
		[AstXNameBinding("{http://www.w3.org/2001/XMLSchema-instance}type", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.DirectAttribute, Ixvatro.Flow.FlowFramework.Markup.SchemaType.XMLSchemaInstance, false)]
		public Ixvatro.Biml.SsasEmitter.Model.XsiActionType XsiActionType
		{
			get { return _xsiActionType; }
			set { if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			{
				_countSetXsiActionType++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					_xsiActionType = value; return; 
				}
				if (_xsiActionType != value || !__isNotFirstSet__xsiActionType) 
                {
					__isNotFirstSet__xsiActionType = true;
					var oldPropertyValue = _xsiActionType;
					_xsiActionType = value;
					VulcanOnPropertyChanged("XsiActionType", oldPropertyValue, _xsiActionType);
					if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("XsiActionType"));
				}
			} }
		}

		// Provides some higher performance ways to read properties of an item, without passing
		// through the member binding machinery.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Names are compared exactly, including case, using C# property names. Any unmatched
			// name falls through to the base class.
			if (propertyName == "Application")
				return this.Application;
			if (propertyName == "Caption")
				return this.Caption;
			if (propertyName == "CaptionIsMdx")
				return this.CaptionIsMdx;
			if (propertyName == "Condition")
				return this.Condition;
			if (propertyName == "Invocation")
				return this.Invocation;
			if (propertyName == "Target")
				return this.Target;
			if (propertyName == "TargetType")
				return this.TargetType;
			if (propertyName == "ActionType")
				return this.ActionType;
			if (propertyName == "Translations")
				return this.Translations;
			if (propertyName == "XsiActionType")
				return this.XsiActionType;

			return base.GetPropertyValue(propertyName);
		}

		// Currently this is used to reset XML mapping information for elements being added to collections.
		// This is technically a constant time operation, since it only works on the added items,
		// but it would be preferable to use a lazy update scheme.
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
		{
			// Only the Translations collection needs local handling. Every collection change,
			// including that one, is then passed on to the base.
			if (propertyName == "Translations")
				this._translations_CollectionChanged(sender, e);

			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}

		private void _translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Add and Replace carry new items that need fixing up. Every other change action is
			// passed on without touching items.
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (Translation addedItem in e.NewItems)
				{
					// Stamps the property name so an item added in code maps back to the
					// Translations element, the same value that parsing assigns.
					addedItem.XmlMapping.PropertyName = "Translations";
				}
			}

			// Notifies local listeners first and the optional notification target second, in the
			// same order as the scalar setters.
			VulcanOnCollectionPropertyChanged("Translations", e);
			if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Translations", e);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Each of these four overrides throws for every call, so this node can never be
			// copied, merged or emitted incrementally.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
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
		/// InitializeAstNode() is an initialization method that runs once during construction of this object.
		/// </summary>
		private void InitializeAstNode()
		{
			// Fields are assigned directly, bypassing the setters. No counters move and no events
			// fire, so defaults set here do not count as supplied when Validate runs.
			_captionIsMdx = false;
			_invocation = ActionInvocation.Interactive;
			// The collection records this node as its parent and Translations as its property
			// name.
			_translations = new VulcanCollection<Translation>();
			_translations.ParentItem = this;
			_translations.PropertyName = ("Translations");
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsInBrokenLiveBimlScript { get { return _isInBrokenLiveBimlScript; } set { if (_isInBrokenLiveBimlScript != value) { bool oldValue = _isInBrokenLiveBimlScript; _isInBrokenLiveBimlScript = value; VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));} } }

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			// Base checks run first, so their reports come before this type's.
			base.Validate(validationReporter);

            // A zero count means no setter call ever got through, whatever the current value is;
            // field defaults do not count. A parse in which xsi:type, Type or TargetType held an
            // unparseable word therefore reports that property as not supplied.
            if (_countSetTargetType < 1)
			    validationReporter.Report(this, ("TargetType"), Severity.Error, ValidationCode.RequiredPropertyNotSupplied, ("Required property 'TargetType' was not supplied for '" + ItemLabel + "'."), ("Supply a value for 'TargetType'."));

            if (_countSetActionType < 1)
			    validationReporter.Report(this, ("ActionType"), Severity.Error, ValidationCode.RequiredPropertyNotSupplied, ("Required property 'ActionType' was not supplied for '" + ItemLabel + "'."), ("Supply a value for 'ActionType'."));

            if (_countSetXsiActionType < 1)
			    validationReporter.Report(this, ("XsiActionType"), Severity.Error, ValidationCode.RequiredPropertyNotSupplied, ("Required property 'XsiActionType' was not supplied for '" + ItemLabel + "'."), ("Supply a value for 'XsiActionType'."));
		}

		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Builds a fresh list on each call: the base's nodes first, then each translation in
			// collection order.
			var astNodes = new VulcanCollection<IFrameworkItem>();
			astNodes.AddRange(base.DefinedAstNodes());
			if (this._translations != null)
			{
				foreach (var childNode in _translations)
				{
					astNodes.Add(childNode);
				}
			}
			return astNodes;
		}

		public override string GetSchemaLocalName()
		{
			// Unmapped nodes, and nodes mapped under an Actions property, take the element name
			// Action. Any other mapping keeps the base's name.
			if (XmlMapping.PropertyName == "Actions" || XmlMapping.PropertyName == null)
			{
				return "Action";
			}

			return base.GetSchemaLocalName();
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The list holds exactly one boundary, this node's own ScopeBoundary.
			return new List<IScopeBoundary> { this.ScopeBoundary };
		}

		public override IFrameworkItem Duplicate()
		{
			// Duplication of the abstract base is refused, leaving instance creation to
			// subclasses.
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// For each attribute and element of this node, copy all information to a blank element of the same type to an identical node as this one..
		/// </summary>
		/// <param name="targetItem">The item we will copy all properties to.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// Base properties are copied before the type check runs. A null or non-Action target
			// then raises ArgumentException.
			base.DuplicateInto(targetItem, duplicateMapping);

			if (targetItem == null || !typeof(Action).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			Action targetCasted = (Action)targetItem;

			// Assignments go through the target's setters, so its counters rise and change events
			// fire. This is what lets a duplicate pass Validate for the required enums.
			targetCasted.Application = this.Application;
			targetCasted.Caption = this.Caption;
			targetCasted.CaptionIsMdx = this.CaptionIsMdx;
			targetCasted.Condition = this.Condition;
			targetCasted.Invocation = this.Invocation;
			targetCasted.Target = this.Target;
			targetCasted.TargetType = this.TargetType;
			targetCasted.ActionType = this.ActionType;
			foreach(var collectionItem in this.Translations)
			{
				// duplicateMapping must already hold a counterpart for every translation,
				// otherwise the dictionary indexer throws KeyNotFoundException. The counterpart is
				// added to the target before its own state is filled in.
				IFrameworkItem newItem = duplicateMapping[collectionItem];
				targetCasted.Translations.Add((Translation)newItem);
				collectionItem.DuplicateInto(newItem, duplicateMapping);
			}
			targetCasted.XsiActionType = this.XsiActionType;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// includeLeadingComma is threaded through every entry. Each written property gets a
			// comma prefix only if something came before it, then sets the flag. For example, with
			// the flag false and only Caption set, the output begins "Caption": with no comma.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// String properties are skipped when null unless includeNullValues is set. Present
			// values are quoted and escaped, and a forced null is written as a bare null.
			if (this.Application != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "application" : "Application", this.Application == null ? "null" : "\"" + this.Application.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			if (this.Caption != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "caption" : "Caption", this.Caption == null ? "null" : "\"" + this.Caption.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			// Non-string properties are skipped when they hold their default, unless
			// includeDefaultValues is set. The defaults are false here, then Interactive,
			// AttributeMembers, DrillThrough and StandardAction below, matching the static
			// DefaultValue properties.
			if (this.CaptionIsMdx || includeDefaultValues)
			{
				// Lowercased so the output is JSON true or false rather than True or False.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "captionIsMdx" : "CaptionIsMdx", this.CaptionIsMdx.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}

			if (this.Condition != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "condition" : "Condition", this.Condition == null ? "null" : "\"" + this.Condition.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			if (!(this.Invocation == ActionInvocation.Interactive) || includeDefaultValues)
			{
				// Enum values are written as their quoted, escaped member names.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "invocation" : "Invocation", ("\"" + this.Invocation.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (this.Target != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "target" : "Target", this.Target == null ? "null" : "\"" + this.Target.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}

			if (!(this.TargetType == ActionTargetType.AttributeMembers) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "targetType" : "TargetType", ("\"" + this.TargetType.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}

			if (!(this.ActionType == ActionType.DrillThrough) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "actionType" : "ActionType", ("\"" + this.ActionType.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
			// The array is written when it has items or when empty collections are requested. The
			// list helper emits the items between the opening bracket line and the closing bracket
			// line.
			if (includeEmptyCollections || this.Translations.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translations" : "Translations");
				builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Translations);

				builder.AppendLine("]");
			}
			if (!(this.XsiActionType == XsiActionType.StandardAction) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "xsiActionType" : "XsiActionType", ("\"" + this.XsiActionType.ToString().JsonEscape() + "\""));
				includeLeadingComma = true;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Paths are slash-separated and matched ordinally. The first segment picks a property
			// here, and the rest of the path is handed on.
			int splitIndex = input.IndexOf("/", System.StringComparison.Ordinal);

			// A single segment is an XML name. "Type" maps to the ActionType property, and the
			// full xsi:type name maps to XsiActionType.
			if (splitIndex < 0)
			{
				if (input == "Application") return typeof(Action).GetProperty("Application");
				if (input == "Caption") return typeof(Action).GetProperty("Caption");
				if (input == "CaptionIsMdx") return typeof(Action).GetProperty("CaptionIsMdx");
				if (input == "Condition") return typeof(Action).GetProperty("Condition");
				if (input == "Invocation") return typeof(Action).GetProperty("Invocation");
				if (input == "Target") return typeof(Action).GetProperty("Target");
				if (input == "TargetType") return typeof(Action).GetProperty("TargetType");
				if (input == "Type") return typeof(Action).GetProperty("ActionType");
				if (input == "Translations") return typeof(Action).GetProperty("Translations");
				if (input == "{http://www.w3.org/2001/XMLSchema-instance}type") return typeof(Action).GetProperty("XsiActionType");
			}
			else
			{
				var nextNode = input.Substring(0, splitIndex);
				var returnKey = input.Substring(splitIndex + 1);

				// For example, "Translations/Translation" returns the Translation type, and
				// "Translations/Translation/Name" hands "Name" to Translation's own resolver.
				if (nextNode == "Translations")
				{
					int splitIndexTemp = returnKey.IndexOf("/", System.StringComparison.Ordinal);
					if (splitIndexTemp < 0)
					{
						if (returnKey == "Translation") return typeof(Translation);
					}
					else
					{
						nextNode = returnKey.Substring(0, splitIndexTemp);
						returnKey = returnKey.Substring(splitIndexTemp + 1);
						if (nextNode == "Translation") return Translation.GetReflectionInfoFromXmlParsePath(returnKey);
					}
				}
			}

			// Reached for every unmatched input, including Translations paths whose inner segment
			// is not Translation.
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Actions have exactly one possible parent property, the Actions property of Cube.
			return new List<PropertyInfo> {
				typeof(Cube).GetProperty("Actions")
			};
		}

		public override bool StructureEquals(object value)
		{
			// Anything that is not an Action, including null, compares unequal.
			var obj = value as Action;
			return obj != null && StructureEquals(obj);
		}

		private  bool StructureEquals(Action value)
		{
			// Base properties are checked first, then this type's properties in declaration order;
			// the first difference ends the comparison.
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (this.Application != value.Application)
			{
				return false;
			}

			if (this.Caption != value.Caption)
			{
				return false;
			}

			if (this.CaptionIsMdx != value.CaptionIsMdx)
			{
				return false;
			}

			if (this.Condition != value.Condition)
			{
				return false;
			}

			if (this.Invocation != value.Invocation)
			{
				return false;
			}

			if (this.Target != value.Target)
			{
				return false;
			}

			if (this.TargetType != value.TargetType)
			{
				return false;
			}

			if (this.ActionType != value.ActionType)
			{
				return false;
			}

			// Translations must match in count and in order. Identical references at an index skip
			// the deep check, and a null entry on this side counts as a difference.
			if(this.Translations.Count != value.Translations.Count)

			{
				return false;
			}

			for(var idx = 0; idx < this.Translations.Count; idx++)
			{
				if(!ReferenceEquals(this.Translations[idx], value.Translations[idx]))
				{
					if(this.Translations[idx] == null || !this.Translations[idx].StructureEquals(value.Translations[idx]))
					{
						return false;
					}
				}
			}


			if (this.XsiActionType != value.XsiActionType)
			{
				return false;
			}

			return true;
		}

		public new static string FriendlyTypeNameStatic { get { return "Action"; } }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			// Concatenates the base's references with each translation's references, in collection
			// order, into a new list.
			var referencedItems = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			referencedItems.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

			foreach (Translation item in this.Translations)
			{
				referencedItems.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}

			return referencedItems;
		}
		
		/// <summary>
		/// Creates the action of the kind that the element's xsi:type names.
		/// </summary>
		public static Action CreateAction(IFrameworkItem parentItem, object contextParameter, XElement element)
		{
			// The attribute is looked up by its full namespaced name, and the parse ignores case.
			var type = element.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type");
			switch ((Ixvatro.Biml.SsasEmitter.Model.XsiActionType)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.XsiActionType), type == null ? string.Empty : type.Value, true))
			{
				// Only the two named kinds get their own classes. Any other parsed value,
				// StandardAction included, yields a StandardAction.
				case Ixvatro.Biml.SsasEmitter.Model.XsiActionType.DrillThroughAction:
					return new DrillthroughAction(parentItem);
				case Ixvatro.Biml.SsasEmitter.Model.XsiActionType.ReportAction:
					return new ReportAction(parentItem);
				default:
					return new StandardAction(parentItem);
			}
		}

		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			// An unparseable xsi:type value is swallowed, so the property stays unset and Validate
			// later reports it.
			if (attribute.Name == ("{http://www.w3.org/2001/XMLSchema-instance}type"))
			{
			    try
			    {
				    Ixvatro.Biml.SsasEmitter.Model.XsiActionType enumValue = (Ixvatro.Biml.SsasEmitter.Model.XsiActionType)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.XsiActionType), attribute.Value, true);
					
				    this.XsiActionType = enumValue;
			    }
			    catch (Exception) { }
				// The attribute is annotated with this item and the property name whether or not
				// parsing succeeded. It is never passed to the base.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation(("XsiActionType"));
				return;
			}

			base.ParseAttribute(attribute, context);
		}

		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Check for presence of enumeration type 
			if (child.Name == XName.Get(("Type"), context.LanguageSettings.DefaultXmlNamespace))
			{
			    try
			    {
				    // The child's text is parsed case-insensitively. A bad value is swallowed just
				    // like xsi:type above, leaving ActionType unsupplied.
				    Ixvatro.Biml.SsasEmitter.Model.ActionType enumValue = (Ixvatro.Biml.SsasEmitter.Model.ActionType)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.ActionType), child.Value, true);

				    this.ActionType = enumValue;
			    }
			    catch (Exception) { }
				child.AddAnnotation(this);
				child.AddAnnotation(("ActionType"));
				return;
			}
			// Each recognised child is matched in the language's default XML namespace, stored
			// through its setter, annotated with this item and property name, and not passed to
			// the base.
			if (child.Name == XName.Get(("Application"), context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Application = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation(("Application"));
				return;
			}
			if (child.Name == XName.Get(("Caption"), context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Caption = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation(("Caption"));
				return;
			}
			if (child.Name == XName.Get(("CaptionIsMdx"), context.LanguageSettings.DefaultXmlNamespace))
			{
			    bool booleanValue;
			    // Boolean.TryParse accepts true or false in any case. Anything else, such as 1,
			    // leaves CaptionIsMdx unchanged, but the element is still annotated.
			    if (Boolean.TryParse(child.Value, out booleanValue)) this.CaptionIsMdx = booleanValue;
				child.AddAnnotation(this);
				child.AddAnnotation(("CaptionIsMdx"));
				return;
			}
			if (child.Name == XName.Get(("Condition"), context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Condition = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation(("Condition"));
				return;
			}
			// Check for presence of enumeration type 
			if (child.Name == XName.Get(("Invocation"), context.LanguageSettings.DefaultXmlNamespace))
			{
			    try
			    {
				    Ixvatro.Biml.SsasEmitter.Model.ActionInvocation enumValue = (Ixvatro.Biml.SsasEmitter.Model.ActionInvocation)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.ActionInvocation), child.Value, true);

				    this.Invocation = enumValue;
			    }
			    catch (Exception) { }
				child.AddAnnotation(this);
				child.AddAnnotation(("Invocation"));
				return;
			}
			if (child.Name == XName.Get(("Target"), context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Target = child.Value;
				child.AddAnnotation(this);
				child.AddAnnotation(("Target"));
				return;
			}
			// Check for presence of enumeration type 
			if (child.Name == XName.Get(("TargetType"), context.LanguageSettings.DefaultXmlNamespace))
			{
			    try
			    {
				    Ixvatro.Biml.SsasEmitter.Model.ActionTargetType enumValue = (Ixvatro.Biml.SsasEmitter.Model.ActionTargetType)Enum.Parse(typeof(Ixvatro.Biml.SsasEmitter.Model.ActionTargetType), child.Value, true);

				    this.TargetType = enumValue;
			    }
			    catch (Exception) { }
				child.AddAnnotation(this);
				child.AddAnnotation(("TargetType"));
				return;
			}
			if (child.Name == XName.Get(("Translations"), context.LanguageSettings.DefaultXmlNamespace))
			{
				// idx counts only Translation elements, so each item's index is its position among
				// siblings with that name. Other child names are skipped without advancing it.
				int idx = 0;
				foreach(XElement grandChild in child.Elements())
				{
					if (grandChild.Name == XName.Get(("Translation"), context.LanguageSettings.DefaultXmlNamespace))
					{
						// Each item is tagged with the file, index and property name, then parsed
						// in a sub-context before it joins the collection. This means the addition
						// sees a fully parsed item.
						Translation newItem = new Translation(this);
						newItem.BimlFile = context.BimlFile;
						newItem.XmlMapping.Index = idx++;
						newItem.XmlMapping.PropertyName = "Translations";
						newItem.XmlMapping.FlowFile = context.BimlFile;
						newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						ParserContext newContext = context.CreateSubContext(grandChild, newItem);
						newItem.ParseInto(newContext);
						Translations.Add(newItem);
					}
				}
			}
			else
			{
				// Reached only for unrecognised children, because every scalar branch above
				// returns and the Translations branch is paired with this else.
				base.ParseChild(child, context);
			}
		}
		
		/// <summary>
		/// These static defaults match the values used by InitializeAstNode and the JSON skip
		/// tests. TargetType, ActionType and XsiActionType have no field initialiser, so their
		/// fields start at the enum type's own default rather than these values.
		/// </summary>
		public static System.String ApplicationDefaultValue
		{
			get { return null; }
		}
		
		public static System.String CaptionDefaultValue
		{
			get { return null; }
		}
		
		public static System.Boolean CaptionIsMdxDefaultValue
		{
			get { return false; }
		}
		
		public static System.String ConditionDefaultValue
		{
			get { return null; }
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.ActionInvocation InvocationDefaultValue
		{
			get { return ActionInvocation.Interactive; }
		}
		
		public static System.String TargetDefaultValue
		{
			get { return null; }
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.ActionTargetType TargetTypeDefaultValue
		{
			get { return ActionTargetType.AttributeMembers; }
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.ActionType ActionTypeDefaultValue
		{
			get { return ActionType.DrillThrough; }
		}
		
		public static Ixvatro.Biml.SsasEmitter.Model.XsiActionType XsiActionTypeDefaultValue
		{
			get { return XsiActionType.StandardAction; }
		}
		
		/// <summary>
		/// Accepts the name of a property and returns the default value for that property.
		/// If the property doesn't exist then the result is NULL.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			// Keys are C# property names, so ActionType is looked up as "ActionType", not "Type".
			// Translations has no entry and falls to the base.
			if (propertyName == ("Application")) return ApplicationDefaultValue;
			if (propertyName == ("Caption")) return CaptionDefaultValue;
			if (propertyName == ("CaptionIsMdx")) return CaptionIsMdxDefaultValue;
			if (propertyName == ("Condition")) return ConditionDefaultValue;
			if (propertyName == ("Invocation")) return InvocationDefaultValue;
			if (propertyName == ("Target")) return TargetDefaultValue;
			if (propertyName == ("TargetType")) return TargetTypeDefaultValue;
			if (propertyName == ("ActionType")) return ActionTypeDefaultValue;
			if (propertyName == ("XsiActionType")) return XsiActionTypeDefaultValue;

			return NamedItem.GetDefaultValue(propertyName);
		}
		
		/// <summary>
		/// Accepts the name of a property and returns the default value for that property.
		/// If the property doesn't exist then the result is NULL.
		/// </summary>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			// If the lookup yields null and T is a non-nullable value type, the unboxing cast
			// throws NullReferenceException.
			return (T)GetDefaultValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// HasAnyBimlChildNodes always returns true here, so the element is always written as
			// an open and close pair, never self-closed.
			string elementName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);
			// The default namespace declaration is written only when the caller asks for it;
			// translation children below are written with false.
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", elementName);
			}
		}

		/// <summary>
		/// Prints the attributes of this node.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// The xsi:type attribute is always written, even for the default StandardAction,
			// because CreateAction reads it to pick the subclass when the markup is parsed again.
			builder.Append(" xsi:type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(XsiActionType.ToString()));
		}

		/// <summary>
		/// Prints the children of this node.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			// Children are written in a fixed order: base children first, then the Translations
			// wrapper (only when non-empty), then the scalar elements.
			bool hasBimlChildNodes = base.GetBimlChildFragment(builder, indentCount);
			if (this.Translations.Count > 0)
			{
				hasBimlChildNodes = true;
				builder.AppendLine(indentCount, "<{0}>", "Translations");

				foreach (var astNode in this.Translations)
				{
					astNode.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</{0}>", "Translations");
			}
			// Forced to true because TargetType and Type are written unconditionally below.
			hasBimlChildNodes = true;
			// Optional elements are omitted when they hold their default: null strings, false, or
			// Interactive.
			if (Application != null)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Application", UnencodedXml.EscapeXmlText(Application == null ? string.Empty : Application.ToString()));
			}
			if (Caption != null)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Caption", UnencodedXml.EscapeXmlText(Caption == null ? string.Empty : Caption.ToString()));
			}
			if (CaptionIsMdx)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "CaptionIsMdx", CaptionIsMdx.ToString().ToLowerInvariant());
			}
			if (Condition != null)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Condition", UnencodedXml.EscapeXmlText(Condition == null ? string.Empty : Condition.ToString()));
			}
			if (Invocation != ActionInvocation.Interactive)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Invocation", UnencodedXml.EscapeXmlText(Invocation.ToString()));
			}
			if (Target != null)
			{
				builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Target", UnencodedXml.EscapeXmlText(Target == null ? string.Empty : Target.ToString()));
			}
			// The required enums are always written, default or not. Parsing the output again
			// therefore passes them through their setters and satisfies Validate.
			builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "TargetType", UnencodedXml.EscapeXmlText(TargetType.ToString()));
			builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Type", UnencodedXml.EscapeXmlText(ActionType.ToString()));
			return hasBimlChildNodes;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Always true, consistent with TargetType and Type always being emitted.
			return true;
		}
	}

	#endregion
}
