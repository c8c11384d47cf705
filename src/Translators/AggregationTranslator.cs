/*
 * Builds the emitter's Aggregation model from an AST aggregation node, following the same
 * parent-first pattern as the aggregation design translator. The aggregation is created first.
 * Each dimension reference then becomes an AggregationDimension whose attributes become
 * AggregationAttribute entries. Unlike design attributes, these carry only an attribute ID and no
 * estimated count. AggregationDesignTranslator calls ToEmitterModel once for each aggregation in a
 * design.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube.Aggregation;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class AggregationTranslator
    {
        public static Model.Aggregation ToEmitterModel(AstAggregationNode astAggregationNode, IFrameworkItem parentEmitterNode)
        {
            // ID and Name both take the node's name, and Description merges its documentation
            // annotations.
            var newAggregation =
                new Model.Aggregation(parentEmitterNode)
                    {
                        Description = astAggregationNode.CombineAnnotations(AnnotationType.Documentation, true),
                        ID = astAggregationNode.Name,
                        Name = astAggregationNode.Name
                    };

            foreach (var dimension in astAggregationNode.Dimensions)
            {
                newAggregation.Dimensions.Add(ToAggregationDimension(dimension, newAggregation));
            }

            return newAggregation;
        }

        private static AggregationDimension ToAggregationDimension
            (AstAggregationDimensionReferenceNode astAggregationDimensionReferenceNode, IFrameworkItem parentItem)
        {
            // CubeDimensionID comes from CubeDimensionTranslator, the same way aggregation design
            // dimensions get theirs, so both refer to a cube dimension in matching form.
            var newItem = new AggregationDimension(parentItem)
                {
                    CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(astAggregationDimensionReferenceNode.CubeDimension)
                };

            foreach (var astAggregationDesignAttributeReferenceNode in astAggregationDimensionReferenceNode.Attributes)
            {
                newItem.Attributes.Add(ToAggregationDesignAttribute(astAggregationDesignAttributeReferenceNode, newItem));
            }

            return newItem;
        }

        /// <summary>
        /// The result is keyed only by the referenced attribute's name.
        /// </summary>
        private static AggregationAttribute ToAggregationDesignAttribute
            (AstAttributeReferenceNode astAttributeReferenceNode, IFrameworkItem parentItem)
        {
            return new AggregationAttribute(parentItem)
                {
                    AttributeID = astAttributeReferenceNode.Attribute.Name
                };
        }
    }
}
