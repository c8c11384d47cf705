using Ixvatro.Flow.FlowFramework;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility;
using Ixvatro.Utility.Online;
namespace Ixvatro.Biml.SsasEmitter.Model {
/// <summary>
/// This class is used to define a query-based proactive caching notification.
/// </summary>
public class ProactiveCachingQueryNotification : Ixvatro.Biml.SsasEmitter.Model.AstNode {

/// <summary>
/// Initializes a new instance of the ProactiveCachingQueryNotification class.
/// </summary>
public ProactiveCachingQueryNotification(IFrameworkItem parentItem) : base(parentItem) {
// InitializeAstNode has an empty body, so a new node starts with Query null, which matches
// QueryDefaultValue.
InitializeAstNode();
}

private string _query;
private bool _isQueryExplicitlySet;
private int _countSetQuery = 0;

/// <summary>
/// This property defines the query that will be associated with the notification.
/// </summary>
[AstXNameBinding("Query", PropertyRole.Singleton, SchemaType.StringScalar, false)]
public string Query {
get {
return _query;
}
set {
// Writes to a read-only node are dropped without error unless the global override flag is set. The
// counter below counts every accepted write, even one that leaves the value unchanged.
if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
_countSetQuery++;
// With the change infrastructure disabled, the value is stored without raising events. The
// explicitly-set flag is raised only when the value differs, so assigning null to a fresh node
// leaves it false.
if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
if(_query != value) {
_isQueryExplicitlySet = true;
}
_query = value;
}
else
if (_query != value) {
string oldValue = _query;
_query = value;
_isQueryExplicitlySet = true;
VulcanOnPropertyChanged("Query", oldValue, _query);
if (PropertyChangeNotificationTarget != null) { 
PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Query"));
}
}
}
}
}

#region Generated Interface Methods

/// <summary>
/// Gets a property given its pre-loaded literal name.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override object GetPropertyValue(string propertyName) {

 
if (propertyName == "Query") {
return this.Query;
}


return base.GetPropertyValue(propertyName);
}
/// <summary>
/// Copies the current element properties from a matching element using an unbound object model.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) {
// This method should only be called for interactive authoring scenarios
throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying."); 
}
/// <summary>
/// Merges the given object into the current object.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
// This method should only be called for interactive authoring scenarios
throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging."); 
}
/// <summary>
/// Supports incremental XML emission when changes are made to the AST.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void EmitXmlForAction(AstEnginePropertyAction action) {
// This method should only be called for interactive authoring scenarios
throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); 
}
/// <summary>
/// Supports incremental XML emission when changes are made to the AST.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void EmitXmlForProperty(string propertyName, Int32 index) {
// This method should only be called for interactive authoring scenarios
throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission."); 
}

#endregion

#region Generated Model Methods

private void InitializeAstNode() {
 
}
public override string GetSchemaLocalName() {
// The element name depends on which parent property holds this node. Under QueryNotifications it
// is QueryNotification; otherwise the base decides.
if(XmlMapping.PropertyName == "QueryNotifications") { return "QueryNotification"; }
return  base.GetSchemaLocalName();
}

