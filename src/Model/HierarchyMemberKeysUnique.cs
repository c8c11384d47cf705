using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model 
{
    /// <summary>
    /// NotUnique is 0, so keys count as not unique unless this is set.
    /// </summary>
    public enum HierarchyMemberKeysUnique
    {
        /// <summary>
        /// The keys of the members of the level are not unique.
        /// </summary>
        NotUnique,

        /// <summary>
        /// The keys of the members of the level are unique.
        /// </summary>
        Unique
    }
}
