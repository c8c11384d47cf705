/*
 * Holds one hierarchy entry of a perspective dimension, carrying only a hierarchy ID that starts
 * as null. The ID is filled by ParseChild from an XML child element and goes through a setter that
 * respects the read-only state and raises change notifications. It is written out by GetJson and
 * GetBimlFragment, both of which leave it out while it is null, and it is copied by the Duplicate
 * overloads. Copying, merging and incremental XML emission throw NotImplementedException.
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

public class PerspectiveHierarchy : AstNode
{
    private string _hierarchyID;

    /// <summary>
    /// Becomes true the first time the setter stores a different value; nothing in this class sets
    /// it back to false.
    /// </summary>
    private bool _isHierarchyIDExplicitlySet;

    /// <summary>
    /// Counts every setter call that gets past the read-only guard, even one that passes the value
    /// already held.
    /// </summary>
    private int _countSetHierarchyID;

    [AstXNameBinding("HierarchyID", PropertyRole.Primary, SchemaType.Element, false)]
    public string HierarchyID
    {
        get
        {
            return _hierarchyID;
        }
        set
        {
            // A read-only node ignores the write silently unless the global override is on.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !base.IsAstNodeReadOnly)
            {
                _countSetHierarchyID++;
                // With change events disabled, the value is stored without notification, and the
                // explicitly-set flag still changes only on a real change.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_hierarchyID != value)
                    {
                        _isHierarchyIDExplicitlySet = true;
                    }
                    _hierarchyID = value;
                }
                else if (_hierarchyID != value)
                {
                    // The old value is kept for the change event; an equal value raises no event
                    // and leaves the flag untouched.
                    string hierarchyID = _hierarchyID;
                    _hierarchyID = value;
                    _isHierarchyIDExplicitlySet = true;
                    VulcanOnPropertyChanged("HierarchyID", hierarchyID, _hierarchyID);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("HierarchyID"));
                    }
                }
            }
        }
    }

    public PerspectiveHierarchy(IFrameworkItem parentItem)
        : base(parentItem)
    {
        InitializeAstNode();
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        // Only the exact, case-sensitive name HierarchyID is handled here; every other name goes
        // to the base.
        if (propertyName == "HierarchyID")
        {
            return HierarchyID;
        }
        return base.GetPropertyValue(propertyName);
    }

    /// <summary>
    /// Copy, merge and both incremental emission methods throw at once; use the Duplicate overloads
    /// to copy this node.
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
    /// Left empty because the hierarchy ID's default is null, which the field already holds.
    /// </summary>
    private void InitializeAstNode()
    {
    }

    public override string GetSchemaLocalName()
    {
        // Under the Hierarchies collection the element is written as Hierarchy; elsewhere the base
        // picks the name.
        if (base.XmlMapping.PropertyName == "Hierarchies")
        {
            return "Hierarchy";
        }
        return base.GetSchemaLocalName();
    }

    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        // Binding for this node searches only the base scope boundary.
        return new List<IScopeBoundary> { base.ScopeBoundary };
    }

    /// <summary>
    /// The shorter overloads fill in this node's parent and a fresh mapping dictionary, then call
    /// the two-argument version.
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
        // The next line reads duplicateMapping[this], so this call must have added an entry for
        // this node or the indexer throws KeyNotFoundException.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        // The base part is copied before the type check; a null or wrongly typed target then
        // raises ArgumentException. The ID is set through the public setter, so a read-only target
        // keeps its value unless the override is on.
        base.DuplicateInto(targetItem, duplicateMapping);
        if (targetItem == null || !typeof(PerspectiveHierarchy).IsAssignableFrom(targetItem.GetType()))
        {
            throw new ArgumentException("Provided target node is not of the correct type.");
        }
        ((PerspectiveHierarchy)targetItem).HierarchyID = HierarchyID;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        // Returns an empty node with the same mapping property and element name; the hierarchy ID
        // is not copied and stays null.
        return new PerspectiveHierarchy(parentItem)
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
        // The ID is written when not null, or as a JSON null when includeNullValues is set; with
        // ID "Calendar" and camel case on, this appends "hierarchyID": "Calendar" and sets the
        // comma flag.
        if (HierarchyID != null || includeNullValues)
        {
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchyID" : "HierarchyID", HierarchyID == null ? "null" : "\"" + HierarchyID.JsonEscape() + "\"");
            includeLeadingComma = true;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        // Inputs containing a slash, or any name other than HierarchyID, go to the base lookup;
        // the input must not be null.
        if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "HierarchyID")
        {
            return typeof(PerspectiveHierarchy).GetProperty("HierarchyID");
        }
        return AstNode.GetReflectionInfoFromXmlParsePath(input);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        // The only parent property listed is the Hierarchies collection of PerspectiveDimension.
        return new List<PropertyInfo>
        {
            typeof(PerspectiveDimension).GetProperty("Hierarchies")
        };
    }

    public override bool StructureEquals(object value)
    {
        // Any other type, or null, compares as not equal.
        PerspectiveHierarchy perspectiveHierarchy = value as PerspectiveHierarchy;
        if (perspectiveHierarchy != null)
        {
            return StructureEquals(perspectiveHierarchy);
        }
        return false;
    }

    private bool StructureEquals(PerspectiveHierarchy value)
    {
        if (!base.StructureEquals(value))
        {
            return false;
        }
        // Ordinal value comparison of the IDs, where two nulls count as equal.
        if (HierarchyID != value.HierarchyID)
        {
            return false;
        }
        return true;
    }

    public static string FriendlyTypeNameStatic => "PerspectiveHierarchy";

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName => FriendlyTypeNameStatic;

    protected override void ParseChild(XElement child, ParserContext context)
    {
        // Matches the element by name in the language's default namespace, stores its text
        // unchanged, even if empty, and annotates the element with this node and the property
        // name.
        if (child.Name == XName.Get("HierarchyID", context.LanguageSettings.DefaultXmlNamespace))
        {
            HierarchyID = child.Value;
            child.AddAnnotation(this);
            child.AddAnnotation("HierarchyID");
        }
        else
        {
            base.ParseChild(child, context);
        }
    }

    public static string HierarchyIDDefaultValue => null;

    /// <summary>
    /// Returns null for HierarchyID and lets the base answer for any other name.
    /// </summary>
    public static object GetDefaultValue(string propertyName)
    {
        if (propertyName == "HierarchyID")
        {
            return HierarchyIDDefaultValue;
        }
        return AstNode.GetDefaultValue(propertyName);
    }

    /// <summary>
    /// Casts the boxed default to T; asking for a value type where the default is null throws.
    /// </summary>
    public static T GetDefaultValue<T>(string propertyName)
    {
        return (T)GetDefaultValue(propertyName);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        // The opening tag stays unclosed until it is known whether child elements follow.
        string schemaLocalName = GetSchemaLocalName();
        builder.Append(indentCount, "<{0}", schemaLocalName);
        GetBimlAttributeFragment(builder);
        if (includeDefaultNamespace)
        {
            builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
        }
        // With a null ID and no base children, the element collapses to one self-closing tag.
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
        // The ID element is written only when the ID is set, with its text escaped for XML.
        if (HierarchyID != null)
        {
            builder.AppendLine(indentCount, "<HierarchyID>{0}</HierarchyID>", UnencodedXml.EscapeXmlText((HierarchyID == null) ? string.Empty : HierarchyID.ToString()));
        }
        return bimlChildFragment;
    }

    protected override bool HasAnyBimlChildNodes()
    {
        // A set ID alone is enough to require the full element; otherwise the base decides.
        if (HierarchyID == null)
        {
            return base.HasAnyBimlChildNodes();
        }
        return true;
    }
}
