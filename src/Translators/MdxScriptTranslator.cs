/*
 * Turns an MDX script node into an emitter MdxScript whose Commands list holds the text of the
 * calculation script. ToEmitterModel creates the script, adds a fixed CALCULATE command first, and
 * translates calculation properties through MdxScriptCalculationPropertyTranslator. It then walks
 * the script items in order and turns each into one command: raw script commands are copied, named
 * sets and calculated members are rendered to CREATE statements by the two private extension
 * methods, and MDX file items are read through a PathResolver. Any other item kind stops
 * translation with an ArgumentException.
 */
using System;
using System.Globalization;
using System.IO;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Biml.SsasEmitter.Properties;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Languages.Biml.Cube.Calculation;
using Ixvatro.Utility.Files;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class MdxScriptTranslator
    {
        public static MdxScript ToEmitterModel(AstMdxScriptNode astMdxScriptNode, IFrameworkItem parentEmitterNode, Context context)
        {
            var result = new MdxScript(parentEmitterNode)
            {
                ID = astMdxScriptNode.Name,
                Name = astMdxScriptNode.Name,
                DefaultScript = astMdxScriptNode.Default,
                Description = astMdxScriptNode.Description
            };

            // This is formatted weirdly to remain consistent with byte for byte serialization with the Microsoft SQL Server Data Tools project type
            result.Commands.Add(new MdxScriptCommand(result)
            {
                Text = "CALCULATE ; "
            });

            // Process Calculation Properties
            foreach (var astMdxScriptCalculationPropertyNode in astMdxScriptNode.CalculationProperties)
            {
                result.CalculationProperties.Add(MdxScriptCalculationPropertyTranslator.ToEmitterModel(astMdxScriptCalculationPropertyNode, result));
            }

            // Process Mdx Script Command Items
            foreach (var scriptItem in astMdxScriptNode.MdxScriptItems)
            {
                // Each item is tried against four node kinds, and the checks below test script
                // commands first, so the first match decides the command's text.
                var astCalculatedMemberNode = scriptItem as AstCalculatedMemberNode;
                var astNamedSetNode = scriptItem as AstNamedSetNode;
                var astScriptCommandNode = scriptItem as AstScriptCommandNode;
                var astMdxFileNode = scriptItem as AstMdxFileNode;

                if (astScriptCommandNode != null)
                {
                    result.Commands.Add(new MdxScriptCommand(result)
                    {
                        Text = astScriptCommandNode.MdxScript
                    });
                }
                else if (astNamedSetNode != null)
                {
                    result.Commands.Add(astNamedSetNode.ToMdxScriptCommand(result));
                }
                else if (astCalculatedMemberNode != null)
                {
                    result.Commands.Add(astCalculatedMemberNode.ToMdxScriptCommand(result));
                }
                else if (astMdxFileNode != null)
                {
                    // File items are resolved relative to the directory of the Biml file that
                    // holds the script node, and problems are reported through the run's
                    // validation reporter. The command's text is whatever GetAmbiguousFilePathText
                    // returns for the item's path.
                    System.Reflection.Assembly rootAssembly = typeof(FrameworkSettingsEngine).Assembly;
                    PathResolver pathResolver = new PathResolver("BimlStudio", rootAssembly, typeof(AstRootNode).Assembly, rootAssembly, null, Path.GetDirectoryName(astMdxScriptNode.BimlFile.FilePath), context.RunnableContext.ValidationReporter);
                    result.Commands.Add(new MdxScriptCommand(result) { Text = pathResolver.GetAmbiguousFilePathText(astMdxFileNode.FilePath) });
                }
                else
                {
                    // The message comes from a resource string formatted with the item's name.
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorMdxScriptItemConversion, scriptItem.Name));
                }
            }

            return result;
        }

        /// <summary>
        /// Renders a calculated member as one CREATE MEMBER statement. The member path starts with
        /// the parent dimension, then adds the optional hierarchy, attribute and parent member,
        /// each in brackets and followed by a dot. For a dimension Measures with none of the
        /// optional parts and a member Margin, the first line is CREATE MEMBER
        /// CurrentCube.[Measures].[Margin] AS. The MDX expression follows, then comma-led
        /// properties each on its own line, and the statement ends with a semicolon line.
        /// </summary>
        private static MdxScriptCommand ToMdxScriptCommand(this AstCalculatedMemberNode astCalculatedMemberNode, IFrameworkItem emitterMdxScript)
        {
            var result = new MdxScriptCommand(emitterMdxScript);

            var text = new System.Text.StringBuilder();

            text.Append(string.Format(
                CultureInfo.InvariantCulture,
                "CREATE MEMBER CurrentCube.[{0}].",
                astCalculatedMemberNode.ParentDimension.Name));

            if (astCalculatedMemberNode.ParentHierarchy != null)
            {
                text.Append(string.Format(
                   CultureInfo.InvariantCulture,
                   "[{0}].",
                   astCalculatedMemberNode.ParentHierarchy.Name));
            }

            if (astCalculatedMemberNode.ParentAttribute != null)
            {
                text.Append(string.Format(
                   CultureInfo.InvariantCulture,
                   "[{0}].",
                   astCalculatedMemberNode.ParentAttribute.Name));
            }

            if (!string.IsNullOrEmpty(astCalculatedMemberNode.ParentMember))
            {
                text.Append(string.Format(
                   CultureInfo.InvariantCulture,
                   "[{0}].",
                   astCalculatedMemberNode.ParentMember));
            }

            text.AppendLine(string.Format(
                CultureInfo.InvariantCulture,
                "[{0}] AS ",
                astCalculatedMemberNode.Name));

            text.AppendLine(astCalculatedMemberNode.MdxScript);

            // FORMAT_STRING is always written, in double quotes, even when the format string is
            // empty.
            text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", FORMAT_STRING = \"{0}\" ",
                    astCalculatedMemberNode.FormatString));

            // The colour and font values are inserted without quotes, so they must already be
            // valid MDX literals; each one is skipped when it is null or empty.
            if (!string.IsNullOrEmpty(astCalculatedMemberNode.BackColor))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", BACK_COLOR = {0} ",
                    astCalculatedMemberNode.BackColor));
            }

            if (!string.IsNullOrEmpty(astCalculatedMemberNode.ForeColor))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", FORE_COLOR = {0} ",
                    astCalculatedMemberNode.ForeColor));
            }

            if (!string.IsNullOrEmpty(astCalculatedMemberNode.FontName))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", FONT_NAME = {0} ",
                    astCalculatedMemberNode.FontName));
            }

            if (!string.IsNullOrEmpty(astCalculatedMemberNode.FontSize))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", FONT_SIZE = {0} ",
                    astCalculatedMemberNode.FontSize));
            }

            if (!string.IsNullOrEmpty(astCalculatedMemberNode.FontFlags))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", FONT_FLAGS = {0} ",
                    astCalculatedMemberNode.FontFlags));
            }

            // Handle the non-empty behaviors code snippet
            var nonemptyMeasures = new System.Text.StringBuilder();
            // Joins the measure names into a comma-separated bracketed list: measures Sales and
            // Cost give [Sales], [Cost].
            for (int i = 0; i < astCalculatedMemberNode.NonemptyBehaviors.Count; i++)
            {
                nonemptyMeasures.AppendFormat(
                    CultureInfo.InvariantCulture,
                    i == 0
                        ? "[{0}]"
                        : ", [{0}]",
                    astCalculatedMemberNode.NonemptyBehaviors[i].Measure.Name);
            }

            // A non-empty override replaces the measure list entirely. Otherwise the list, if any,
            // is wrapped in braces, giving NON_EMPTY_BEHAVIOR = { [Sales], [Cost] }. With neither,
            // no NON_EMPTY_BEHAVIOR line is written.
            if (!string.IsNullOrEmpty(astCalculatedMemberNode.NonemptyBehaviorOverride)
                && astCalculatedMemberNode.NonemptyBehaviorOverride.Length > 0)
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", NON_EMPTY_BEHAVIOR = {0} ", astCalculatedMemberNode.NonemptyBehaviorOverride));
            }
            else if (!string.IsNullOrEmpty(nonemptyMeasures.ToString()))
            {
                // The doubled braces in the format string produce literal braces around the list.
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", NON_EMPTY_BEHAVIOR = {{ {0} }} ", nonemptyMeasures));
            }

            // VISIBLE is always written, as 1 or 0 from the boolean.
            text.AppendLine(string.Format(
                CultureInfo.InvariantCulture,
                ", VISIBLE = {0} ",
                astCalculatedMemberNode.Visible ? 1 : 0));

            // Display folder and associated measure group are wrapped in single quotes, unlike the
            // unquoted colour and font values.
            if (!string.IsNullOrEmpty(astCalculatedMemberNode.DisplayFolder))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", DISPLAY_FOLDER = '{0}' ",
                    astCalculatedMemberNode.DisplayFolder));
            }

            if (astCalculatedMemberNode.AssociatedMeasureGroup != null)
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", ASSOCIATED_MEASURE_GROUP = '{0}' ",
                    astCalculatedMemberNode.AssociatedMeasureGroup.Name));
            }

            // The closing semicolon sits on its own line after all properties.
            text.AppendLine(";");

            result.Text = text.ToString();

            return result;
        }

        /// <summary>
        /// Renders a named set as CREATE, the string form of NamedSetType, then SET
        /// CurrentCube.[Name] AS. This is followed by the set's MDX expression, an optional display
        /// folder and a closing semicolon; for a set named TopTen the first line ends with SET
        /// CurrentCube.[TopTen] AS.
        /// </summary>
        private static MdxScriptCommand ToMdxScriptCommand(this AstNamedSetNode astNamedSetNode, IFrameworkItem emitterMdxScript)
        {
            var result = new MdxScriptCommand(emitterMdxScript);

            var text = new System.Text.StringBuilder();

            text.AppendLine(string.Format(
                CultureInfo.InvariantCulture,
                "CREATE {0} SET CurrentCube.[{1}] AS ",
                astNamedSetNode.NamedSetType,
                astNamedSetNode.Name));

            text.AppendLine(astNamedSetNode.MdxScript);

            // The display folder is appended only when it is set, and is written in single quotes.
            if (!string.IsNullOrEmpty(astNamedSetNode.DisplayFolder))
            {
                text.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    ", Display_Folder='{0}'",
                    astNamedSetNode.DisplayFolder));
            }

            text.AppendLine(";");

            result.Text = text.ToString();

            return result;
        }
    }
}
