namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Unchanged is 0, so an unset value leaves the password in place.
    /// </summary>
    public enum DataSourceSecurity
    {
        /// <summary>
        /// The password will not be modified and will be returned as is.
        /// </summary>
        Unchanged,

        /// <summary>
        /// The password will be omitted from the connection string returned.
        /// </summary>
        PasswordRemoved,
    }
}
