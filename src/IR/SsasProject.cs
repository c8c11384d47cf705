/*
 * Builds an Analysis Services project file from a template loaded from an embedded resource. Each
 * Add method inserts a "{name}.{extension}" entry with Name and FullPath under a fixed section of
 * the project XML. AddCube with a partition nests the partition under a Dependencies element of
 * that cube's entry. Changes stay in memory until Save writes "{Name}.{extension}" under the given
 * path.
 */
namespace Ixvatro.Biml.SsasEmitter.IR
{
    using System.Globalization;
    using System.Xml;
    using System.Xml.XPath;
    using Ixvatro.Biml.SsasEmitter.Properties;
    using Ixvatro.Utility.Files;

    internal class SsasProject
    {
        /// <summary>
        /// Loaded once in the constructor and edited in place by every Add method.
        /// </summary>
        private readonly XmlDocument _projectXmlDocument;

        public string Name { get; private set; }

        public SsasProject(string projectName)
        {
            this.Name = projectName;

            this._projectXmlDocument = new XmlDocument();
            this._projectXmlDocument.Load(this.GetType().Assembly.GetManifestResourceStream("Ixvatro.Biml.SsasEmitter.Content.AnalysisProject.dwproj"));
        }

        public void AddDataSource(string dataSourceName)
        {
            AddProjectItem(this._projectXmlDocument, dataSourceName, "//Project/DataSources", Resources.ExtensionSsasDataSourceFile);
        }

        public void AddDataSourceView(string dataSourceViewName)
        {
            AddProjectItem(this._projectXmlDocument, dataSourceViewName, "//Project/DataSourceViews", Resources.ExtensionSsasDataSourceViewFile);
        }

        public void AddDimension(string dimensionName)
        {
            AddProjectItem(this._projectXmlDocument, dimensionName, "//Project/Dimensions", Resources.ExtensionSsasDimensionFile);
        }

        public void AddCube(string cubeName)
        {
            AddProjectItem(this._projectXmlDocument, cubeName, "//Project/Cubes", Resources.ExtensionSsasCubeFile);
        }

        /// <summary>
        /// Adds the cube entry first, because the dependency lookup below finds that entry by its
        /// Name.
        /// </summary>
        public void AddCube(string cubeName, string partitionName)
        {
            AddProjectItem(this._projectXmlDocument, cubeName, "//Project/Cubes", Resources.ExtensionSsasCubeFile);

            // For cube "Sales" the XPath matches the ProjectItem whose Name is "Sales.<cube
            // extension>".
            AddProjectItemDependency(this._projectXmlDocument,
                partitionName, 
                "//Project/Cubes/ProjectItem[Name='" + string.Format(CultureInfo.InvariantCulture, "{0}.{1}", cubeName, Resources.ExtensionSsasCubeFile) + "']",
                Resources.ExtensionSsasPartitionsFile);
        }

        public void AddRole(string roleName)
        {
            AddProjectItem(this._projectXmlDocument, roleName, "//Project/Roles", Resources.ExtensionSsasRoleFile);
        }

        /// <summary>
        /// Unlike the other sections, Name and FullPath are appended directly to the Database
        /// element, without a ProjectItem wrapper.
        /// </summary>
        public void AddDatabase(string databaseName)
        {
            var database = this._projectXmlDocument.CreateNavigator().SelectSingleNode("//Project/Database");

            var name = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", databaseName, Resources.ExtensionSsasDatabaseFile);
            database.AppendChildElement(string.Empty, "Name", string.Empty, name);
            database.AppendChildElement(string.Empty, "FullPath", string.Empty, name);
        }

        public void Save(string ssasPath)
        {
            if (this._projectXmlDocument != null)
            {
                var projectFile = PathManager.AddSubpath(ssasPath, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Name, Resources.ExtensionSsasProjectFile));
                this._projectXmlDocument.Save(projectFile);
            }
        }

        /// <summary>
        /// The new ProjectItem is prepended, so MoveToFirstChild lands on it and the Name and
        /// FullPath go inside it. Items therefore end up in reverse order of addition.
        /// </summary>
        private static void AddProjectItem(XmlDocument project, string name, string parentNode, string extension)
        {
            var parent = project.CreateNavigator().SelectSingleNode(parentNode);
            parent.PrependChildElement(string.Empty, "ProjectItem", string.Empty, string.Empty);
            parent.MoveToFirstChild();
            var childName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", name, extension);
            parent.AppendChildElement(string.Empty, "Name", string.Empty, childName);
            parent.AppendChildElement(string.Empty, "FullPath", string.Empty, childName);
        }

        /// <summary>
        /// Appends a Dependencies element to the matched item, then adds the dependent entry into
        /// the first Dependencies element under that item.
        /// </summary>
        private static void AddProjectItemDependency(XmlDocument project, string name, string parentNode, string extension)
        {
            var parent = project.CreateNavigator().SelectSingleNode(parentNode);
            parent.AppendChildElement(string.Empty, "Dependencies", string.Empty, string.Empty);

            AddProjectItem(project, name, parentNode + "/Dependencies", extension);
        }
    }
}
