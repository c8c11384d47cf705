/*
 * Creates the parentless root database for a project, using the project name as both ID and name,
 * stamping both timestamps with the local current time and starting it unprocessed.
 */
#region Namespaces

using System;
using Ixvatro.Biml.SsasEmitter.Model;

#endregion Namespaces

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class DatabaseTranslator
    {
        public static Database ToEmitterModel(string projectName)
        {
            Database database = new Database(null)
            {
                ID                  = projectName,
                Name                = projectName,
                CreatedTimestamp    = DateTime.Now,
                LastSchemaUpdate    = DateTime.Now,
                State               = CubeState.Unprocessed
            };

            // The impersonation settings take the new database as their parent, so they can only
            // be built after it exists.
            database.DataSourceImpersonationInfo = 
                new ImpersonationInfo(database)
                    {
                        ImpersonationMode       = ImpersonationMode.Default, 
                        ImpersonationInfoSecurity = DataSourceSecurity.Unchanged
                    };
            return database;
        }
    }
}
