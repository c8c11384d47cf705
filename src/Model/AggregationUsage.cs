/*
 * Enumerates four aggregation usage values with explicit integers zero to three.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AggregationUsage
    {
        Full = 0,
        None = 1,
        Unrestricted = 2,
        Default = 3,
    }
}
