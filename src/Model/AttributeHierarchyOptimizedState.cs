/*
 * Enumerates two attribute hierarchy optimized states, numbered zero and one.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeHierarchyOptimizedState
    {
        FullyOptimized = 0,
        NotOptimized = 1,
    }
}
