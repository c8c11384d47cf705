namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// StopProcessing is 0, so an unset limit action stops processing.
    /// </summary>
    public enum ErrorConfigurationKeyErrorLimitAction
    {
        /// <summary>
        /// Stop processing when the number of errors (as specified by ErrorLimit) have occured.
        /// </summary>
        StopProcessing,

        /// <summary>
        /// Ignore errors when the number of errors (as specified by ErrorLimit).
        /// </summary>
        StopLogging,
    }
}
