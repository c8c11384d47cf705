// Stand-in for the maker's Ixvatro.Flow.FlowFramework: the framework item contracts, parsing, binding, duplication, JSON and validation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Flow.FlowFramework.Model
{
    public enum Severity
    {
        Message,
        Info,
        Recommendation,
        Warning,
        Error,
        Critical,
        Fatal
    }

    /// <summary>A node of a compiled model: it knows its parent, file and children.</summary>
    public interface IFrameworkItem : IVulcanCollectionParent, IXObjectMappingProvider, IGetJsonProvider
    {
        IFrameworkItem ParentItem { get; set; }

        BimlFile BimlFile { get; set; }

        string FriendlyTypeName { get; }

        string ItemLabel { get; }

        int TreeDepth { get; }

        TAstNode FirstThisOrParent<TAstNode>(Type attributeType) where TAstNode : class;

        Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> DefinedAstNodes();

        void ForceNotifyPropertyChanged(string propertyName);

        IFrameworkItem DuplicateHusk(IFrameworkItem parentItem);

        void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping);
    }

    public interface IBindableItem
    {
    }

    public interface IScopeBoundary : IFrameworkItem
    {
        IEnumerable<IReferenceableItem> ImportedScopeChildren { get; }
    }

    public interface IReferenceableItem : INamedItem
    {
        string ScopedName { get; }

        bool DefineSymbol();

        bool Undefine();

        bool Unreference(IFrameworkItem frameworkItem, string propertyName);

        void NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName);

        void NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel);
    }

    public interface INamedItem : IFrameworkItem
    {
        string Name { get; }
    }

    public interface ISymbolTableProvider
    {
        SymbolTable SymbolTable { get; }
    }

    public interface IBuildSettings
    {
    }

    /// <summary>A node that roots a file of its own, with its symbol table, items and build settings.</summary>
    public interface IRootItem : IFrameworkItem, ISymbolTableProvider
    {
        Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> Items { get; }

        IBuildSettings BuildSettings { get; set; }
    }

    public interface IEmittableAstNode
    {
        bool Emit { get; set; }

        BimlFile BimlFile { get; }
    }

    public interface IPropertyChangeNotificationTarget : IVulcanCollectionParent
    {
        void NotifySingletonPropertyChanged(object sender, PropertyChangedEventArgs e);
    }

    public interface IFlowFileChanged
    {
    }

    /// <summary>One reference from a property of a node to a referenceable item.</summary>
    public class FrameworkItemReference : IEquatable<FrameworkItemReference>
    {
        public FrameworkItemReference(IFrameworkItem referencingItem, string propertyName, IReferenceableItem referencedItem)
        {
            ReferencingItem = referencingItem;
            PropertyName = propertyName;
            ReferencedItem = referencedItem;
        }

        public IFrameworkItem ReferencingItem { get; }

        public string PropertyName { get; }

        public IReferenceableItem ReferencedItem { get; private set; }

        public void RedirectReference(IReferenceableItem newItem)
        {
            ReferencedItem = newItem;
        }

        public bool Equals(FrameworkItemReference other)
        {
            return other != null && other.ReferencingItem == ReferencingItem && other.PropertyName == PropertyName && other.ReferencedItem == ReferencedItem;
        }

        public override bool Equals(object obj) => Equals(obj as FrameworkItemReference);

        public override int GetHashCode() => HashCode.Combine(ReferencingItem, PropertyName, ReferencedItem);
    }
}

namespace Ixvatro.Flow.FlowFramework.Files
{
    public enum XmlIRDocumentType
    {
        Normal,
        NormalWithoutAnnotations,
        ChangesOnly,
        ObjectSerialization
    }

    /// <summary>The Biml file a node was read from.</summary>
    public class BimlFile : IFlowFile, Ixvatro.Flow.FlowFramework.Model.IFlowFileChanged
    {
        public string FilePath { get; set; }

        public XmlIRDocumentType EmitType { get; set; }

        public bool SupportIncrementalXmlEmission { get; set; }

        public bool IsInMemoryOnly { get; set; } = true;

        public bool IsParseable { get; set; } = true;

        public bool IsParsePending { get; set; }

        public bool HasTemplate { get; set; }
    }
}

namespace Ixvatro.Flow.FlowFramework.Markup
{
    public enum PropertyRole
    {
        Attribute,
        Bindable,
        Child,
        ChildCollection,
        ChildObject,
        Collection,
        ContainsChildren,
        Content,
        Data,
        Default,
        DefaultValue,
        DirectAttribute,
        Element,
        General,
        Input,
        Item,
        Major,
        Name,
        NoRole,
        None,
        Normal,
        PartialContent,
        Primary,
        Property,
        Reference,
        Regular,
        Signifier,
        SingleChild,
        Singleton,
        Specified,
        Unknown,
        Value,
        XmlElement,
        XmlElementElement
    }

