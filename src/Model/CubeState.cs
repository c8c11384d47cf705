namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Unprocessed is the only named member and is also the default value.
    /// </summary>
    public enum CubeState
    {
        /// <summary>
        /// Cube is processed with structure but no data.
        /// </summary>
        Unprocessed
    }
}
