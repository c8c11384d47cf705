/*
 * Turns an AST aggregation design node into the emitter's AggregationDesign model. The node's name
 * fills both ID and Name, and its documentation annotations are merged into Description. Each
 * dimension reference becomes an AggregationDesignDimension whose attributes carry an estimated
 * count. Each aggregation is handed to AggregationTranslator. Every child is built after its
 * parent object exists, receives that parent in its constructor, and is then added to the parent's
 * collection.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube.Aggregation;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class AggregationDesignTranslator
    {
        public static AggregationDesign ToEmitterModel(AstAggregationDesignNode astAggregationDesignNode, IFrameworkItem parentEmitterNode)
        {
            // Because ID and Name both come from the node's name, two designs with the same name
            // end up with the same ID.
            var newAggregationDesign =
                new AggregationDesign(parentEmitterNode)
                    {
                        Description = astAggregationDesignNode.CombineAnnotations(AnnotationType.Documentation, true),
                        EstimatedRows = astAggregationDesignNode.EstimatedRows,
                        ID = astAggregationDesignNode.Name,
                        Name = astAggregationDesignNode.Name
                    };

            // Dimensions are added before aggregations, each in source order, and each one gets
            // the new design as its parent.
            foreach (var dimension in astAggregationDesignNode.Dimensions)
            {
                newAggregationDesign.Dimensions.Add(ToAggregationDesignDimension(dimension, newAggregationDesign));
            }

            foreach (var aggregation in astAggregationDesignNode.Aggregations)
            {
                newAggregationDesign.Aggregations.Add(AggregationTranslator.ToEmitterModel(aggregation, newAggregationDesign));
            }

            return newAggregationDesign;
        }

        private static AggregationDesignDimension ToAggregationDesignDimension
            (AstAggregationDesignDimensionReferenceNode astAggregationDesignDimensionReferenceNode, IFrameworkItem parentItem)
        {
            // The cube dimension is identified through CubeDimensionTranslator rather than by a
            // name read directly from the reference node.
            var newItem = new AggregationDesignDimension(parentItem)
                {
                    CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(astAggregationDesignDimensionReferenceNode.CubeDimension)
                };

            foreach (var astAggregationDesignAttributeReferenceNode in astAggregationDesignDimensionReferenceNode.Attributes)
            {
                newItem.Attributes.Add(ToAggregationDesignAttribute(astAggregationDesignAttributeReferenceNode, newItem));
            }

            return newItem;
        }
        
        private static AggregationDesignAttribute ToAggregationDesignAttribute
            (AstAggregationDesignAttributeReferenceNode astAggregationDesignAttributeReferenceNode, IFrameworkItem parentItem)
        {
            // The attribute is keyed by its name alone, and the estimated count is carried over
            // unchanged.
            return new AggregationDesignAttribute(parentItem)
                {
                    AttributeID = astAggregationDesignAttributeReferenceNode.Attribute.Name,
                    EstimatedCount = astAggregationDesignAttributeReferenceNode.EstimatedCount 
                };
        }
    }
}
