/*
 * Converts one AST dimension hierarchy into an emitter Hierarchy under the given dimension. Scalar
 * settings are copied first. Then its all-member translations, levels and translations are
 * converted, each with the new hierarchy as parent. Levels go through LevelTranslator, and both
 * kinds of translation go through TranslationTranslator.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class HierarchyTranslator
    {
        public static Hierarchy ToEmitterModel(AstDimensionHierarchyNode astHierarchyNode, IFrameworkItem parentEmitterDimension)
        {
            // The hierarchy is built before the loops because every child needs it as parent. ID
            // and Name both come from the AST Name.
            var emitterHierarchy = new Hierarchy(parentEmitterDimension)
            {
                AllMemberName = astHierarchyNode.AllMemberName,
                AllowDuplicateNames = astHierarchyNode.AllowDuplicateNames,
                Description = astHierarchyNode.CombineAnnotations(AnnotationType.Description, true),
                DisplayFolder = astHierarchyNode.DisplayFolder,
                ID = astHierarchyNode.Name,
                MemberKeysUnique = EnumTranslator.Convert<Ixvatro.Languages.Biml.Dimension.HierarchyMemberKeysUnique, Model.HierarchyMemberKeysUnique>(astHierarchyNode.MemberKeysUnique),
                MemberNamesUnique = astHierarchyNode.MemberNamesUnique,
                Name = astHierarchyNode.Name,
            };

            // Convert all AllMemberTranslations
            foreach (var allMemberTranslation in astHierarchyNode.AllMemberTranslations)
            {
                emitterHierarchy.AllMemberTranslations.Add(TranslationTranslator.ToTranslation(allMemberTranslation, emitterHierarchy));
            }
            
            // Convert all Levels (HierarchyLevels)
            foreach (var level in astHierarchyNode.Levels)
            {
                // Levels are appended in AST order, so the emitted level order follows the source
                // order.
                emitterHierarchy.Levels.Add(LevelTranslator.ToEmitterModel(level, emitterHierarchy));
            }

            // Convert all Translations
            foreach (var translation in astHierarchyNode.Translations)
            {
                emitterHierarchy.Translations.Add(TranslationTranslator.ToTranslation(translation, emitterHierarchy));
            }

            return emitterHierarchy;
        }
    }
}
