/*
 * Turns AST translation nodes into emitter translations attached to a given parent. ToTranslation
 * covers caption, description, display folder and language. ToAttributeTranslation also carries
 * MembersWithDataCaption and a caption column.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Dimension;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class TranslationTranslator
    {
        /// <summary>
        /// Declared as an extension method, though callers here invoke it as a plain static call.
        /// </summary>
        public static Translation ToTranslation(this AstTranslationNode astTranslationNode, IFrameworkItem parentEmitterNode)
        {
            return new Translation(parentEmitterNode)
            {
                Caption = astTranslationNode.Caption,
                Description = astTranslationNode.Description,
                DisplayFolder = astTranslationNode.DisplayFolder,
                Language = LanguageTranslator.ToEmitterModel(astTranslationNode.Language)
            };
        }

        public static AttributeTranslation ToAttributeTranslation(AstAttributeTranslationNode astAttributeTranslationNode, IFrameworkItem parentEmitterNode)
        {
            // Statements are used instead of an initializer because the caption column below takes
            // this attributeTranslation as its parent, so the object must exist first.
            AttributeTranslation attributeTranslation = new AttributeTranslation(parentEmitterNode);

            attributeTranslation.Caption = astAttributeTranslationNode.Caption;
            attributeTranslation.Description = astAttributeTranslationNode.Description;
            attributeTranslation.DisplayFolder = astAttributeTranslationNode.DisplayFolder;
            attributeTranslation.Language = LanguageTranslator.ToEmitterModel(astAttributeTranslationNode.Language);
            attributeTranslation.MembersWithDataCaption = astAttributeTranslationNode.MembersWithDataCaption;
            attributeTranslation.CaptionColumn = ColumnSourceTranslator.ToDataItem(astAttributeTranslationNode.CaptionColumn, attributeTranslation);

            return attributeTranslation;
        }
    }
}