public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
return new List<IScopeBoundary> { ScopeBoundary };
}
public override IFrameworkItem Duplicate() {
return Duplicate(ParentItem);
}
// NOTE: The reflection-related attributes prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
return Duplicate(ParentItem, duplicateMapping);
}
public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
}
// NOTE: The reflection-related attributes prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override IFrameworkItem Duplicate (IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
// The indexer on the next line needs an entry for this node in duplicateMapping. A missing key
// throws KeyNotFoundException.
Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
this.DuplicateInto(duplicateMapping[this], duplicateMapping);
return duplicateMapping[this];
}
// NOTE: The reflection-related attributes prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
base.DuplicateInto (targetItem, duplicateMapping);
// Null or an unrelated type is rejected before the cast. Subclasses of this type are accepted.
if (targetItem == null || !typeof(ProactiveCachingQueryNotification).IsAssignableFrom(targetItem.GetType())) {
throw new ArgumentException("Provided target node is not of the correct type.");
}
ProactiveCachingQueryNotification typedTarget = (ProactiveCachingQueryNotification)targetItem;
// The value is copied through the setter, so a read-only target keeps its value unless the
// override flag is set. The target also raises its own change events.
typedTarget.Query = this.Query;
}
// NOTE: The reflection-related attributes prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) { 
// The husk keeps only the XML mapping, so it reports the same schema name. Query is left null.
var husk = new ProactiveCachingQueryNotification(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
return husk;
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
// A null Query is skipped unless includeNullValues is set. For example, Query "x" with camel case
// and a pending comma writes ,"query": "x".
if (Query != null || includeNullValues) {
builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"query" : @"Query", Query == null ? "null" : @"""" + Query.ToString().JsonEscape() + @"""" ); 
// Any field written after this one must be preceded by a comma.
includeLeadingComma = true;
};
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
// Only a bare property name is resolved here; anything containing a slash goes to the base lookup.
// A null input throws NullReferenceException.
if (input.IndexOf("/", StringComparison.Ordinal) < 0) {
if(input == "Query") {
return typeof(ProactiveCachingQueryNotification).GetProperty("Query");
}
}

return AstNode.GetReflectionInfoFromXmlParsePath(input);
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
return new List<PropertyInfo> { 
typeof(QueryNotificationProactiveCachingSource).GetProperty("QueryNotifications")  
};
}
public override bool StructureEquals(Object value) {
// The as operator yields null for null or another type, so those compare unequal rather than
// throwing.
ProactiveCachingQueryNotification typedValue = value as ProactiveCachingQueryNotification;
return typedValue != null && StructureEquals(typedValue);
}

private Boolean StructureEquals(ProactiveCachingQueryNotification value) {
if (!base.StructureEquals(value)) { 
return false;
} 
// String equality is ordinal and case-sensitive, and two null queries are equal.
if (Query != value.Query) {
return false;
}
return true;
}
public static string FriendlyTypeNameStatic {
get {
return "ProactiveCachingQueryNotification";
}
}
[Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override string FriendlyTypeName {
get {
return FriendlyTypeNameStatic;
}
}

protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context) {
// The match is only against the language's default namespace. A Query element in another namespace
// falls through to the base parser.
if (child.Name == XName.Get("Query", context.LanguageSettings.DefaultXmlNamespace)) { 
// Value joins all descendant text. The assignment goes through the setter, so a read-only node
// ignores it.
Query = child.Value;
// The element is annotated with its owning node and with the property name it fed.
child.AddAnnotation(this);
child.AddAnnotation("Query");
}
else { 
base.ParseChild(child, context);
}
}

/// <summary>
/// This is the default value for the Query property.
/// </summary>
public static string QueryDefaultValue { get { return null; } }

/// <summary>
/// Gets the default value given the name of a property.
/// </summary>
public static object GetDefaultValue(string propertyName) {
if (propertyName == "Query") {
return QueryDefaultValue;
}
 
return AstNode.GetDefaultValue(propertyName);
}
public static T GetDefaultValue<T>(string propertyName) {
// Unknown names are resolved by AstNode. Casting a null default to a value type T throws
// NullReferenceException.
return (T)GetDefaultValue(propertyName);
}

/// <summary>
/// Gets the Ixvatro Biml rendering for the element.
/// </summary>
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, bool includeDefaultNamespace) {
string elementName = GetSchemaLocalName();
builder.Append(indentCount, "<{0}", elementName);
GetBimlAttributeFragment(builder);
if (includeDefaultNamespace){
builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
}
 // This must agree with GetBimlChildFragment. A node with no children is written self-closing;
 // otherwise it gets an open tag, the children one indent level deeper, and a closing tag.
 if (!HasAnyBimlChildNodes()) { 
builder.AppendLine(" />");
} else { 
builder.AppendLine(">");
GetBimlChildFragment(builder, indentCount + 1);
builder.AppendLine(indentCount, "</{0}>", elementName);
} 
}
protected override bool GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount) {
 bool emittedChildNodes = base.GetBimlChildFragment(builder, indentCount);
 emittedChildNodes = true;

 if (Query != null) { 
builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "Query", Query == null ? string.Empty : UnencodedXml.EscapeXmlText(Query.ToString())); 
 }

return emittedChildNodes;
}

protected override bool HasAnyBimlChildNodes() {
// Keep this in step with GetBimlChildFragment so that a non-null Query is never lost to the
// self-closing form.
return  (Query != null) || base.HasAnyBimlChildNodes();
}
#endregion
}
}
