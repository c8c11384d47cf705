// Stand-in for the Biml language model's aggregations (Ixvatro.Languages.Biml.Cube.Aggregation): aggregation designs and aggregations.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Languages.Biml.Cube.Aggregation
{
    public class AstAggregationDesignNode : AstNamedNode
    {
        public AstAggregationDesignNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public long EstimatedRows { get; set; }

        public List<AstAggregationDesignDimensionReferenceNode> Dimensions { get; } = new List<AstAggregationDesignDimensionReferenceNode>();

        public List<AstAggregationNode> Aggregations { get; } = new List<AstAggregationNode>();
    }

    public class AstAggregationDesignDimensionReferenceNode : AstNode
    {
        public AstAggregationDesignDimensionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }

        public List<AstAggregationDesignAttributeReferenceNode> Attributes { get; } = new List<AstAggregationDesignAttributeReferenceNode>();
    }

    public class AstAggregationDesignAttributeReferenceNode : AstNode
    {
        public AstAggregationDesignAttributeReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstAttributeNode Attribute { get; set; }

        public long EstimatedCount { get; set; }
    }

    public class AstAggregationNode : AstNamedNode
    {
        public AstAggregationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public List<AstAggregationDimensionReferenceNode> Dimensions { get; } = new List<AstAggregationDimensionReferenceNode>();
    }

    public class AstAggregationDimensionReferenceNode : AstNode
    {
        public AstAggregationDimensionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode CubeDimension { get; set; }

        public List<AstAttributeReferenceNode> Attributes { get; } = new List<AstAttributeReferenceNode>();
    }
}
