// Stand-in for the Biml language model's cubes (Ixvatro.Languages.Biml.Cube): cubes, cube dimensions and their bindings, KPIs, perspectives, translations, error configuration and proactive caching.
using System;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube.Action;
using Ixvatro.Languages.Biml.Cube.Calculation;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.MeasureGroup;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Languages.Biml.Cube
{
    public class AstCubeNode : AstNamedNode
    {
        public AstCubeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The name the cube is written under; the cube's name when not set.</summary>
        public string OutputCubeLabel { get; set; }

        public List<AstCubeDimensionNode> CubeDimensions { get; } = new List<AstCubeDimensionNode>();

        public List<AstCubeMeasureGroupNode> CubeMeasureGroups { get; } = new List<AstCubeMeasureGroupNode>();

        public List<AstMdxScriptNode> MdxScripts { get; } = new List<AstMdxScriptNode>();

        public List<AstActionNode> Actions { get; } = new List<AstActionNode>();

        public List<AstKpiNode> Kpis { get; } = new List<AstKpiNode>();

        public List<AstPerspectiveNode> Perspectives { get; } = new List<AstPerspectiveNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();

        public Language Language { get; set; }

        public string AggregationPrefix { get; set; }

        public string Collation { get; set; }

        public AstMeasureNode DefaultMeasure { get; set; }

        public AstErrorConfigurationNode ErrorConfiguration { get; set; }

        public long EstimatedRows { get; set; }

        public AstProactiveCachingNode ProactiveCaching { get; set; }

        public ProcessingMode ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public ScriptCacheProcessingMode ScriptCacheProcessingMode { get; set; }

        public ScriptErrorHandlingMode ScriptErrorHandlingMode { get; set; }

        public CubeState CubeState { get; set; }

        public string StorageLocation { get; set; }

        public StorageMode StorageMode { get; set; }

        public bool Visible { get; set; } = true;
    }

    /// <summary>A database dimension as used by a cube.</summary>
    public class AstCubeDimensionNode : AstNamedNode
    {
        public AstCubeDimensionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDimensionMetadataNode Dimension { get; set; }

        /// <summary>The ID of the cube dimension; its name when not set.</summary>
        public string Id { get; set; }

        public AggregationUsage AllMemberAggregationUsage { get; set; }

        public HierarchyUniqueNameStyle HierarchyUniqueNameStyle { get; set; }

        public MemberUniqueNameStyle MemberUniqueNameStyle { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>The attributes the cube uses; all of the dimension's when empty.</summary>
        public List<AstCubeAttributeReferenceNode> Attributes { get; } = new List<AstCubeAttributeReferenceNode>();

        /// <summary>The hierarchies the cube uses; all of the dimension's when empty.</summary>
        public List<AstDimensionHierarchyReferenceNode> Hierarchies { get; } = new List<AstDimensionHierarchyReferenceNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstCubeAttributeReferenceNode : AstNode
    {
        public AstCubeAttributeReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }

        public AggregationUsage AggregationUsage { get; set; }

        public bool AttributeHierarchyEnabled { get; set; } = true;

        public SsasOptimizedState AttributeHierarchyOptimizedState { get; set; }

        public bool AttributeHierarchyVisible { get; set; } = true;
    }

    /// <summary>How a measure group relates to a cube dimension.</summary>
    public abstract class AstCubeDimensionBindingBaseNode : AstNode
    {
        protected AstCubeDimensionBindingBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }
    }

    /// <summary>A regular relationship through a column of the fact table that references the dimension's table.</summary>
    public class AstCubeDimensionBindingNode : AstCubeDimensionBindingBaseNode
    {
        public AstCubeDimensionBindingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableColumnBaseNode FactColumn { get; set; }
    }

    /// <summary>A regular relationship at a granularity attribute, through the given fact table columns.</summary>
    public class AstCubeDimensionRegularBindingNode : AstCubeDimensionBindingBaseNode
    {
        public AstCubeDimensionRegularBindingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode GranularityAttribute { get; set; }

        public List<AstCubeDimensionBindingColumnNode> MeasureGroupColumns { get; } = new List<AstCubeDimensionBindingColumnNode>();
    }

    public class AstCubeDimensionBindingColumnNode : AstNode
    {
        public AstCubeDimensionBindingColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableColumnBaseNode Column { get; set; }
    }

    /// <summary>A fact (degenerate) dimension.</summary>
    public class AstCubeDimensionFactBindingNode : AstCubeDimensionBindingBaseNode
    {
        public AstCubeDimensionFactBindingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstCubeDimensionReferenceBindingNode : AstCubeDimensionBindingBaseNode
    {
        public AstCubeDimensionReferenceBindingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode IntermediateCubeDimension { get; set; }

        public AstAttributeNode IntermediateAttribute { get; set; }

        public bool Materialized { get; set; } = true;
    }

    public class AstCubeDimensionManyToManyBindingNode : AstCubeDimensionBindingBaseNode
    {
        public AstCubeDimensionManyToManyBindingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeMeasureGroupNode IntermediateMeasureGroup { get; set; }

        public string DirectSlice { get; set; }
    }

    public class AstKpiNode : AstNamedNode
    {
        public AstKpiNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeMeasureGroupNode AssociatedMeasureGroup { get; set; }

        public AstKpiNode ParentKpi { get; set; }

        public string CurrentTimeMember { get; set; }

        public string DisplayFolder { get; set; }

        public string Goal { get; set; }

        public string Status { get; set; }

        public string Trend { get; set; }

        public string Value { get; set; }

        public string Weight { get; set; }

        public KpiStatusGraphic StatusGraphic { get; set; }

        public KpiTrendGraphic TrendGraphic { get; set; }

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstKpiReferenceNode : AstNode
    {
        public AstKpiReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstKpiNode Kpi { get; set; }
    }

    public class AstPerspectiveNode : AstNamedNode
    {
        public AstPerspectiveNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstMeasureNode DefaultMeasure { get; set; }

        public List<AstCubeMeasureGroupReferenceNode> MeasureGroups { get; } = new List<AstCubeMeasureGroupReferenceNode>();

        public List<AstPerspectiveCubeDimensionReferenceNode> Dimensions { get; } = new List<AstPerspectiveCubeDimensionReferenceNode>();

        public List<AstCalculationReferenceNode> Calculations { get; } = new List<AstCalculationReferenceNode>();

        public List<AstKpiReferenceNode> Kpis { get; } = new List<AstKpiReferenceNode>();

        public List<AstActionReferenceNode> Actions { get; } = new List<AstActionReferenceNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstCubeMeasureGroupReferenceNode : AstNode
    {
        public AstCubeMeasureGroupReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeMeasureGroupNode CubeMeasureGroup { get; set; }

        public List<AstMeasureReferenceNode> Measures { get; } = new List<AstMeasureReferenceNode>();
    }

    public class AstPerspectiveCubeDimensionReferenceNode : AstNode
    {
        public AstPerspectiveCubeDimensionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }

        public List<AstPerspectiveAttributeReferenceNode> Attributes { get; } = new List<AstPerspectiveAttributeReferenceNode>();

        public List<AstDimensionHierarchyReferenceNode> Hierarchies { get; } = new List<AstDimensionHierarchyReferenceNode>();
    }

    public class AstPerspectiveAttributeReferenceNode : AstNode
    {
        public AstPerspectiveAttributeReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }

        public bool AttributeHierarchyVisible { get; set; } = true;

        public string DefaultMember { get; set; }
    }

    public class AstActionReferenceNode : AstNode
    {
        public AstActionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstActionNode Action { get; set; }
    }

    public class AstTranslationNode : AstNode
    {
        public AstTranslationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public Language Language { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string DisplayFolder { get; set; }
    }

    public class AstErrorConfigurationNode : AstNode
    {
        public AstErrorConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public ErrorConfigurationKeyDuplicate KeyDuplicate { get; set; }

        public ErrorConfigurationKeyErrorAction KeyErrorAction { get; set; }

        public long KeyErrorLimit { get; set; }

        public ErrorConfigurationKeyErrorLimitAction KeyErrorLimitAction { get; set; }

        public string KeyErrorLogFile { get; set; }

        public ErrorConfigurationKeyNotFound KeyNotFound { get; set; }

        public ErrorConfigurationNullKeyConvertedToUnknown NullKeyConvertedToUnknown { get; set; }

        public ErrorConfigurationNullKeyNotAllowed NullKeyNotAllowed { get; set; }
    }

    public class AstProactiveCachingNode : AstNode
    {
        public AstProactiveCachingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool Enabled { get; set; } = true;

        public StorageType AggregationStorage { get; set; }

        public ProactiveCachingOnlineMode OnlineMode { get; set; }

        public TimeSpan SilenceInterval { get; set; }

        public TimeSpan SilenceOverrideInterval { get; set; }

        public TimeSpan ForceRebuildInterval { get; set; }

        public TimeSpan Latency { get; set; }

        /// <summary>What notifies the cache of changes; inherited from the object's own source when null.</summary>
        public AstProactiveCachingSourceNode Source { get; set; }
    }

    public abstract class AstProactiveCachingSourceNode : AstNode
    {
        protected AstProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public abstract class AstTableNotificationProactiveCachingSourceNode : AstProactiveCachingSourceNode
    {
        protected AstTableNotificationProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public List<AstTableResourceNode> TableNotifications { get; } = new List<AstTableResourceNode>();
    }

    public class AstSqlServerTableNotificationProactiveCachingSourceNode : AstTableNotificationProactiveCachingSourceNode
    {
        public AstSqlServerTableNotificationProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstClientInitiatedTableNotificationProactiveCachingSourceNode : AstTableNotificationProactiveCachingSourceNode
    {
        public AstClientInitiatedTableNotificationProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstQueryNotificationProactiveCachingSourceNode : AstProactiveCachingSourceNode
    {
        public AstQueryNotificationProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public TimeSpan RefreshInterval { get; set; }

        public List<AstProactiveCachingQueryNotificationNode> QueryNotifications { get; } = new List<AstProactiveCachingQueryNotificationNode>();
    }

    public class AstProactiveCachingQueryNotificationNode : AstNode
    {
        public AstProactiveCachingQueryNotificationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Query { get; set; }
    }

    public class AstIncrementalNotificationProactiveCachingSourceNode : AstProactiveCachingSourceNode
    {
        public AstIncrementalNotificationProactiveCachingSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public TimeSpan RefreshInterval { get; set; }

        public List<AstProactiveCachingIncrementalNotificationNode> IncrementalProcessingNotifications { get; } = new List<AstProactiveCachingIncrementalNotificationNode>();
    }

    public class AstProactiveCachingIncrementalNotificationNode : AstNode
    {
        public AstProactiveCachingIncrementalNotificationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableNode Table { get; set; }

        public string Query { get; set; }

        public string ProcessingQuery { get; set; }
    }
}
