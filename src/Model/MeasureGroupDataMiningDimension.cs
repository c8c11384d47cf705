/*
 * Models a data-mining dimension of a measure group as a tree node that adds one optional string,
 * CaseCubeDimensionID, to what MeasureGroupDimension provides. The value comes in through
 * ParseChild or the guarded setter. It goes out through property lookup, JSON output, duplication
 * and the markup writer, each of which defers to MeasureGroupDimension first and then adds this
 * one field. Duplication asks the symbol table for a target node and then copies base state
 * followed by CaseCubeDimensionID. Reflection, default values and structural equality each check
 * this single property and pass everything else up to MeasureGroupDimension. Copy, merge and
 * incremental XML emission always throw.
 */
#pragma warning disable 1591
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using System.Xml.Schema;
using Ixvatro.Utility.Xml;


#endregion

#pragma warning restore 1591

namespace	Ixvatro.Biml.SsasEmitter.Model

{
    public class MeasureGroupDataMiningDimension : MeasureGroupDimension
    {
	    
	    /// <summary>
	    /// Holds the ID as a string and starts as null, which matches
	    /// CaseCubeDimensionIDDefaultValue.
	    /// </summary>
	    private	string	_caseCubeDimensionID;

	    /// <summary>
	    /// Set to true only by an assignment that changes the value; assigning the same string
	    /// again leaves it untouched.
	    /// </summary>
	    private	bool	_isCaseCubeDimensionIDExplicitlySet;

	    public MeasureGroupDataMiningDimension(IFrameworkItem parentItem)
		    : base(parentItem)
	    {
		    InitializeAstNode();
	    }

