// Stand-in for the Biml language model's facts (Ixvatro.Languages.Biml.Fact): the measure group metadata of a table and its measures.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Fact
{
    /// <summary>The measure group a table is the fact table of.</summary>
    public class AstMeasureGroupMetadataNode : AstNode
    {
        public AstMeasureGroupMetadataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The table the measure group metadata belongs to.</summary>
        public AstTableNode Table => FirstParent<AstTableNode>();

        public List<AstMeasureNode> Measures { get; } = new List<AstMeasureNode>();
    }

    public class AstMeasureNode : AstNamedNode
    {
        public AstMeasureNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>The column the measure aggregates; a row count when null.</summary>
        public AstTableColumnBaseNode AggregateColumn { get; set; }

        public SsasAggregationFunction AggregateFunction { get; set; }

        public string Expression { get; set; }

        public string DisplayFolder { get; set; }

        public string MeasureFormat { get; set; }

        public bool Visible { get; set; } = true;

        public SsasDataType SsasDataType { get; set; } = SsasDataType.Unknown;

        public SsasDataMimeType DataMimeType { get; set; }

        public SsasDataFormat DataFormat { get; set; }

        public SsasInvalidXmlCharacterProcessing InvalidXmlCharacterProcessing { get; set; }

        public SsasNullProcessing NullProcessing { get; set; }

        public SsasTrimming Trimming { get; set; }

        public string Collation { get; set; }

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstMeasureReferenceNode : AstNode
    {
        public AstMeasureReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstMeasureNode Measure { get; set; }
    }
}
