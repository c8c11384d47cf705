// Stand-in for the Biml compiler host's validation helpers (Ixvatro.Flow.FlowFramework.Validation): the already-reported exception and unbound reference reports.
using System;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>Thrown after the error has been reported, so that the caller does not report it again.</summary>
    public class AlreadyReportedValidationException : Exception
    {
        public AlreadyReportedValidationException()
            : base("The error has already been reported.")
        {
        }

        public AlreadyReportedValidationException(Exception innerException)
            : base("The error has already been reported.", innerException)
        {
        }
    }

    public static class UnboundReferencesValidator
    {
        /// <summary>Reports that a property of an item names something that could not be found.</summary>
        public static void ReportUnboundReference(IFrameworkItem item, string propertyName, string referenceName, string referencedTypeName, string scopedName, ValidationReporter validationReporter)
        {
            validationReporter.Report(
                item,
                propertyName,
                Severity.Error,
                ValidationCode.MetaschemaNotMet,
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "Could not resolve reference to '{0}' of type '{1}'. '{2}' is invalid for property '{3}' of {4}.", referenceName, referencedTypeName, scopedName, propertyName, item == null ? "an item" : item.ItemLabel),
                "Make sure the name is spelled right and the item it names is part of the build.");
        }
    }
}
