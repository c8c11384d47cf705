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
/// This class defines the relational table watched by a table-based proactive caching notification.
/// </summary>
public class ProactiveCachingTableNotification : Ixvatro.Biml.SsasEmitter.Model.AstNode {

/// <summary>
/// Initializes a new instance of the ProactiveCachingTableNotification class.
/// </summary>
public ProactiveCachingTableNotification(IFrameworkItem parentItem) : base(parentItem) {
// InitializeAstNode has an empty body, so both names start null, which matches their default
// values.
InitializeAstNode();
}

private string _dbTableName;
private bool _isDbTableNameExplicitlySet;
private int _countSetDbTableName = 0;

/// <summary>
/// The property defines the name of the table referenced by the table-based notification.
/// </summary>
[AstXNameBinding("DbTableName", PropertyRole.Singleton, SchemaType.StringScalar, false)]
public string DbTableName {
get {
return _dbTableName;
}
set {
// Writes to a read-only node are dropped without error unless the global override flag is set. The
// counter counts every accepted write, including one that repeats the current value.
if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
_countSetDbTableName++;
// With the change infrastructure disabled, the value is stored silently. The explicitly-set flag
// is raised only when the value differs.
if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
if(_dbTableName != value) {
_isDbTableNameExplicitlySet = true;
}
_dbTableName = value;
}
else
if (_dbTableName != value) {
string oldValue = _dbTableName;
_dbTableName = value;
_isDbTableNameExplicitlySet = true;
VulcanOnPropertyChanged("DbTableName", oldValue, _dbTableName);
if (PropertyChangeNotificationTarget != null) { 
PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DbTableName"));
}
}
}
}
}
private string _dbSchemaName;
private bool _isDbSchemaNameExplicitlySet;
private int _countSetDbSchemaName = 0;

