// Stand-in for the maker's Ixvatro.Utility helpers the emitter calls: paths, file text, string checks and DbType to xsd type mapping.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Utility.Files
{
    public static class PathManager
    {
        public static string AddSubpath(string path, string subpath)
        {
            return Path.Combine(path, subpath);
        }
    }

    /// <summary>Finds files named by a model, relative paths against the directory of the file that names them.</summary>
    public class PathResolver
    {
        private readonly string _baseDirectory;
        private readonly ValidationReporter _validationReporter;

        public PathResolver(string applicationName, Assembly rootAssembly, Assembly languageAssembly, Assembly entryAssembly, IEnumerable<string> referencePaths, string baseDirectory, ValidationReporter validationReporter)
        {
            _baseDirectory = baseDirectory;
            _validationReporter = validationReporter;
        }

        /// <summary>The text of the file at the path; null, with an error reported, when there is no such file.</summary>
        public string GetAmbiguousFilePathText(string filePath)
        {
            var path = Path.IsPathRooted(filePath) || string.IsNullOrEmpty(_baseDirectory) ? filePath : Path.Combine(_baseDirectory, filePath);
            if (!File.Exists(path))
            {
                _validationReporter?.Report(Severity.Error, "Could not find the file {0}.", path);
                return null;
            }

            return File.ReadAllText(path);
        }
    }
}

namespace Ixvatro.Utility.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }

    public static class StringChecker
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}

namespace Ixvatro.Utility.DataType
{
    public static class DataTypeConversion
    {
        /// <summary>The XML schema type a column of the given type is written as in a data source view.</summary>
        public static string GetXsdColumnType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                case DbType.Guid:
                    return "string";
                case DbType.Binary:
                    return "base64Binary";
                case DbType.Boolean:
                    return "boolean";
                case DbType.Byte:
                    return "unsignedByte";
                case DbType.SByte:
                    return "byte";
                case DbType.Int16:
                    return "short";
                case DbType.Int32:
                    return "int";
                case DbType.Int64:
                    return "long";
                case DbType.UInt16:
                    return "unsignedShort";
                case DbType.UInt32:
                    return "unsignedInt";
                case DbType.UInt64:
                    return "unsignedLong";
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                    return "decimal";
                case DbType.Double:
                    return "double";
                case DbType.Single:
                    return "float";
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                    return "dateTime";
                case DbType.Time:
                    return "duration";
                default:
                    throw new ArgumentOutOfRangeException(nameof(dbType), dbType, "The data type has no XML schema type.");
            }
        }
    }
}
