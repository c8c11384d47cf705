/*
 * Copies an MDX script calculation property into the emitter model. The calculation reference is
 * copied as is, and the MDX script type is mapped to a CalculationType through the generic Convert
 * helper. Each translation node is then converted with the new property as its parent, keeping
 * source order.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube.Calculation;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class MdxScriptCalculationPropertyTranslator
    {
        public static MdxScriptCalculationProperty ToEmitterModel(AstMdxScriptCalculationPropertyNode astMdxScriptCalculationPropertyNode, IFrameworkItem parentEmitterNode)
        {
            var result = new MdxScriptCalculationProperty(parentEmitterNode)
            {
                CalculationReference = astMdxScriptCalculationPropertyNode.CalculationReference,
                CalculationType = astMdxScriptCalculationPropertyNode.CalculationType.Convert<MdxScriptType, CalculationType>()
            };

            // Process any translations on the current node
            foreach (var astTranslationNode in astMdxScriptCalculationPropertyNode.Translations)
            {
                result.Translations.Add(astTranslationNode.ToTranslation(result));
            }

            return result;
        }

    }
}
