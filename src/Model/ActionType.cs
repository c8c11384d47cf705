/*
 * Enumerates seven action types with explicit integer values zero through six.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum ActionType
    {
        DrillThrough = 0,
        Report = 1,
        Dataset = 2,
        Proprietary = 3,
        Rowset = 4,
        Statement = 5,
        Url = 6,
    }
}
