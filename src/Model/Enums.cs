namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Defines how an impersonation operation on a SQL Server database is performed.  (Was: ImpersonationMode)
    /// </summary>
    public enum ImpersonationMode
    {
        /// <summary>
        /// When performing an impersonation operation, switch into the specified account name. Specify an account name in Microsoft Windows NT 4.0 account name format (Was: ImpersonateAccount)
        /// </summary>
        ImpersonateAccount = 2,

        /// <summary>
        /// When performing an impersonation operation, revert to the credentials of the service. Note: This choice is intended for administrative, not pass through scenarios. (Was: ImpersonateServiceAccount)
        /// </summary>
        ImpersonateServiceAccount = 3,

        /// <summary>
        /// When performing an impersonation operation, keep the existing credentials, which can either be the credentials of the service or the user. (Was: ImpersonateCurrentUser)
        /// </summary>
        ImpersonateCurrentUser = 4,

        /// <summary>
        /// When performing an impersonation operation, use the effective credentials of the user who opened a connection or provided the key. Note: This choice is intended for pass through scenarios that utilize HTTP Integrated Windows authentication in the connection string or explicitly requested to be used in an XMLA command. (Was: ImpersonateAuthenticatedUser)
        /// </summary>
        ImpersonateAuthenticatedUser = 5,

        /// <summary>
        /// The impersonation setting does not affect SQL Server database connectivity.  (Was: ImpersonateDefault)
        /// </summary>
        ImpersonateDefault = -1,
    }
}
