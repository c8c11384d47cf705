namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Members take their values from declaration order, starting at zero, so Regular is 0.
    /// Reordering them changes the stored numbers.
    /// </summary>
    public enum AttributeUsage
    {
        /// <summary>
        /// This value indicates that the attribute is a regular attribute.
        /// </summary>
        Regular,

        /// <summary>
        /// This value indicates that the attribute is related to the granularity of the dimension.
        /// </summary>
        Key,

        /// <summary>
        /// This value indicates that the attribute is not related to the granularity of the dimension but it belongs to a parent/child hierarchy.
        /// </summary>
        Parent
    }
}
