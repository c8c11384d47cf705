using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// IncludeDimensionName is 0 and is therefore the default for unset values.
    /// </summary>
    public enum HierarchyUniqueNameStyle
    {
        /// <summary>
        /// Dimension name is included in the unique name of the member.
        /// </summary>
        IncludeDimensionName,

        /// <summary>
        /// Dimension name is not included in the unique name of the member.
        /// </summary>
        ExcludeDimensionName
    }
}
