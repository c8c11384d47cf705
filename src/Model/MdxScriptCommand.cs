/*
 * Models one command of an MDX script as a tree node that holds a single optional Text string.
 * Text comes in through ParseChild, when a Text child element is read, or through the setter. The
 * setter respects the read-only flag and raises change notifications only when the value really
 * differs. The value goes out through GetPropertyValue, JSON output, duplication and the markup
 * writer, and each of these leaves it out or writes null when Text is null. Duplication runs in
 * two steps: the symbol table first maps this node to a target, then DuplicateInto copies the base
 * state and Text onto it. Copy, merge and incremental XML emission always throw.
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
    public class MdxScriptCommand : AstNode
    {
	    
	    /// <summary>
	    /// Backing store for Text; it starts as null, which matches TextDefaultValue.
	    /// </summary>
	    private	string	_text;

	    /// <summary>
	    /// Becomes true only when an assignment actually changes Text, so assigning null to a null
	    /// Text leaves it false.
	    /// </summary>
	    private	bool	_isTextExplicitlySet;

	    public MdxScriptCommand(IFrameworkItem parentItem)
		    : base(parentItem)
	    {
		    InitializeAstNode();
	    }

	    [AstXNameBinding( "Text", PropertyRole.Default,SchemaType.AttributeOrElement, false)]
	    public	string	Text
	    {
		    get
		    {
			    return this._text;
		    }
		    set
		    {
			    // When the node is read-only the assignment is dropped without error, unless the
			    // global override flag is on.
			    if(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
			    {
				    this._countSetText++;
				    // With the change infrastructure disabled the value is stored without any
				    // events, and the explicit-set flag still flips only on a real change.
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				    {
					    if(_text != value)
				        {
				            this._isTextExplicitlySet =  true;
				        }
                         _text =	value; 
				    }
				    else
				    {
					    // String inequality compares values, so assigning an equal string raises
					    // no events at all.
					    if(_text != value)
					    {
					    	string	oldValue	= _text;
						    _text =	value;

				            this._isTextExplicitlySet =  true;
                            
						    // The old value is captured before the assignment so listeners receive
						    // both values; the field is updated first so handlers already read the
						    // new Text.
						    VulcanOnPropertyChanged("Text", oldValue, this._text);

						    // The singleton notification is sent only when a target is attached,
						    // in addition to the event raised above.
						    if (this.PropertyChangeNotificationTarget != null)
					        {
					            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(
					                this,
					                new PropertyChangedEventArgs("Text"));
					        }
					    }
				    }
			    }
		    }
	    }

	    private	int	_countSetText;

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public	override	object	GetPropertyValue(string propertyName)
	    {
		    // Only "Text" is answered here; every other name is resolved by the base class.
		    switch(propertyName)
		    {
			    case "Text":
				    return	Text;

		    }


		    return	base.GetPropertyValue(propertyName);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying always throws, so cloning must go through Duplicate.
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

	    /// <summary>
	    /// Inside a Commands collection the element is written as "Command"; in any other position
	    /// the base name is used.
	    /// </summary>
	    public override string GetSchemaLocalName()
	    {
		    if(XmlMapping.PropertyName == "Commands")
		    {
			    return "Command";
		    }
		    return base.GetSchemaLocalName();
	    }

	    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
	    {
		    // Returns a new list on each call that holds only this node's own scope boundary.
		    return new List<IScopeBoundary> { ScopeBoundary };
	    }

	    /// <summary>
	    /// Every Duplicate overload funnels into the four-argument form, defaulting the parent to
	    /// ParentItem and starting a fresh mapping.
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
		    // The indexer lookups that follow need this call to have added an entry for this node;
		    // without one the dictionary throws KeyNotFoundException.
		    SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
		    DuplicateInto(duplicateMapping[this], duplicateMapping);
		    return duplicateMapping[this];
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
	    {
		    // Base state is copied first; a null target or a target of another type then throws
		    // ArgumentException after that base copy has already run.
		    base.DuplicateInto(targetItem, duplicateMapping);
		    if (targetItem == null || !typeof(MdxScriptCommand).IsAssignableFrom(targetItem.GetType()))
		    {
			    throw new ArgumentException("Provided target node is not of the correct type.");
		    }

		    ((MdxScriptCommand)targetItem).Text = Text;
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
	    {
		    // The husk carries only the parent and the XML mapping names, so an element written as
		    // "Command" keeps that name; Text is filled in later by DuplicateInto.
		    var husk = new MdxScriptCommand(parentItem);
		    husk.XmlMapping.PropertyName = XmlMapping.PropertyName;
		    husk.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
		    return husk;
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
	    {
		    base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
		    // Text is written when it is set, or as a JSON null when includeNullValues is true;
		    // for example Text "SCOPE" with camelCaseNames and a pending comma gives ,"text":
		    // "SCOPE", and a null Text without camel case or a comma gives "Text": null.
		    if (Text != null | includeNullValues)
		    {
			    builder.AppendFormat(
				    "{0}\"{1}\": {2}",
				    includeLeadingComma ? "," : string.Empty,
				    camelCaseNames ? "text" : "Text",
				    Text == null ? "null" : "\"" + JsonExtensions.JsonEscape(Text.ToString()) + "\"");
			    // Later properties now know they must be preceded by a comma.
			    includeLeadingComma = true;
		    }
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
	    {
		    // Only the bare name "Text" resolves here; any input that contains a slash goes to the
		    // base lookup.
		    if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "Text")
		    {
			    return typeof(MdxScriptCommand).GetProperty("Text");
		    }

		    return AstNode.GetReflectionInfoFromXmlParsePath(input);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
	    {
		    // The only property that can contain this node is MdxScript.Commands.
		    return new List<PropertyInfo> { typeof(MdxScript).GetProperty("Commands") };
	    }

	    public override bool StructureEquals(object value)
	    {
		    // A null value or one of another type compares as unequal.
		    var other = value as MdxScriptCommand;
		    return other != null && StructureEquals(other);
	    }

	    private bool StructureEquals(MdxScriptCommand value)
	    {
		    if (!base.StructureEquals((object)value))
		    {
			    return false;
		    }

		    // String comparison by value, where two null Texts count as equal.
		    if (Text != value.Text)
		    {
			    return false;
		    }

		    return true;
	    }

	    public static string FriendlyTypeNameStatic
	    {
		    get
		    {
			    return "MdxScriptCommand";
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
		    // Only a Text element in the language's default namespace is taken here; any other
		    // child goes to the base parser.
		    if (child.Name == XName.Get("Text", context.LanguageSettings.DefaultXmlNamespace))
		    {
			    // Assigning through the setter applies the read-only rule and notifications;
			    // XElement.Value joins the text of all descendant nodes.
			    Text = child.Value;
			    // The annotations link the element back to this node and to the property name;
			    // returning here keeps the base parser from seeing the element.
			    child.AddAnnotation(this);
			    child.AddAnnotation("Text");
			    return;
		    }

		    base.ParseChild(child, context);
	    }

	    public static string TextDefaultValue
	    {
		    get
		    {
			    return null;
		    }
	    }

	    /// <summary>
	    /// Text defaults to null; other names are looked up through AstNode's defaults.
	    /// </summary>
	    public static object GetDefaultValue(string propertyName)
	    {
		    switch (propertyName)
		    {
			    case "Text":
				    return TextDefaultValue;
		    }

		    return AstNode.GetDefaultValue(propertyName);
	    }

	    public static T GetDefaultValue<T>(string propertyName)
	    {
		    // A null default cast to a non-nullable value type T throws NullReferenceException on
		    // unboxing.
		    return (T)GetDefaultValue(propertyName);
	    }

	    [EditorBrowsable(EditorBrowsableState.Advanced)]
	    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
	    {
		    // For example, with indentCount 1 inside Commands and Text "X" the output is <Command>
		    // at level 1, <Text>X</Text> at level 2 and </Command> at level 1.
		    string localName = GetSchemaLocalName();
		    builder.Append(indentCount, "<{0}", localName);
		    GetBimlAttributeFragment(builder);
		    if (includeDefaultNamespace)
		    {
			    builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
		    }

		    // Whenever Text is non-null a child exists, so the self-closing form appears only when
		    // Text is null and the base class reports no children.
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
		    // Base children are written before the Text element, whose content is escaped with
		    // EscapeXmlText.
		    bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
		    hasChildren = true;
		    if (Text != null)
		    {
			    builder.AppendLine(indentCount, "<Text>{0}</Text>", UnencodedXml.EscapeXmlText(Text == null ? string.Empty : Text.ToString()));
		    }

		    return hasChildren;
	    }

	    protected override bool HasAnyBimlChildNodes()
	    {
		    // An empty string counts as present, so Text "" produces <Text></Text> rather than a
		    // self-closing tag.
		    return Text != null || base.HasAnyBimlChildNodes();
	    }
    }
}
