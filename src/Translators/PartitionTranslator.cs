/*
 * Builds the partition document for a cube. The root CubePartition holds one MeasureGroupPartition
 * for each measure group that has partitions or aggregation designs. Each of these contains the
 * group's translated partitions and aggregation designs. Every partition gets storage, processing,
 * caching and error settings, plus a source binding chosen by the concrete source node type: a
 * query, a database table or a data source view table. Links to other objects, such as aggregation
 * designs and connections, are recorded by name.
 */
using System;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml.Cube.Aggregation;
using Ixvatro.Languages.Biml.Cube.Partition;
using Ixvatro.Languages.Biml.MeasureGroup;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class PartitionTranslator
    {
        /// <summary>
        /// This creates a parentless root with the same namespace URIs as CubeTranslator. Only ID
        /// is set from outputLabel; Name is not assigned.
        /// </summary>
        public static CubePartition ToEmitterModel(string outputLabel, Languages.Biml.Cube.AstCubeNode astCubeNode)
        {
            CubePartition cubePartition = new CubePartition(null);
            cubePartition.ID = outputLabel;
            cubePartition.XsdNamespace = "http://www.w3.org/2001/XMLSchema";
            cubePartition.XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
            cubePartition.Ddl2Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2";
            cubePartition.Ddl22Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2/2";
            cubePartition.Ddl100100Namespace = "http://schemas.microsoft.com/analysisservices/2008/engine/100/100";
            cubePartition.DwdNamespace = "http://schemas.microsoft.com/DataWarehouse/Designer/1.0";
            foreach (AstCubeMeasureGroupNode cubeMeasureGroup in astCubeNode.CubeMeasureGroups)
            {
                // Measure groups with neither partitions nor aggregation designs are skipped. A
                // cube without any therefore produces a CubePartition with an empty MeasureGroups
                // list.
                if (cubeMeasureGroup.Partitions.Count > 0 || cubeMeasureGroup.AggregationDesigns.Count > 0)
                {
                    // Overload resolution picks the two-argument overload below, with
                    // cubePartition as the parent.
                    cubePartition.MeasureGroups.Add(ToEmitterModel(cubeMeasureGroup, cubePartition));
                }
            }
            return cubePartition;
        }

        /// <summary>
        /// The ID is the measure group's name, the same value MeasureGroupTranslator uses as that
        /// group's ID.
        /// </summary>
        public static MeasureGroupPartition ToEmitterModel(AstCubeMeasureGroupNode astCubeMeasureGroupNode, Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            MeasureGroupPartition measureGroupPartition = new MeasureGroupPartition(parentItem);
            measureGroupPartition.ID = astCubeMeasureGroupNode.Name;
            foreach (AstPartitionNode partition in astCubeMeasureGroupNode.Partitions)
            {
                measureGroupPartition.Partitions.Add(ToPartition(partition, measureGroupPartition));
            }
            foreach (AstAggregationDesignNode aggregationDesign in astCubeMeasureGroupNode.AggregationDesigns)
            {
                measureGroupPartition.AggregationDesigns.Add(AggregationDesignTranslator.ToEmitterModel(aggregationDesign, measureGroupPartition));
            }
            return measureGroupPartition;
        }

        /// <summary>
        /// AggregationDesignID holds the assigned design's name, or null when no design is
        /// assigned.
        /// </summary>
        public static Partition ToPartition(AstPartitionNode astPartitionNode, Flow.FlowFramework.Model.IFrameworkItem parentEmitterNode)
        {
            Partition partition = new Partition(parentEmitterNode);
            // CurrentStorageMode and StorageMode are converted separately from their own node
            // properties.
            partition.CurrentStorageMode = EnumTranslator.Convert<Languages.Biml.Cube.StorageMode, Model.StorageMode>(astPartitionNode.CurrentStorageMode);
            partition.ID = astPartitionNode.Name;
            partition.Name = astPartitionNode.Name;
            partition.ProcessingMode = EnumTranslator.Convert<Languages.Biml.Cube.ProcessingMode, Model.ProcessingMode>(astPartitionNode.ProcessingMode);
            partition.StorageMode = EnumTranslator.Convert<Languages.Biml.Cube.StorageMode, Model.StorageMode>(astPartitionNode.StorageMode);
            partition.AggregationDesignID = ((astPartitionNode.AggregationDesign == null) ? null : astPartitionNode.AggregationDesign.Name);
            partition.AggregationPrefix = astPartitionNode.AggregationPrefix;
            partition.Description = astPartitionNode.CombineAnnotations(Languages.Biml.AnnotationType.Description, true);
            partition.ErrorConfiguration = ErrorConfigurationTranslator.ToEmitterModel(astPartitionNode.ErrorConfiguration, partition);
            partition.EstimatedRows = astPartitionNode.EstimatedRows;
            partition.PartitionType = EnumTranslator.Convert<Languages.Biml.Cube.Partition.PartitionType, Model.PartitionType>(astPartitionNode.PartitionType);
            partition.ProactiveCaching = ProactiveCachingTranslator.ToEmitterModel(astPartitionNode.ProactiveCaching, partition);
            partition.ProcessingPriority = astPartitionNode.ProcessingPriority;
            partition.RemoteDataSourceID = astPartitionNode.RemoteDataSourceId;
            partition.Slice = astPartitionNode.Slice;
            // The source binding depends on the node's concrete type. A null or unrecognised
            // source leaves Source null.
            partition.Source = ToPartitionSource(astPartitionNode.Source, partition);
            partition.State = EnumTranslator.Convert<Languages.Biml.Cube.CubeState, Model.CubeState>(astPartitionNode.State);
            partition.StorageLocation = astPartitionNode.StorageLocation;
            return partition;
        }

        /// <summary>
        /// The type tests run in order, and a null node fails every `is` test and returns null. If
        /// one of these types derived from another, the first matching test would win.
        /// </summary>
        public static PartitionSource ToPartitionSource(AstPartitionSourceNode astPartitionSourceNode, Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            if (astPartitionSourceNode is AstQueryPartitionSourceNode)
            {
                return ToQueryPartitionSource(astPartitionSourceNode as AstQueryPartitionSourceNode, parentItem);
            }

            if (astPartitionSourceNode is AstDatabaseTablePartitionSourceNode)
            {
                return ToDatabaseTablePartitionSource(astPartitionSourceNode as AstDatabaseTablePartitionSourceNode, parentItem);
            }

            if (astPartitionSourceNode is AstDsvTablePartitionSourceNode)
            {
                return ToDsvTablePartitionSource(astPartitionSourceNode as AstDsvTablePartitionSourceNode, parentItem);
            }

            return null;
        }

        public static QueryPartitionSource ToQueryPartitionSource(AstQueryPartitionSourceNode astPartitionSourceNode, Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // For a query source, the data source ID is the connection's name and the binding type
            // is QueryBinding.
            return new QueryPartitionSource(parentItem) {
                QueryDefinition = astPartitionSourceNode.QueryDefinition,
                DataSourceID = astPartitionSourceNode.Connection.Name,
                XsiBindingType = XsiSourceBindingType.QueryBinding
            };
        }

        public static DatabaseTablePartitionSource ToDatabaseTablePartitionSource(AstDatabaseTablePartitionSourceNode astPartitionSourceNode, Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The schema name is null when the table has no schema. For example, table Sales in
            // schema dbo gives DbSchemaName "dbo" and DbTableName "Sales".
            return new DatabaseTablePartitionSource(parentItem) {
                DataSourceID = astPartitionSourceNode.Connection.Name,
                DbSchemaName = ((astPartitionSourceNode.Table.Schema == null) ? null : astPartitionSourceNode.Table.Schema.Name),
                DbTableName = astPartitionSourceNode.Table.Name,
                XsiBindingType = XsiSourceBindingType.TableBinding
            };
        }

        public static DsvTablePartitionSource ToDsvTablePartitionSource(AstDsvTablePartitionSourceNode astPartitionSourceNode, Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // For a data source view source, the view ID is the table's connection name and
            // TableID is the table's DataSourceViewQualifiedName.
            return new DsvTablePartitionSource(parentItem) {
                DataSourceViewID = astPartitionSourceNode.Table.Connection.Name,
                TableID = astPartitionSourceNode.Table.DataSourceViewQualifiedName,
                XsiBindingType = XsiSourceBindingType.DsvTableBinding
            };
        }
    }
}
