/*
 * Turns a language enum value into the emitter's string form by removing every "Lcid" from its
 * name, with None mapped to null.
 */
namespace Ixvatro.Biml.SsasEmitter.Translators
{
    using Ixvatro.Biml.SsasEmitter.Model;
    using Ixvatro.Languages.Biml.Cube;
    using Language = Ixvatro.Languages.Biml.Cube.Language;

    internal static class LanguageTranslator
    {
        public static string ToEmitterModel(Language language)
        {
            if (language == Language.None)
            {
                return null;
            }

            return EnumTranslator.ConvertToString(language).Replace("Lcid", string.Empty);
        }
    }
}
