/*
 * Enumerates two attribute grouping behavior values, numbered zero and one.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeGroupingBehavior
    {
        EncourageGrouping = 0,
        DiscourageGrouping = 1,
    }
}
