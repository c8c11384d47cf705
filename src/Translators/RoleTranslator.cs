/*
 * Creates Analysis Services role and database permission objects for a principal. A role gets one
 * member named after the principal and uses that name as its ID and Name. A database permission is
 * keyed by the principal's name and takes its flags from the permission node, or off-values when
 * there is none. Read is allowed and Write is none in both cases.
 */
using System;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class RoleTranslator
    {
        public static Role ToEmitterModel(AstPrincipalNode astPrincipalNode)
        {
            // The role has a null parent, so it is a root object. CreatedTimestamp is local time
            // at translation, so output differs between runs.
            Role role = new Role(null);
            role.CreatedTimestamp = DateTime.Now;
            // All five listed principal types are handled identically, producing one member with
            // the principal's name. Any other value throws ArgumentOutOfRangeException.
            switch (astPrincipalNode.PrincipalType)
            {
                case PrincipalType.RemainingPrincipals:
                case PrincipalType.WindowsUser:
                case PrincipalType.WindowsGroup:
                case PrincipalType.SqlLogin:
                case PrincipalType.SqlUser:
                    RoleMember roleMember = new RoleMember(role);
                    roleMember.Name = astPrincipalNode.Name;
                    role.Members.Add(roleMember);
                    role.ID = astPrincipalNode.Name;
                    role.Name = astPrincipalNode.Name;
                    return role;
                default:
                    throw new ArgumentOutOfRangeException("astPrincipalNode", "PrincipalType is not a valid option");
            }
        }

        /// <summary>
        /// When permission is null, Administer and Process are false and ReadDefinition is None.
        /// </summary>
        public static DatabasePermission ToDatabasePermission(Languages.Biml.AstNamedNode principal, Languages.Biml.Principal.AstAnalysisDatabasePermissionNode permission, Flow.FlowFramework.Model.IFrameworkItem database)
        {
            DatabasePermission databasePermission = new DatabasePermission(database);
            databasePermission.ID = principal.Name;
            databasePermission.Name = principal.Name;
            if (permission == null)
            {
                databasePermission.Administer = false;
                databasePermission.Process = false;
                databasePermission.ReadDefinition = PermissionAllowedValue.None;
            }
            else
            {
                // FullControl maps to Administer, and the ReadDefinition boolean maps to Allowed
                // or None.
                databasePermission.Administer = permission.FullControl;
                databasePermission.Process = permission.Process;
                databasePermission.ReadDefinition = (permission.ReadDefinition ? PermissionAllowedValue.Allowed : PermissionAllowedValue.None);
            }
            // RoleID is the principal's name, which matches the ID that ToEmitterModel gives a
            // role built from a principal with the same name.
            databasePermission.RoleID = principal.Name;
            // The two timestamps read DateTime.Now separately, so they can differ slightly.
            databasePermission.CreatedTimestamp = DateTime.Now;
            databasePermission.LastSchemaUpdate = DateTime.Now;
            // Read is Allowed and Write is None regardless of the permission node.
            databasePermission.Read = PermissionAllowedValue.Allowed;
            databasePermission.Write = PermissionAllowedValue.None;
            return databasePermission;
        }
    }
}
