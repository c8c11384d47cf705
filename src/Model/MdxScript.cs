/*
 * Models an MDX script node in the framework item tree: two ordered child collections (commands
 * and calculation properties) plus a DefaultScript flag that starts as true. The node is built
 * from XML through ParseAttribute and ParseChild, and written back out as XML by GetBimlFragment
 * and as JSON by GetJson. Both writers leave out empty collections and a true DefaultScript unless
 * told to include them. Collection edits arrive at NotifyCollectionPropertyChanged, which sends
 * them to a per-collection handler; the handler stamps each new child's mapping name and raises
 * change events. Duplication requires SymbolTable to fill the source-to-copy dictionary before
 * DuplicateInto runs, because DuplicateInto looks up every child in that dictionary. Copying,
 * merging and incremental XML emission all throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.Reflection;
using System.Linq;
using System.CodeDom.Compiler;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Files;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using System.ComponentModel;
using System.Text;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.ComponentModel;


namespace Ixvatro.Biml.SsasEmitter.Model {
	
	public class MdxScript : NamedItem {
		public MdxScript(IFrameworkItem parentItem): 
				base(parentItem) {
			// Creates both collections with this node as parent before anything else can touch
			// them, so later code can use Commands and CalculationProperties without null checks.
			InitializeAstNode();
		}
		
		/// <summary>
		/// Backing field for the flag below; the setter only acts when the value actually changes.
		/// </summary>
		private bool _isInBrokenLiveBimlScript;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public override bool IsInBrokenLiveBimlScript {
			get { return _isInBrokenLiveBimlScript;  }
			set {
				if (_isInBrokenLiveBimlScript != value){
					var oldVulcanPropertyValue = _isInBrokenLiveBimlScript;
					this._isInBrokenLiveBimlScript = value;
					this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldVulcanPropertyValue, _isInBrokenLiveBimlScript);
					if(PropertyChangeNotificationTarget != null) { 
						// On a change, the notification target is told that "TemplateIcon16"
						// changed, not the flag's own name; the flag's own event was already
						// raised just above.
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TemplateIcon16"));  
					}
				}
			}
		}
		
		private VulcanCollection<MdxScriptCommand> _commands;
		[AstXNameBinding("Command", PropertyRole.Child, SchemaType.Element, true)]
		public VulcanCollection<MdxScriptCommand> Commands {
			get { return _commands;  }
		}
		
		private VulcanCollection<MdxScriptCalculationProperty> _calculationProperties;
		[AstXNameBinding("CalculationProperty", PropertyRole.Child, SchemaType.Element, true)]
		public VulcanCollection<MdxScriptCalculationProperty> CalculationProperties {
			get { return _calculationProperties;  }
		}
		
		/// <summary>
		/// Backing field; InitializeAstNode sets it to true directly, so that initial value counts
		/// neither as a set call nor as an explicit set.
		/// </summary>
		private bool _defaultScript;
		/// <summary>
		/// Becomes true only when a setter call changes the value, and nothing here clears it
		/// again.
		/// </summary>
		private bool _isDefaultScriptExplicitlySet;
		/// <summary>
		/// Counts every accepted set call, including ones that pass the current value. Example:
		/// starting from true, set(true) gives count 1 with the explicit flag still false; a later
		/// set(false) gives count 2 with the flag true.
		/// </summary>
		private int _countSetDefaultScript;
		[AstXNameBinding("DefaultScript", PropertyRole.Child, SchemaType.Attribute, false)]
		public bool DefaultScript {
			get { return _defaultScript;  }
			set {
				// When the node is read-only and no global override is active, the call is dropped
				// without error and none of the tracking fields change.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetDefaultScript += 1;
					// With the change infrastructure switched off, the value is stored with no
					// events, but the explicit-set flag is still tracked.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						if(_defaultScript != value) {
							this._isDefaultScriptExplicitlySet = true;
						}
						_defaultScript = value;
					} else {
						if (_defaultScript != value) {
							var oldVulcanPropertyValue = _defaultScript;
							this._defaultScript = value;
							this._isDefaultScriptExplicitlySet = true;
							this.VulcanOnPropertyChanged("DefaultScript", oldVulcanPropertyValue, _defaultScript);
							if (PropertyChangeNotificationTarget != null) {
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DefaultScript"));
							}
						}
					}
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) {
			// Lookup by property name; names not listed here are answered by the base class.
			switch(propertyName) {
				case "Commands":
					return this.Commands;
				case "CalculationProperties":
					return this.CalculationProperties;
				case "DefaultScript":
					return this.DefaultScript;
				default:
					return base.GetPropertyValue(propertyName);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
			// Names not matched here get no local handling, but every call still reaches the base
			// implementation afterward.
			switch(propertyName) { 
				case "Commands":
					_commands_CollectionChanged(sender, e);
					break;
				case "CalculationProperties":
					_calculationProperties_CollectionChanged(sender, e);
					break;
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		
		private void _commands_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Only Add and Replace carry new items to stamp; Remove, Move and Reset skip the loop
			// but still raise the events below.
			if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace) {
				// Each new item is cast to IXObjectMappingProvider, so an item that does not
				// implement it throws InvalidCastException before any event fires.
				foreach(IFrameworkItem nI in e.NewItems) {
					((IXObjectMappingProvider)nI).XmlMapping.PropertyName = "Commands";
				}
			}
			this.VulcanOnCollectionPropertyChanged("Commands", e);
			if (PropertyChangeNotificationTarget != null) {
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Commands", e);
			}
		}
		
		/// <summary>
		/// Same flow as the commands handler, stamping new items with "CalculationProperties"
		/// instead.
		/// </summary>
		private void _calculationProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace) {
				foreach(IFrameworkItem nI in e.NewItems) {
					((IXObjectMappingProvider)nI).XmlMapping.PropertyName = "CalculationProperties";
				}
			}
			this.VulcanOnCollectionPropertyChanged("CalculationProperties", e);
			if (PropertyChangeNotificationTarget != null) {
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "CalculationProperties", e);
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) { throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying."); }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) { throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging."); }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action) { throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index) { throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); }
		
		private void InitializeAstNode() {
			_commands = new VulcanCollection<MdxScriptCommand>{ ParentItem = this, PropertyName = "Commands"};
			_calculationProperties = new VulcanCollection<MdxScriptCalculationProperty>{ ParentItem = this, PropertyName = "CalculationProperties"};
			// Sets the backing field directly, so construction raises no change event and leaves
			// the explicit-set flag and the set counter untouched.
			_defaultScript = true;
		}
		/// <summary>
		/// Returns the base nodes first, then each command, then each calculation property, keeping
		/// collection order.
		/// </summary>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
			var items = new VulcanCollection<IFrameworkItem>();
			items.AddRange(base.DefinedAstNodes());
			if(_commands != null) { foreach(var node in _commands) { items.Add(node); } }
			if(_calculationProperties != null) { foreach(var node in _calculationProperties) { items.Add(node); } }
			return items;
		}
		public override string GetSchemaLocalName() {
			// An unset mapping name (null) or "MdxScripts" both give "MdxScript"; any other
			// mapping name is answered by the base class.
			switch(XmlMapping.PropertyName) {
				case "MdxScripts":
				case null:
					return "MdxScript";
			}
			return base.GetSchemaLocalName();
		}
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {return new List<IScopeBoundary>{ ScopeBoundary }; }
		
		/// <summary>
		/// The three shorter overloads default the parent to ParentItem and the dictionary to a new
		/// one, then pass through to the four-argument overload.
		/// </summary>
		public override IFrameworkItem Duplicate() {
			return this.Duplicate(ParentItem);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping) {
			return this.Duplicate(ParentItem, duplicateMapping);
		}
		
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping) {
		
			// Whatever this call stores in duplicateMapping is all that the next lines rely on:
			// they need entries for this node and for every child, or the dictionary indexing
			// throws KeyNotFoundException.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping) {
		
			base.DuplicateInto(targetItem, duplicateMapping);
			// Accepts an MdxScript or a subclass; a null target or another type throws
			// ArgumentException.
			if(targetItem == null || !typeof(MdxScript).IsAssignableFrom(targetItem.GetType())) { throw new ArgumentException("Provided target node is not of the correct type."); }
			var typedTarget = (MdxScript)targetItem;
			// Each child's copy is added to the target's collection before the copy's own contents
			// are filled in, so the copies keep the source order. Adding a copy fires the target's
			// collection handler, which stamps its mapping name.
			foreach(MdxScriptCommand collItem in Commands)
			{
				var duplicateChildItem = duplicateMapping[collItem];
				typedTarget.Commands.Add((MdxScriptCommand)duplicateChildItem);
				collItem.DuplicateInto(duplicateChildItem, duplicateMapping);
			}
			foreach(MdxScriptCalculationProperty collItem in CalculationProperties)
			{
				var duplicateChildItem = duplicateMapping[collItem];
				typedTarget.CalculationProperties.Add((MdxScriptCalculationProperty)duplicateChildItem);
				collItem.DuplicateInto(duplicateChildItem, duplicateMapping);
			}
			// Goes through the setter, so the target's explicit flag is set only when the value
			// differs. A husk target starts at true, so copying a false value marks it explicit,
			// while copying true does not.
			typedTarget.DefaultScript = DefaultScript;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
		
			// A bare shell: both collections are empty and DefaultScript is true. Only the two
			// mapping names are carried over, and children are added later by DuplicateInto.
			var item = new MdxScript(parentItem);
			item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
			item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
			return item;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// includeLeadingComma is passed by ref through the base call and each member below, so
			// every member written after the first gets a comma prefix. An empty collection is
			// omitted unless includeEmptyCollections is set.
			if (includeEmptyCollections || (Commands.Count > 0)) {
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "commands" : "Commands"); 
				builder.AppendLine(string.Empty);
				includeLeadingComma = true;
				Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Commands);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || (CalculationProperties.Count > 0)) {
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "calculationProperties" : "CalculationProperties"); 
				builder.AppendLine(string.Empty);
				includeLeadingComma = true;
				Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, CalculationProperties);
				builder.AppendLine("]");
			}
			// True is the default, so the flag is written only when it is false or when defaults
			// are asked for. Example: with camelCaseNames, a false value, and the base having
			// already written a member, this emits ,"defaultScript": false.
			if (!DefaultScript || includeDefaultValues) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultScript" : "DefaultScript", DefaultScript.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
			
			// The path is split at its first '/'. Single segments name a property.
			// "Commands/Command" returns the child type, and "Commands/Command/X" hands "X" to
			// MdxScriptCommand. A null input throws on IndexOf.
			var firstSlashPos = input.IndexOf("/", StringComparison.Ordinal);
			if(firstSlashPos < 0)
			{
				switch(input)
				{
				
					case "Commands":
						return typeof(MdxScript).GetProperty("Commands");
					case "CalculationProperties":
						return typeof(MdxScript).GetProperty("CalculationProperties");
					case "DefaultScript":
						return typeof(MdxScript).GetProperty("DefaultScript");
				}
			}
			else
			{
				// Example: "CalculationProperties/CalculationProperty/Name" gives firstNode
				// "CalculationProperties" and remainder "CalculationProperty/Name". The
				// CalculationProperties branch below then splits off "Name" and passes it to
				// MdxScriptCalculationProperty.
				var firstNode = input.Substring(0, firstSlashPos);
				var remainderNode = input.Substring(firstSlashPos + 1);
				if(firstNode == "Commands")
				{
					var slashPosCommands = remainderNode.IndexOf("/", StringComparison.Ordinal);
					if(slashPosCommands < 0)
					{
						switch(remainderNode)
						{
							case "Command":
								return typeof(MdxScriptCommand);
						}
					}
					else
					{
						firstNode = remainderNode.Substring(0, slashPosCommands);
						remainderNode = remainderNode.Substring(slashPosCommands + 1);
						switch(firstNode)
						{
							case "Command":
								return MdxScriptCommand.GetReflectionInfoFromXmlParsePath(remainderNode);
						}
					}
				}
				if(firstNode == "CalculationProperties")
				{
					var slashPosCalculationProperties = remainderNode.IndexOf("/", StringComparison.Ordinal);
					if(slashPosCalculationProperties < 0)
					{
						switch(remainderNode)
						{
							case "CalculationProperty":
								return typeof(MdxScriptCalculationProperty);
						}
					}
					else
					{
						firstNode = remainderNode.Substring(0, slashPosCalculationProperties);
						remainderNode = remainderNode.Substring(slashPosCalculationProperties + 1);
						switch(firstNode)
						{
							case "CalculationProperty":
								return MdxScriptCalculationProperty.GetReflectionInfoFromXmlParsePath(remainderNode);
						}
					}
				}
			}
			// Any path not matched above, including unknown single segments, is resolved by
			// NamedItem.
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
			// Cube.MdxScripts is the one parent property returned here.
			return new List<PropertyInfo>{typeof(Cube).GetProperty("MdxScripts")};}
		
		public override bool StructureEquals(object value) {
			// A null argument or a value of another type compares unequal, with no exception.
			var typedValue = value as MdxScript;
			return typedValue != null && this.StructureEquals(typedValue);
		}
		
		private bool StructureEquals(MdxScript value) {
		
			if(!base.StructureEquals(value)) { return false; }
			if (this.Commands.Count != value.Commands.Count) { return false; }
			for (int i = 0; i < this.Commands.Count; i++)
			{
				// Elements are compared by position, so the same items in a different order count
				// as unequal. A shared reference counts as equal at once; a null element in this
				// collection that is not shared counts as a mismatch.
				if(!ReferenceEquals(this.Commands[i],value.Commands[i]) && (this.Commands[i] == null || !((AstNode)this.Commands[i]).StructureEquals(value.Commands[i]))) { return false; }
			}
			if (this.CalculationProperties.Count != value.CalculationProperties.Count) { return false; }
			for (int i = 0; i < this.CalculationProperties.Count; i++)
			{
				if(!ReferenceEquals(this.CalculationProperties[i],value.CalculationProperties[i]) && (this.CalculationProperties[i] == null || !((AstNode)this.CalculationProperties[i]).StructureEquals(value.CalculationProperties[i]))) { return false; }
			}
			// The flag is compared last, after the base and both collections have matched.
			if (this.DefaultScript != value.DefaultScript){ return false; }
			return true;
		}
		public static string FriendlyTypeNameStatic { get { return "MdxScript";}}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
		
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
			var references = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			// Gathers the base references, then each command's, then each calculation property's,
			// in collection order.
			references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			foreach(var item in Commands)
			{
				references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			foreach(var item in CalculationProperties)
			{
				references.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			return references;
		}
		
		protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
			if (attribute.Name == "DefaultScript") {
				bool defaultScriptValue;
				// bool.TryParse accepts "true" and "false" in any letter case. Any other text
				// leaves the current value, true after construction, with no error raised. A
				// parsed value goes through the setter, so the set counter and explicit flag are
				// updated.
				if(bool.TryParse(attribute.Value, out defaultScriptValue)) {
					this.DefaultScript = defaultScriptValue;
				}
				// The attribute is tagged with this node and the property name whether or not
				// parsing succeeded.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("DefaultScript");
			}
			else {
				base.ParseAttribute(attribute, context);
			}
		}
		protected override void ParseChild(XElement child, ParserContext context) {
			// Wrapper elements are matched by name in the language's default namespace; an element
			// in another namespace goes to the base parser.
			if (child.Name == XName.Get("CalculationProperties", context.LanguageSettings.DefaultXmlNamespace))
			{
				// The index counts only matching elements. Example: a wrapper holding
				// CalculationProperty, Foo, CalculationProperty gives indices 0 and 1, and Foo is
				// skipped without error.
				var index_2 = 0;
				foreach(var childElement in child.Elements()) {
					if(childElement.Name == XName.Get("CalculationProperty", context.LanguageSettings.DefaultXmlNamespace)) {
						var calculationProperty = new MdxScriptCalculationProperty(this) { BimlFile = context.BimlFile };
						calculationProperty.XmlMapping.Index = index_2++;
						calculationProperty.XmlMapping.PropertyName = "CalculationProperties";
						calculationProperty.XmlMapping.FlowFile = context.BimlFile;
						calculationProperty.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var calculationPropertyContext = context.CreateSubContext(childElement, calculationProperty);
						calculationProperty.ParseInto(calculationPropertyContext);
						// Each child is added only after it is fully parsed, so the collection
						// handler stamps and announces a finished item.
						this.CalculationProperties.Add(calculationProperty);
					}
				}
			}
			else if (child.Name == XName.Get("Commands", context.LanguageSettings.DefaultXmlNamespace))
			{
				// Numbered the same way as calculation properties, counting only matching Command
				// elements.
				var index_1 = 0;
				foreach(var childElement in child.Elements()) {
					if(childElement.Name == XName.Get("Command", context.LanguageSettings.DefaultXmlNamespace)) {
						var command = new MdxScriptCommand(this) { BimlFile = context.BimlFile };
						command.XmlMapping.Index = index_1++;
						command.XmlMapping.PropertyName = "Commands";
						command.XmlMapping.FlowFile = context.BimlFile;
						command.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
						var commandContext = context.CreateSubContext(childElement, command);
						command.ParseInto(commandContext);
						this.Commands.Add(command);
					}
				}
			}
			else
			{
				base.ParseChild(child, context);
			}
		}
		/// <summary>
		/// Matches the value InitializeAstNode sets and the value the XML and JSON writers leave
		/// out.
		/// </summary>
		public static bool DefaultScriptDefaultValue { get { return true; } }
		/// <summary>
		/// Names not handled here fall through to NamedItem's defaults.
		/// </summary>
		public new static object GetDefaultValue(string propertyName) {switch(propertyName) {
				case "DefaultScript":
					return DefaultScriptDefaultValue;
		}
			return NamedItem.GetDefaultValue(propertyName);
		}
		
		/// <summary>
		/// Unboxes the result, so asking for the wrong type throws InvalidCastException. Example:
		/// GetDefaultValue&lt;bool&gt;("DefaultScript") returns true.
		/// </summary>
		public new static T GetDefaultValue<T>(string propertyName) { return (T)GetDefaultValue(propertyName); }
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
			var schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);
			
			this.GetBimlAttributeFragment(builder);
			// Writes the default namespace declaration only when asked; nested children are always
			// written without it.
			if(includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\""); }
			// Whether the element self-closes is decided by this check before any children are
			// written, so the return value of GetBimlChildFragment is not used here.
			var hasBimlChildFragment = HasAnyBimlChildNodes();
			if (!hasBimlChildFragment) {
				builder.AppendLine(" />");
			}
			else {
				builder.AppendLine(">");
			
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
			}
			
		}
		
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
			base.GetBimlAttributeFragment(builder);
			// Only a false value is written; true is the default and is left out.
			if(!DefaultScript) {
				builder.Append(" DefaultScript=\"{0}\"", DefaultScript.ToString().ToLowerInvariant());
			}
		}
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
			// Base children come first. Each wrapper element is written only when its collection
			// has items, and its children go one indent level deeper.
			var hasBimlChildFragment = base.GetBimlChildFragment(builder, indentCount);
			if (Commands.Count > 0)
			{
				hasBimlChildFragment = true;
				builder.AppendLine(indentCount, "<Commands>");
				foreach(var item in Commands) {
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Commands>");
			}
			if (CalculationProperties.Count > 0)
			{
				hasBimlChildFragment = true;
				builder.AppendLine(indentCount, "<CalculationProperties>");
				foreach(var item in CalculationProperties) {
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</CalculationProperties>");
			}
			return hasBimlChildFragment;
		}
		protected override bool HasAnyBimlChildNodes()
		{
			// Must stay in line with GetBimlChildFragment: a false here makes GetBimlFragment
			// self-close the tag, and any child content would then never be written.
			return Commands.Count > 0 || CalculationProperties.Count > 0 || base.HasAnyBimlChildNodes();
		}
	}
}
