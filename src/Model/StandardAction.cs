namespace Ixvatro.Biml.SsasEmitter.Model
{
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Flow.FlowFramework.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using Ixvatro.Utility.ComponentModel;

    public class StandardAction : Action
    {

        private string _expression;

        private bool _isExpressionExplicitlySet;

        private int _countSetExpression;

        public StandardAction(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            InitializeAstNode();
        }

        [AstXNameBindingAttribute("Expression", PropertyRole.Normal, SchemaType.Element, false)]
        public string Expression
        {
            get
            {
                return this._expression;
            }
            set
            {
                // When the node is read-only and the override is off, the assignment is silently
                // ignored and the set counter does not move.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (base.IsAstNodeReadOnly == false)))
                {
                    // Counts every permitted assignment, including ones that leave the value
                    // unchanged.
                    this._countSetExpression = (this._countSetExpression + 1);
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The explicit-set flag is raised only by a real change, so assigning the
                        // current value to a fresh node leaves it false.
                        if ((this._expression != value))
                        {
                            this._isExpressionExplicitlySet = true;
                        }
                        this._expression = value;
                        // With the change infrastructure disabled, the value is stored but no
                        // change event or singleton notification is raised.
                        return;
                    }
                    if ((this._expression != value))
                    {
                        string oldValue = this._expression;
                        this._expression = value;
                        this._isExpressionExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Expression", oldValue, this._expression);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Expression"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds and returns the property value with the specified name. The supported property types for
        /// this method are either: element nodes, the expression property, or the default common node
        /// property.
        /// </summary>
        /// <returns>
        /// The <see cref="System.Object"/> requested by propertyName.
        /// </returns>
        /// <param name="propertyName">Name of the node property object.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if ((propertyName == "Expression"))
            {
                return this.Expression;
            }
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Shallowly copies the contents of an existing AST node object into this object. This method has
        /// been explicitly overriden on the node to indicate it is not supported by the parent language.
        /// </summary>
        /// <param name="frameworkItem">A AST node to copy.</param>
        /// <param name="unboundReferences">Information necessary to properly copy all unbound references if they exist.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Deeply merges the contents of an existing AST node object into this object. This method has 
        /// been explicitly overriden on the node to indicate it is not supported by the parent language.
        /// </summary>
        /// <param name="frameworkItem">A AST node to merge.</param>
        /// <param name="unboundReferences">Information necessary to properly merge all unbound references if they exist.</param>
        /// <param name="mergeBoundXObjects">Indicates if currently bound x objects should also be merged or ignored.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }

        private void InitializeAstNode()
        {
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        /// <summary>
        /// Constructs a deep duplicate of this object with the current parent
        /// </summary>
        /// <returns>
        /// A duplicated framework item.
        /// </returns>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Constructs a deep duplicate of this object with any duplicates that have already been created.
        /// </summary>
        /// <param name="duplicateMapping">A dictionary of framework items and their already made duplicates.</param>
        /// <returns>
        /// A duplicated framework item.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Constructs a deep duplicate of this object, specifying a parent.
        /// </summary>
        /// <param name="parentItem">The parent of this item.</param>
        /// <returns>
        /// A duplicated framework item.
        /// </returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping means no duplicates are shared with any earlier duplication.
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Constructs a deep duplicate of this object with a given parent, testing first with a dictionary of already made duplicates.
        /// </summary>
        /// <param name="parentItem">The parent of this item.</param>
        /// <param name="duplicateMapping">A dictionary of framework items and their already made duplicates.</param>
        /// <returns>
        /// A duplicated framework item.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call must leave an entry for this node in the mapping; otherwise the indexer
            // below throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check, so the base part of the target is written
            // even when the check then throws.
            base.DuplicateInto(targetItem, duplicateMapping);
            // The target may be a StandardAction or any subclass; null or any other type raises
            // ArgumentException.
            if (((targetItem == null) 
                        || (typeof(StandardAction).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((StandardAction)(targetItem)).Expression = this.Expression;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk keeps only the XML mapping names; Expression is left unset, and DuplicateInto
            // fills it in later.
            return new StandardAction(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Both operands are plain bools, so the non-short-circuit "|" gives the same result as
            // "||" here.
            if (((this.Expression != null) 
                        | includeNullValues))
            {
                // For example, a null Expression with includeNullValues and camelCaseNames writes
                // ,"expression": null when a comma is pending.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "expression" : "Expression"), ((this.Expression == null) ? "null" : ("\"" + (this.Expression.ToString().JsonEscape() + "\""))));
                // Any property written after this one gets a leading comma.
                includeLeadingComma = true;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only the bare name "Expression" matches; any path containing "/" goes to Action. A
            // null input throws from IndexOf.
            if (((input.IndexOf("/", StringComparison.Ordinal) 
                        < 0) 
                        && (input == "Expression")))
            {
                return typeof(StandardAction).GetProperty("Expression");
            }
            return Action.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            StandardAction target = (value as StandardAction);
            return ((target != null) 
                        && this.StructureEquals(target));
        }

        private bool StructureEquals(StandardAction value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // String inequality compares by ordinal value, so two null Expressions count as equal.
            if ((this.Expression != value.Expression))
            {
                return false;
            }
            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "StandardAction";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return StandardAction.FriendlyTypeNameStatic;
            }
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // The element is matched only in the language's default XML namespace; the same local
            // name in another namespace goes to the base parser.
            if ((child.Name == XName.Get("Expression", context.LanguageSettings.DefaultXmlNamespace)))
            {
                // Goes through the property setter, so read-only and change-notification rules
                // apply while parsing.
                this.Expression = child.Value;
                // The annotations tie the source element back to this node and to the property it
                // filled.
                child.AddAnnotation(this);
                child.AddAnnotation("Expression");
                return;
            }
            base.ParseChild(child, context);
        }

        public static string ExpressionDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static new object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Expression"))
            {
                return StandardAction.ExpressionDefaultValue;
            }
            return Action.GetDefaultValue(propertyName);
        }

        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The default for Expression is null, so T must be a reference type or nullable; a
            // non-nullable value type throws on unboxing.
            return ((T)(StandardAction.GetDefaultValue(propertyName)));
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // The namespace is written only when asked for, so that nested fragments inherit
                // it from their enclosing element.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
            }
            // A node with no child content is written as a self-closing element, for example
            // <StandardAction />.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool haveChildNodesBeenProcessed = base.GetBimlChildFragment(builder, indentCount);
            // This method always returns true, whatever the base call reported.
            haveChildNodesBeenProcessed = true;
            // A null Expression writes no element, while an empty string writes
            // <Expression></Expression>.
            if ((this.Expression != null))
            {
                builder.AppendLine(indentCount, "<Expression>{0}</Expression>", UnencodedXml.EscapeXmlText((this.Expression == null) ? string.Empty : this.Expression.ToString()));
            }
            return haveChildNodesBeenProcessed;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // This check must stay in step with GetBimlChildFragment; otherwise a node that has an
            // Expression would be written as a self-closing tag and its Expression dropped.
            return ((this.Expression != null) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
