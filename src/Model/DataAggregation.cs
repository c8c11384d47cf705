using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// None comes first, so it is 0 and is the default. An unset value therefore means no
    /// aggregations. Order fixes the values of the other three.
    /// </summary>
    public enum DataAggregation
    {
        /// <summary>
        /// Aggregations will not be built at all
        /// </summary>
        None,

        /// <summary>
        /// Aggregations will be materialized on disk during cube processing rather than being returned by queries over the cube.
        /// </summary>
        DataAggregatable,

        /// <summary>
        /// Aggregations will be returned directly by queries over the cube rather than being materialized on disk during cube processing.
        /// </summary>
        CacheAggregatable,

        /// <summary>
        /// Aggregations will obey formula engine semantics even where these differ from materialized aggregations.
        /// </summary>
        DataAndCacheAggregatable
    }
}
