namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// IgnoreError is 0, so an unset value raises no error for null keys.
    /// </summary>
    public enum ErrorConfigurationNullKeyNotAllowed
    {
        /// <summary>
        /// No error is generated if a null key is encountered.
        /// </summary>
        IgnoreError,

        /// <summary>
        /// Produces a warning in the event log when a null value is encountered as a key.
        /// </summary>
        ReportAndContinue,

        /// <summary>
        /// When a null value is as a key, an error is generated and processing stops.
        /// </summary>
        ReportAndStop
    }
}
