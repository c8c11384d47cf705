/*
 * Holds a tree node with two optional strings, ReportServer and Path, and two ordered child lists
 * of ReportActionParameter, and moves them between XML elements, JSON text and copies of the node.
 * ParseChild fills the node from XML children through the same property setters and collections
 * that raise change notifications. GetBimlFragment and GetJson write the node back out, and each
 * lets the base class write inherited members first. Duplicate first builds a source-to-copy
 * mapping for the whole subtree, and DuplicateInto then fills each copy from it. Lookups by
 * property name, default values and XML parse paths fall back to Action for any name not handled
 * here.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// The four property names ReportServer, Path, ReportParameters and ReportFormatParameters are
    /// matched as literal strings in several members below, including GetPropertyValue,
    /// NotifyCollectionPropertyChanged, the collection handlers and InitializeAstNode. Renaming one
    /// without the others breaks that routing.
    /// </summary>
    public class ReportAction : Ixvatro.Biml.SsasEmitter.Model.Action
    {
        public ReportAction (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            // The collections are created here, so every instance starts with two non-null lists,
            // including the empty instances from DuplicateHusk. GetJson, GetBimlChildFragment and
            // HasAnyBimlChildNodes read Count without a null check.
            InitializeAstNode();
        }
        
        private string _reportServer;
        /// <summary>
        /// Set once a different value is assigned and never cleared by the setter. It therefore
        /// records that the property was changed at least once, not that it currently differs from
        /// the default.
        /// </summary>
        private bool _isReportServerExplicitlySet;
        /// <summary>
        /// Counts setter calls that get past the read-only check, whether or not the value changed;
        /// assigning the same string twice adds two.
        /// </summary>
        private int _countSetReportServer = 0;
        private string _path;
        private bool _isPathExplicitlySet;
        private int _countSetPath = 0;
        /// <summary>
        /// Two separate lists of the same item type; items are told apart by the collection they
        /// sit in and by their XML mapping property name.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter> _reportParameters;
        private Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter> _reportFormatParameters;
        
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("ReportServer", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string ReportServer
        {
            get
            {
                return _reportServer;
            }
            set
            {
                // On a read-only node the assignment is dropped silently unless the global
                // override flag is on, and the set counter is not incremented in that case.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false && IsAstNodeReadOnly)
                    return;
                
                ++_countSetReportServer;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // With notifications globally disabled, the flag is ORed so a no-op assignment
                    // cannot clear it. For example, null to "a" sets it, and "a" to "a" leaves it
                    // true. No change events are raised on this path.
                    _isReportServerExplicitlySet |= _reportServer != value;
                    _reportServer = value;
                    return;
                }
                
                // String != compares by value, so assigning an equal string from another instance
                // raises no event and leaves the explicit flag as it was.
                if (_reportServer != value)
                {
                    var oldValue = _reportServer;
                    _reportServer = value;
                    _isReportServerExplicitlySet = true;

                    // The field is updated before notifying, so listeners that read ReportServer
                    // see the new value, while oldValue carries the previous one.
                    this.VulcanOnPropertyChanged("ReportServer", oldValue, _reportServer);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ReportServer"));
                    }
                }
            }
        }
        
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Path", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                // Same guard, counting and notification sequence as ReportServer, keyed by the
                // name Path.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false && IsAstNodeReadOnly)
                    return;
                
                ++_countSetPath;
                
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    _isPathExplicitlySet |= _path != value;
                    _path = value;
                    return;
                }
                
                if (_path != value)
                {
                    var oldValue = _path;
                    _path = value;
                    _isPathExplicitlySet = true;

                    this.VulcanOnPropertyChanged("Path", oldValue, _path);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Path"));
                    }
                }
            }
        }
        
        /// <summary>
        /// Read-only reference: callers change the list through its members rather than replacing
        /// it. This keeps the parent link and property name set in InitializeAstNode in place.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("ReportParameter", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter> ReportParameters
        {
            get
            {
                return _reportParameters;
            }
        }
        
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("ReportFormatParameter", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter> ReportFormatParameters
        {
            get
            {
                return _reportFormatParameters;
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Only exact, case-sensitive names are matched here. Anything else, including item
            // element names such as ReportParameter, goes to the base lookup.
            if (propertyName == "ReportServer")
            {
                return ReportServer;
            }
            
            if (propertyName == "Path")
            {
                return Path;
            }
            
            if (propertyName == "ReportParameters")
            {
                return ReportParameters;
            }
            
            if (propertyName == "ReportFormatParameters")
            {
                return ReportFormatParameters;
            }
            
            return base.GetPropertyValue(propertyName);
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Both checks run independently and the base is always called afterwards. The base
            // therefore sees each collection change only after this class has updated the items'
            // mapping names.
            if (propertyName == "ReportParameters")
            {
                _reportParameters_CollectionChanged(sender, e);
            }
            
            if (propertyName == "ReportFormatParameters")
            {
                _reportFormatParameters_CollectionChanged(sender, e);
            }
            
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// On Add and Replace, each new item is stamped with this collection's property name. For
        /// Remove, Move and Reset the items are left untouched, and the event is forwarded in every
        /// case.
        /// </summary>
        private void _reportParameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Specify the XML mapping name for each added item to ensure
            // it matches the collection name and will be emitted properly
            if ((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace))
            {
                foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "ReportParameters";
                }
            }
            
            // The local notification is raised first, then the optional external target is told;
            // with no target attached, only the local notification happens.
            VulcanOnCollectionPropertyChanged("ReportParameters", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "ReportParameters", e);
            }
        }
        
        /// <summary>
        /// Mirrors the ReportParameters handler, stamping and forwarding under the name
        /// ReportFormatParameters.
        /// </summary>
        private void _reportFormatParameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Specify the XML mapping name for each added item to ensure
            // it matches the collection name and will be emitted properly
            if ((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace))
            {
                foreach (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "ReportFormatParameters";
                }
            }
            
            VulcanOnCollectionPropertyChanged("ReportFormatParameters", e);
            
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "ReportFormatParameters", e);
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Always throws; copies of this node are made only through Duplicate and
            // DuplicateInto.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Always throws; whole-node XML output goes through GetBimlFragment instead.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
        }
        
        private void InitializeAstNode()
        {
            // ParentItem and PropertyName link each list back to this node under the same names
            // the handlers above match on.
            _reportParameters = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter>(){ParentItem = this, PropertyName = "ReportParameters"};
            _reportFormatParameters = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter>(){ParentItem = this, PropertyName = "ReportFormatParameters"};
        }
        
        /// <summary>
        /// Returns the collection of AST nodes that are defined as immediate successors (descendants) of the current item.
        /// </summary>
        public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes()
        {
            // Builds a new list on each call: inherited nodes first, then ReportParameters in
            // order, then ReportFormatParameters. Adding to the returned list does not change this
            // node.
            var nodes = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
            nodes.AddRange(base.DefinedAstNodes());
            if (_reportParameters != null)
            {
                foreach (var item in _reportParameters)
                {
                    nodes.Add(item);
                }
            }
            if (_reportFormatParameters != null)
            {
                foreach (var item in _reportFormatParameters)
                {
                    nodes.Add(item);
                }
            }
            return nodes;
        }
    
        /// <summary>
        /// Returns the immediate scope boundaries of the current item. Such boundary represent points in the AST where names are being created.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a one-element list holding this node's own boundary; boundaries of the child
            // parameters are not included.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { this.ScopeBoundary };
        }
    
        /// <summary>
        /// Creates a copy of the current AST node and its descendants.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Keeps the current parent, so the copy is attached under the same parent as this
            // node.
            return Duplicate(ParentItem);
        }
        
        /// <summary>
        /// Creates a copy of the current AST node and its descendants.
        /// </summary>
        /// <param name="duplicateMapping">A mapping from original AST items to duplicated ones, allow for tracking mappings and reuse across objects.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Create a new mapping and call explicit Duplicate call 
            return Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Afterwards the mapping must hold entries for this node and for every child
            // parameter. The dictionary indexers here and in DuplicateInto throw
            // KeyNotFoundException for any missing key.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            
            // DuplicateInto fills the mapped copy in place, and that same instance is returned.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Inherited members are copied first; a target that is not a ReportAction or a type
            // derived from it then raises ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            
            if (targetItem == null || !typeof(Ixvatro.Biml.SsasEmitter.Model.ReportAction).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            
            var myTargetItem = targetItem as Ixvatro.Biml.SsasEmitter.Model.ReportAction;
            
            // Strings are assigned through the target's setters, so a read-only target ignores
            // them and a writable one raises its usual change notifications.
            myTargetItem.ReportServer = ReportServer;
            
            myTargetItem.Path = Path;
            
            // Each child copy is looked up in the mapping and appended in source order, so
            // positions match the source. It is then filled recursively from its source item.
            foreach (var childSourceItem in ReportParameters)
            {
                var childTargetItem = duplicateMapping[childSourceItem];
                myTargetItem.ReportParameters.Add(childTargetItem as Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter);
                childSourceItem.DuplicateInto(childTargetItem, duplicateMapping);
            }
            
            foreach (var childSourceItem in ReportFormatParameters)
            {
                var childTargetItem = duplicateMapping[childSourceItem];
                myTargetItem.ReportFormatParameters.Add(childTargetItem as Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter);
                childSourceItem.DuplicateInto(childTargetItem, duplicateMapping);
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Only the XML mapping names are carried over. ReportServer, Path and both lists stay
            // as the constructor leaves them, and DuplicateInto is what copies them.
            return new Ixvatro.Biml.SsasEmitter.Model.ReportAction(parentItem)
                   {
                       XmlMapping =
                       {
                           PropertyName = this.XmlMapping.PropertyName,
                           XmlElementName = this.XmlMapping.XmlElementName
                       }
                   };
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is passed by reference through the base and each property here.
            // Whichever property is written first gets no comma, and every later one gets one.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // A null string is skipped unless includeNullValues is set, in which case it is
            // written as a JSON null literal. For example, Path null with includeNullValues false
            // writes nothing and leaves the comma flag unchanged.
            if ((ReportServer != null) || includeNullValues)
            {
                // Use leading comma if previous property was emitted
                // Escape the embedded string using default JSON escaping (http://www.json.org/)
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "reportServer" : "ReportServer", (ReportServer == null) ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ReportServer.ToString()) + "\"");
                includeLeadingComma = true;
            }
            
            if ((Path != null) || includeNullValues)
            {
                // Use leading comma if previous property was emitted
                // Escape the embedded string using default JSON escaping (http://www.json.org/)
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "path" : "Path", (Path == null) ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Path.ToString()) + "\"");
                includeLeadingComma = true;
            }
            
            
            // An empty list is written only when includeEmptyCollections is set, as the key, an
            // opening bracket and a closing bracket on its own line. The comma flag is set before
            // the elements are written.
            if (includeEmptyCollections || ReportParameters.Count > 0)
            {
                // Use leading comma if previous property was emitted
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "reportParameters" : "ReportParameters");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.ReportParameters);
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || ReportFormatParameters.Count > 0)
            {
                // Use leading comma if previous property was emitted
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "reportFormatParameters" : "ReportFormatParameters");
                builder.AppendLine();
                includeLeadingComma = true;
                Ixvatro.Flow.FlowFramework.Engine.JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.ReportFormatParameters);
                builder.AppendLine("]");
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // An ordinal search for the first slash splits the path; a null input throws here
            // because IndexOf is called on it.
            int pathSeperatorIndex = input.IndexOf("/", System.StringComparison.Ordinal);
            // Single-segment input names one of this node's four properties, and its PropertyInfo
            // is returned.
            if (pathSeperatorIndex < 0)
            {
                if (input == "ReportServer")
                {
                    return (typeof(Ixvatro.Biml.SsasEmitter.Model.ReportAction)).GetProperty("ReportServer");
                }
                
                if (input == "Path")
                {
                    return (typeof(Ixvatro.Biml.SsasEmitter.Model.ReportAction)).GetProperty("Path");
                }
                
                if (input == "ReportParameters")
                {
                    return (typeof(Ixvatro.Biml.SsasEmitter.Model.ReportAction)).GetProperty("ReportParameters");
                }
                
                if (input == "ReportFormatParameters")
                {
                    return (typeof(Ixvatro.Biml.SsasEmitter.Model.ReportAction)).GetProperty("ReportFormatParameters");
                }
            }
            else
            {
                // Example: ReportParameters/ReportParameter/Name splits into ReportParameters and
                // ReportParameter/Name, then into ReportParameter and Name, and Name is resolved
                // by ReportActionParameter. ReportParameters/ReportParameter alone returns the
                // ReportActionParameter type itself.
                string prefix = input.Substring(0, pathSeperatorIndex);
                string suffix = input.Substring(pathSeperatorIndex + 1);
                if (prefix == "ReportParameters")
                {
                    int suffixPathSeparatorIndex = suffix.IndexOf("/", System.StringComparison.Ordinal);
                    if (suffixPathSeparatorIndex < 0)
                    {
                        if (suffix == "ReportParameter")
                        {
                            return typeof(Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter);
                        }
                    }
                    else
                    {
                        prefix = suffix.Substring(0, suffixPathSeparatorIndex);
                        suffix = suffix.Substring(suffixPathSeparatorIndex + 1);
                        if (prefix == "ReportParameter")
                        {
                            return Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter.GetReflectionInfoFromXmlParsePath(suffix);
                        }
                    }
                }
                
                if (prefix == "ReportFormatParameters")
                {
                    int suffixPathSeparatorIndex = suffix.IndexOf("/", System.StringComparison.Ordinal);
                    if (suffixPathSeparatorIndex < 0)
                    {
                        if (suffix == "ReportFormatParameter")
                        {
                            return typeof(Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter);
                        }
                    }
                    else
                    {
                        prefix = suffix.Substring(0, suffixPathSeparatorIndex);
                        suffix = suffix.Substring(suffixPathSeparatorIndex + 1);
                        if (prefix == "ReportFormatParameter")
                        {
                            return Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter.GetReflectionInfoFromXmlParsePath(suffix);
                        }
                    }
                }
            }
            
            // Any input not matched above is resolved by Action, including a wrong item element
            // name under a known collection.
            return Ixvatro.Biml.SsasEmitter.Model.Action.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Retrieves the list of potential parent (collection of collection) references to structure XML emission of an object
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Always an empty list: no collection-of-collection parents are reported for this
            // type.
            var result = new System.Collections.Generic.List<System.Reflection.PropertyInfo>();

            return result;
        }

        public override bool StructureEquals(object value)
        {
            // Anything that is not a ReportAction, including null, compares unequal.
            var castedValue = value as Ixvatro.Biml.SsasEmitter.Model.ReportAction;
            if (castedValue == null)
            {
                return false;
            }
            return this.StructureEquals(castedValue);
        }

        private bool StructureEquals(Ixvatro.Biml.SsasEmitter.Model.ReportAction value)
        {
            if (!base.StructureEquals(value))
            {
           	    return false;
            }

            // String != compares content, so two nodes whose strings are equal but distinct
            // instances still match.
            if (this.ReportServer != value.ReportServer) return false;
            
            if (this.Path != value.Path) return false;
            
            // The lists must have the same length and match position by position, so the same
            // items in a different order count as different.
            if (this.ReportParameters.Count != value.ReportParameters.Count) return false;
            
            for (int i = 0; i < this.ReportParameters.Count; ++i) 
            {
                // Identical references, including two nulls, are accepted without a deep check.
                // Otherwise, a null on this side fails, and a non-null item compares its structure
                // against the other item.
                if (this.ReportParameters[i] != value.ReportParameters[i])
                {
                    if (this.ReportParameters[i] == null || !this.ReportParameters[i].StructureEquals(value.ReportParameters[i]))
                    {
                        return false;
                    }
                }
            }
            
            if (this.ReportFormatParameters.Count != value.ReportFormatParameters.Count) return false;
            
            for (int i = 0; i < this.ReportFormatParameters.Count; ++i) 
            {
                if (this.ReportFormatParameters[i] != value.ReportFormatParameters[i])
                {
                    if (this.ReportFormatParameters[i] == null || !this.ReportFormatParameters[i].StructureEquals(value.ReportFormatParameters[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the friendly type name of the current AST node.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "ReportAction"; } }
        
        /// <summary>
        /// Returns the friendly type name of the current AST node.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        
        /// <summary>
        /// Returns a collection of item references and descendant item references for the direct successors of the current node.
        /// </summary>
        /// <returns>A tuple collection where item1 represents the object, item2 represents its reference type, item3 represents the referenced item.</returns>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects references from inherited successors first, then from every parameter in
            // each list. Each parameter supplies its own references and those of its descendants.
            var containedReferences = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            
            containedReferences.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            
            foreach (var item in this.ReportParameters)
            {
                containedReferences.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var item in this.ReportFormatParameters)
            {
                containedReferences.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            
            return containedReferences;
        }
        
        /// <summary>
        /// Parses a Biml child node of the current node.
        /// </summary>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Element names are compared together with their namespace. A Path element outside the
            // language's default namespace is not matched here and reaches the base parser.
            if (child.Name == System.Xml.Linq.XName.Get("Path", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Value is the element's concatenated text. The two annotations tie the XML
                // element to this node and to the property it filled.
                this.Path = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Path");
            }
            else if (child.Name == System.Xml.Linq.XName.Get("ReportFormatParameters", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Index counts only matching child elements. For children ReportFormatParameter,
                // Other, ReportFormatParameter, the two parameters get indexes 0 and 1, and Other
                // is skipped without error.
                int index = 0;
                foreach (var prop in child.Elements())
                {
                    if (prop.Name == System.Xml.Linq.XName.Get("ReportFormatParameter", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        // Each parameter is created with this node as parent and takes its file,
                        // mapping and change-tracking setting from the parser context before it is
                        // parsed.
                        var obj = new Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter(this);
                        obj.BimlFile = context.BimlFile;
                        obj.XmlMapping.Index = (index++);
                        obj.XmlMapping.PropertyName = "ReportFormatParameters";
                        obj.XmlMapping.FlowFile = context.BimlFile;
                        obj.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        
                        var childContext = context.CreateSubContext(prop, obj);
                        // The parameter is parsed fully through its own sub-context before it is
                        // added, so the list never holds a half-parsed item.
                        obj.ParseInto(childContext);
                        this.ReportFormatParameters.Add(obj);
                    }
                }
            }
            else if (child.Name == System.Xml.Linq.XName.Get("ReportParameters", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Same scheme as ReportFormatParameters, matching ReportParameter elements and
                // tagging them with the name ReportParameters.
                int index = 0;
                foreach (var prop in child.Elements())
                {
                    if (prop.Name == System.Xml.Linq.XName.Get("ReportParameter", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var obj = new Ixvatro.Biml.SsasEmitter.Model.ReportActionParameter(this);
                        obj.BimlFile = context.BimlFile;
                        obj.XmlMapping.Index = (index++);
                        obj.XmlMapping.PropertyName = "ReportParameters";
                        obj.XmlMapping.FlowFile = context.BimlFile;
                        obj.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        
                        var childContext = context.CreateSubContext(prop, obj);
                        obj.ParseInto(childContext);
                        this.ReportParameters.Add(obj);
                    }
                }
            }
            else if (child.Name == System.Xml.Linq.XName.Get("ReportServer", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Assigned through the setter, so the read-only guard, set counter and change
                // notifications apply during parsing too.
                this.ReportServer = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("ReportServer");
            }
            else
            {
                // Any other element, including unknown ones, is handed to Action.
                base.ParseChild(child, context);
            }
        }

        
        public static string ReportServerDefaultValue 
        { 
            get
            {
                // With a null default, an unset ReportServer is written in neither XML nor JSON
                // unless JSON null values are requested.
                return null; 
            }
        }
        
        public static string PathDefaultValue 
        { 
            get
            {
                return null; 
            }
        }
        
        /// <summary>
        /// Gets the default value for a property.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            // Names not owned here go to Action; the two collections have no entry here and also
            // fall through.
            if (propertyName == "ReportServer") 
            { 
                return ReportServerDefaultValue; 
            }
            
            if (propertyName == "Path") 
            { 
                return PathDefaultValue; 
            }
            
            return Ixvatro.Biml.SsasEmitter.Model.Action.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Gets the default value for a property.
        /// </summary>
        /// <typeparam name="T">The value's type.</typeparam>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the boxed value. With a value type T, the null defaults here throw; for
            // example, GetDefaultValue<int>("Path") raises NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Generate XML (Biml) from the current AST instance to the string builder.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from the schema local name rather than from a fixed string.
            string localName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", localName);

            this.GetBimlAttributeFragment(builder);

            // Emit default namespace if requested
            if (includeDefaultNamespace)
            {
                // The namespace attribute is added only when requested; child parameters are
                // always written with false.
                builder.Append(@" xmlns=""http://schemas.microsoft.com/analysisservices/2003/engine""");
            }

            // With no child content the element self-closes, so an action with both strings null
            // and both lists empty writes a single tag.
            bool hasNodes = this.HasAnyBimlChildNodes();
            if (!hasNodes)
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", localName);
            return;
        }

        /// <summary>
        /// Generate child XML (Biml) from the current AST instance to the string builder.
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            // After the base output, children are written in the order ReportParameters,
            // ReportFormatParameters, ReportServer, Path. Each list gets a wrapper element only
            // when it is non-empty.
            bool result = base.GetBimlChildFragment(builder, indentCount);

            if (this.ReportParameters.Count > 0)
            {
                result = true;
                builder.AppendLine(indentCount, "<ReportParameters>");
                foreach (var item in this.ReportParameters)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</ReportParameters>");
            }

            if (this.ReportFormatParameters.Count > 0)
            {
                result = true;
                builder.AppendLine(indentCount, "<ReportFormatParameters>");
                foreach (var item in this.ReportFormatParameters)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</ReportFormatParameters>");
            }

            result = true;
            if ((this.ReportServer != null))
            {
                // The text is XML-escaped. An empty string is still written as an empty element,
                // because only null is skipped.
                builder.AppendLine(indentCount, "<ReportServer>{0}</ReportServer>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.ReportServer == null ? string.Empty : this.ReportServer.ToString()));
            }

            if ((this.Path != null))
            {
                builder.AppendLine(indentCount, "<Path>{0}</Path>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Path == null ? string.Empty : this.Path.ToString()));
            }

            return result;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Must stay consistent with the conditions in GetBimlChildFragment. If this returned
            // false while that method would write something, the content would be lost behind a
            // self-closing tag.
            return (this.ReportParameters.Count > 0
                    || this.ReportFormatParameters.Count > 0
                    || ((this.ReportServer != null))
                    || ((this.Path != null))
                    || base.HasAnyBimlChildNodes());
        }
    }
}
