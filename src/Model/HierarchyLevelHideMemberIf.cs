using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Never is 0, so an unset value shows all members. The two OnlyChild members come next as 1
    /// and 2, then NoName 3 and ParentName 4.
    /// </summary>
    public enum HierarchyLevelHideMemberIf
    {
        /// <summary>
        /// All members always appear at the level.
        /// </summary>
        Never,

        /// <summary>
        /// The member key is used as the name if the child has no name.
        /// </summary>
        OnlyChildWithNoName,

        /// <summary>
        /// The member name of the parent is used if the child has no name.
        /// </summary>
        OnlyChildWithParentName,

        /// <summary>
        /// Members with no name do not appear.
        /// </summary>
        NoName,

        /// <summary>
        /// Members with the same name as their parent do not appear.
        /// </summary>
        ParentName
    }
}
