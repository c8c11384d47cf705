namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Many is declared first, so it is 0 and is the default value.
    /// </summary>
    public enum Cardinality
    {
        /// <summary>
        /// An attribute relationship cardinality in which there is a one-to-many relationship between two related attributes.
        /// </summary>
        Many,

        /// <summary>
        /// An attribute relationship cardinality in which there is a one-to-one relationship between two related attributes.
        /// </summary>
        One
    }
}
