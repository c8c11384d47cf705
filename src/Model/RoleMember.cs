namespace Ixvatro.Biml.SsasEmitter.Model
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml.Linq;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Validation;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Online;
	using Ixvatro.Utility.Common;

    /// <summary>
    /// This is an AST node for a role member. It holds only Name and is reached through
    /// Role.Members, where it is written as a "Member" element.
    /// </summary>
    public class RoleMember : Ixvatro.Biml.SsasEmitter.Model.AstNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoleMember"/> class.
		/// </summary>
		/// <param name="parentItem">The parent item of the new item.</param>
		public RoleMember(IFrameworkItem parentItem)
			: base(parentItem)
		{
			InitializeAstNode();
		}

		#region Properties

		/// <summary>
		/// Provides access to the read/write properties of the item by name.
		/// </summary>
		/// <param name="propertyName">A <see cref="System.String"/> representing the name of the property to acccess</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
			switch (propertyName)
			{
				case "Name":
                    return this.Name;
				default:
                    return base.GetPropertyValue(propertyName);
			}
		}

		private string _name;

		private bool _isNameExplicitlySet;

		private int _countSetName;

		/// <summary>
		/// Gets or sets the value of Name.
		/// </summary>
		[AstXNameBinding("Name", PropertyRole.Attribute, SchemaType.SirNS, false)]
		public string Name
		{
            get
            {
				return _name;
			}
			
			set
            {
				// When the node is read-only and no override is active, the assignment is dropped
				// silently and the counter does not move.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// The counter counts every accepted assignment, including one that repeats the
					// current value.
					this._countSetName++;
				    // With change events disabled, the value is stored without any notification.
				    // The explicit-set flag is still raised only by a real change.
				    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
			        {
				        if (this._name != value)
					    {
						    this._isNameExplicitlySet = true;
					    }
					    this._name = value;
                        return;
					}
				    
				    // Assigning the current value, including null over null, raises nothing. Only
				    // the counter moves.
				    if (this._name != value)
				    {
					    var oldPropVal = _name;
					    this._name = value;
					    this._isNameExplicitlySet = true;
					    // The field is updated before notifying, so listeners reading Name see the
					    // new value.
					    this.VulcanOnPropertyChanged("Name", oldPropVal, _name);
						if (this.PropertyChangeNotificationTarget != null)
				        {
					        // ScopedName and ItemLabel are announced too, because they are taken
					        // from Name.
					        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
					        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
					        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
					    }
				    }
				}
			}
		}

        #endregion

		#region Methods

		/// <summary>
        /// Implements a reserved method which is otherwise unsupported when IFrameworkItems are used outside interactive languages.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Copying, merging and incremental XML emission always throw for this node type.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

		/// <summary>
        /// Implements a reserved method which is otherwise unsupported when IFrameworkItems are used outside interactive languages.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

		/// <summary>
        /// Implements a reserved method which is otherwise unsupported when IFrameworkItems are used outside interactive languages.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
		{
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		/// <summary>
        /// Implements a reserved method which is otherwise unsupported when IFrameworkItems are used outside interactive languages.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
            throw new NotImplementedException("The parent language is not interactive and consequently does not support incremental XML emission.");
		}

		#endregion

		private void InitializeAstNode()
		{
		}

		#region Events

        #region PropertyChanged

		/// <summary>
		/// Changing this state also announces TemplateIcon16, which is taken from it.
		/// </summary>
		private bool _isInBrokenLiveBimlScript;
		
		/// <summary>
		/// Gets or sets the value of _isInBrokenLiveBimlScript indicating whether this script cannot be processed.
        /// This property is not serialized to XML.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsInBrokenLiveBimlScript
		{
            get
            {
				return _isInBrokenLiveBimlScript;
			}
			
			set
            {
				if (this._isInBrokenLiveBimlScript != value)
				{ 
					var oldPropVal = _isInBrokenLiveBimlScript;
					this._isInBrokenLiveBimlScript = value;
					this.VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldPropVal, _isInBrokenLiveBimlScript);
					if (this.PropertyChangeNotificationTarget != null) this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16")); 
				}
			}
		}

        #endregion

		#endregion

		#region Support methods

		/// <summary>
        /// The schema local name of the item expressed in Xmla.
		/// </summary>
        /// <returns>A <see cref="System.String"/> representing the local schema name of the item expressed in Xmla.</returns>
		public override string GetSchemaLocalName()
		{
			// Under Members, or with no mapping, the element is named "Member". Any other mapping
			// uses the base name.
			if (this.XmlMapping.PropertyName == "Members" || this.XmlMapping.PropertyName == null) return "Member";
			return base.GetSchemaLocalName();
		}

		
		/// <summary>
		/// Returns all scope boundaries which are bound during symbol resolution relative to the type.
		/// </summary>
		/// <returns>A <see cref="System.Collections.Generic.IEnumerable{IScopeBoundary}"/> containing all scope boundaries pertinent to bindings originating from this type.</returns>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
		    // Bindings that start from this node resolve only within its own scope boundary.
		    return new List<IScopeBoundary> { this.ScopeBoundary };
		}

		/// <summary>
		/// Creates a duplicate of the current item using the current item's parent.
		/// </summary>
		/// <returns>A <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem"/> representing a duplicate of the current item.</returns>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(ParentItem);
        }

		/// <summary>
		/// Creates a duplicate of the current item in the current hierarchy but not appended to a parent item.
		/// </summary>
		/// <returns>A <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem"/> representing a duplicate of the current item.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(ParentItem, duplicateMapping);
        }

		/// <summary>
        /// Clones the item and its child items.
		/// </summary>
		/// <param name="parentItem">The system with which the clone is to be associated.</param>
		/// <returns>A <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem"/> representing a duplicate of the current item.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem,IFrameworkItem>());
        }

		/// <summary>
		/// Duplicates IXNode members in the context of a hierarchy of node parents.
		/// </summary>
		/// <param name="duplicateMapping">A dictionary containing entries mapping source bound items to their duplicates.</param>
		/// <returns>An <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem"/> representing a duplicate of the current item.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{ 
            // This must add an entry for this node to duplicateMapping. The Dictionary indexer
            // below throws KeyNotFoundException if it does not.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Fields are copied only after the mapping exists, so references can be redirected to
            // their duplicates.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <summary>
		/// Duplicate all fields of the type except IXNode fields into a target of type IFrameworkItem.
		/// </summary>
		/// <param name="targetItem">The target item into which all fields are to be duplicated.</param>
		/// <param name="duplicateMapping">A dictionary containing entries mapping source bound items to their duplicates.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem,IFrameworkItem> duplicateMapping)
		{
			// The base copy runs first. The type check below guards only the RoleMember field.
			base.DuplicateInto(targetItem, duplicateMapping);
			
            // A subclass of RoleMember is accepted as the target.
            if (targetItem == null || !(typeof(RoleMember).IsAssignableFrom(targetItem.GetType())))
                throw new System.ArgumentException("Provided target node is not of the correct type.");

            var t = (RoleMember)targetItem;
            // Copying goes through the target's setter, so its read-only gate, counter and
            // notifications all apply.
            t.Name = this.Name;
        }

		/// <summary>
        /// Creates the husk of a duplicate, getting what it can from the source but leaving lists empty. Used by Duplicate() to construct a target for DuplicateInto().
		/// </summary>
		/// <param name="parentItem">The parent item in the clone.</param>
		/// <returns>A <see cref="Ixvatro.Flow.FlowFramework.Model.IFrameworkItem"/> representing a duplicate of the current item.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk keeps the source's XML mapping so the duplicate writes the same element
            // name.
            return new RoleMember(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }

		/// <summary>
		/// Represents the current item as a JSON object, including in a string builder object.
		/// </summary>
		/// <param name="builder">The string builder object into which the JSON object model is to be written.</param>
		/// <param name="includeLeadingComma">Whether a leading comma should be inserted before the first JSON attribute/element.</param>
		/// <param name="includeGuid">Whether to write the GUID associated with this object into the JSON.</param>
		/// <param name="includeScopedName">Whether to write the scoped name associated with this object into the JSON.</param>
		/// <param name="camelCaseNames">Whether to write names of JSON elements in conventional camelCase.</param>
		/// <param name="includeObjectType">Whether to write objects types into the JSON.</param>
		/// <param name="includeDefaultValues">Whether to write values that do not differ from their defaults.</param>
		/// <param name="includeNullValues">Whether to write values that are null.</param>
        /// <param name="includeEmptyCollections">Whether to write collections that are empty.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The base may set includeLeadingComma, which decides whether Name gets a leading
			// comma.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
		
			// A null Name is skipped unless includeNullValues is set, in which case it is written
			// as an unquoted null. For example, Name "A" after earlier members, with camelCase,
			// gives ,"name": "A".
			if ((Name != null) || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name": "Name", Name == null ? "null":  "\"" + Name.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}

		/// <summary>
        /// Returns reflection info for the properties.
		/// </summary>
		/// <param name="input">The input.</param>
        /// <returns>A <see cref="System.Reflection.ICustomAttributeProvider"/> representing the reflection info for the properties.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only single-segment paths are matched here. A path containing "/" always goes to the
			// base lookup.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Name")
				{
					return typeof(RoleMember).GetProperty("Name");
				}
			}
			return Ixvatro.Biml.SsasEmitter.Model.AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
        /// Returns the potential property info parents for the properties.
		/// </summary>
		/// <returns>An <see cref="System.Collections.Generic.IEnumerable{PropertyInfo}"/> representing the potential property info parents.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
            // Role.Members is the only parent property accepted for a RoleMember.
            return new List<System.Reflection.PropertyInfo> { typeof(Role).GetProperty("Members") };
		}

        /// <summary>
        /// Checks the structural equality of the item.
        /// </summary>
        /// <param name="value">The <see cref="System.Object"/> to test.</param>
        /// <returns><value>true</value> if structural equality is verified; <value>false</value> otherwise.</returns>
        public override bool StructureEquals(object value)
        {
            RoleMember asT = value as RoleMember;
            // Null or a value of another type compares unequal.
            return asT != null && this.StructureEquals(asT);
        }

        /// <summary>
        /// Checks the structural equality of the item.
        /// </summary>
        /// <param name="value">The <see cref="RoleMember"/> to test.</param>
        /// <returns><value>true</value> if structural equality is verified; <value>false</value> otherwise.</returns>
        private bool StructureEquals(RoleMember value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // This uses ordinal string equality, so names differing only in case are unequal.
            if (this.Name != value.Name)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Provides a static friendly display type name for the object.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "RoleMember";
            }
        }
        
        /// <summary>
        /// Provides an overridable friendly display type name for the object.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

		/// <summary>
        /// Parses XML child elements and populates properties based on their values.
		/// </summary>
		/// <param name="child">The <see cref="XElement"/> to parse.</param>
		/// <param name="context">The <see cref="ParserContext"/> containing context pertinent to the parse.</param>
        protected override void ParseChild(System.Xml.Linq.XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
		{
            {
                // Only a Name element in the language's default namespace is taken here.
                // XElement.Value joins all descendant text, and the annotations tie the element
                // back to this node and property. Anything else goes to the base.
                if (child.Name == System.Xml.Linq.XName.Get("Name", context.LanguageSettings.DefaultXmlNamespace))
                {
                    this.Name = child.Value;
                    child.AddAnnotation(this);
                    child.AddAnnotation("Name");
                    return;
                }
            }
            base.ParseChild(child, context);
			return;
        }

        /// <summary>
        /// Gets the default Name.
        /// </summary>
        public static string NameDefaultValue
        {
            get
            {
                // With a null default, Name is left out of XML and JSON until it is set.
                return null;
            }
        }

        /// <summary>
        /// Returns the default value for the specified property.
        /// </summary>
        /// <param name="propertyName">A <see cref="System.String"/> representing the property the default value of which is to be accessed.</param>
        /// <returns>An <see cref="System.Object"/> representing the default value for the specified property.</returns>
        public static new object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "Name":
                    return NameDefaultValue; 
                default:
                    return Ixvatro.Biml.SsasEmitter.Model.AstNode.GetDefaultValue(propertyName);
            }
        }

        /// <summary>
        /// Returns the default value for the specified property.
        /// </summary>
        /// <param name="propertyName">A <see cref="System.String"/> representing the property the default value of which is to be accessed.</param>
        /// <typeparam name="T">The return type of the property specified.</typeparam>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast requires T to match the property type. Unboxing a null default into a
            // non-nullable value type throws.
            return (T)GetDefaultValue(propertyName);
        }

		/// <summary>
        /// Represents the item as an Xmla fragment, writing it into a string builder object.
		/// </summary>
		/// <param name="builder">The string builder object into which the Xmla object model is to be written.</param>
		/// <param name="indentCount">Indent Level</param>
		/// <param name="includeDefaultNamespace">Indicates whether or not to include the default namespace</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var name = GetSchemaLocalName();
			// With no child nodes the element is self-closing. For example, a null Name with no
			// base children gives "<Member />".
			builder.Append(indentCount, "<{0}", name);
			GetBimlAttributeFragment(builder);
			
            if (includeDefaultNamespace)
            {
				// The engine namespace is written only when the caller asks for it.
				builder.Append(" xmlns=\"http://schemas.microsoft.com/analysisservices/2003/engine\"");
			}

			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
                return;
			}
			
            builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);

			builder.AppendLine(indentCount, "</{0}>", name);
		}
		
		/// <summary>
		/// Gets the Xmla child fragment.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="indentCount">Indent Level</param>
        /// <returns><c>true</c> if a properties were emitted; <c>false</c> otherwise.</returns>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var res = base.GetBimlChildFragment(builder, indentCount);
            // This always reports true, whatever the base emitted.
            res = true;
			if (this.Name != null)
			{
				builder.AppendLine(indentCount, "<Name>{0}</Name>", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Name == null ? string.Empty : this.Name.ToString()));
			}
			return res;
		}

		/// <summary>
		/// Determines if the item has any child items.
		/// </summary>
		/// <returns><c>true</c> if any Xmla child items are written; <c>false</c> otherwise.</returns>
		protected override bool HasAnyBimlChildNodes()
		{
            // This must agree with GetBimlChildFragment, where a non-null Name is the only child
            // this class adds.
            return this.Name != null || base.HasAnyBimlChildNodes();
        }
        #endregion
    }
}
