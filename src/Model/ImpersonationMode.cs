namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Default is declared last, so its value is 3. An unset field holds ImpersonateAccount (0),
    /// not Default.
    /// </summary>
    public enum ImpersonationMode
    {
        /// <summary>
        /// Impersonate a specific account that is provided.
        /// </summary>
        ImpersonateAccount,

        /// <summary>
        /// Use the server's service account.
        /// </summary>
        ImpersonateServiceAccount,

        /// <summary>
        /// Use the current user's account.
        /// </summary>
        ImpersonateCurrentUser,

        /// <summary>
        /// Use the default impersonation mode.
        /// </summary>
        Default
    }
}
