/*
 * Tests that the Analysis Services emitter writes data source (.ds), role (.role) and database
 * (.database) files, and lists them in the .dwproj project file. Each test builds a SampleModel,
 * adds connections, principals, permissions or projects to its root, calls Run, then reads the
 * written XML back by file name. Emitted files are queried in the Engine namespace, while the
 * project file's elements are looked up without a namespace. The private helpers and OtherObjects
 * only build nodes. OtherObjects supplies a cube and dimension that no project includes, so tests
 * can check that permissions on them produce no role.
 */
namespace Ixvatro.Biml.SsasEmitter.Tests
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Project;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Task;
    using Xunit;

    public class DataSourceAndRoleTests
    {
        /// <summary>
        /// Shared with SampleModel so that every element lookup in the emitted .ds, .role and
        /// .database files uses the same namespace.
        /// </summary>
        private static readonly XNamespace Engine = SampleModel.Engine;

        [Fact]
        public void WritesADataSourcePerConnectionOfTheProject()
        {
            var model = new SampleModel();
            // ConnectTimeout 45 is expected back as the duration "PT45S", and MaxActiveConnections
            // 7 as the text "7".
            var warehouse = new AstDbConnectionNode(model.Root) { Name = "Warehouse", ConnectionString = "Data Source=dw", ConnectTimeout = 45, MaxActiveConnections = 7 };
            warehouse.AnalysisMetadata = new AstAnalysisServicesConnectionMetadataNode(warehouse) { ImpersonationMode = SsasImpersonationMode.ImpersonateAccount, AccountToImpersonate = @"CORP\svc", IsolationLevel = IsolationLevel.Snapshot };
            // This connection is added to the project like the others, yet the test expects no
            // "_Staging.ds" file and no project entry for it.
            var staging = new AstDbConnectionNode(model.Root) { Name = "_Staging", ConnectionString = "Data Source=stage" };
            // The sample principal's permission on Warehouse is expected to appear inside
            // Warehouse.ds with RoleID "Readers".
            model.Principal.Permissions.Add(new AstDataSourcePermissionNode(model.Principal) { Connection = warehouse, Access = PermissionAccessType.Read });
            // model.Connection is the connection the test reads back as Sales.ds, the one with no
            // analysis metadata.
            AddProject(model, model.Connection, warehouse, staging);

            model.Run();

            Assert.Contains("Sales.ds", model.Written());
            Assert.Contains("Warehouse.ds", model.Written());
            Assert.DoesNotContain("_Staging.ds", model.Written());

            var account = model.Read("Warehouse.ds").Root;
            Assert.Equal("Data Source=dw", (string)account.Element(Engine + "ConnectionString"));
            Assert.Equal("PT45S", (string)account.Element(Engine + "Timeout"));
            Assert.Equal("7", (string)account.Element(Engine + "MaxActiveConnections"));
            Assert.Equal("Snapshot", (string)account.Element(Engine + "Isolation"));
            var impersonation = account.Element(Engine + "ImpersonationInfo");
            Assert.Equal("ImpersonateAccount", (string)impersonation.Element(Engine + "ImpersonationMode"));
            Assert.Equal(@"CORP\svc", (string)impersonation.Element(Engine + "Account"));
            // With ImpersonateAccount and an account set, the security flag is expected to be
            // "PasswordRemoved", where the other modes give "Unchanged".
            Assert.Equal("PasswordRemoved", (string)impersonation.Element(Engine + "ImpersonationInfoSecurity"));
            var permission = account.Element(Engine + "DataSourcePermissions").Element(Engine + "DataSourcePermission");
            Assert.Equal("Readers", (string)permission.Element(Engine + "RoleID"));
            Assert.Equal("Allowed", (string)permission.Element(Engine + "Read"));

            var plain = model.Read("Sales.ds").Root;
            // A connection without metadata is expected to fall back to ReadCommitted isolation
            // and a 30-second timeout.
            Assert.Equal("ReadCommitted", (string)plain.Element(Engine + "Isolation"));
            Assert.Equal("PT30S", (string)plain.Element(Engine + "Timeout"));
            // ImpersonationInfo is still written without metadata, so only its Account child is
            // expected to be missing.
            Assert.Null(plain.Element(Engine + "ImpersonationInfo").Element(Engine + "Account"));
            // With no permission targeting Sales, the whole DataSourcePermissions element is
            // expected to be left out.
            Assert.Null(plain.Element(Engine + "DataSourcePermissions"));

            var project = model.Read("Analysis.dwproj").Root;
            // Sorting the names makes the check independent of emit order, and the list confirms
            // "_Staging.ds" is left out of the project too.
            Assert.Equal(new[] { "Sales.ds", "Warehouse.ds" }, project.Element("DataSources").Elements("ProjectItem").Select(i => (string)i.Element("Name")).OrderBy(n => n));
        }

        /// <summary>
        /// Even with AccountToImpersonate set, each of these modes is expected to drop the account
        /// and report "Unchanged" security.
        /// </summary>
        [Theory]
        [InlineData(SsasImpersonationMode.ImpersonateServiceAccount)]
        [InlineData(SsasImpersonationMode.ImpersonateCurrentUser)]
        [InlineData(SsasImpersonationMode.Default)]
        public void WritesNoAccountForOtherImpersonationModes(SsasImpersonationMode mode)
        {
            var model = new SampleModel();
            model.Connection.AnalysisMetadata = new AstAnalysisServicesConnectionMetadataNode(model.Connection) { ImpersonationMode = mode, AccountToImpersonate = @"CORP\svc" };

            // Run returns the model, so the written file can be read in the same expression.
            var impersonation = model.Run().Read("Sales.ds").Root.Element(Engine + "ImpersonationInfo");

            Assert.Equal(mode.ToString(), (string)impersonation.Element(Engine + "ImpersonationMode"));
            Assert.Equal("Unchanged", (string)impersonation.Element(Engine + "ImpersonationInfoSecurity"));
            Assert.Null(impersonation.Element(Engine + "Account"));
        }

        [Fact]
        public void WritesARolePerIncludedPrincipalAndTheDatabase()
        {
            var model = new SampleModel();
            var admins = AddPrincipal(model, "Admins");
            // FullControl false is expected to give no true Administer, while Process and
            // ReadDefinition carry through.
            admins.Permissions.Add(new AstAnalysisDatabasePermissionNode(admins) { FullControl = false, Process = true, ReadDefinition = true });
            var outsiders = AddPrincipal(model, "Outsiders");
            var other = new OtherObjects(model);
            // Outsiders only holds permissions on OtherObjects, which is outside the project, so
            // no Outsiders.role is expected.
            outsiders.Permissions.Add(new AstCubePermissionNode(outsiders) { Cube = other.Cube, Access = PermissionAccessType.Read });
            outsiders.Permissions.Add(new AstDatabaseDimensionPermissionNode(outsiders) { Dimension = other.Dimension, Access = PermissionAccessType.Read });

            model.Run();

            Assert.Contains("Admins.role", model.Written());
            // Readers.role is expected here although this test adds no Readers principal, so the
            // name comes from the sample model.
            Assert.Contains("Readers.role", model.Written());
            Assert.DoesNotContain("Outsiders.role", model.Written());
            var role = model.Read("Admins.role").Root;
            Assert.Equal("Admins", (string)role.Element(Engine + "ID"));
            Assert.Equal("Admins", (string)role.Element(Engine + "Name"));
            Assert.Equal("Admins", (string)role.Element(Engine + "Members").Element(Engine + "Member").Element(Engine + "Name"));

            var database = model.Read("Analysis.database").Root;
            Assert.Equal("Analysis", (string)database.Element(Engine + "ID"));
            Assert.Equal("Analysis", (string)database.Element(Engine + "Name"));
            Assert.Equal("Default", (string)database.Element(Engine + "DataSourceImpersonation").Element(Engine + "ImpersonationMode"));
            // ToDictionary throws on a repeated RoleID, so this also checks that each role has
            // exactly one database permission.
            var permissions = database.Element(Engine + "DatabasePermissions").Elements().ToDictionary(p => (string)p.Element(Engine + "RoleID"));
            Assert.Equal(new[] { "Admins", "Readers" }, permissions.Keys.OrderBy(k => k));
            // A missing Administer element reads as null and counts as false through the ??
            // fallback.
            Assert.False((bool?)permissions["Admins"].Element(Engine + "Administer") ?? false);
            Assert.Equal("true", (string)permissions["Admins"].Element(Engine + "Process"));
            Assert.Equal("Allowed", (string)permissions["Admins"].Element(Engine + "ReadDefinition"));
            // Readers has no database permission, so it is expected to get Process "false" and
            // ReadDefinition "None".
            Assert.Equal("false", (string)permissions["Readers"].Element(Engine + "Process"));
            Assert.Equal("None", (string)permissions["Readers"].Element(Engine + "ReadDefinition"));

            var project = model.Read("Analysis.dwproj").Root;
            Assert.Equal(new[] { "Admins.role", "Readers.role" }, project.Element("Roles").Elements("ProjectItem").Select(i => (string)i.Element("Name")).OrderBy(n => n));
            Assert.Equal("Analysis.database", (string)project.Element("Database").Element("Name"));
        }

        [Theory]
        [InlineData("Cube")]
        [InlineData("CubeCell")]
        [InlineData("CubeDimension")]
        [InlineData("DatabaseDimension")]
        [InlineData("CubeDimensionAttribute")]
        [InlineData("DatabaseDimensionAttribute")]
        public void WritesARoleOnlyForPermissionsOnObjectsOfTheProject(string kind)
        {
            var model = new SampleModel();
            var other = new OtherObjects(model);
            var inside = AddPrincipal(model, "Inside");
            // Inside targets the sample model's cube, cube dimension and attribute, while Outside
            // gets the same kind of permission on OtherObjects.
            inside.Permissions.Add(Permission(kind, inside, model.Cube, model.CubeDimension, model.ProductAttribute));
            var outside = AddPrincipal(model, "Outside");
            outside.Permissions.Add(Permission(kind, outside, other.Cube, other.CubeDimension, other.Attribute));

            model.Run();

            Assert.Contains("Inside.role", model.Written());
            Assert.DoesNotContain("Outside.role", model.Written());
        }

        [Fact]
        public void WritesARoleForEachPrincipalNamedByTheProject()
        {
            var model = new SampleModel();
            var auditors = AddPrincipal(model, "Auditors");
            var project = AddProject(model, model.Connection);
            // Once the project names principals, only Auditors is expected to get a role file, and
            // the sample Readers principal gets none.
            project.Principals.Add(new AstPrincipalReferenceNode(project) { Principal = auditors });

            model.Run();

            Assert.Contains("Auditors.role", model.Written());
            Assert.DoesNotContain("Readers.role", model.Written());
        }

        [Fact]
        public void RefusesAPrincipalTypeTheRoleTranslatorDoesNotKnow()
        {
            var model = new SampleModel();
            // The cast forces a PrincipalType that the role translator is expected to reject.
            model.Principal.PrincipalType = (PrincipalType)99;

            Assert.Throws<ArgumentOutOfRangeException>(() => model.Run());
            // The throw is expected to stop emission before Readers.role is written.
            Assert.DoesNotContain("Readers.role", model.Written());
        }

        /// <summary>
        /// The constructor takes the parent, but the principal is only part of the model once it is
        /// added to Root.Principals. Every principal is created as a WindowsUser.
        /// </summary>
        private static AstPrincipalNode AddPrincipal(SampleModel model, string name)
        {
            var principal = new AstPrincipalNode(model.Root) { Name = name, PrincipalType = PrincipalType.WindowsUser };
            model.Root.Principals.Add(principal);
            return principal;
        }

        /// <summary>
        /// Maps each theory kind to one permission node owned by the principal. The default branch
        /// covers "DatabaseDimensionAttribute" and any other string.
        /// </summary>
        private static AstPermissionBaseNode Permission(string kind, AstPrincipalNode principal, AstCubeNode cube, AstCubeDimensionNode cubeDimension, AstAttributeNode attribute)
        {
            switch (kind)
            {
                case "Cube":
                    return new AstCubePermissionNode(principal) { Cube = cube, Access = PermissionAccessType.Read };
                case "CubeCell":
                    return new AstCubeCellPermissionNode(principal) { Cube = cube, ReadPermissions = "1" };
                case "CubeDimension":
                    return new AstCubeDimensionPermissionNode(principal) { CubeDimension = cubeDimension, Access = PermissionAccessType.Read };
                case "DatabaseDimension":
                    // The dimension is taken from the attribute, so the cubeDimension argument is
                    // unused for this kind.
                    return new AstDatabaseDimensionPermissionNode(principal) { Dimension = attribute.Dimension, Access = PermissionAccessType.Read };
                case "CubeDimensionAttribute":
                    return new AstCubeDimensionAttributePermissionNode(principal) { CubeDimension = cubeDimension, Attribute = attribute };
                default:
                    return new AstDatabaseDimensionAttributePermissionNode(principal) { Attribute = attribute };
            }
        }

        /// <summary>
        /// The project is always named "Analysis", which gives the Analysis.dwproj and
        /// Analysis.database names read back by the tests. Each connection is wrapped in a
        /// reference node owned by the project.
        /// </summary>
        private static AstCubeProjectNode AddProject(SampleModel model, params AstDbConnectionNode[] connections)
        {
            var project = new AstCubeProjectNode(model.Root) { Name = "Analysis" };
            foreach (var connection in connections)
            {
                project.Connections.Add(new AstConnectionReferenceNode(project) { Connection = connection });
            }

            model.Root.Projects.Add(project);
            return project;
        }
    }

    /// <summary>A cube and a dimension that no cube project includes.</summary>
    internal sealed class OtherObjects
    {
        /// <summary>
        /// Builds a table, attaches dimension metadata with one attribute to it, then creates a
        /// cube whose cube dimension points at that dimension. None of these nodes is added to a
        /// project.
        /// </summary>
        public OtherObjects(SampleModel model)
        {
            var table = new AstTableNode(model.Root) { Name = "DimOther", Schema = model.Schema, Connection = model.Connection };
            Dimension = new AstDimensionMetadataNode(table) { Name = "Other" };
            // Attaching the dimension to the table's AnalysisMetadata ties it to the DimOther
            // table on the sample schema and connection.
            table.AnalysisMetadata.Add(Dimension);
            Attribute = new AstAttributeNode(Dimension) { Name = "Other" };
            Dimension.Attributes.Add(Attribute);
            Cube = new AstCubeNode(model.Root) { Name = "Other" };
            CubeDimension = new AstCubeDimensionNode(Cube) { Name = "Other", Dimension = Dimension };
            Cube.CubeDimensions.Add(CubeDimension);
        }

        public AstDimensionMetadataNode Dimension { get; }

        public AstAttributeNode Attribute { get; }

        public AstCubeNode Cube { get; }

        public AstCubeDimensionNode CubeDimension { get; }
    }
}
