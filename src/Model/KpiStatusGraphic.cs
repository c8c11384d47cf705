using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Each member carries a friendly string through EnumFriendlyValue, and the TypeConverter
    /// attribute links the enum to EnumFriendlyValueConverter. Several strings differ from the
    /// member names: Gauge is "Gauge - Ascending", ReversedGauge is "Gauge - Descending", and Faces
    /// is "Smiley Face". Renaming a member leaves its string unchanged.
    /// </summary>
    [TypeConverter(typeof(EnumFriendlyValueConverter<KpiStatusGraphic>))]
    public enum KpiStatusGraphic
    {
        /// <summary>
        /// Shape
        /// </summary>
        [EnumFriendlyValue("Shapes")]
        Shapes,

        /// <summary>
        /// Traffic Light
        /// </summary>
        [EnumFriendlyValue("Traffic Light")]
        TrafficLight,

        /// <summary>
        /// Road Signs
        /// </summary>
        [EnumFriendlyValue("Road Signs")]
        RoadSigns,

        /// <summary>
        /// Gauge
        /// </summary>
        [EnumFriendlyValue("Gauge - Ascending")]
        Gauge,

        /// <summary>
        /// Reversed Gauge
        /// </summary>
        [EnumFriendlyValue("Gauge - Descending")]
        ReversedGauge,

        /// <summary>
        /// Thermometer
        /// </summary>
        [EnumFriendlyValue("Thermometer")]
        Thermometer,

        /// <summary>
        /// Cylinder
        /// </summary>
        [EnumFriendlyValue("Cylinder")]
        Cylinder,

        /// <summary>
        /// Faces
        /// </summary>
        [EnumFriendlyValue("Smiley Face")]
        Faces,

        /// <summary>
        /// Variance Arrow
        /// </summary>
        [EnumFriendlyValue("Variance Arrow")]
        VarianceArrow,
    }
}
