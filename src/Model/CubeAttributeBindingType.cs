namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// All is the only named member and is also the default value.
    /// </summary>
    public enum CubeAttributeBindingType
    {
        /// <summary>
        /// Indicates that all attributes within the CubeDimension are bound to the cube.
        /// </summary>
        All
    }
}
