using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Normal is 0, so an unset distribution reads as Normal. LogNormal is 2.
    /// </summary>
    public enum DataMiningDistribution
    {
        /// <summary>
        /// Apply a normal distribution to the data in the column.
        /// </summary>
        Normal,

        /// <summary>
        /// Apply a uniform distribution to the data in the column.
        /// </summary>
        Uniform,

        /// <summary>
        /// Apply a lognormal distribution to the data in the column.
        /// </summary>
        LogNormal
    }
}
