using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.ComponentModel;
using System.Reflection;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Biml.SsasEmitter.Model;
namespace Ixvatro.Biml.SsasEmitter.Model {
	/// <summary>
	/// Class to encapsulate the proactive caching properties for SSAS objects
	/// </summary>
	public class TableNotificationProactiveCachingSource : ProactiveCachingSource 
	{
		private VulcanCollection<ProactiveCachingTableNotification> _tableNotifications;
	
		/// <summary>
		/// Initializes a new TableNotificationProactiveCachingSource that belongs to the specified framework item.
		/// </summary>
		/// <param name="parentItem">The NCOB to use as a parent for this item.</param>
		public TableNotificationProactiveCachingSource(IFrameworkItem parentItem) : base(parentItem) {
	
		    // The collection is created here, so TableNotifications is never null for a
		    // constructed instance.
		    this.InitializeAstNode();
		}
		/// <summary>
		/// The collection of ProactiveCachingTableNotification contained within this node
		/// </summary>
		[AstXNameBindingAttribute("TableNotification", PropertyRole.Collection, SchemaType.UpToOne, true)]
		public VulcanCollection<ProactiveCachingTableNotification> TableNotifications {
		
		    get { return this._tableNotifications; }
		}
		/// <summary>
		/// Provides direct access to the specified node's properties.
		/// The supplied property name must exist or an exception will be thrown.
		/// </summary>
		/// <param name="propertyName">The name of the property to retrieve a value for.</param>
		/// <returns>The value of the requested property.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) {
		
		    switch (propertyName) {
		        case "TableNotifications":
		            return TableNotifications;
		    }
		    // Names not handled here are resolved by the base, which throws for unknown
		    // properties.
		    return base.GetPropertyValue(propertyName);
		}
		/// <summary>
		/// Called by an AST node's collection property listeners when State has been changed.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
		
		    switch (propertyName) {
		        case "TableNotifications":
		            // This handler runs before the base notification, so new items already carry
		            // the right PropertyName when the base sees the change.
		            _tableNotifications_CollectionChanged(sender, e);
		            break;
		    }
		    base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		private void _tableNotifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
		
