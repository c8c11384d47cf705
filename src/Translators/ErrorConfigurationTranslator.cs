/*
 * Builds an error configuration for an emitter node from an optional AST error configuration. The
 * result is always created with the given parent. Its fields are filled either from the AST node
 * or, when that node is absent, from a minimal fallback.
 */
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class ErrorConfigurationTranslator
    {
        public static ErrorConfiguration ToEmitterModel(AstErrorConfigurationNode astErrorConfigurationNode, IFrameworkItem parentEmitterNode)
        {
            ErrorConfiguration errorConfiguration = new ErrorConfiguration(parentEmitterNode);

            // A missing AST node is not an error. Only KeyNotFound and NullKeyNotAllowed are set,
            // both to ReportAndContinue, and every other property is left unassigned here.
            if (astErrorConfigurationNode == null)
            {
                errorConfiguration.KeyNotFound = Model.ErrorConfigurationKeyNotFound.ReportAndContinue;
                errorConfiguration.NullKeyNotAllowed = Model.ErrorConfigurationNullKeyNotAllowed.ReportAndContinue;
            }
            else
            {
                // Each enum field maps by member name through EnumTranslator, so a source value
                // with no same-named target member throws. Limit and log file are copied as is.
                errorConfiguration.KeyDuplicate = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationKeyDuplicate, Model.ErrorConfigurationKeyDuplicate>(astErrorConfigurationNode.KeyDuplicate);
                errorConfiguration.KeyErrorAction = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationKeyErrorAction, Model.ErrorConfigurationKeyErrorAction>(astErrorConfigurationNode.KeyErrorAction);
                errorConfiguration.KeyErrorLimit = astErrorConfigurationNode.KeyErrorLimit;
                errorConfiguration.KeyErrorLimitAction = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationKeyErrorLimitAction, Model.ErrorConfigurationKeyErrorLimitAction>(astErrorConfigurationNode.KeyErrorLimitAction);
                errorConfiguration.KeyErrorLogFile = astErrorConfigurationNode.KeyErrorLogFile;
                errorConfiguration.KeyNotFound = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationKeyNotFound, Model.ErrorConfigurationKeyNotFound>(astErrorConfigurationNode.KeyNotFound);
                errorConfiguration.NullKeyConvertedToUnknown = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationNullKeyConvertedToUnknown, Model.ErrorConfigurationNullKeyConvertedToUnknown>(astErrorConfigurationNode.NullKeyConvertedToUnknown);
                errorConfiguration.NullKeyNotAllowed = EnumTranslator.Convert<Ixvatro.Languages.Biml.Cube.ErrorConfigurationNullKeyNotAllowed, Model.ErrorConfigurationNullKeyNotAllowed>(astErrorConfigurationNode.NullKeyNotAllowed);
            } 

            return errorConfiguration;
        }
    }
}
