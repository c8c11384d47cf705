namespace Ixvatro.Biml.SsasEmitter.Properties
{
    /// <summary>
    /// The file extensions and message texts of the SSAS emitter.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// These extensions follow a dot after the object name. A cube named Sales is written as
        /// Sales.cube, and its partitions as Sales.partitions.
        /// </summary>
        internal static string ExtensionSsasCubeFile => "cube";

        internal static string ExtensionSsasPartitionsFile => "partitions";

        internal static string ExtensionSsasDimensionFile => "dim";

        internal static string ExtensionSsasDataSourceFile => "ds";

        internal static string ExtensionSsasDataSourceViewFile => "dsv";

        internal static string ExtensionSsasDatabaseFile => "database";

        internal static string ExtensionSsasRoleFile => "role";

        /// <summary>
        /// The project file uses the same name-dot-extension pattern, with the project name in
        /// front.
        /// </summary>
        internal static string ExtensionSsasProjectFile => "dwproj";

        /// <summary>
        /// {0}: the data type, {1}: the table, {2}: the column.
        /// </summary>
        internal static string ErrorDataTypeNotSupported => "The data type {0} of column {2} in table {1} is not supported in an Analysis Services data source view.";

        /// <summary>
        /// {0}: the name of the MDX script item.
        /// </summary>
        internal static string ErrorMdxScriptItemConversion => "The MDX script item {0} could not be converted to an MDX script command.";
    }
}