	    [AstXNameBinding( "CaseCubeDimensionID", PropertyRole.Default,SchemaType.AttributeOrElement, false)]
	    public	string	CaseCubeDimensionID
	    {
		    get
		    {
			    return this._caseCubeDimensionID;
		    }
		    set
		    {
			    // Assignments to a read-only node are ignored unless the global override flag
			    // allows them.
			    if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			    {
				    this._countSetCaseCubeDimensionID++;
				    // In this mode the value is always stored but no events are raised; the
				    // explicit-set flag still depends on a real change.
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
					    if(_caseCubeDimensionID != value)
				        {
				            this._isCaseCubeDimensionIDExplicitlySet =  true;
				        }
                         _caseCubeDimensionID =	value; 
				    }
				    else
				    {
					    // String inequality compares values, so an equal ID produces no
					    // notifications.
					    if(_caseCubeDimensionID != value)
					    {
					    	string	oldValue	= _caseCubeDimensionID;
						    _caseCubeDimensionID =	value;

				            this._isCaseCubeDimensionIDExplicitlySet =  true;
                            
						    // The listener receives the old and the new value, and the field
						    // already holds the new one when the event fires.
						    VulcanOnPropertyChanged("CaseCubeDimensionID", oldValue, this._caseCubeDimensionID);

						    // The singleton change notice goes out only when a notification target
						    // has been attached.
						    if (this.PropertyChangeNotificationTarget != null)
					        {
					            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
					                this,
					                new PropertyChangedEventArgs("CaseCubeDimensionID"));
					        }
					    }
				    }
			    }
		    }
	    }

	    private	int	_countSetCaseCubeDimensionID;

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public	override	object	GetPropertyValue(string propertyName)
	    {
		    // "CaseCubeDimensionID" is handled here, and all other names fall through to
		    // MeasureGroupDimension.
		    switch(propertyName)
		    {
			    case "CaseCubeDimensionID":
				    return	CaseCubeDimensionID;

		    }


		    return	base.GetPropertyValue(propertyName);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying always throws; Duplicate is the supported way to clone this node.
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

	    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
	    {
		    // Each call builds a new one-element list holding this node's scope boundary.
		    return new List<IScopeBoundary> { ScopeBoundary };
	    }

	    /// <summary>
	    /// The Duplicate overloads all end in the four-argument form, using ParentItem as the
	    /// default parent and a new mapping when none is given.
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
		    // This call must add an entry for this node, because the indexer reads below throw
		    // KeyNotFoundException if it is missing.
		    SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
		    DuplicateInto(duplicateMapping[this], duplicateMapping);
		    return duplicateMapping[this];
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
	    {
		    // MeasureGroupDimension state is copied before the type check, so a null or
		    // wrong-typed target throws ArgumentException only after that copy.
		    base.DuplicateInto(targetItem, duplicateMapping);
		    if (targetItem == null || !typeof(MeasureGroupDataMiningDimension).IsAssignableFrom(targetItem.GetType()))
		    {
			    throw new ArgumentException("Provided target node is not of the correct type.");
		    }

		    ((MeasureGroupDataMiningDimension)targetItem).CaseCubeDimensionID = CaseCubeDimensionID;
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
	    {
		    // The husk copies just the XML property and element names so it is written under the
		    // same element; the ID is copied later by DuplicateInto.
		    var husk = new MeasureGroupDataMiningDimension(parentItem);
		    husk.XmlMapping.PropertyName = XmlMapping.PropertyName;
		    husk.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
		    return husk;
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
	    {
		    base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
		    // The ID is emitted when it is set, or as null when includeNullValues is true; for
		    // example ID "Customer" with camelCaseNames and no pending comma gives
		    // "caseCubeDimensionID": "Customer", and a null ID with a pending comma and no camel
		    // case gives ,"CaseCubeDimensionID": null.
		    if (CaseCubeDimensionID != null | includeNullValues)
		    {
			    builder.AppendFormat(
				    "{0}\"{1}\": {2}",
				    includeLeadingComma ? "," : string.Empty,
				    camelCaseNames ? "caseCubeDimensionID" : "CaseCubeDimensionID",
				    CaseCubeDimensionID == null ? "null" : "\"" + JsonExtensions.JsonEscape(CaseCubeDimensionID.ToString()) + "\"");
			    // Marks that a property has been written, so the next one is separated by a comma.
			    includeLeadingComma = true;
		    }
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
	    {
		    // Only the exact bare name resolves to this property; a path with a slash or any other
		    // name is passed to MeasureGroupDimension.
		    if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "CaseCubeDimensionID")
		    {
			    return typeof(MeasureGroupDataMiningDimension).GetProperty("CaseCubeDimensionID");
		    }

		    return MeasureGroupDimension.GetReflectionInfoFromXmlParsePath(input);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
	    {
		    // Returns an empty list: no parent property is declared for this node type.
		    return new List<PropertyInfo>();
	    }

	    public override bool StructureEquals(object value)
	    {
		    // A null value or one of a different type is never structurally equal.
		    var other = value as MeasureGroupDataMiningDimension;
		    return other != null && StructureEquals(other);
	    }

	    private bool StructureEquals(MeasureGroupDataMiningDimension value)
	    {
		    if (!base.StructureEquals((object)value))
		    {
			    return false;
		    }

		    // The IDs are compared by string value, and two null IDs count as equal.
		    if (CaseCubeDimensionID != value.CaseCubeDimensionID)
		    {
			    return false;
		    }

		    return true;
	    }

	    public static string FriendlyTypeNameStatic
	    {
		    get
		    {
			    return "MeasureGroupDataMiningDimension";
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

	    protected override void ParseChild(XElement child, ParserContext context)
	    {
		    // The element must be named CaseCubeDimensionID in the language's default namespace;
		    // every other child goes to MeasureGroupDimension's parser.
		    if (child.Name == XName.Get("CaseCubeDimensionID", context.LanguageSettings.DefaultXmlNamespace))
		    {
			    // The setter is used so read-only handling and notifications apply; XElement.Value
			    // returns the combined text of the element and its descendants.
			    CaseCubeDimensionID = child.Value;
			    // The node and the property name are attached to the element as annotations, and
			    // the early return keeps the base parser from handling it again.
			    child.AddAnnotation(this);
			    child.AddAnnotation("CaseCubeDimensionID");
			    return;
		    }

		    base.ParseChild(child, context);
	    }

	    public static string CaseCubeDimensionIDDefaultValue
	    {
		    get
		    {
			    return null;
		    }
	    }

	    /// <summary>
	    /// CaseCubeDimensionID defaults to null; other names are resolved by
	    /// MeasureGroupDimension's defaults.
	    /// </summary>
	    public static object GetDefaultValue(string propertyName)
	    {
		    switch (propertyName)
		    {
			    case "CaseCubeDimensionID":
				    return CaseCubeDimensionIDDefaultValue;
		    }

		    return MeasureGroupDimension.GetDefaultValue(propertyName);
	    }

	    public static T GetDefaultValue<T>(string propertyName)
	    {
		    // Casting a null default to a non-nullable value type T throws NullReferenceException.
		    return (T)GetDefaultValue(propertyName);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
	    {
		    // For example, at indentCount 0 with ID "D1" the output is the opening tag,
		    // <CaseCubeDimensionID>D1</CaseCubeDimensionID> one level deeper, then the closing tag
		    // at level 0.
		    string localName = GetSchemaLocalName();
		    builder.Append(indentCount, "<{0}", localName);
		    GetBimlAttributeFragment(builder);
		    if (includeDefaultNamespace)
		    {
			    builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
		    }

		    // A non-null ID always counts as a child, so the self-closing form is used only when
		    // the ID is null and the base class reports no children either.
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
		    // MeasureGroupDimension's child elements are written first and the ID element last,
		    // with its text escaped by EscapeXmlText.
		    bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
		    hasChildren = true;
		    if (CaseCubeDimensionID != null)
		    {
			    builder.AppendLine(indentCount, "<CaseCubeDimensionID>{0}</CaseCubeDimensionID>", UnencodedXml.EscapeXmlText(CaseCubeDimensionID == null ? string.Empty : CaseCubeDimensionID.ToString()));
		    }

		    return hasChildren;
	    }

	    protected override bool HasAnyBimlChildNodes()
	    {
		    // An empty ID still counts as a child and is written as an empty element.
		    return CaseCubeDimensionID != null || base.HasAnyBimlChildNodes();
	    }
    }
}
