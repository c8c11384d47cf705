/*
 * Translates a cube measure AST node into an emitter measure. It copies the name, format, folder,
 * expression and visibility, and chooses a data type for count-style aggregations. It then binds
 * the measure either to whole table rows or to its aggregate column, and attaches translated
 * captions. The Context is used only for the column binding.
 */
#region Namespaces

using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.Table;

#endregion Namespaces

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class MeasureTranslator
    {
        public static Measure ToEmitterModel(AstMeasureNode astMeasureNode, IFrameworkItem parentItem, Context context)
        {
            var emitterMeasure = new Measure(parentItem)
            {                                      
                ID                  = astMeasureNode.Name, 
                Name                = astMeasureNode.Name, 
                AggregateFunction   = EnumTranslator.Convert<SsasAggregationFunction, AggregateFunction>(astMeasureNode.AggregateFunction),
                DisplayFolder       = astMeasureNode.DisplayFolder, 
                FormatString        = astMeasureNode.MeasureFormat,
                MeasureExpression   = astMeasureNode.Expression,
                Visible             = astMeasureNode.Visible
            };

            // Only Count and DistinctCount set the measure's own DataType; other aggregations
            // leave it unset and may type the source binding instead.
            if (astMeasureNode.AggregateFunction == SsasAggregationFunction.Count || astMeasureNode.AggregateFunction == SsasAggregationFunction.DistinctCount)
            {
                // For example, Count over a column with no declared type yields Integer, while
                // Count with no column converts the declared type, Unknown included, through the
                // enum mapping.
                if (astMeasureNode.SsasDataType == SsasDataType.Unknown && astMeasureNode.AggregateColumn != null)
                {
                    emitterMeasure.DataType = DataType.Integer;
                }
                else
                {
                    emitterMeasure.DataType = EnumTranslator.Convert<SsasDataType, DataType>(astMeasureNode.SsasDataType);
                }
            }

            if (astMeasureNode.AggregateColumn == null)
            {
                // With no aggregate column the measure binds to the table's rows; the cast
                // requires the measure's grandparent AST node to be a table node and throws
                // InvalidCastException otherwise.
                emitterMeasure.Source = ColumnSourceTranslator.ToRowBinding((AstTableNode)astMeasureNode.ParentItem.ParentItem, emitterMeasure);
            }
            else
            {
                emitterMeasure.Source = ColumnSourceTranslator.CreateMeasureColumnBinding(astMeasureNode, emitterMeasure, context);
                
                // A declared type is pushed onto the source binding only for non-count
                // aggregations, so a Sum with a declared type types the binding while counts keep
                // their type on the measure.
                if (astMeasureNode.AggregateFunction != SsasAggregationFunction.Count 
                    && astMeasureNode.AggregateFunction != SsasAggregationFunction.DistinctCount 
                    && astMeasureNode.SsasDataType != SsasDataType.Unknown)
                {
                    emitterMeasure.Source.DataType = EnumTranslator.Convert<SsasDataType, SourceDataType>(astMeasureNode.SsasDataType);
                }
            }

            // Add translations
            foreach (var t in astMeasureNode.Translations)
            {
                emitterMeasure.Translations.Add(TranslationTranslator.ToTranslation(t, emitterMeasure));
            }

            return emitterMeasure;
        }
    }
}
