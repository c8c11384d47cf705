/*
 * Holds one attribute entry of a perspective dimension in the model: an attribute ID, a default
 * member and a visibility flag that starts as true. Values come in through ParseChild from XML
 * child elements and pass through the guarded setters, which respect the node's read-only state
 * and raise change notifications. They go out through GetJson and GetBimlFragment, which both
 * leave out values equal to their defaults, and through the Duplicate overloads, which copy them
 * into a new node. Copying, merging and incremental XML emission throw NotImplementedException.
 */
namespace Ixvatro.Biml.SsasEmitter.Model;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

public class PerspectiveAttribute : AstNode
{
    private string _attributeID;

    /// <summary>
    /// Becomes true the first time a setter stores a value different from the current one; nothing
    /// in this class sets it back to false.
    /// </summary>
    private bool _isAttributeIDExplicitlySet;

    /// <summary>
    /// Counts every setter call that gets past the read-only guard, including calls that pass the
    /// value already held.
    /// </summary>
    private int _countSetAttributeID;

    private string _defaultMember;

    private bool _isDefaultMemberExplicitlySet;

    private int _countSetDefaultMember;

    private bool _attributeHierarchyVisible;

    private bool _isAttributeHierarchyVisibleExplicitlySet;

    private int _countSetAttributeHierarchyVisible;

