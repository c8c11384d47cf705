using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Faces maps to "Smiley Face" here, as it does in KpiStatusGraphic. StatusArrow and
    /// ReversedStatusArrow map to the Ascending and Descending arrow strings.
    /// </summary>
    [TypeConverter(typeof(EnumFriendlyValueConverter<KpiTrendGraphic>))]
    public enum KpiTrendGraphic
    {
        /// <summary>
        /// Standard Arrow
        /// </summary>
        [EnumFriendlyValue("Standard Arrow")]
        StandardArrow,

        /// <summary>
        /// Status Arrow
        /// </summary>
        [EnumFriendlyValue("Status Arrow - Ascending")]
        StatusArrow,

        /// <summary>
        /// Reversed Status Arrow
        /// </summary>
        [EnumFriendlyValue("Status Arrow - Descending")]
        ReversedStatusArrow,

        /// <summary>
        /// Faces
        /// </summary>
        [EnumFriendlyValue("Smiley Face")]
        Faces,
    }
}