/// <summary>
/// The property defines the schema name of the table referenced by the table-based notification.
/// </summary>
[AstXNameBinding("DbSchemaName", PropertyRole.Singleton, SchemaType.StringScalar, false)]
public string DbSchemaName {
get {
return _dbSchemaName;
}
set {
// This follows the same read-only rule as DbTableName. Each property keeps its own counter and
// flag, so setting one never marks the other.
if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
_countSetDbSchemaName++;
// With events disabled, the value is stored silently. The flag is raised only for a differing
// value.
if(Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
if(_dbSchemaName != value) {
_isDbSchemaNameExplicitlySet = true;
}
_dbSchemaName = value;
}
else
if (_dbSchemaName != value) {
string oldValue = _dbSchemaName;
_dbSchemaName = value;
_isDbSchemaNameExplicitlySet = true;
VulcanOnPropertyChanged("DbSchemaName", oldValue, _dbSchemaName);
if (PropertyChangeNotificationTarget != null) { 
PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DbSchemaName"));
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

 
if (propertyName == "DbTableName") {
return this.DbTableName;
}
if (propertyName == "DbSchemaName") {
return this.DbSchemaName;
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
// Under TableNotifications the element is named TableNotification; any other parent property
// defers to the base.
if(XmlMapping.PropertyName == "TableNotifications") { return "TableNotification"; }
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
// Null or an unrelated type is rejected before the cast. Subclasses are accepted.
if (targetItem == null || !typeof(ProactiveCachingTableNotification).IsAssignableFrom(targetItem.GetType())) {
throw new ArgumentException("Provided target node is not of the correct type.");
}
ProactiveCachingTableNotification typedTarget = (ProactiveCachingTableNotification)targetItem;
// Both names go through the target's setters, so a read-only target keeps its values unless the
// override flag is set. Each differing value raises its own change event.
typedTarget.DbTableName = this.DbTableName;
typedTarget.DbSchemaName = this.DbSchemaName;
}
// NOTE: The reflection-related attributes prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) { 
// The husk copies only the XML mapping, so its schema name matches. Both names stay null.
var husk = new ProactiveCachingTableNotification(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
return husk;
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
// Each name is written only when non-null or when includeNullValues is set. For example, table "T"
// with a null schema, camel case and no leading comma writes "dbTableName": "T". A later field
// then gets a comma.
if (DbTableName != null || includeNullValues) {
builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"dbTableName" : @"DbTableName", DbTableName == null ? "null" : @"""" + DbTableName.ToString().JsonEscape() + @"""" ); 
includeLeadingComma = true;
};
// This relies on the flag set above: when both names are written, the schema entry is preceded by
// a comma.
if (DbSchemaName != null || includeNullValues) {
builder.AppendFormat(@"{0}""{1}"": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"dbSchemaName" : @"DbSchemaName", DbSchemaName == null ? "null" : @"""" + DbSchemaName.ToString().JsonEscape() + @"""" ); 
includeLeadingComma = true;
};
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
// Only bare property names are matched here; slash paths go to the base lookup. A null input
// throws NullReferenceException.
if (input.IndexOf("/", StringComparison.Ordinal) < 0) {
if(input == "DbTableName") {
return typeof(ProactiveCachingTableNotification).GetProperty("DbTableName");
}
if(input == "DbSchemaName") {
return typeof(ProactiveCachingTableNotification).GetProperty("DbSchemaName");
}
}

return AstNode.GetReflectionInfoFromXmlParsePath(input);
}
// NOTE: The reflection-related attributes are prevent the member from being shown in the Intellisense member list for the type.
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
return new List<PropertyInfo> { 
typeof(TableNotificationProactiveCachingSource).GetProperty("TableNotifications")  
};
}
public override bool StructureEquals(Object value) {
// The as operator yields null for null or another type, so those compare unequal.
ProactiveCachingTableNotification typedValue = value as ProactiveCachingTableNotification;
return typedValue != null && StructureEquals(typedValue);
}

private Boolean StructureEquals(ProactiveCachingTableNotification value) {
if (!base.StructureEquals(value)) { 
return false;
} 
// Comparisons are ordinal and case-sensitive. A table and schema pair equals another only when
// both names match, with null equal to null.
if (DbTableName != value.DbTableName) {
return false;
}
if (DbSchemaName != value.DbSchemaName) {
return false;
}
return true;
}
public static string FriendlyTypeNameStatic {
get {
return "ProactiveCachingTableNotification";
}
}
[Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
public override string FriendlyTypeName {
get {
return FriendlyTypeNameStatic;
}
}

protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context) {
// Children are matched by name in the default namespace only, so their order in the source does
// not matter. Elements that match neither name are passed to the base parser.
if (child.Name == XName.Get("DbSchemaName", context.LanguageSettings.DefaultXmlNamespace)) { 
// Value joins all descendant text. It is assigned through the setter, so a read-only node ignores
// it.
DbSchemaName = child.Value;
// The element is annotated with its owning node and with the property it fed.
child.AddAnnotation(this);
child.AddAnnotation("DbSchemaName");
}
else
if (child.Name == XName.Get("DbTableName", context.LanguageSettings.DefaultXmlNamespace)) { 
DbTableName = child.Value;
child.AddAnnotation(this);
child.AddAnnotation("DbTableName");
}
else { 
base.ParseChild(child, context);
}
}

/// <summary>
/// This is the default value for the DbTableName property.
/// </summary>
public static string DbTableNameDefaultValue { get { return null; } }

/// <summary>
/// This is the default value for the DbSchemaName property.
/// </summary>
public static string DbSchemaNameDefaultValue { get { return null; } }

/// <summary>
/// Gets the default value given the name of a property.
/// </summary>
public static object GetDefaultValue(string propertyName) {
if (propertyName == "DbTableName") {
return DbTableNameDefaultValue;
}
if (propertyName == "DbSchemaName") {
return DbSchemaNameDefaultValue;
}
 
return AstNode.GetDefaultValue(propertyName);
}
public static T GetDefaultValue<T>(string propertyName) {
// Unknown names are resolved by AstNode. A null default cast to a value type T throws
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
 // This must agree with HasAnyBimlChildNodes. If either name is set, the element is written with
 // an open tag, children one indent level deeper, and a closing tag; otherwise it is self-closing.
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

 // DbTableName is always emitted before DbSchemaName, whatever order the source used. A null name
 // produces no element.
 if (DbTableName != null) { 
builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "DbTableName", DbTableName == null ? string.Empty : UnencodedXml.EscapeXmlText(DbTableName.ToString())); 
 }
 if (DbSchemaName != null) { 
builder.AppendLine(indentCount, "<{0}>{1}</{0}>", "DbSchemaName", DbSchemaName == null ? string.Empty : UnencodedXml.EscapeXmlText(DbSchemaName.ToString())); 
 }

return emittedChildNodes;
}

protected override bool HasAnyBimlChildNodes() {
// Keep this in step with GetBimlChildFragment so that a node with only a schema name still gets
// its child element.
return  (DbTableName != null) || (DbSchemaName != null) || base.HasAnyBimlChildNodes();
}
#endregion
}
}
