using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// ReadCommitted is 0, so an unset isolation value means ReadCommitted, not Snapshot.
    /// </summary>
    public enum DataSourceIsolation
    {
        /// <summary>
        /// Isolates write transactions from other writes and prevents data changes using select.
        /// </summary>
        ReadCommitted,

        /// <summary>
        /// Uses a transaction level snapshot that allows for multiple concurrent data snapshots.
        /// </summary>
        Snapshot
    }
}
