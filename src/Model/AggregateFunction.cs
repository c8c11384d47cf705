/*
 * Enumerates twelve aggregate function values, Sum as zero through LastNonEmpty as eleven.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AggregateFunction
    {
        Sum = 0,
        Count = 1,
        Min = 2,
        Max = 3,
        DistinctCount = 4,
        None = 5,
        ByAccount = 6,
        AverageOfChildren = 7,
        FirstChild = 8,
        LastChild = 9,
        FirstNonEmpty = 10,
        LastNonEmpty = 11,
    }
}
