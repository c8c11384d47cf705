// Stand-in for the Biml language model's cube measure groups (Ixvatro.Languages.Biml.MeasureGroup, Ixvatro.Languages.Biml.Measure).
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Cube.Aggregation;
using Ixvatro.Languages.Biml.Cube.Partition;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.Measure;

namespace Ixvatro.Languages.Biml.Measure
{
    public enum MeasureGroupType
    {
        Regular,
        ExchangeRate,
        Sales,
        Budget,
        FinancialReporting,
        Marketing,
        Inventory
    }
}

namespace Ixvatro.Languages.Biml.MeasureGroup
{
    /// <summary>A measure group of a cube, over the measure group metadata of a fact table.</summary>
    public class AstCubeMeasureGroupNode : AstNamedNode
    {
        public AstCubeMeasureGroupNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstMeasureGroupMetadataNode Fact { get; set; }

        /// <summary>The measures the cube uses; all of the fact's when empty.</summary>
        public List<AstMeasureReferenceNode> Measures { get; } = new List<AstMeasureReferenceNode>();

        public List<AstCubeDimensionBindingBaseNode> CubeDimensionBindings { get; } = new List<AstCubeDimensionBindingBaseNode>();

        public List<AstPartitionNode> Partitions { get; } = new List<AstPartitionNode>();

        public List<AstAggregationDesignNode> AggregationDesigns { get; } = new List<AstAggregationDesignNode>();

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();

        public string AggregationPrefix { get; set; }

        public DataAggregation DataAggregation { get; set; }

        public AstErrorConfigurationNode ErrorConfiguration { get; set; }

        public long EstimatedCount { get; set; }

        public bool IgnoreUnrelatedDimensions { get; set; } = true;

        public MeasureGroupType MeasureGroupType { get; set; }

        public AstProactiveCachingNode ProactiveCaching { get; set; }

        public ProcessingMode ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public string StorageLocation { get; set; }

        public StorageMode StorageMode { get; set; }
    }
}
