// Stand-in for the Biml language model's dimensions (Ixvatro.Languages.Biml.Dimension): dimension metadata of a table, attributes, relationships, hierarchies and levels.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Dimension
{
    public enum SsasDimensionType
    {
        Regular,
        Time,
        Geography,
        Organization,
        BillOfMaterials,
        Accounts,
        Customers,
        Products,
        Scenario,
        Quantitative,
        Utility,
        Currency,
        Rates,
        Channel,
        Promotion
    }

    public enum SsasUnknownMember
    {
        None,
        Visible,
        Hidden
    }

    public enum MdxMissingMemberMode
    {
        Default,
        Error,
        Ignore
    }

    public enum ProcessingGroup
    {
        ByAttribute,
        ByTable
    }

    public enum RelationshipType
    {
        Flexible,
        Rigid
    }

    public enum CardinalityType
    {
        Many,
        One
    }

    public enum HierarchyMemberKeysUnique
    {
        NotUnique,
        Unique
    }

    public enum HierarchyLevelHideMemberIf
    {
        Never,
        OnlyChildWithNoName,
        OnlyChildWithParentName,
        NoName,
        ParentName
    }

    /// <summary>The dimension a table is the source of.</summary>
    public class AstDimensionMetadataNode : AstNamedNode
    {
        private string _ssasName;

        public AstDimensionMetadataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The name the dimension has in Analysis Services; the dimension's name when not set.</summary>
        public string SsasName
        {
            get => _ssasName ?? Name;
            set => _ssasName = value;
        }

        /// <summary>The table the dimension belongs to.</summary>
        public AstTableNode Table => FirstParent<AstTableNode>();

        public string AttributeAllMemberName { get; set; }

        public string Collation { get; set; }

        public StorageMode CurrentStorageMode { get; set; }

        public SsasDimensionType DimensionType { get; set; }

        public AstErrorConfigurationNode ErrorConfiguration { get; set; }

        public Language Language { get; set; }

        public MdxMissingMemberMode MdxMissingMemberMode { get; set; }

        public AstProactiveCachingNode ProactiveCaching { get; set; }

        public ProcessingGroup ProcessingGroup { get; set; }

        public ProcessingMode ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public StorageMode StorageMode { get; set; }

        public SsasUnknownMember UnknownMember { get; set; }

        public string UnknownMemberName { get; set; }

        public bool WriteEnabled { get; set; }

        public List<AstAttributeNode> Attributes { get; } = new List<AstAttributeNode>();

        public List<AstAttributeRelationshipNode> Relationships { get; } = new List<AstAttributeRelationshipNode>();

        public List<AstDimensionHierarchyNode> AttributeHierarchies { get; } = new List<AstDimensionHierarchyNode>();

        public List<AstTranslationNode> AttributeAllMemberTranslations { get; } = new List<AstTranslationNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstAttributeNode : AstNamedNode
    {
        public AstAttributeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The dimension the attribute belongs to.</summary>
        public AstDimensionMetadataNode Dimension => FirstParent<AstDimensionMetadataNode>();

        public SsasAttributeUsage AttributeUsage { get; set; }

        public SsasAttributeType AttributeType { get; set; } = SsasAttributeType.Regular;

        public string AttributeHierarchyDisplayFolder { get; set; }

        public bool AttributeHierarchyEnabled { get; set; } = true;

        public SsasOptimizedState AttributeHierarchyOptimizedState { get; set; }

        public bool AttributeHierarchyOrdered { get; set; } = true;

        public bool AttributeHierarchyVisible { get; set; } = true;

        public bool IsAggregatable { get; set; } = true;

        public long EstimatedCount { get; set; }

        public SsasOrderBy OrderBy { get; set; }

        public AstAttributeNode OrderByAttribute { get; set; }

        public string DefaultMember { get; set; }

        public int DiscretizationBucketCount { get; set; }

        public SsasAttributeDiscretizationMethod DiscretizationMethod { get; set; }

        public SsasGroupingBehavior GroupingBehavior { get; set; }

        public SsasAttributeInstanceSelection InstanceSelection { get; set; }

        public bool MemberNamesUnique { get; set; }

        public SsasAttributeMembersWithData MembersWithData { get; set; } = SsasAttributeMembersWithData.NonLeafDataVisible;

        public string MembersWithDataCaption { get; set; }

        public string NamingTemplate { get; set; }

        public SsasAttributeRootMemberIf RootMemberIf { get; set; }

        public List<AstAttributeColumnBaseNode> KeyColumns { get; } = new List<AstAttributeColumnBaseNode>();

        public AstAttributeColumnBaseNode NameColumn { get; set; }

        public AstAttributeColumnBaseNode ValueColumn { get; set; }

        public AstAttributeColumnBaseNode UnaryOperatorColumn { get; set; }

        public AstAttributeColumnBaseNode CustomRollupColumn { get; set; }

        public AstAttributeColumnBaseNode CustomRollupPropertiesColumn { get; set; }

        public List<AstAttributeTranslationNode> Translations { get; } = new List<AstAttributeTranslationNode>();
    }

    /// <summary>A table column an attribute takes its key, name or value from, with how Analysis Services reads it.</summary>
    public abstract class AstAttributeColumnBaseNode : AstNode
    {
        protected AstAttributeColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableColumnBaseNode Column { get; set; }

        public SsasDataType SsasDataType { get; set; }

        public SsasDataMimeType DataMimeType { get; set; }

        public SsasDataFormat DataFormat { get; set; }

        public SsasInvalidXmlCharacterProcessing InvalidXmlCharacterProcessing { get; set; }

        public SsasNullProcessing NullProcessing { get; set; }

        public SsasTrimming Trimming { get; set; }

        public string Collation { get; set; }
    }

    public class AstAttributeColumnNode : AstAttributeColumnBaseNode
    {
        public AstAttributeColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstAttributeTranslationNode : AstTranslationNode
    {
        public AstAttributeTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string MembersWithDataCaption { get; set; }

        public AstTableColumnBaseNode CaptionColumn { get; set; }
    }

    public class AstAttributeRelationshipNode : AstNamedNode
    {
        public AstAttributeRelationshipNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode ParentAttribute { get; set; }

        public AstAttributeNode ChildAttribute { get; set; }

        public CardinalityType Cardinality { get; set; }

        public RelationshipType RelationshipType { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class AstAttributeReferenceNode : AstNode
    {
        public AstAttributeReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }
    }

    public class AstDimensionHierarchyNode : AstNamedNode
    {
        public AstDimensionHierarchyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string AllMemberName { get; set; }

        public bool AllowDuplicateNames { get; set; } = true;

        public string DisplayFolder { get; set; }

        public HierarchyMemberKeysUnique MemberKeysUnique { get; set; }

        public bool MemberNamesUnique { get; set; }

        public List<AstDimensionHierarchyLevelNode> Levels { get; } = new List<AstDimensionHierarchyLevelNode>();

        public List<AstTranslationNode> AllMemberTranslations { get; } = new List<AstTranslationNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstDimensionHierarchyLevelNode : AstNamedNode
    {
        public AstDimensionHierarchyLevelNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }

        public HierarchyLevelHideMemberIf HideMemberIf { get; set; }

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstDimensionHierarchyReferenceNode : AstNode
    {
        public AstDimensionHierarchyReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDimensionHierarchyNode DimensionHierarchy { get; set; }

        public SsasOptimizedState OptimizedState { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;
    }
}