    [AstXNameBinding("AttributeID", PropertyRole.Primary, SchemaType.Element, false)]
    public string AttributeID
    {
        get
        {
            return _attributeID;
        }
        set
        {
            // When the node is read-only and the global override is off, the write is dropped
            // silently: the value, the counter and the flag all stay as they were.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !base.IsAstNodeReadOnly)
            {
                _countSetAttributeID++;
                // With the change infrastructure disabled, the value is stored without any event,
                // but the explicitly-set flag still changes only when the value really differs.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_attributeID != value)
                    {
                        _isAttributeIDExplicitlySet = true;
                    }
                    _attributeID = value;
                }
                else if (_attributeID != value)
                {
                    // The old value is kept so the change event can report both the previous and
                    // the new value; assigning an equal value raises no event.
                    string attributeID = _attributeID;
                    _attributeID = value;
                    _isAttributeIDExplicitlySet = true;
                    VulcanOnPropertyChanged("AttributeID", attributeID, _attributeID);
                    // The singleton notification goes out only when a target is attached; the
                    // VulcanOnPropertyChanged call above runs either way.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeID"));
                    }
                }
            }
        }
    }

    [AstXNameBinding("DefaultMember", PropertyRole.Primary, SchemaType.Element, false)]
    public string DefaultMember
    {
        get
        {
            return _defaultMember;
        }
        set
        {
            // Follows the same guard, counter and notification steps as AttributeID, with ordinal
            // string comparison deciding whether the value changed.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !base.IsAstNodeReadOnly)
            {
                _countSetDefaultMember++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_defaultMember != value)
                    {
                        _isDefaultMemberExplicitlySet = true;
                    }
                    _defaultMember = value;
                }
                else if (_defaultMember != value)
                {
                    string defaultMember = _defaultMember;
                    _defaultMember = value;
                    _isDefaultMemberExplicitlySet = true;
                    VulcanOnPropertyChanged("DefaultMember", defaultMember, _defaultMember);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DefaultMember"));
                    }
                }
            }
        }
    }

    [AstXNameBinding("AttributeHierarchyVisible", PropertyRole.Primary, SchemaType.Element, false)]
    public bool AttributeHierarchyVisible
    {
        get
        {
            return _attributeHierarchyVisible;
        }
        set
        {
            // Follows the same guard, counter and notification steps as AttributeID; the change
            // check compares the two booleans directly.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !base.IsAstNodeReadOnly)
            {
                _countSetAttributeHierarchyVisible++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_attributeHierarchyVisible != value)
                    {
                        _isAttributeHierarchyVisibleExplicitlySet = true;
                    }
                    _attributeHierarchyVisible = value;
                }
                else if (_attributeHierarchyVisible != value)
                {
                    bool attributeHierarchyVisible = _attributeHierarchyVisible;
                    _attributeHierarchyVisible = value;
                    _isAttributeHierarchyVisibleExplicitlySet = true;
                    VulcanOnPropertyChanged("AttributeHierarchyVisible", attributeHierarchyVisible, _attributeHierarchyVisible);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AttributeHierarchyVisible"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The constructor calls InitializeAstNode so that visibility starts as true before any parsing
    /// or copying happens.
    /// </summary>
    public PerspectiveAttribute(IFrameworkItem parentItem)
        : base(parentItem)
    {
        InitializeAstNode();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        // Names are matched with case-sensitive ordinal comparison, so a name in different casing
        // falls through to the base lookup; the boolean is returned boxed.
        if (propertyName == "AttributeID")
        {
            return AttributeID;
        }
        if (propertyName == "DefaultMember")
        {
            return DefaultMember;
        }
        if (propertyName == "AttributeHierarchyVisible")
        {
            return AttributeHierarchyVisible;
        }
        return base.GetPropertyValue(propertyName);
    }

    /// <summary>
    /// Copy, merge and the two incremental emission methods all throw at once; the Duplicate
    /// overloads below are the way to copy this node.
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

    /// <summary>
    /// Only visibility needs a start value because its default is true, matching
    /// AttributeHierarchyVisibleDefaultValue; the two strings are left at null.
    /// </summary>
    private void InitializeAstNode()
    {
        _attributeHierarchyVisible = true;
    }

    public override string GetSchemaLocalName()
    {
        // Under the Attributes collection the element is written as Attribute; in any other
        // position the base decides the name.
        if (base.XmlMapping.PropertyName == "Attributes")
        {
            return "Attribute";
        }
        return base.GetSchemaLocalName();
    }

    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        // Returns a new one-item list holding the base scope boundary, so binding searches only
        // that scope for this node.
        return new List<IScopeBoundary> { base.ScopeBoundary };
    }

    /// <summary>
    /// Each Duplicate overload funnels into the two-argument version, using this node's own parent
    /// when none is given and a fresh mapping dictionary when none is passed.
    /// </summary>
    public override IFrameworkItem Duplicate()
    {
        return Duplicate(base.ParentItem);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        return Duplicate(base.ParentItem, duplicateMapping);
    }

    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
        return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // The next line reads duplicateMapping[this], so this call has to have added an entry for
        // this node; otherwise the dictionary indexer throws KeyNotFoundException.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // The base part is copied first; a null target or one that is not a PerspectiveAttribute
        // then raises ArgumentException.
        base.DuplicateInto(targetItem, duplicateMapping);
        if (targetItem == null || !typeof(PerspectiveAttribute).IsAssignableFrom(targetItem.GetType()))
        {
            throw new ArgumentException("Provided target node is not of the correct type.");
        }
        PerspectiveAttribute perspectiveAttribute = (PerspectiveAttribute)targetItem;
        // Values go through the target's public setters, so a read-only target keeps its old
        // values unless the override flag is on, and the target raises its own change events.
        perspectiveAttribute.AttributeID = AttributeID;
        perspectiveAttribute.DefaultMember = DefaultMember;
        perspectiveAttribute.AttributeHierarchyVisible = AttributeHierarchyVisible;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        // Creates an empty node with the same mapping property and element name as this one; no
        // property values are copied, so visibility is true and the strings are null.
        return new PerspectiveAttribute(parentItem)
        {
            XmlMapping = 
            {
                PropertyName = base.XmlMapping.PropertyName,
                XmlElementName = base.XmlMapping.XmlElementName
            }
        };
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        // Strings are written when not null, or as a JSON null when includeNullValues is set. For
        // example, with AttributeID "Color", camelCaseNames on and includeLeadingComma false on
        // entry, this appends "attributeID": "Color" and sets the flag so the next field gets a
        // comma.
        if (AttributeID != null || includeNullValues)
        {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeID" : "AttributeID", AttributeID == null ? "null" : "\"" + AttributeID.JsonEscape() + "\"");
            includeLeadingComma = true;
        }
        if (DefaultMember != null || includeNullValues)
        {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "defaultMember" : "DefaultMember", DefaultMember == null ? "null" : "\"" + DefaultMember.JsonEscape() + "\"");
            includeLeadingComma = true;
        }
        // Visibility is written only when it is false, or when includeDefaultValues asks for
        // defaults; bool.ToString gives "False", lowered here to the JSON literal false.
        if (!AttributeHierarchyVisible || includeDefaultValues)
        {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attributeHierarchyVisible" : "AttributeHierarchyVisible", AttributeHierarchyVisible.ToString().ToLowerInvariant());
            includeLeadingComma = true;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        // Any input containing a slash is passed straight to the base lookup; the input must not
        // be null, because IndexOf is called on it.
        if (input.IndexOf("/", StringComparison.Ordinal) < 0)
        {
            if (input == "AttributeID")
            {
                return typeof(PerspectiveAttribute).GetProperty("AttributeID");
            }
            if (input == "DefaultMember")
            {
                return typeof(PerspectiveAttribute).GetProperty("DefaultMember");
            }
            if (input == "AttributeHierarchyVisible")
            {
                return typeof(PerspectiveAttribute).GetProperty("AttributeHierarchyVisible");
            }
        }
        return AstNode.GetReflectionInfoFromXmlParsePath(input);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        // The only parent property listed is the Attributes collection of PerspectiveDimension.
        return new List<PropertyInfo>
        {
            typeof(PerspectiveDimension).GetProperty("Attributes")
        };
    }

    public override bool StructureEquals(object value)
    {
        // Anything that is not a PerspectiveAttribute, null included, compares as not equal.
        PerspectiveAttribute perspectiveAttribute = value as PerspectiveAttribute;
        if (perspectiveAttribute != null)
        {
            return StructureEquals(perspectiveAttribute);
        }
        return false;
    }

    private bool StructureEquals(PerspectiveAttribute value)
    {
        if (!base.StructureEquals(value))
        {
            return false;
        }
        // String fields are compared by value with ordinal comparison, so two nulls match but null
        // and an empty string do not.
        if (AttributeID != value.AttributeID)
        {
            return false;
        }
        if (DefaultMember != value.DefaultMember)
        {
            return false;
        }
        if (AttributeHierarchyVisible != value.AttributeHierarchyVisible)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The type name is a fixed string, so it stays the same for subclasses.
    /// </summary>
    public static string FriendlyTypeNameStatic => "PerspectiveAttribute";

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName => FriendlyTypeNameStatic;

    protected override void ParseChild(XElement child, ParserContext context)
    {
        // Children are matched by local name in the language's default XML namespace; anything
        // else goes to the base parser.
        if (child.Name == XName.Get("AttributeHierarchyVisible", context.LanguageSettings.DefaultXmlNamespace))
        {
            // Text that bool.TryParse rejects, such as "1" or "yes", leaves visibility unchanged,
            // true unless it was set before, and the element is still annotated as handled.
            if (bool.TryParse(child.Value, out var result))
            {
                AttributeHierarchyVisible = result;
            }
            // Each matched element gets this node and the property name as annotations, linking
            // the XML back to the model property it filled.
            child.AddAnnotation(this);
            child.AddAnnotation("AttributeHierarchyVisible");
        }
        else if (child.Name == XName.Get("AttributeID", context.LanguageSettings.DefaultXmlNamespace))
        {
            AttributeID = child.Value;
            child.AddAnnotation(this);
            child.AddAnnotation("AttributeID");
        }
        else if (child.Name == XName.Get("DefaultMember", context.LanguageSettings.DefaultXmlNamespace))
        {
            DefaultMember = child.Value;
            child.AddAnnotation(this);
            child.AddAnnotation("DefaultMember");
        }
        else
        {
            base.ParseChild(child, context);
        }
    }

    /// <summary>
    /// These defaults are the values that GetJson, GetBimlChildFragment and HasAnyBimlChildNodes
    /// treat as nothing to write.
    /// </summary>
    public static string AttributeIDDefaultValue => null;

    public static string DefaultMemberDefaultValue => null;

    public static bool AttributeHierarchyVisibleDefaultValue => true;

    public static object GetDefaultValue(string propertyName)
    {
        if (propertyName == "AttributeID")
        {
            return AttributeIDDefaultValue;
        }
        if (propertyName == "DefaultMember")
        {
            return DefaultMemberDefaultValue;
        }
        if (propertyName == "AttributeHierarchyVisible")
        {
            return AttributeHierarchyVisibleDefaultValue;
        }
        return AstNode.GetDefaultValue(propertyName);
    }

    public static T GetDefaultValue<T>(string propertyName)
    {
        // The boxed default is cast to T, so a mismatched T throws InvalidCastException; for
        // example, GetDefaultValue<bool>("AttributeHierarchyVisible") returns true.
        return (T)GetDefaultValue(propertyName);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        // The opening tag is left unclosed so that attributes and the optional default namespace
        // attribute can be added before deciding between a self-closing tag and a full element.
        string schemaLocalName = GetSchemaLocalName();
        builder.Append(indentCount, "<{0}", schemaLocalName);
        GetBimlAttributeFragment(builder);
        if (includeDefaultNamespace)
        {
            builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
        }
        // When every property is at its default and the base has no children, the element is
        // written as a single self-closing tag.
        if (!HasAnyBimlChildNodes())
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
        bool bimlChildFragment = base.GetBimlChildFragment(builder, indentCount);
        bimlChildFragment = true;
        // Each child element is written only when its value differs from the default, and its text
        // is escaped for XML.
        if (AttributeID != null)
        {
            builder.AppendLine(indentCount, "<AttributeID>{0}</AttributeID>", UnencodedXml.EscapeXmlText((AttributeID == null) ? string.Empty : AttributeID.ToString()));
        }
        if (DefaultMember != null)
        {
            builder.AppendLine(indentCount, "<DefaultMember>{0}</DefaultMember>", UnencodedXml.EscapeXmlText((DefaultMember == null) ? string.Empty : DefaultMember.ToString()));
        }
        // Visibility is written only when false, giving a child element whose text is false; true
        // is never written because it is the default.
        if (!AttributeHierarchyVisible)
        {
            builder.AppendLine(indentCount, "<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", AttributeHierarchyVisible.ToString().ToLowerInvariant());
        }
        return bimlChildFragment;
    }

    protected override bool HasAnyBimlChildNodes()
    {
        // Returns true as soon as any of the three properties differs from its default, so
        // GetBimlFragment writes the full element; otherwise the base decides.
        if (AttributeID == null && DefaultMember == null && AttributeHierarchyVisible)
        {
            return base.HasAnyBimlChildNodes();
        }
        return true;
    }
}
