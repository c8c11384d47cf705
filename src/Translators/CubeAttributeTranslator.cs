/*
 * Builds emitter-model cube attributes from two kinds of AST input, each parented to the given
 * emitter dimension. A cube attribute reference brings its own aggregation and hierarchy settings.
 * Any other named node gives only its name.
 */
namespace Ixvatro.Biml.SsasEmitter.Translators
{
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Cube;
    using AggregationUsage = Ixvatro.Languages.Biml.Cube.AggregationUsage;

    internal static class CubeAttributeTranslator
    {
        /// <summary>
        /// The ID comes from the referenced attribute's name, not the reference's own name.
        /// Aggregation usage and optimized state are mapped through EnumTranslator into the emitter
        /// enums, and both hierarchy flags are copied as they are.
        /// </summary>
        public static CubeAttribute ToEmitterModel(AstCubeAttributeReferenceNode astAttributeNode, IFrameworkItem parentEmitterDimension)
        {
            var emitterAttribute = new CubeAttribute(parentEmitterDimension)
            {
                AttributeID = astAttributeNode.Attribute.Name,
                AggregationUsage = EnumTranslator.Convert<AggregationUsage, Model.AggregationUsage>(astAttributeNode.AggregationUsage),
                AttributeHierarchyEnabled = astAttributeNode.AttributeHierarchyEnabled,
                AttributeHierarchyOptimizedState = EnumTranslator.Convert<SsasOptimizedState, OptimizedState>(astAttributeNode.AttributeHierarchyOptimizedState),
                AttributeHierarchyVisible = astAttributeNode.AttributeHierarchyVisible
            };

            return emitterAttribute;
        }

        /// <summary>
        /// Only AttributeID is set here. Every other property keeps whatever the CubeAttribute
        /// constructor leaves.
        /// </summary>
        public static CubeAttribute ToEmitterModel(AstNamedNode astAttributeNode, IFrameworkItem parentEmitterDimension)
        {
            var emitterAttribute = new CubeAttribute(parentEmitterDimension)
            {
                AttributeID = astAttributeNode.Name
            };

            return emitterAttribute;
        }
    }
}
