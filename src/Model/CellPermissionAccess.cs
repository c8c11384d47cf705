namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Read is 0, so an unset field of this type means Read.
    /// </summary>
    public enum CellPermissionAccess
    {
        /// <summary>
        /// Allow read access on the cell.
        /// </summary>
        Read,

        /// <summary>
        /// Allow conditional read access on the cell.
        /// </summary>
        ReadContingent,

        /// <summary>
        /// Allow read and write access on the cell.
        /// </summary>
        ReadWrite
    }
}
