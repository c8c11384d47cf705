/*
 * Converts one AST hierarchy level into an emitter HierarchyLevel under the given hierarchy, then
 * adds its translations with the level as parent.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class LevelTranslator
    {
        public static HierarchyLevel ToEmitterModel(AstDimensionHierarchyLevelNode astLevelNode, IFrameworkItem parentEmitterHierarchy)
        {
            // SourceAttributeID refers to the level's attribute by its Name instead of holding the
            // node. Reading Attribute.Name throws if the level has no attribute.
            var level = new HierarchyLevel(parentEmitterHierarchy)
            {
                Description = astLevelNode.CombineAnnotations(AnnotationType.Description, true),
                HideMemberIf = EnumTranslator.Convert<Ixvatro.Languages.Biml.Dimension.HierarchyLevelHideMemberIf, Model.HierarchyLevelHideMemberIf>(astLevelNode.HideMemberIf),
                ID = astLevelNode.Name,
                Name = astLevelNode.Name,
                SourceAttributeID = astLevelNode.Attribute.Name
            };

            foreach (var translation in astLevelNode.Translations)
            {
                level.Translations.Add(TranslationTranslator.ToTranslation(translation, level));
            }

            return level;
        }
    }
}
