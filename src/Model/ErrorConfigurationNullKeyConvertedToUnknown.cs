namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// This enum has the same member names and order as ErrorConfigurationNullKeyNotAllowed.
    /// Keeping that order aligned keeps the numbers equal, from IgnoreError 0 to ReportAndStop 2.
    /// </summary>
    public enum ErrorConfigurationNullKeyConvertedToUnknown
    {
        /// <summary>
        /// When a null value is encountered as a key, no error is generated.
        /// </summary>
        IgnoreError,

        /// <summary>
        /// Produces a warning in the event log when a null value is encountered as a key.
        /// The null value is converted to an unknown member.
        /// </summary>
        ReportAndContinue,

        /// <summary>
        /// When a null value is encountered as a key, an error is generated and processing stops.
        /// </summary>
        ReportAndStop
    }
}
