namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Preserve is 0, so an unset value keeps invalid XML characters.
    /// </summary>
    public enum InvalidXmlCharacters
    {
        /// <summary>
        /// Preserve the invalid XML.
        /// </summary>
        Preserve,

        /// <summary>
        /// Remove the invalid XML.
        /// </summary>
        Remove,

        /// <summary>
        /// Replace the invalid XML.
        /// </summary>
        Replace
    }
}