		    // This method ensures that our Xml property name is correct when things are added to a collection.
		    if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace) {
		        foreach (ProactiveCachingTableNotification changedItem  in e.NewItems) {
		            // An item added or moved in from another collection is re-labelled so it is
		            // emitted under this property. Remove, Move and Reset events leave items
		            // untouched.
		            changedItem.XmlMapping.PropertyName = "TableNotifications";
		        }
		    }
		    base.VulcanOnCollectionPropertyChanged("TableNotifications", e);
		    // The notification target is optional; without one the change is only recorded
		    // locally.
		    if (PropertyChangeNotificationTarget != null) {
		        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "TableNotifications", e);
		    }
		}
		/// <summary>
		/// Copies the AST of the specified node into this node.
		/// </summary>
		/// <param name="frameworkItem">The node to copy</param>  
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
		
		    // Always throws; Duplicate is the supported way to copy this node.
		    throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		/// <summary>
		/// Merges the specified node into this node.
		/// </summary>
		/// <param name="frameworkItem">The node to merge</param> 
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
		
		    // Always throws; merging is not available for this type.
		    throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		/// <summary>
		/// Method used to emit modified XML for a singular property or node on behalf of the action history provided. 
		/// </summary>
		/// <param name="action">The AstActionObject to emit IXML for.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action) {
		
		    // Always throws; only whole-node Biml output through GetBimlFragment is produced.
		    throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		/// <summary>
		/// Method used to emit modified XML for a singular property or node on behalf of the action history provided. 
		/// </summary>
		/// <param name="propertyName">The name of the property to emit XML for.</param>
		/// <param name="index">The index of the item to emit XML for.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index) {
		
		    // Always throws, like EmitXmlForAction.
		    throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}
		private void InitializeAstNode() {
		
		    // Initialize collection properties.
		    this._tableNotifications = new VulcanCollection<ProactiveCachingTableNotification>() { ParentItem = this, PropertyName = "TableNotifications" };
		}
		
		/// <summary>
		/// Gets all of the child nodes defined directly on this node through its declared properties.
		/// </summary>
		/// <returns>The child nodes.</returns>
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
		
		    VulcanCollection<IFrameworkItem> results = new VulcanCollection<IFrameworkItem>();
		    // Base nodes come first, followed by the notifications in list order.
		    results.AddRange(base.DefinedAstNodes());
		    if (this._tableNotifications != null) {
		        foreach(IFrameworkItem item in this._tableNotifications) {
		            results.Add(item);
		        }
		    }
		    return results;
		}
		/// <summary>
		/// Returns a list of the node's binding scope boundaries in the order they should be evaluated for binding.
		/// </summary>
		/// <returns>An IEnumerable of the node's binding scope boundaries</returns>
		public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
		
		    List<IScopeBoundary> boundaries = new List<IScopeBoundary>();
		    // This node defines a single scope boundary, its own.
		    boundaries.Add(this.ScopeBoundary);
		    return boundaries;
		}
		/// <summary>
		/// Duplicates this node as a new node attached to this node's parent.
		/// </summary>
		/// <returns>The new duplicate.</returns>
		public override IFrameworkItem Duplicate() {
		
		    return this.Duplicate(this.ParentItem);
		}
		/// <summary>
		/// Duplicates this node as a new node attached to this node's parent.
		/// </summary>
		/// <param name="duplicateMapping">An external dictionary of existing duplicate and source node mappings.</param>
		/// <returns>The new duplicate.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
		
		    return this.Duplicate(this.ParentItem, duplicateMapping);
		}
		/// <summary>
		/// Duplicates this node as a new node attached to the provided node.
		/// </summary>
		/// <param name="parentItem">The new parent</param>
		/// <returns>The new duplicate.</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
		
		    // Each call without a mapping starts a fresh dictionary, so separate duplications
		    // share no nodes.
		    return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		/// <summary>
		/// Duplicates this node as a new node attached to the provided node.
		/// </summary>
		/// <param name="parentItem">The new parent</param>
		/// <param name="duplicateMapping">An external dictionary of existing duplicate and source node mappings.</param>
		/// <returns>The new duplicate.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
		
		    // This call must leave an entry for this node in duplicateMapping, because the next
		    // two lines index it directly and a missing key throws KeyNotFoundException.
		    // DuplicateInto also looks up every table notification, so each child needs an entry
		    // too.
		    SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
		    this.DuplicateInto(duplicateMapping[this], duplicateMapping);
		    return duplicateMapping[this];
		}
		/// <summary>
		/// A helper method used by the Duplicate methods to construct the new node.
		/// </summary> 
		/// <param name="targetItem">The target node to construct the duplicate node from.</param> 
		/// <param name="duplicateMapping">An external dictionary of existing duplicate and source node mappings.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
		
		    base.DuplicateInto(targetItem, duplicateMapping);
		    // A target of this type or any subclass is accepted; null or any other type throws
		    // ArgumentException. The check runs after base.DuplicateInto, so base properties have
		    // already been written to the target when it throws.
		    if (targetItem == null || (!(typeof(TableNotificationProactiveCachingSource).IsAssignableFrom(targetItem.GetType())))) {
		        throw new ArgumentException("Provided target node is not of the correct type.");
		    }
		    TableNotificationProactiveCachingSource clonedCast = ((TableNotificationProactiveCachingSource)(targetItem));
		    // Duplicate the properties defined on this node.
		    foreach (ProactiveCachingTableNotification item in this.TableNotifications) {
		        // The duplicate child is taken from the mapping instead of being built here. A
		        // node that is already mapped is therefore reused rather than copied a second
		        // time.
		        IFrameworkItem duplicateItem = duplicateMapping[item];
		        clonedCast.TableNotifications.Add(((ProactiveCachingTableNotification)(duplicateItem)));
		        // The child is added to the clone before its own properties are filled in, so the
		        // clone's list keeps the source order.
		        item.DuplicateInto(duplicateItem, duplicateMapping);
		    }
		}
		/// <summary>
		/// A helper method used by the Duplicate methods to construct the new node's default, unset properties.
		/// </summary>
		/// <param name="parentItem">
		/// The parent node to use to construct the new node. This can be different than this node's actual
		/// parent node.
		/// </param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
		
		    // The husk copies the element and property names so the duplicate emits under the same
		    // XML name. Its constructor gives it an empty TableNotifications list to fill.
		    TableNotificationProactiveCachingSource husk = new TableNotificationProactiveCachingSource(parentItem) {XmlMapping = { PropertyName=this.XmlMapping.PropertyName, XmlElementName=this.XmlMapping.XmlElementName }};
		    return husk;
		}
		/// <summary>
		/// Called to get a json serialization of a single node.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
		
		    base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
		    // The array is written when it has items or when empty collections are requested. Once
		    // it is written, later properties need a leading comma.
		    if ((includeEmptyCollections) || (this.TableNotifications.Count > (int)(0))) {
		        builder.AppendFormat("{0}\"{1}\": [", ((includeLeadingComma) ? (",") : (string.Empty)), ((camelCaseNames) ? ("tableNotifications") : ("TableNotifications")));
		        builder.AppendLine();
		        includeLeadingComma = true;
		        JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.TableNotifications);
		        builder.AppendLine("]");
		    }
		}
		/// <summary>
		/// Returns the type and property mapping for a given XML element name.
		/// </summary>
		/// <param name="input">The XML element name to parse.</param>
		/// <returns>The type and property mapping.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
		
		    // Paths resolve as follows. "TableNotifications" gives the property, and
		    // "TableNotifications/TableNotification" gives the item type.
		    // "TableNotifications/TableNotification/X" passes "X" to the item type. Any other
		    // path, such as "TableNotifications/Other", falls through to the base with the full
		    // input. A null input throws at IndexOf.
		    int indexOfSlash = input.IndexOf("/", StringComparison.Ordinal);
		    if (indexOfSlash < 0) {
		        switch (input)
		        {
		            case "TableNotifications":
		                return typeof(TableNotificationProactiveCachingSource).GetProperty("TableNotifications");
		        }
		    } else {
		        string remainderOfPath = input.Substring(0, indexOfSlash);
		        string parseAfterInitialPath = input.Substring(indexOfSlash + 1);
		        switch (remainderOfPath)
		        {
		            case "TableNotifications":
		                int indexOfAnotherSlash = parseAfterInitialPath.IndexOf("/", StringComparison.Ordinal);
		                if (indexOfAnotherSlash < 0) {
		                     switch (parseAfterInitialPath)
		                    {
		                        case "TableNotification":
		                            return typeof(ProactiveCachingTableNotification);
		                    }
		                } else {
		                    remainderOfPath = parseAfterInitialPath.Substring(0, indexOfAnotherSlash);
		                    parseAfterInitialPath = parseAfterInitialPath.Substring(indexOfAnotherSlash + 1);
		                    switch (remainderOfPath)
		                    {
		                        case "TableNotification":
		                            return ProactiveCachingTableNotification.GetReflectionInfoFromXmlParsePath(parseAfterInitialPath);
		                    }
		                }
		                // Breaking out here hands the whole original path, not the remainder, to
		                // the base lookup.
		                break;
		        }
		    }
		    return ProactiveCachingSource.GetReflectionInfoFromXmlParsePath(input);
		}
		/// <summary>
		/// Returns the XML elements this type could potentially be a parent for.
		/// </summary>
		/// <returns>The property definitions representing the possible parents for this type.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
		
		    // No property of another type is listed as a possible parent, so the result is always
		    // empty.
		    var candidates = new List<PropertyInfo>();
		    return candidates;
		}
		/// <summary>
		/// Determines whether the specified AST is structurally equivalent for language-generation purposes to the current AST.
		/// </summary>
		public override bool StructureEquals(object value) {
		
		    TableNotificationProactiveCachingSource castVal = value as TableNotificationProactiveCachingSource;
		    // "as" also accepts subclasses; null or an unrelated type compares unequal.
		    if ((!(Object.ReferenceEquals(castVal, null))) && (this.StructureEquals(castVal))) {
		        return true;
		    }
		    return false;
		}
		private bool StructureEquals(TableNotificationProactiveCachingSource value) {
		    if (!(base.StructureEquals(value))) {
		        return false;
		    }
		    if (this.TableNotifications.Count != value.TableNotifications.Count) {
		        return false;
		    }
		    for (int index = 0; index < this.TableNotifications.Count; index++) {
		        // Items are compared by position, so the same notifications in a different order
		        // count as different. Identical references skip the deep comparison.
		        if (!(Object.ReferenceEquals(this.TableNotifications[index], value.TableNotifications[index]))) {
		            // A null item on this side only matches a null in the same slot, which the
		            // reference check has already allowed.
		            if ((Object.ReferenceEquals(this.TableNotifications[index], null)) || (!(((AstNode)(this.TableNotifications[index])).StructureEquals(value.TableNotifications[index])))) {
		                return false;
		            }
		        }
		    }
		    return true;
		}
		/// <summary>
		/// This hides the base static of the same name, and FriendlyTypeName returns it for
		/// instances.
		/// </summary>
		public static new string FriendlyTypeNameStatic {
		    get {
		        return "TableNotificationProactiveCachingSource";
		    }
		}
		/// <summary>
		/// Retrieves the friendly name of the current instance's type.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName {
		    get {
		        return FriendlyTypeNameStatic;
		    }
		}
		/// <summary>
		/// Gets all of the fully qualified item references needed to build fully qualified forms of every reference this NCOB
		/// needs to function.
		/// </summary>
		/// <returns>An IEnumerable of the fully-qualified item references.</returns>
		public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
		
		    List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> refs = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
		    // References from base successors come first, then those of each notification in list
		    // order.
		    refs.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
		    foreach (ProactiveCachingTableNotification item in this.TableNotifications) {
		        refs.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
		    }
		    return refs;
		}
		/// <summary>
		/// Overrides the default child parser to parse child elements belonging directly to this element
		/// </summary>
		protected override void ParseChild(XElement child, ParserContext context) {
		
		    // The element name is matched in the default namespace from the language settings. A
		    // TableNotifications element in any other namespace goes to the base parser.
		    if ((child.Name == XName.Get("TableNotifications", context.LanguageSettings.DefaultXmlNamespace))) {
		        // idx counts only accepted TableNotification elements. For TableNotification,
		        // Other, TableNotification the indexes are 0 and 1, and Other is skipped with no
		        // error.
		        int idx = 0;
		        foreach (XElement node in child.Elements()) {
		            // Only process nodes with the correct element name.
		            if (node.Name == XName.Get("TableNotification", context.LanguageSettings.DefaultXmlNamespace)) {
		                ProactiveCachingTableNotification newItem = new ProactiveCachingTableNotification(this);
		                newItem.BimlFile = context.BimlFile;
		                newItem.XmlMapping.Index = (idx++);
		                newItem.XmlMapping.PropertyName = "TableNotifications";
		                newItem.XmlMapping.FlowFile = context.BimlFile;
		                newItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
		                var childContext = context.CreateSubContext(node, newItem);
		                // Each item is fully parsed before it is added, so collection listeners
		                // never see a half-built item.
		                newItem.ParseInto(childContext);
		                this.TableNotifications.Add(newItem);
		            }
		        }
		    } else {
		        base.ParseChild(child, context);
		    }
		}
		
		public static new object GetDefaultValue(string propertyName) {
		
		    return ProactiveCachingSource.GetDefaultValue(propertyName);
		}
		public static new T GetDefaultValue<T>(string propertyName) {
		
		    // The result is cast to T. A mismatched type throws InvalidCastException, and a null
		    // default with a value-type T throws NullReferenceException.
		    return (T) GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Returns the BIML fragment representing the whole of this node, including whitespace.
		/// </summary>
		/// <param name="builder">The builder to append the fragment to.</param>
		/// <param name="indentCount">The number of tabs in from the beginning of each line to indent this file. </param>
		/// <param name="includeDefaultNamespace"><value>True</value> to include the default namespace.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
		
		    string schemaLocalName = this.GetSchemaLocalName();
		    builder.Append(indentCount, "<{0}", schemaLocalName);
		    this.GetBimlAttributeFragment(builder);
		    if (includeDefaultNamespace) {
		        builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
		    }
		    // A node with no child elements is closed inline as "<Name ... />". The attributes and
		    // optional xmlns go before the close either way.
		    if (!this.HasAnyBimlChildNodes()) {
		        builder.AppendLine(" />");
		        return;
		    }
		
		    builder.AppendLine(">");
		    this.GetBimlChildFragment(builder, indentCount + 1);
		    builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}
		/// <summary>
		/// Generates the Biml for the child elements of this node.
		/// </summary>
		/// <param name="builder">The builder to append the fragment to.</param>
		/// <param name="indentCount">The number of tabs in from the beginning of each line to indent this file. </param>
		/// <returns>True if the node produced any Biml and false otherwise.</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
		
		    // Base child elements are written first and TableNotifications last, and the wrapper
		    // element is left out when the list is empty.
		    bool hasChildElements = base.GetBimlChildFragment(builder, indentCount);
		    if (this.TableNotifications.Count > (int)(0)) {
		        hasChildElements = true;
		        builder.AppendLine(indentCount, "<TableNotifications>");
		        foreach (ProactiveCachingTableNotification item in this.TableNotifications) {
		            item.GetBimlFragment(builder, indentCount + 1, false);
		        }
		        builder.AppendLine(indentCount, "</TableNotifications>");
		    }
		    return hasChildElements;
		}
		/// <summary>
		/// Returns true if one of this node's child elements/properties is set. Used to determine
		/// if an element should be skipped during Biml generation.
		/// </summary>
		protected override bool HasAnyBimlChildNodes() {
		
		    // This must agree with GetBimlChildFragment. If it says false while children exist,
		    // GetBimlFragment self-closes and drops them. If it says true with nothing to write,
		    // an empty element pair is emitted.
		    return ((this.TableNotifications.Count > (int)(0)) || (base.HasAnyBimlChildNodes()));
		}
	}
}
