using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// IgnoreError = 0, ReportAndContinue = 1, ReportAndStop = 2. These match
    /// ErrorConfigurationKeyDuplicate only because the declaration order is the same.
    /// </summary>
    public enum ErrorConfigurationKeyNotFound
    {
        /// <summary>
        /// Ignores key not found errors.
        /// </summary>
        IgnoreError,

        /// <summary>
        /// Produces a warning in the event log when the data source fails to match an existing member in the dimension.
        /// </summary>
        ReportAndContinue,

        /// <summary>
        /// Stops processing and produces an error when the data source fails to match an existing member in the dimension.
        /// </summary>
        ReportAndStop
    }
}
