/*
 * Turns the compiled model's syntax tree into Analysis Services project files on disk, one set for
 * each cube project. Execute checks the phase condition and the required compiler settings, then
 * builds a context from TargetPath and SsasVersion. For each cube project it emits data sources,
 * roles, the database file, dimensions and cubes in that order, sharing one dictionary of data
 * source views keyed by connection name. The data source step creates the views and the dimension
 * and cube steps add tables to them, so the views are saved only after those steps, followed by
 * the project file. Each emit step turns a node into an emitter model through a translator,
 * renders it with GetBimlFragment into a string builder and writes it with WriteFile.
 */
namespace Ixvatro.Biml.SsasEmitter
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Ixvatro.Biml.SsasEmitter.IR;
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Biml.SsasEmitter.Properties;
    using Ixvatro.Biml.SsasEmitter.Translators;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine.IR;
    using Ixvatro.Flow.FlowFramework.Engine.Kernel;
    using Ixvatro.Flow.FlowFramework.Files;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Cube;
    using Ixvatro.Languages.Biml.Dimension;
    using Ixvatro.Languages.Biml.Fact;
    using Ixvatro.Languages.Biml.MeasureGroup;
    using Ixvatro.Languages.Biml.Principal;
    using Ixvatro.Languages.Biml.Project;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Files;

    using AstNode = Ixvatro.Languages.Biml.AstNode;
    using DataSourceView = Ixvatro.Biml.SsasEmitter.IR.DataSourceView;

    #endregion Using Directives

    /// <summary>
    /// Emits Analysis Services project files for the cube projects of the compiled model.
    /// </summary>
    [PhaseFriendlyName("SsasEmitterPhase")]
    public class SsasEmitterPhase : BasicPhase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsasEmitterPhase" /> class.
        /// </summary>
        /// <param name="workflowUniqueName">Name of the workflow unique.</param>
        /// <param name="runnableContext">The runnable context.</param>
        public SsasEmitterPhase(string workflowUniqueName, RunnableContext runnableContext)
            : base(workflowUniqueName, runnableContext, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsasEmitterPhase" /> class.
        /// </summary>
        /// <param name="workflowUniqueName">Name of the workflow unique.</param>
        /// <param name="runnableContext">The runnable context.</param>
        /// <param name="condition">The condition.</param>
        public SsasEmitterPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
            : base(workflowUniqueName, runnableContext, condition)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The name of the current phase.
        /// </summary>
        public override string Name
        {
            // Fixed name, the same string as the PhaseFriendlyName attribute on the class.
            get { return "SsasEmitterPhase"; }
        }

        /// <summary>
        /// The type of Intermediate Representation their predecessors may return
        /// </summary>
        public override Type InputIRType
        {
            // Execute casts its input to this type and returns null when the cast fails.
            get { return typeof(AstIR); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Execute is the main entry point for this phase.
        /// </summary>
        /// <param name="predecessorIR">The predecessor IR.</param>
        public override IIR Execute(IIR predecessorIR)
        {
            // When the phase condition is false or the phase is disabled in the compiler settings,
            // the input passes through unchanged and nothing is written.
            if (!this.EvaluateCondition(predecessorIR) || this.IsPhaseDisabled(predecessorIR.CompilerSettings))
            {
                return predecessorIR;
            }

            var astIR = predecessorIR as AstIR;

            if (astIR == null)
            {
                return null;
            }

            var rootNode = (AstRootNode)astIR.RootItem;

            // The override flag is global state, so its current value is saved here and put back
            // before each of the returns that follow it.
            var oldStatus = VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems;

            VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = true;

            // Emission happens only if at least one cube comes from a Biml file with the Normal
            // emit type; otherwise no folder is created and the input is returned.
            if (rootNode.Cubes.Any(item => item.BimlFile != null && item.BimlFile.EmitType == XmlIRDocumentType.Normal))
            {
                // Both settings are checked before stopping, so a run missing both reports two
                // fatal errors.
                if (!astIR.CompilerSettings.ContainsKey("SsasVersion"))
                {
                    this.RunnableContext.ValidationReporter.Report(null, Severity.Fatal, ValidationCode.UnexpectedException,
                        "Internal Error: Could not find required compiler setting SsasVersion. Please contact Ixvatro Support for more information.", "Please contact Ixvatro Support");
                }

                if (!astIR.CompilerSettings.ContainsKey("TargetPath"))
                {
                    this.RunnableContext.ValidationReporter.Report(null, Severity.Fatal, ValidationCode.UnexpectedException,
                        "Internal Error: Could not find required compiler setting TargetPath. Please contact Ixvatro Support for more information.", "Please contact Ixvatro Support");
                }

                // HasFatalErrors also counts fatal errors reported earlier in the run, not just
                // the two above; in either case no files are written.
                if (this.RunnableContext.ValidationReporter.HasFatalErrors)
                {
                    VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = oldStatus;
                    return predecessorIR;
                }

                // TargetPath is converted with ToString, while SsasVersion is cast directly, so
                // that setting must already hold the SsasVersion enum value or the cast throws.
                var context = new IR.Context(this.RunnableContext, astIR.CompilerSettings["TargetPath"].ToString(), (Ixvatro.Languages.Biml.Platform.SsasVersion)astIR.CompilerSettings["SsasVersion"]);
                // Projects without their own subpath write into an SSAS subpath of the target
                // path; CreateDirectory does nothing when the folder already exists.
                var ssasPath = PathManager.AddSubpath(context.TargetPath, "SSAS");

                System.IO.Directory.CreateDirectory(ssasPath);

                IList<AstCubeProjectNode> cubeProjects;

                // Explicit cube projects take precedence. Only when there are none is a single
                // project named Analysis built, referencing every root cube with IncludeDimensions
                // set so their dimensions are emitted too; cubes of other emit types are filtered
                // out later in EmitCubes.
                if (rootNode.Projects.OfType<AstCubeProjectNode>().Any())
                {
                    cubeProjects = rootNode.Projects.OfType<AstCubeProjectNode>().ToList();
                }
                else
                {
                    cubeProjects = new List<AstCubeProjectNode>();
                    var cubeProject = new AstCubeProjectNode(rootNode) {Name = "Analysis"};

                    foreach (var cube in rootNode.Cubes)
                    {
                        cubeProject.Cubes.Add(new AstCubeReferenceNode(cubeProject) { Cube = cube, IncludeDimensions = true });
                    }

                    cubeProjects.Add(cubeProject);
                }

                // Used only for the "n/total" progress message.
                var cubeProjectCounter = 1;

                foreach (var project in cubeProjects)
                {
                    var ssasProjectPath = ssasPath;

                    // A project subpath is combined with TargetPath, not with the SSAS folder, so
                    // a subpath "Sales" yields TargetPath\Sales; projects without one share the
                    // SSAS folder.
                    if (!String.IsNullOrEmpty(project.ProjectSubpath))
                    {
                        ssasProjectPath = System.IO.Path.Combine(context.TargetPath, project.ProjectSubpath);

                        System.IO.Directory.CreateDirectory(ssasProjectPath);
                    }

                    this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, Severity.Info, "{0}/{1} Emitting Cube Project '{2}'", cubeProjectCounter++, cubeProjects.Count, project.Name);

                    var ssasProject = new SsasProject(project.Name);
                    // Starts empty for every project, so views are never shared between projects;
                    // keys are connection names.
                    var dataSourceViews = new Dictionary<string,DataSourceView>();
                    var ssasDatabase = CreateDatabase(ssasProject);

                    // Create sources and dsvs first, then cube dimensions and finally the cube.

                    this.EmitDataSources(rootNode, project, ssasProjectPath, ssasProject, dataSourceViews, context);
                    this.EmitRoles(rootNode, project, ssasProjectPath, ssasProject, ssasDatabase);

                    // Must follow EmitRoles, because each role adds its permission to the database
                    // model; writing the database earlier would leave those permissions out.
                    WriteDatabase(ssasProjectPath, ssasDatabase);

                    // Both steps look up views created by EmitDataSources; a connection without a
                    // view draws a warning for a dimension and is skipped for a cube's measure
                    // groups.
                    this.EmitDimensions(project, ssasProjectPath, ssasProject, dataSourceViews, context);
                    this.EmitCubes(project, ssasProjectPath, ssasProject, dataSourceViews, context);

                    // Saved only now, so the tables added by the dimension and cube steps are
                    // included.
                    foreach (var dsv in dataSourceViews.Values)
                    {
                        dsv.Save(ssasProjectPath);
                    }

                    // Written last, after every Add call on the project has run.
                    ssasProject.Save(ssasProjectPath);
                }
            }

            VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = oldStatus;

            return predecessorIR;
        }

        /// <summary>
        /// For each cube reference whose cube comes from a Normal-emit Biml file, writes a cube
        /// file and, when there are measure groups, a partitions file, registers the cube with the
        /// project and adds its fact tables to the matching views.
        /// </summary>
        private void EmitCubes(AstCubeProjectNode project, string ssasPath, SsasProject ssasProject, IDictionary<string, DataSourceView> dataSourceViews, IR.Context context)
        {
            var cubeEmitCounter = 1;

            // Each reference keeps its own OutputCubeLabel, so one cube referenced twice with
            // different labels is emitted twice under different names.
            var cubeEmitWorkList =
                project.Cubes
                    .Select(i => new Tuple<string, AstCubeNode>(i.OutputCubeLabel, i.Cube))
                    .Where(i => i.Item2.BimlFile != null && i.Item2.BimlFile.EmitType == XmlIRDocumentType.Normal).ToList();

            foreach (var cubeTuple in cubeEmitWorkList)
            {
                var cube = cubeTuple.Item2;
                // Name order is the reference label, then the cube's own label, then its Name;
                // e.g. both labels null and Name "Sales" gives Sales, which names both files and
                // the project entry.
                var cubeName = cubeTuple.Item1 ?? cube.OutputCubeLabel ?? cube.Name;

                this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, Severity.Info, "{0}/{1} Emitting Cube {2}", cubeEmitCounter++, cubeEmitWorkList.Count, cubeName);

                var sb = new CulturedStringBuilder();

                var ssasCube = CubeTranslator.ToEmitterModel(cubeName, cube, context);

                ssasCube.GetBimlFragment(sb, 0, true);

                var emitString = sb.ToString();

                WriteFile(emitString, ssasPath, cubeName, Resources.ExtensionSsasCubeFile);

                sb = new CulturedStringBuilder();

                var partitions = PartitionTranslator.ToEmitterModel(cubeName, cube);

                partitions.GetBimlFragment(sb, 0, true);

                emitString = sb.ToString();

                // The partitions file is written, and the two-argument AddCube used, only when the
                // translator produced at least one measure group; otherwise just the cube is
                // registered.
                if (partitions.MeasureGroups.Count > 0)
                {
                    WriteFile(emitString, ssasPath, cubeName, Resources.ExtensionSsasPartitionsFile);
                    ssasProject.AddCube(cubeName, cubeName);
                }
                else
                {
                    ssasProject.AddCube(cubeName);
                }

                // The lookup uses the connection name, the same key CreateDataSource uses; facts
                // whose connection has no view are skipped without a message.
                foreach (var mg in cube.CubeMeasureGroups)
                {
                    DataSourceView dsv;

                    if (dataSourceViews.TryGetValue(mg.Fact.Table.Connection.Name, out dsv))
                    {
                        dsv.AddTable(mg.Fact.Table);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one dimension file for each distinct dimension taken from references with
        /// IncludeDimensions plus the project's own dimensions, adding each dimension's table to
        /// its connection's view.
        /// </summary>
        private void EmitDimensions(AstCubeProjectNode project, string ssasPath, SsasProject ssasProject, IDictionary<string, DataSourceView> dataSourceViews, IR.Context context)
        {
            var cubeDimensions = project.Cubes.Where(i => i.IncludeDimensions)
                .SelectMany(i => i.Cube.CubeDimensions).Select(i => i.Dimension).Distinct();

            var projectDimensions = project.Dimensions.Select(i => i.Dimension);

            // Union and Distinct collapse repeats, so a dimension used by two cubes and also
            // listed on the project is emitted once.
            var dimensions = cubeDimensions.Union(projectDimensions).Distinct().ToList();

            var dimensionEmitCounter = 1;

            foreach (var dimension in dimensions)
            {
                DataSourceView dsv;

                // A missing view only produces a warning; the dimension file is still written.
                if (!dataSourceViews.TryGetValue(dimension.Table.Connection.Name, out dsv))
                {
                    this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, dimension, Severity.Warning, "The connection {0} referenced from dimension {1} is not included in the data source view. Please make sure the connection is included in the build as an emittable.",
                        dimension.Table.Connection.Name, dimension.Name);
                }
                else
                {
                    dsv.AddTable(dimension.Table);
                }

                this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, Severity.Info, "{0}/{1} Emitting Dimension {2}", dimensionEmitCounter++, dimensions.Count, dimension.Name);

                CreateDimension(ssasPath, ssasProject, dimension, context);
            }
        }

        /// <summary>
        /// Writes a role file for each included principal and records that principal's permission
        /// on the database model.
        /// </summary>
        private void EmitRoles(AstRootNode rootNode, AstCubeProjectNode project, string ssasPath, SsasProject ssasProject, Ixvatro.Biml.SsasEmitter.Model.Database ssasDatabase)
        {
            var principals = GetIncludedPrincipals(rootNode, project).ToList();

            var roleEmitCounter = 1;

            foreach (var principal in principals)
            {
                this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, Severity.Info, "{0}/{1} Emitting Role {2}", roleEmitCounter++, principals.Count, principal.Name);

                // Takes the first analysis database permission of the principal, or null when it
                // has none; that value goes to AddDatabasePermission unchanged.
                var ssasDatabasePermission = (AstAnalysisDatabasePermissionNode)principal.Permissions.FirstOrDefault(item => item is AstAnalysisDatabasePermissionNode);

                CreateRole(ssasPath, principal, ssasProject);

                ssasDatabase.AddDatabasePermission(principal, ssasDatabasePermission);
            }
        }

        /// <summary>
        /// Collects principals relevant to a project: all referenced cubes count regardless of
        /// IncludeDimensions, dimensions come from references with IncludeDimensions plus project
        /// dimensions, and principals listed directly on the project are always added.
        /// </summary>
        private static IEnumerable<AstPrincipalNode> GetIncludedPrincipals(AstRootNode rootNode, AstCubeProjectNode project)
        {
            // Cubes
            var projectCubes = project.Cubes.Select(i => i.Cube).ToList();

            // Cube dimensions
            var cubeDimensions = project.Cubes.Where(i => i.IncludeDimensions)
                .Select(i => i.Cube).SelectMany(i => i.CubeDimensions).Select(i => i.Dimension);

            // Project dimensions
            var projectDimensions = project.Dimensions.Select(i => i.Dimension);

            // Project allowed dimensions
            var allowedDimensions = projectDimensions.Union(cubeDimensions).Distinct().ToList();

            // All principals
            var principals = GetIncludedPrincipals(rootNode, projectCubes, allowedDimensions);

            // Union removes duplicates, so a principal found by permission scan and also listed on
            // the project appears once.
            return principals.Union(project.Principals.Select(i => i.Principal)).Distinct();
        }

        /// <summary>
        /// Scans every root principal's permissions in order; at the first permission that
        /// qualifies the principal is added and break ends its scan, so no principal is added
        /// twice. Data source and analysis database permissions qualify for any project; cube, cell
        /// and cube-dimension kinds need their cube in the list; database dimension kinds need
        /// their dimension in the list.
        /// </summary>
        private static IEnumerable<AstPrincipalNode> GetIncludedPrincipals(AstRootNode rootNode, IList<AstCubeNode> cubes, IList<AstDimensionMetadataNode> dimensions)
        {
            var principals = new List<AstPrincipalNode>();

            foreach (var principal in rootNode.Principals)
            {
                foreach (var permission in principal.Permissions)
                {
                    var principalDataSourcePermission = permission as AstDataSourcePermissionNode;

                    var principalAnalysisDatabasePermission = permission as AstAnalysisDatabasePermissionNode;

                    var principalCubePermission = permission as AstCubePermissionNode;

                    var principalCubeCellPermission = permission as AstCubeCellPermissionNode;

                    var principalCubeDimensionPermission = permission as AstCubeDimensionPermissionNode;

                    var principalDatabaseDimensionPermission = permission as AstDatabaseDimensionPermissionNode;

                    var principalCubeDimensionAttributePermission = permission as AstCubeDimensionAttributePermissionNode;

                    var principalDatabaseDimensionAttributePermission =
                        permission as AstDatabaseDimensionAttributePermissionNode;

                    if (principalDataSourcePermission != null)
                    {
                        principals.Add(principal);

                        break;
                    }

                    if (principalAnalysisDatabasePermission != null)
                    {
                        principals.Add(principal);

                        break;
                    }

                    // E.g. a principal whose only permission targets a cube outside this project
                    // matches no branch and is left out.
                    if (principalCubePermission != null &&
                        cubes.Contains(principalCubePermission.Cube))
                    {
                        principals.Add(principal);

                        break;
                    }

                    if (principalCubeCellPermission != null &&
                        cubes.Contains(principalCubeCellPermission.Cube))
                    {
                        principals.Add(principal);

                        break;
                    }

                    // The cube dimension's parent is taken with "as", so a parent that is not a
                    // cube becomes null and matches no cube in the list.
                    if (principalCubeDimensionPermission != null &&
                        cubes.Contains(principalCubeDimensionPermission.CubeDimension.ParentItem as AstCubeNode))
                    {
                        principals.Add(principal);

                        break;
                    }

                    if (principalDatabaseDimensionPermission != null &&
                        dimensions.Contains(principalDatabaseDimensionPermission.Dimension))
                    {
                        principals.Add(principal);

                        break;
                    }

                    if (principalCubeDimensionAttributePermission != null &&
                        cubes.Contains(principalCubeDimensionAttributePermission.CubeDimension.ParentItem as AstCubeNode))
                    {
                        principals.Add(principal);

                        break;
                    }

                    // Attribute permissions are matched through the attribute's owning dimension.
                    if (principalDatabaseDimensionAttributePermission != null &&
                        dimensions.Contains(principalDatabaseDimensionAttributePermission.Attribute.Dimension))
                    {
                        principals.Add(principal);

                        break;
                    }
                }
            }

            return principals;
        }

        /// <summary>
        /// Emits a data source for each distinct connection used by measure group facts and cube
        /// dimensions of references with IncludeConnections, by project dimensions with
        /// IncludeConnections, and by the project's database connections.
        /// </summary>
        private void EmitDataSources(AstRootNode rootNode, AstCubeProjectNode project, string ssasPath, SsasProject ssasProject, Dictionary<string, DataSourceView> dataSourceViews, IR.Context context)
        {
            var sourceCounter = 1;

            // Cubes
            var projectCubes = project.Cubes.Where(i => i.IncludeConnections).Select(i => i.Cube).ToList();

            // Measure groups
            var measureGroupConnections = projectCubes.SelectMany(i => i.CubeMeasureGroups).Select(i => i.Fact.Table.Connection);

            // Cube dimensions
            var cubeDimensionConnections = projectCubes.SelectMany(i => i.CubeDimensions).Select(i => i.Dimension.Table.Connection);

            // Project dimensions
            var projectDimensionConnections = project.Dimensions.Where(i => i.IncludeConnections).Select(i => i.Dimension.Table.Connection);

            // Project connections
            var projectConnections = project.Connections.Select(i => i.Connection).OfType<AstDbConnectionNode>();

            // All data sources
            var sources = measureGroupConnections.Union(cubeDimensionConnections).Union(projectDimensionConnections).Union(projectConnections).ToList();

            // Connections whose names start with an underscore get no file, no project entry and
            // no view, so dimensions on them hit the warning in EmitDimensions.
            foreach (var connection in sources.Where(item => !item.Name.StartsWith("_", StringComparison.OrdinalIgnoreCase)))
            {
                this.RunnableContext.ValidationReporter.Report(this.WorkflowUniqueName, Severity.Info, "{0}/{1} Emitting DataSource {2}", sourceCounter++, sources.Count, connection.Name);

                CreateDataSource(ssasPath, rootNode, connection, ssasProject, dataSourceViews, context);
            }
        }

        /// <summary>
        /// Registers the database name with the project now and returns the model; its file is
        /// written later by WriteDatabase once roles have added permissions.
        /// </summary>
        private static Ixvatro.Biml.SsasEmitter.Model.Database CreateDatabase(SsasProject ssasProject)
        {
            var model = DatabaseTranslator.ToEmitterModel(ssasProject.Name);

            ssasProject.AddDatabase(ssasProject.Name);

            return model;
        }

        /// <summary>
        /// Renders the database model and writes it under the database's name.
        /// </summary>
        private static void WriteDatabase(string ssasPath, Ixvatro.Biml.SsasEmitter.Model.Database database)
        {
            var sb = new CulturedStringBuilder();

            database.GetBimlFragment(sb, 0, true);

            var emitString = sb.ToString();

            WriteFile(emitString, ssasPath, database.Name, Resources.ExtensionSsasDatabaseFile);
        }

        /// <summary>
        /// Writes the role file named after the principal, registers the role with the project and
        /// returns the file path.
        /// </summary>
        private static string CreateRole(string ssasPath, AstPrincipalNode principal, SsasProject ssasProject)
        {
            var sb = new CulturedStringBuilder();

            var role = RoleTranslator.ToEmitterModel(principal);

            role.GetBimlFragment(sb, 0, true);

            var emitString = sb.ToString();

            var filePath = WriteFile(emitString, ssasPath, principal.Name, Resources.ExtensionSsasRoleFile);

            ssasProject.AddRole(principal.Name);

            return filePath;
        }

        /// <summary>
        /// Files and project entries use the dimension's SsasName, not its Name.
        /// </summary>
        private static string CreateDimension(string ssasPath, SsasProject ssasProject, AstDimensionMetadataNode dimension, IR.Context context)
        {
            var sb = new CulturedStringBuilder();

            var ssasDimension = DimensionTranslator.ToEmitterModel(dimension, context);

            ssasDimension.GetBimlFragment(sb, 0, true);

            var emitString = sb.ToString();

            var filePath = WriteFile(emitString, ssasPath, dimension.SsasName, Resources.ExtensionSsasDimensionFile);

            ssasProject.AddDimension(dimension.SsasName);

            return filePath;
        }

        /// <summary>
        /// Writes the data source file and registers it; a data source view is created only when
        /// some root table on this same connection node carries dimension or measure group
        /// metadata.
        /// </summary>
        private static string CreateDataSource(string ssasPath, AstRootNode rootNode, AstDbConnectionNode dataSource, SsasProject ssasProject, Dictionary<string, DataSourceView> dataSourceViews, IR.Context context)
        {
            var sb = new CulturedStringBuilder();

            var ssasDataSource = DataSourceTranslator.ToEmitterModel(dataSource, context);

            ssasDataSource.GetBimlFragment(sb, 0, true);

            var emitString = sb.ToString();

            var outputFile = WriteFile(emitString, ssasPath, dataSource.Name, Resources.ExtensionSsasDataSourceFile);

            ssasProject.AddDataSource(dataSource.Name);

            // The comparison is by reference to this connection node, so a different node with an
            // equal name does not count.
            if (
                rootNode.Tables.Any(
                    item =>
                    (item.AnalysisMetadata.OfType<AstDimensionMetadataNode>().Any() || item.AnalysisMetadata.OfType<AstMeasureGroupMetadataNode>().Any()) && item.Connection == dataSource))
            {
                // Dictionary.Add throws on a key already present, so two emitted connections with
                // the same name cause an exception here.
                dataSourceViews.Add(dataSource.Name, new DataSourceView(dataSource.Name, dataSource.Name, context));

                ssasProject.AddDataSourceView(dataSource.Name);
            }

            return outputFile;
        }

        #region Helpers

        /// <summary>
        /// Builds the file name as objectName.extension with invariant culture, e.g. "Sales" and
        /// extension "cube" give "Sales.cube", writes the text and returns the full path.
        /// </summary>
        private static string WriteFile(string emitString, string ssasPath, string objectName, string extension)
        {
            var outputFile = PathManager.AddSubpath(ssasPath, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", objectName, extension));

            // This StreamWriter constructor creates the file or overwrites an existing one, using
            // UTF-8.
            var sw = new System.IO.StreamWriter(outputFile);

            sw.Write(emitString);

            sw.Close();

            return outputFile;
        }

        #endregion Helpers

        #endregion Methods
    }
}
