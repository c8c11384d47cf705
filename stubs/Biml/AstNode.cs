// Stand-in for the Biml language model's base nodes (Ixvatro.Languages.Biml): plain nodes that find their children and referrers by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Languages.Biml
{
    public enum AnnotationType
    {
        Tag,
        Description,
        Documentation,
        CodeComment
    }

    public class AstAnnotationNode : AstNode
    {
        public AstAnnotationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AnnotationType AnnotationType { get; set; }

        public string Tag { get; set; }

        public string Text { get; set; }
    }

    /// <summary>A node of the compiled Biml model.</summary>
    public abstract class AstNode : IFrameworkItem
    {
        private BimlFile _bimlFile;

        protected AstNode(IFrameworkItem parentItem)
        {
            ParentItem = parentItem;
            XmlMapping = new XmlMapping(this, null, -1);
        }

        public IFrameworkItem ParentItem { get; set; }

        /// <summary>The file the node was read from; a node made in code takes its parent's.</summary>
        public BimlFile BimlFile
        {
            get => _bimlFile ?? ParentItem?.BimlFile;
            set => _bimlFile = value;
        }

        public XmlMapping XmlMapping { get; set; }

        public List<AstAnnotationNode> Annotations { get; } = new List<AstAnnotationNode>();

        public virtual string FriendlyTypeName => GetType().Name;

        public string ItemLabel => this is INamedItem named ? named.Name : FriendlyTypeName;

        public int TreeDepth => ParentItem == null ? 1 : ParentItem.TreeDepth + 1;

        /// <summary>The nodes elsewhere in the model whose settable properties point at this one.</summary>
        public IEnumerable<FrameworkItemReference> References
        {
            get
            {
                foreach (var node in AllNodes(Root))
                {
                    foreach (var property in node.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        if (property.GetIndexParameters().Length == 0 && property.CanWrite && property.Name != "ParentItem" && typeof(AstNode).IsAssignableFrom(property.PropertyType) && property.GetValue(node) == this)
                        {
                            yield return new FrameworkItemReference(node, property.Name, this as IReferenceableItem);
                        }
                    }
                }
            }
        }

        /// <summary>The referenceable nodes of the whole model, for lookups by type and scoped name.</summary>
        public SymbolTable SymbolTable
        {
            get
            {
                var symbolTable = new SymbolTable(Root);
                foreach (var item in AllNodes(Root).OfType<IReferenceableItem>())
                {
                    symbolTable.Add(item);
                }

                return symbolTable;
            }
        }

        private IFrameworkItem Root
        {
            get
            {
                IFrameworkItem root = this;
                while (root.ParentItem != null)
                {
                    root = root.ParentItem;
                }

                return root;
            }
        }

        /// <summary>Joins the text of the annotations of the given type.</summary>
        public string CombineAnnotations(AnnotationType annotationType, bool addNewLines = true)
        {
            var texts = Annotations.Where(a => a.AnnotationType == annotationType).Select(a => a.Text).ToList();
            return texts.Count == 0 ? null : string.Join(addNewLines ? Environment.NewLine : string.Empty, texts);
        }

        public TAstNode FirstThisOrParent<TAstNode>(Type attributeType) where TAstNode : class
        {
            for (IFrameworkItem item = this; item != null; item = item.ParentItem)
            {
                if (item is TAstNode node && (attributeType == null || item.GetType().GetCustomAttributes(attributeType, true).Length > 0))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>The nearest ancestor of the given type (the node itself is not considered).</summary>
        public TAstNode FirstParent<TAstNode>() where TAstNode : class
        {
            for (var item = ParentItem; item != null; item = item.ParentItem)
            {
                if (item is TAstNode node)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>The child nodes: settable node properties and list properties whose items have this node as parent.</summary>
        public VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var children = new VulcanCollection<IFrameworkItem>();
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.Name == "ParentItem" || property.Name == "References")
                {
                    continue;
                }

                if (typeof(IFrameworkItem).IsAssignableFrom(property.PropertyType) && property.CanWrite)
                {
                    if (property.GetValue(this) is IFrameworkItem child && child.ParentItem == this && !children.Contains(child))
                    {
                        children.Add(child);
                    }
                }
                else if (typeof(IList).IsAssignableFrom(property.PropertyType) && property.GetValue(this) is IList items)
                {
                    foreach (var child in items.OfType<IFrameworkItem>().Where(i => i.ParentItem == this && !children.Contains(i)))
                    {
                        children.Add(child);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Has an empty body in this stub, so no change notification is raised, unlike the
        /// library's nodes, which notify listeners that the named property changed.
        /// NotifyCollectionPropertyChanged below is empty in the same way.
        /// </summary>
        public void ForceNotifyPropertyChanged(string propertyName)
        {
        }

        public void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Throws NotSupportedException in this stub, as does DuplicateInto below, unlike the
        /// library's nodes, which build the copy of the node that these two methods are named for.
        /// </summary>
        public IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            throw new NotSupportedException("Biml language nodes are not duplicated by the SSAS emitter.");
        }

        public void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new NotSupportedException("Biml language nodes are not duplicated by the SSAS emitter.");
        }

        /// <summary>
        /// Throws NotSupportedException in this stub and writes nothing into the builder, unlike
        /// the library's nodes, which append their JSON form to it.
        /// </summary>
        public void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            throw new NotSupportedException("Biml language nodes are not written as JSON by the SSAS emitter.");
        }

        private static IEnumerable<IFrameworkItem> AllNodes(IFrameworkItem root)
        {
            var pending = new Queue<IFrameworkItem>();
            pending.Enqueue(root);
            while (pending.Count > 0)
            {
                var node = pending.Dequeue();
                yield return node;
                foreach (var child in node.DefinedAstNodes())
                {
                    pending.Enqueue(child);
                }
            }
        }
    }

    /// <summary>A node with a name.</summary>
    public abstract class AstNamedNode : AstNode, INamedItem, IReferenceableItem
    {
        protected AstNamedNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Name { get; set; }

        public string ScopedName => ParentItem is AstNamedNode parent && parent.ScopedName != null ? parent.ScopedName + "." + Name : Name;

        public override string ToString() => Name;

        bool IReferenceableItem.DefineSymbol() => false;

        bool IReferenceableItem.Undefine() => false;

        bool IReferenceableItem.Unreference(IFrameworkItem frameworkItem, string propertyName) => false;

        void IReferenceableItem.NotifyScopeBoundaryScopedNameChanged(string oldScopedName, string newScopedName)
        {
        }

        void IReferenceableItem.NotifyScopeBoundaryItemLabelChanged(string oldItemLabel, string newItemLabel)
        {
        }
    }
}
