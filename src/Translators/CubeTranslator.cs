/*
 * Builds the emitter-model Cube from a Biml cube AST node. It first copies the scalar settings,
 * either directly or through the enum and sub-object translators, then translates each child
 * collection with the new cube as its parent. The cube has no parent and carries fixed XML
 * namespace URIs, which makes it a root object. Its ID and Name both come from the caller's label,
 * not from the AST node. Children are appended in a fixed sequence: dimensions, measure groups,
 * MDX scripts, actions, permissions, KPIs, perspectives and translations.
 */
using System;
using System.Globalization;
using Ixvatro.Biml.SsasEmitter.IR;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class CubeTranslator
    {
        public static Cube ToEmitterModel(string outputLabel, AstCubeNode astCubeNode, Context context)
        {
            // A null parent makes the cube a root object. The six namespace properties hold the
            // XML Schema and Analysis Services schema URIs. ID and Name both take outputLabel.
            Cube cube = new Cube(null) {
                XsdNamespace = "http://www.w3.org/2001/XMLSchema", 
                XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance", 
                Ddl2Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2", 
                Ddl22Namespace = "http://schemas.microsoft.com/analysisservices/2003/engine/2/2", 
                Ddl100100Namespace = "http://schemas.microsoft.com/analysisservices/2008/engine/100/100", 
                DwdNamespace = "http://schemas.microsoft.com/DataWarehouse/Designer/1.0", 
                ID = outputLabel, 
                Name = outputLabel
            };
            // Measure groups take precedence: the source is the connection of the first measure
            // group's fact table. The first dimension's table connection is used only when there
            // are no measure groups. With neither, Source is left unassigned.
            if (astCubeNode.CubeMeasureGroups.Count > 0)
            {
                cube.Source = DataSourceTranslator.GetDataSourceReference(astCubeNode.CubeMeasureGroups[0].Fact.Table.Connection, cube);
            }
            else if (astCubeNode.CubeDimensions.Count > 0)
            {
                cube.Source = DataSourceTranslator.GetDataSourceReference(astCubeNode.CubeDimensions[0].Dimension.Table.Connection, cube);
            }
            cube.Language = LanguageTranslator.ToEmitterModel(astCubeNode.Language);
            cube.AggregationPrefix = astCubeNode.AggregationPrefix;
            cube.Collation = astCubeNode.Collation;
            // The default measure is written as an MDX member reference, so a measure named Sales
            // becomes "[Measures].[Sales]". A missing default measure gives null.
            cube.DefaultMeasure = ((astCubeNode.DefaultMeasure == null) ? null : string.Format(CultureInfo.CurrentCulture, "[Measures].[{0}]", astCubeNode.DefaultMeasure.Name));
            cube.Description = astCubeNode.CombineAnnotations(Languages.Biml.AnnotationType.Description, true);
            cube.ErrorConfiguration = ErrorConfigurationTranslator.ToEmitterModel(astCubeNode.ErrorConfiguration, cube);
            cube.EstimatedRows = astCubeNode.EstimatedRows;
            cube.ProactiveCaching = ProactiveCachingTranslator.ToEmitterModel(astCubeNode.ProactiveCaching, cube);
            // Each enum is converted from the Biml language enum to the emitter Model enum of the
            // same type name through EnumTranslator.Convert.
            cube.ProcessingMode = EnumTranslator.Convert<Languages.Biml.Cube.ProcessingMode, Model.ProcessingMode>(astCubeNode.ProcessingMode);
            cube.ProcessingPriority = astCubeNode.ProcessingPriority;
            cube.ScriptCacheProcessingMode = EnumTranslator.Convert<Languages.Biml.Cube.ScriptCacheProcessingMode, Model.ScriptCacheProcessingMode>(astCubeNode.ScriptCacheProcessingMode);
            cube.ScriptErrorHandlingMode = EnumTranslator.Convert<Languages.Biml.Cube.ScriptErrorHandlingMode, Model.ScriptErrorHandlingMode>(astCubeNode.ScriptErrorHandlingMode);
            cube.State = EnumTranslator.Convert<Languages.Biml.Cube.CubeState, Model.CubeState>(astCubeNode.CubeState);
            cube.StorageLocation = astCubeNode.StorageLocation;
            cube.StorageMode = EnumTranslator.Convert<Languages.Biml.Cube.StorageMode, Model.StorageMode>(astCubeNode.StorageMode);
            cube.Visible = astCubeNode.Visible;
            // Children get the cube as their parent node. Measure groups, MDX scripts, actions and
            // permissions also receive the shared context; dimensions, KPIs, perspectives and
            // translations do not.
            foreach (AstCubeDimensionNode cubeDimension in astCubeNode.CubeDimensions)
            {
                cube.Dimensions.Add(CubeDimensionTranslator.ToEmitterModel(cubeDimension, cube));
            }
            foreach (Languages.Biml.MeasureGroup.AstCubeMeasureGroupNode cubeMeasureGroup in astCubeNode.CubeMeasureGroups)
            {
                cube.MeasureGroups.Add(MeasureGroupTranslator.ToEmitterModel(cubeMeasureGroup, cube, context));
            }
            foreach (Languages.Biml.Cube.Calculation.AstMdxScriptNode mdxScript in astCubeNode.MdxScripts)
            {
                cube.MdxScripts.Add(MdxScriptTranslator.ToEmitterModel(mdxScript, cube, context));
            }
            foreach (Languages.Biml.Cube.Action.AstActionNode action in astCubeNode.Actions)
            {
                cube.Actions.Add(ActionTranslator.ToEmitterModel(action, cube, context));
            }
            // Permissions are derived from the whole cube node in one call and appended as a
            // range, not item by item like the other collections.
            cube.CubePermissions.AddRange(PermissionTranslator.ToCubePermissions(astCubeNode, cube, context));
            foreach (AstKpiNode kpi in astCubeNode.Kpis)
            {
                cube.Kpis.Add(KpiTranslator.ToEmitterModel(kpi, cube));
            }
            foreach (Languages.Biml.Cube.AstPerspectiveNode perspective in astCubeNode.Perspectives)
            {
                cube.Perspectives.Add(PerspectiveTranslator.ToEmitterModel(perspective, cube));
            }
            foreach (Languages.Biml.Cube.AstTranslationNode translation in astCubeNode.Translations)
            {
                cube.Translations.Add(TranslationTranslator.ToTranslation(translation, cube));
            }
            return cube;
        }
    }
}