    public enum SchemaType
    {
        AlwaysStringValueType,
        Analysis,
        AnonymousDefinition,
        Attribute,
        AttributeAndElement,
        AttributeOrElement,
        Biml,
        BimlNamespace,
        ClrNamespace,
        Complex,
        Default,
        Direct,
        El,
        Element,
        ElementOrSimpleAttribute,
        Generic,
        ItemCollection,
        ItemProperty,
        List,
        Md,
        Namespace,
        Node,
        None,
        Optional,
        Qualified,
        Raw,
        Reference,
        Resolver,
        Schema,
        Self,
        SirNS,
        SsasCore,
        String,
        StringScalar,
        System,
        Text,
        Unspecified,
        UpToOne,
        XMLSchemaInstance,
        XSD,
        Xml,
        XmlAttribute,
        Xs,
        Xs_string,
        System_ComponentModel_32_BindingBase,
        Xsd,
        XsdNameField
    }

    /// <summary>Binds a property to its XML name.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class AstXNameBindingAttribute : Attribute
    {
        public AstXNameBindingAttribute(string xParsePath, PropertyRole role = PropertyRole.Default, SchemaType primaryTargetSchemaType = SchemaType.Default, bool zeroOrOne = false)
        {
            XParsePath = xParsePath;
            Role = role;
            Type = primaryTargetSchemaType;
        }

        public string XParsePath { get; }

        public PropertyRole Role { get; set; }

        public SchemaType Type { get; set; }

        public bool IsRequired { get; set; }

        public bool IsCollection { get; set; }
    }

