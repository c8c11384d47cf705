// Stand-in for the maker's Ixvatro.Utility library (property-change base, collections, string builder, XML and JSON escaping).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Ixvatro.Utility.ComponentModel
{
    public class VulcanPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public VulcanPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    public abstract class VulcanNotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>Lets setters write to nodes whose file is read-only.</summary>
        public static bool OverrideReadOnlyFrameworkItems { get; set; }

        /// <summary>Turns every change notification off; setters then only store the value.</summary>
        public static bool DisableAllChangedEventInfrastructure { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool IsAstNodeReadOnly => false;

        protected void VulcanOnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (!DisableAllChangedEventInfrastructure)
            {
                PropertyChanged?.Invoke(this, new VulcanPropertyChangedEventArgs(propertyName, oldValue, newValue));
            }
        }

        protected void VulcanOnCollectionPropertyChanged(string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if (!DisableAllChangedEventInfrastructure)
            {
                PropertyChanged?.Invoke(this, new VulcanPropertyChangedEventArgs(propertyName, e.OldItems, e.NewItems));
            }
        }

        protected void ForceNotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Ixvatro.Utility.Collections
{
    public interface IVulcanCollectionParent
    {
        void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e);
    }

    public interface IScopedNameIndexable
    {
        string ScopedName { get; }
    }

    /// <summary>An observable list that tells its parent node, under its property name, of every change.</summary>
    public class VulcanCollection<T> : ObservableCollection<T>
    {
        public VulcanCollection()
        {
        }

        public VulcanCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public IVulcanCollectionParent ParentItem { get; set; }

        public string PropertyName { get; set; }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                Add(item);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            ParentItem?.NotifyCollectionPropertyChanged(this, PropertyName, e);
        }
    }

    public enum GraphSearchAlgorithm
    {
        BreadthFirst
    }

    /// <summary>Walks a graph breadth first from a root through a child selector.</summary>
    public class GraphEnumerable<TRoot, TNode> : IEnumerable<TNode> where TRoot : TNode
    {
        private readonly TRoot _root;
        private readonly Func<TNode, IEnumerable<TNode>> _children;
        private readonly bool _includeRoot;

        public GraphEnumerable(TRoot root, GraphSearchAlgorithm algorithm, Func<TNode, IEnumerable<TNode>> children, bool includeRoot)
        {
            _root = root;
            _children = children;
            _includeRoot = includeRoot;
        }

        public IEnumerator<TNode> GetEnumerator()
        {
            var pending = new Queue<TNode>();
            pending.Enqueue(_root);
            bool first = true;
            while (pending.Count > 0)
            {
                TNode node = pending.Dequeue();
                if (!first || _includeRoot)
                {
                    yield return node;
                }

                first = false;
                foreach (var child in _children(node) ?? Enumerable.Empty<TNode>())
                {
                    pending.Enqueue(child);
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Ixvatro.Utility.Common
{
    /// <summary>A string builder that formats with the invariant culture and indents by level.</summary>
    public class CulturedStringBuilder
    {
        private const string Indent = "  ";
        private readonly StringBuilder _builder = new StringBuilder();

        public CulturedStringBuilder Append(string value)
        {
            _builder.Append(value);
            return this;
        }

        public CulturedStringBuilder Append(string format, params object[] args)
        {
            _builder.Append(Format(format, args));
            return this;
        }

        public CulturedStringBuilder Append(int indentCount, string format, params object[] args)
        {
            AppendIndent(indentCount);
            return Append(format, args);
        }

        public CulturedStringBuilder AppendFormat(string format, params object[] args)
        {
            return Append(format, args);
        }

        public CulturedStringBuilder AppendLine()
        {
            _builder.AppendLine();
            return this;
        }

        public CulturedStringBuilder AppendLine(string value)
        {
            _builder.AppendLine(value);
            return this;
        }

        public CulturedStringBuilder AppendLine(string format, params object[] args)
        {
            _builder.AppendLine(Format(format, args));
            return this;
        }

        public CulturedStringBuilder AppendLine(int indentCount, string format, params object[] args)
        {
            AppendIndent(indentCount);
            return AppendLine(format, args);
        }

        public override string ToString() => _builder.ToString();

        private void AppendIndent(int indentCount)
        {
            for (int i = 0; i < indentCount; i++)
            {
                _builder.Append(Indent);
            }
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }

    public static class CommonUtility
    {
        /// <summary>Whether the type carries the given attribute.</summary>
        public static bool HasProperty(Type type, Type attributeType)
        {
            return type.GetCustomAttributes(attributeType, true).Length > 0;
        }
    }
}

namespace Ixvatro.Utility.Online
{
    public static class JsonExtensions
    {
        /// <summary>Escapes a string for use inside a JSON string literal.</summary>
        public static string JsonEscape(this string value)
        {
            if (value == null)
            {
                return null;
            }

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            builder.Append(c);
                        }

                        break;
                }
            }

            return builder.ToString();
        }
    }
}

namespace Ixvatro.Utility.Xml
{
    public interface IXObjectMappingProvider
    {
        XmlMapping XmlMapping { get; set; }
    }

    /// <summary>Where a node sits in its XML: the collection property, element name, index and file.</summary>
    public class XmlMapping
    {
        public XmlMapping(IXObjectMappingProvider owner, string xPath, int index)
        {
            XPath = xPath;
            Index = index;
        }

        public string XPath { get; set; }

        public int Index { get; set; }

        public string PropertyName { get; set; }

        public string XmlElementName { get; set; }

        public Ixvatro.Utility.Files.IFlowFile FlowFile { get; set; }
    }

    /// <summary>Escapes text for XML written by hand.</summary>
    public static class UnencodedXml
    {
        public static string EscapeXmlText(this string value)
        {
            return value == null ? null : value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        public static string EscapeXmlAttribute(this string value)
        {
            return value == null ? null : EscapeXmlText(value).Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public static string UnencodedXmlText(this string value) => EscapeXmlText(value);

        public static string UnencodedXmlEscapeText(this string value) => EscapeXmlText(value);

        public static string UnencodedXmlAttribute(this string value) => EscapeXmlAttribute(value);
    }
}

namespace Ixvatro.Utility.Files
{
    public interface IFlowFile
    {
    }
}

namespace Ixvatro.Utility.EventListener
{
    public class WeakEventListener<TSource, TEventArgs> where TEventArgs : EventArgs
    {
        public WeakEventListener(TSource source, EventHandler<TEventArgs> handler)
        {
            Source = source;
            Handler = handler;
        }

        public TSource Source { get; }

        public EventHandler<TEventArgs> Handler { get; }
    }
}

namespace Ixvatro.Utility.Tuples
{
    public class Tuple<T1, T2, T3>
    {
        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }

        public T3 Item3 { get; }
    }
}
