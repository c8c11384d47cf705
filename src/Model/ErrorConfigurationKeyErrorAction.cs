namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// ConvertToUnknown is 0, so it is the default when no action is set.
    /// </summary>
    public enum ErrorConfigurationKeyErrorAction
    {
        /// <summary>
        /// Converts a key that is not valid to a null key (unknown member in the dimension).
        /// </summary>
        ConvertToUnknown,

        /// <summary>
        /// Discards the entire record in the dimension.
        /// </summary>
        DiscardRecord,
    }
}
