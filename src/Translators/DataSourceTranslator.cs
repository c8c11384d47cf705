/*
 * Builds the emitter's DataSource object for a relational database connection, and builds a
 * data-source-view binding reference for a named connection. ToEmitterModel first sets the fields
 * every connection gets. It then chooses impersonation and isolation either from the connection's
 * analysis metadata or from fixed defaults. After that it sets timestamps, limits and namespaces,
 * and finally translates each data source permission that refers back to the connection through
 * PermissionTranslator, passing the shared Context along.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Principal;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class DataSourceTranslator
    {
        public static DataSource ToEmitterModel(AstDbConnectionNode astConnectionNode, Context context)
        {
            // ID and Name both take the connection name, so two connections with the same name
            // give data sources with the same ID. CreatedTimestamp is read from the local clock,
            // so the output differs between runs.
            var dataSource = new DataSource(null)
            {
                DataSourceType = XsiDataSourceType.RelationalDataSource,
                ID = astConnectionNode.Name,
                Name = astConnectionNode.Name,
                ConnectionString = astConnectionNode.ConnectionString,
                ConnectionStringSecurity = DataSourceSecurity.Unchanged,
                CreatedTimestamp = DateTime.Now
            };

            // If not an analysis services connection, then just setup defaults and move on.
            if (astConnectionNode.AnalysisMetadata != null)
            {
                var astAnalysisServicesConnectionMetadataNode = astConnectionNode.AnalysisMetadata;

                ImpersonationMode mode = ImpersonationMode.Default;

                // Each of the four source impersonation modes maps to the emitter mode of the same
                // name; any other value keeps the Default assigned above.
                switch (astAnalysisServicesConnectionMetadataNode.ImpersonationMode)
                {
                    case SsasImpersonationMode.Default:
                        mode = ImpersonationMode.Default;
                        break;
                    case SsasImpersonationMode.ImpersonateCurrentUser:
                        mode = ImpersonationMode.ImpersonateCurrentUser;
                        break;
                    case SsasImpersonationMode.ImpersonateServiceAccount:
                        mode = ImpersonationMode.ImpersonateServiceAccount;
                        break;
                    case SsasImpersonationMode.ImpersonateAccount:
                        mode = ImpersonationMode.ImpersonateAccount;
                        break;
                }

                // Only ImpersonateAccount carries an account name and marks the info as
                // PasswordRemoved; every other mode leaves Account null and the security
                // Unchanged.
                dataSource.ImpersonationInfo = new ImpersonationInfo(dataSource)
                {
                    Account = astAnalysisServicesConnectionMetadataNode.ImpersonationMode == SsasImpersonationMode.ImpersonateAccount 
                        ? astAnalysisServicesConnectionMetadataNode.AccountToImpersonate 
                        : null,
                    ImpersonationMode = mode,
                    ImpersonationInfoSecurity = astAnalysisServicesConnectionMetadataNode.ImpersonationMode == SsasImpersonationMode.ImpersonateAccount
                        ? DataSourceSecurity.PasswordRemoved
                        : DataSourceSecurity.Unchanged
                };
                // Isolation comes from the metadata's isolation level, mapped into
                // DataSourceIsolation through the generic Convert helper.
                dataSource.Isolation = astAnalysisServicesConnectionMetadataNode.IsolationLevel.Convert<Ixvatro.Languages.Biml.Task.IsolationLevel, DataSourceIsolation>();
            }
            else
            {
                // Without analysis metadata the data source gets default impersonation, no account
                // and ReadCommitted isolation.
                dataSource.ImpersonationInfo = new ImpersonationInfo(dataSource)
                {
                    Account = null,
                    ImpersonationMode = ImpersonationMode.Default,
                    ImpersonationInfoSecurity = DataSourceSecurity.Unchanged
                };

                dataSource.Isolation = DataSourceIsolation.ReadCommitted;
            }

            dataSource.LastSchemaUpdate = DateTime.Now;
            dataSource.MaxActiveConnections = astConnectionNode.MaxActiveConnections;
            // ConnectTimeout is read as whole seconds: a value of 30 gives a 30-second TimeSpan.
            dataSource.Timeout = new TimeSpan(0, 0, astConnectionNode.ConnectTimeout);
            // These are fixed schema namespace URIs, the same for every data source this method
            // builds.
            dataSource.XsdNamespace = "http://www.w3.org/2001/XMLSchema";
            dataSource.XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
            dataSource.Ddl2Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2";
            dataSource.Ddl22Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2/2";
            dataSource.Ddl100100Namespace = "http://schemas.microsoft.com/analysisservices/2008/engine/100/100";
            dataSource.DwdNamespace = "http://schemas.microsoft.com/DataWarehouse/Designer/1.0";

            // Permissions are numbered from 1 because index is incremented before each call, so
            // the first matching reference gets 1 and the second gets 2.
            int index = 0;
            // Process Data Source Permissions
            foreach (var reference in astConnectionNode.References.Where(item => item.ReferencingItem.GetType() == typeof(AstDataSourcePermissionNode)))
            {
                var astDataSourcePermissionNode = (AstDataSourcePermissionNode)reference.ReferencingItem;

                index++;

                dataSource.DataSourcePermissions.Add(
                    PermissionTranslator.ToDataSourcePermission(astDataSourcePermissionNode, dataSource, index, context));
            }

            return dataSource;
        }

        /// <summary>
        /// Builds a data-source-view binding whose DataSourceViewID is the connection's name,
        /// parented under the given item; the connection may be any named item.
        /// </summary>
        public static DataSourceReference GetDataSourceReference(INamedItem connection, IFrameworkItem parentItem)
        {
            return new DataSourceReference(parentItem)
            {
                DataSourceViewID = connection.Name,
                XsiBindingType = XsiSourceBindingType.DataSourceViewBinding
            };
        }
    }
}
