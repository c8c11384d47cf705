namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Member is 0 and Set is 1, by declaration order.
    /// </summary>
    public enum CalculationType
    {
        /// <summary>
        /// The calculation returns a single dimension member.
        /// </summary>
        Member,

        /// <summary>
        /// The calculation returns a set of dimension members.
        /// </summary>
        Set
    }
}
