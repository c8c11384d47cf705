namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// IgnoreError is 0, so an unset value ignores duplicates. The key-not-found and null-key enums
    /// use the same three member names, but the types are distinct and do not convert implicitly.
    /// </summary>
    public enum ErrorConfigurationKeyDuplicate
    {
        /// <summary>
        /// Ignores duplicate key errors.
        /// </summary>
        IgnoreError,

        /// <summary>
        /// Produces a warning in the event log when processing encounters duplicate key values.
        /// A member will be created for the first instance of the key. No member will be created for duplicate instances of the key in the same dimension.
        /// </summary>
        ReportAndContinue,

        /// <summary>
        /// Stops processing and produces an error when processing encounters duplicate key values.
        /// A member will be created for the first instance of the key. Subsequent instances of the key in the same dimension will be ignored.
        /// </summary>
        ReportAndStop
    }
}