    /// <summary>Converts an enum value to the text its EnumFriendlyValue attribute gives.</summary>
    public class EnumFriendlyValueConverter<TEnum> : TypeConverter where TEnum : struct, Enum
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return destinationType == typeof(string) && value is TEnum item ? FriendlyValue(item) : base.ConvertTo(context, culture, value, destinationType);
        }

        private static string FriendlyValue(TEnum item)
        {
            var field = typeof(TEnum).GetField(item.ToString());
            var attribute = field == null ? null : (EnumFriendlyValueAttribute)Attribute.GetCustomAttribute(field, typeof(EnumFriendlyValueAttribute));
            return attribute == null ? item.ToString() : attribute.Value;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AstDoNotEmitXmlSchemaTypeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AstUndoIneligiblePropertyAttribute : Attribute
    {
    }

    /// <summary>The text an enum value is written as.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumFriendlyValueAttribute : Attribute
    {
        public EnumFriendlyValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}

namespace Ixvatro.Flow.FlowFramework.EventManager
{
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.EventListener;

    // Registry of the listeners that named nodes attach to scoped name changes.
    public static class ScopedNameChangedEventManager
    {
        private static readonly List<WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs>> Listeners = new List<WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs>>();

        public static void AddListener(IReferenceableItem source, WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs> listener) => Listeners.Add(listener);

        public static void RemoveListener(IReferenceableItem source, WeakEventListener<IReferenceableItem, VulcanPropertyChangedEventArgs> listener) => Listeners.Remove(listener);
    }
}

namespace Ixvatro.Flow.FlowFramework.Engine.Actions
{
    public class AstEnginePropertyAction
    {
    }
}

namespace Ixvatro.Flow.FlowFramework.Engine.Binding
{
    using Ixvatro.Flow.FlowFramework.Model;

    public class UnboundReferences : List<IFrameworkItem>
    {
        public void ResolveAll(SymbolTable symbolTable)
        {
            RemoveAll(item => item is IReferenceableItem referenceable && symbolTable.Contains(referenceable));
        }
    }

    public class BindingItem
    {
        public string PropertyName { get; set; }

        public bool AddToHeadOfCollectionByDefault { get; set; }

        public string XValue { get; set; }

        public int CollectionIndex { get; set; }

        public bool DisableXObjectRebinding { get; set; }
    }

    /// <summary>The referenceable items defined under a scope, by scoped name.</summary>
    public class SymbolTable
    {
        private readonly List<IReferenceableItem> _items = new List<IReferenceableItem>();

        public SymbolTable(IFrameworkItem owner)
        {
            Owner = owner;
        }

        public IFrameworkItem Owner { get; }

        /// <summary>The first item of the type, in the whole model of the owner, whose name, scoped name or scoped name's tail is the given name.</summary>
        public IReferenceableItem this[Type type, string name]
        {
            get
            {
                IFrameworkItem root = Owner;
                while (root.ParentItem != null)
                {
                    root = root.ParentItem;
                }

                var pending = new Queue<IFrameworkItem>();
                pending.Enqueue(root);
                while (pending.Count > 0)
                {
                    var item = pending.Dequeue();
                    if (type.IsInstanceOfType(item) && item is IReferenceableItem referenceable
                        && (referenceable.Name == name || referenceable.ScopedName == name || (referenceable.ScopedName != null && referenceable.ScopedName.EndsWith("." + name, StringComparison.Ordinal))))
                    {
                        return referenceable;
                    }

                    foreach (var child in item.DefinedAstNodes())
                    {
                        pending.Enqueue(child);
                    }
                }

                return null;
            }
        }

        public void Add(IReferenceableItem item)
        {
            if (!_items.Contains(item))
            {
                _items.Add(item);
            }
        }

        public bool Remove(IReferenceableItem item) => _items.Remove(item);

        public bool Contains(IReferenceableItem item) => _items.Contains(item);

        public void NotifyScopedNameChanged(IReferenceableItem item)
        {
        }

        public void NotifyItemLabelChanged(IReferenceableItem item)
        {
        }

        /// <summary>
        /// Maps the source node and every node it defines to a husk of itself, each husk under the husk of its parent
        /// (the source's husk under the given parent).
        /// </summary>
        public static void GetSourceToDuplicateDefinitionMappings(IFrameworkItem source, IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            if (!duplicateMapping.ContainsKey(source))
            {
                duplicateMapping[source] = source.DuplicateHusk(parentItem);
            }

            var pending = new Queue<IFrameworkItem>(source.DefinedAstNodes());
            while (pending.Count > 0)
            {
                var item = pending.Dequeue();
                if (!duplicateMapping.ContainsKey(item))
                {
                    var parent = item.ParentItem != null && duplicateMapping.TryGetValue(item.ParentItem, out var mapped) ? mapped : item.ParentItem;
                    duplicateMapping[item] = item.DuplicateHusk(parent);
                }

                foreach (var child in item.DefinedAstNodes())
                {
                    pending.Enqueue(child);
                }
            }
        }
    }
}

namespace Ixvatro.Flow.FlowFramework.Engine
{
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.EventListener;

    /// <summary>Registries of the listeners that nodes attach to file and scope events.</summary>
    public static class EventManager
    {
        public static class ParseableChangedEventManager
        {
            private static readonly List<WeakEventListener<IFlowFileChanged, EventArgs>> Listeners = new List<WeakEventListener<IFlowFileChanged, EventArgs>>();

            public static void AddListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Add(listener);

            public static void RemoveListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Remove(listener);
        }

        public static class ParsePendingChangedEventManager
        {
            private static readonly List<WeakEventListener<IFlowFileChanged, EventArgs>> Listeners = new List<WeakEventListener<IFlowFileChanged, EventArgs>>();

            public static void AddListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Add(listener);

            public static void RemoveListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Remove(listener);
        }

        public static class FromTemplateChangedEventManager
        {
            private static readonly List<WeakEventListener<IFlowFileChanged, EventArgs>> Listeners = new List<WeakEventListener<IFlowFileChanged, EventArgs>>();

            public static void AddListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Add(listener);

            public static void RemoveListener(IFlowFileChanged source, WeakEventListener<IFlowFileChanged, EventArgs> listener) => Listeners.Remove(listener);
        }

        public static class ScopeBoundaryChangedEventManager
        {
            private static readonly List<WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>> Listeners = new List<WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>>();

            public static void AddListener(IFrameworkItem source, WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs> listener) => Listeners.Add(listener);

            public static void RemoveListener(IFrameworkItem source, WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs> listener) => Listeners.Remove(listener);
        }
    }

    public class LanguageSettings
    {
        public string DefaultXmlNamespace { get; set; } = "http://schemas.microsoft.com/analysisservices/2003/engine";

        public bool ForceDisableIncrementalChangeTracking { get; set; }
    }

    /// <summary>What a node parses: its element, the node it fills, the file, and the language settings.</summary>
    public class ParserContext
    {
        public ParserContext(XElement xElement, IFrameworkItem frameworkItem, BimlFile bimlFile)
            : this(xElement, frameworkItem, bimlFile, new LanguageSettings(), null)
        {
        }

        private ParserContext(XElement xElement, IFrameworkItem frameworkItem, BimlFile bimlFile, LanguageSettings languageSettings, object contextParameter)
        {
            XElement = xElement;
            FrameworkItem = frameworkItem;
            BimlFile = bimlFile;
            LanguageSettings = languageSettings;
            ContextParameter = contextParameter;
        }

        public XElement XElement { get; }

        public IFrameworkItem FrameworkItem { get; }

        public BimlFile BimlFile { get; }

        public LanguageSettings LanguageSettings { get; }

        public object ContextParameter { get; set; }

        public ParserContext CreateSubContext(XElement xElement, IFrameworkItem frameworkItem)
        {
            return new ParserContext(xElement, frameworkItem, BimlFile, LanguageSettings, ContextParameter);
        }
    }

    public static class JsonEmitter
    {
        /// <summary>Writes each node of a list as a JSON object, comma separated, one a line.</summary>
        public static void ProcessJsonPropertyList(StringBuilder builder, bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections, IEnumerable items)
        {
            bool first = true;
            foreach (object item in items)
            {
                builder.Append(first ? "{" : ",{");
                first = false;
                bool leadingComma = false;
                ((IGetJsonProvider)item).GetJson(builder, ref leadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine("}");
            }
        }
    }
}

namespace Ixvatro.Flow.FlowFramework.Model
{
    public interface IGetJsonProvider
    {
        void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections);
    }
}

namespace Ixvatro.Flow.FlowFramework.Validation
{
    using Ixvatro.Flow.FlowFramework.Model;

    public interface IValidationInfo
    {
    }

    public enum ValidationCode
    {
        RequiredPropertyNotSupplied,
        UnexpectedException,
        MetaschemaNotMet,
        AstPropertyRequired = RequiredPropertyNotSupplied,
        ItemRequired = RequiredPropertyNotSupplied,
        MissingRequired = RequiredPropertyNotSupplied,
        MissingRequiredProperty = RequiredPropertyNotSupplied,
        PropertyMandatory = RequiredPropertyNotSupplied,
        REQUIRED = RequiredPropertyNotSupplied,
        Required = RequiredPropertyNotSupplied,
        RequiredPropertyMissing = RequiredPropertyNotSupplied,
        RequiredPropertyNotSet = RequiredPropertyNotSupplied,
        RequiredPropertyNotSuppliedError = RequiredPropertyNotSupplied,
        SsisPropertyRequired = RequiredPropertyNotSupplied,
        REQUIRED_PROPERTY_NOT_SUPPLIED = RequiredPropertyNotSupplied
    }

    /// <summary>One compiler message.</summary>
    public class ValidationMessage
    {
        public Severity Severity { get; set; }

        public string Source { get; set; }

        public IFrameworkItem Item { get; set; }

        public string PropertyName { get; set; }

        public ValidationCode? Code { get; set; }

        public string Message { get; set; }

        public string Recommendation { get; set; }

        public override string ToString() => Severity + ": " + Message;
    }

    /// <summary>Keeps every message the compiler reports, with its severity.</summary>
    public class ValidationReporter
    {
        public List<ValidationMessage> Messages { get; } = new List<ValidationMessage>();

        public bool HasFatalErrors => Messages.Any(m => m.Severity == Severity.Fatal);

        public bool HasErrors => Messages.Any(m => m.Severity >= Severity.Error);

        public void Report(IFrameworkItem @this, string propertyName, Severity severity, ValidationCode code, string message, string recommendation)
        {
            Add(new ValidationMessage { Item = @this, PropertyName = propertyName, Severity = severity, Code = code, Message = message, Recommendation = recommendation });
        }

        public void Report(IFrameworkItem item, Severity severity, ValidationCode code, string message, string recommendation)
        {
            Report(item, null, severity, code, message, recommendation);
        }

        public void Report(IFrameworkItem item, Severity severity, string format, params object[] args)
        {
            Add(new ValidationMessage { Item = item, Severity = severity, Message = Format(format, args) });
        }

        public void Report(Severity severity, string format, params object[] args)
        {
            Report((IFrameworkItem)null, severity, format, args);
        }

        public void Report(string source, Severity severity, string format, params object[] args)
        {
            Report(source, null, severity, format, args);
        }

        public void Report(string source, IFrameworkItem item, Severity severity, string format, params object[] args)
        {
            Add(new ValidationMessage { Source = source, Item = item, Severity = severity, Message = Format(format, args) });
        }

        private void Add(ValidationMessage message)
        {
            Messages.Add(message);
            Console.Error.WriteLine(message);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
        }
    }
}
