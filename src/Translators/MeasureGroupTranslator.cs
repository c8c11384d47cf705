/*
 * Translates a Biml cube measure group node into an emitter MeasureGroup attached to the given
 * parent. It copies storage, processing, caching and error settings, then fills aggregation
 * designs, dimension bindings, measures and translations with the new group as parent. Measures
 * come from the explicit measure references when there are any; otherwise every measure of the
 * underlying fact is used. The shared context is passed on to dimension binding and measure
 * translation.
 */
using System;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml.MeasureGroup;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class MeasureGroupTranslator
    {
        public static MeasureGroup ToEmitterModel(AstCubeMeasureGroupNode astMeasureGroupNode, Flow.FlowFramework.Model.IFrameworkItem parentEmitterNode, Context context)
        {
            MeasureGroup measureGroup = new MeasureGroup(parentEmitterNode);
            measureGroup.AggregationPrefix = astMeasureGroupNode.AggregationPrefix;
            measureGroup.DataAggregation = EnumTranslator.Convert<Languages.Biml.Cube.DataAggregation, DataAggregation>(astMeasureGroupNode.DataAggregation);
            measureGroup.Description = astMeasureGroupNode.CombineAnnotations(Languages.Biml.AnnotationType.Description, true);
            measureGroup.ErrorConfiguration = ErrorConfigurationTranslator.ToEmitterModel(astMeasureGroupNode.ErrorConfiguration, measureGroup);
            // The emitter's EstimatedRows is fed from the node's EstimatedCount property.
            measureGroup.EstimatedRows = astMeasureGroupNode.EstimatedCount;
            // ID and Name are both the node's Name. PartitionTranslator gives the matching
            // MeasureGroupPartition the same ID.
            measureGroup.ID = astMeasureGroupNode.Name;
            measureGroup.IgnoreUnrelatedDimensions = astMeasureGroupNode.IgnoreUnrelatedDimensions;
            measureGroup.MeasureGroupType = EnumTranslator.Convert<Languages.Biml.Measure.MeasureGroupType, MeasureGroupType>(astMeasureGroupNode.MeasureGroupType);
            measureGroup.Name = astMeasureGroupNode.Name;
            // This is null when the node has no proactive caching, because
            // ProactiveCachingTranslator returns null for a null node.
            measureGroup.ProactiveCaching = ProactiveCachingTranslator.ToEmitterModel(astMeasureGroupNode.ProactiveCaching, measureGroup);
            measureGroup.ProcessingMode = EnumTranslator.Convert<Languages.Biml.Cube.ProcessingMode, Model.ProcessingMode>(astMeasureGroupNode.ProcessingMode);
            measureGroup.ProcessingPriority = astMeasureGroupNode.ProcessingPriority;
            measureGroup.StorageLocation = astMeasureGroupNode.StorageLocation;
            measureGroup.StorageMode = EnumTranslator.Convert<Languages.Biml.Cube.StorageMode, Model.StorageMode>(astMeasureGroupNode.StorageMode);
            // Aggregation designs are attached here to the measure group. PartitionTranslator also
            // translates them for the partition document.
            foreach (Languages.Biml.Cube.Aggregation.AstAggregationDesignNode aggregationDesign in astMeasureGroupNode.AggregationDesigns)
            {
                measureGroup.AggregationDesigns.Add(AggregationDesignTranslator.ToEmitterModel(aggregationDesign, measureGroup));
            }
            foreach (Languages.Biml.Cube.AstCubeDimensionBindingBaseNode cubeDimensionBinding in astMeasureGroupNode.CubeDimensionBindings)
            {
                measureGroup.Dimensions.Add(MeasureGroupDimensionTranslator.ToMeasureGroupDimension(cubeDimensionBinding, measureGroup, context));
            }
            // An empty Measures list means all of the fact's measures. For example, a fact with
            // measures A, B and C and no references yields A, B and C. A single reference to B
            // yields only B.
            if (astMeasureGroupNode.Measures.Count == 0)
            {
                foreach (Languages.Biml.Fact.AstMeasureNode factMeasure in astMeasureGroupNode.Fact.Measures)
                {
                    measureGroup.Measures.Add(MeasureTranslator.ToEmitterModel(factMeasure, measureGroup, context));
                }
            }
            else
            {
                // Each reference is dereferenced to its fact measure node, so both branches pass
                // the same node type to MeasureTranslator.
                foreach (Languages.Biml.Fact.AstMeasureReferenceNode measure in astMeasureGroupNode.Measures)
                {
                    measureGroup.Measures.Add(MeasureTranslator.ToEmitterModel(measure.Measure, measureGroup, context));
                }
            }
            foreach (Languages.Biml.Cube.AstTranslationNode translation in astMeasureGroupNode.Translations)
            {
                measureGroup.Translations.Add(TranslationTranslator.ToTranslation(translation, measureGroup));
            }
            return measureGroup;
        }
    }
}
