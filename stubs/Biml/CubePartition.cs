// Stand-in for the Biml language model's partitions (Ixvatro.Languages.Biml.Cube.Partition): partitions and their sources.
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Cube.Aggregation;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Cube.Partition
{
    public enum PartitionType
    {
        Data,
        Writeback
    }

    public class AstPartitionNode : AstNamedNode
    {
        public AstPartitionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstPartitionSourceNode Source { get; set; }

        public AstAggregationDesignNode AggregationDesign { get; set; }

        public string AggregationPrefix { get; set; }

        public StorageMode CurrentStorageMode { get; set; }

        public AstErrorConfigurationNode ErrorConfiguration { get; set; }

        public long EstimatedRows { get; set; }

        public PartitionType PartitionType { get; set; }

        public AstProactiveCachingNode ProactiveCaching { get; set; }

        public ProcessingMode ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public string RemoteDataSourceId { get; set; }

        public string Slice { get; set; }

        public CubeState State { get; set; }

        public string StorageLocation { get; set; }

        public StorageMode StorageMode { get; set; }
    }

    public abstract class AstPartitionSourceNode : AstNode
    {
        protected AstPartitionSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public class AstQueryPartitionSourceNode : AstPartitionSourceNode
    {
        public AstQueryPartitionSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDbConnectionNode Connection { get; set; }

        public string QueryDefinition { get; set; }
    }

    public class AstDatabaseTablePartitionSourceNode : AstPartitionSourceNode
    {
        public AstDatabaseTablePartitionSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDbConnectionNode Connection { get; set; }

        public AstTableNode Table { get; set; }
    }

    /// <summary>A partition bound to a table of the data source view.</summary>
    public class AstDsvTablePartitionSourceNode : AstPartitionSourceNode
    {
        public AstDsvTablePartitionSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableNode Table { get; set; }
    }
}
