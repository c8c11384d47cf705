namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Automatic is the only named member and is also the default value.
    /// </summary>
    public enum DataMiningDiscretizationMethod
    {
        /// <summary>
        /// Lets SQL Server Analysis Services determine the discretization method.
        /// </summary>
        Automatic
    }
}
