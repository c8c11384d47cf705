/*
 * Converts a Biml perspective node from the AST into the SSAS emitter's Perspective model, using
 * referenced nodes' names as IDs. ToEmitterModel builds the root object and then passes each
 * measure group, translation, dimension, calculation, KPI and action reference to a small helper
 * that creates the matching emitter object. Every new object is given its parent when it is
 * constructed. Measures therefore sit under their measure group, attributes and hierarchies sit
 * under their dimension, and everything else sits under the perspective. Translations and cube
 * dimension IDs are handed off to TranslationTranslator and CubeDimensionTranslator.
 */
#region Namespaces

using System;
using System.Globalization;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Cube.Calculation;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.MeasureGroup;

#endregion Namespaces

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    /// <summary>
    /// Has no fields, so no state is shared between calls and the helpers may be called in any
    /// order.
    /// </summary>
    internal static class PerspectiveTranslator
    {
        /// <summary>
        /// Returns a new Perspective whose child lists follow the AST's order. An empty AST
        /// collection just leaves the matching list empty.
        /// </summary>
        public static Perspective ToEmitterModel(AstPerspectiveNode astPerspectiveNode, 
                                                        IFrameworkItem parentItem)
        {
            var emitterPerspective = new Perspective(parentItem);

            // ID and Name both take the AST name, so renaming the perspective in Biml also changes
            // its ID.
            emitterPerspective.ID          = astPerspectiveNode.Name;
            emitterPerspective.Name        = astPerspectiveNode.Name;

            // Perspective-specific default measure...
            if (astPerspectiveNode.DefaultMeasure != null)
            {
                // Writes the default measure as an MDX member reference: a measure named Sales
                // Amount becomes "[Measures].[Sales Amount]". The name is inserted as is. When
                // DefaultMeasure is null, the property is left unset.
                emitterPerspective.DefaultMeasure = string.Format(CultureInfo.CurrentCulture, 
                                                                    "[Measures].[{0}]",
                                        astPerspectiveNode.DefaultMeasure.Name);
            }

            foreach (var mg in astPerspectiveNode.MeasureGroups)
            {
                // The new perspective is passed as the parent, not the caller's parentItem, so
                // each child is attached to this perspective.
                emitterPerspective.MeasureGroups.Add(ToPerspectiveMeasureGroup(mg, emitterPerspective));
            }

            foreach (var t in astPerspectiveNode.Translations)
            {
                emitterPerspective.Translations.Add(TranslationTranslator.ToTranslation(t, emitterPerspective));
            }

            foreach (var d in astPerspectiveNode.Dimensions)
            {
                emitterPerspective.Dimensions.Add(ToPerspectiveDimension(d, emitterPerspective));
            }

            foreach (var c in astPerspectiveNode.Calculations)
            {
                emitterPerspective.Calculations.Add(ToPerspectiveCalculation(c, emitterPerspective));
            }

            foreach (var k in astPerspectiveNode.Kpis)
            {
                emitterPerspective.Kpis.Add(ToPerspectiveKpi(k, emitterPerspective));
            }

            foreach (var a in astPerspectiveNode.Actions)
            {
                emitterPerspective.Actions.Add(ToPerspectiveAction(a, emitterPerspective));
            }

            return emitterPerspective;
        }

        /// <summary>
        /// An action reference keeps only the referenced action's name, which is stored as
        /// ActionID.
        /// </summary>
        static PerspectiveAction ToPerspectiveAction(AstActionReferenceNode astAction, IFrameworkItem parentItem)
        {
            return new PerspectiveAction(parentItem) { ActionID = astAction.Action.Name };
        }

        /// <summary>
        /// A KPI reference likewise keeps only the KPI's name, stored as KpiID.
        /// </summary>
        static PerspectiveKpi ToPerspectiveKpi(AstKpiReferenceNode astKpi, IFrameworkItem parentItem)
        {
            return new PerspectiveKpi(parentItem) { KpiID = astKpi.Kpi.Name };
        }

        /// <summary>
        /// A reference to an AstNamedSetNode becomes a Set calculation, and any other calculation
        /// node becomes Member. Name is copied from the referenced calculation in both cases.
        /// </summary>
        static PerspectiveCalculation ToPerspectiveCalculation(AstCalculationReferenceNode astCalculationReferenceNode, IFrameworkItem parentItem)
        {
            var calc = new PerspectiveCalculation(parentItem)
            {
                CalculationType = astCalculationReferenceNode.Calculation is AstNamedSetNode ? 
                                                CalculationType.Set : 
                                                CalculationType.Member,
                Name =  astCalculationReferenceNode.Calculation.Name
            };

            return calc;
        }

        /// <summary>
        /// MeasureGroupID is the referenced cube measure group's name. Each listed measure is
        /// parented to this group, not to the perspective.
        /// </summary>
        private static PerspectiveMeasureGroup ToPerspectiveMeasureGroup(AstCubeMeasureGroupReferenceNode astMeasureGroup, IFrameworkItem parentItem)
        {
            var measureGroup = new PerspectiveMeasureGroup(parentItem);

            measureGroup.MeasureGroupID = astMeasureGroup.CubeMeasureGroup.Name;
            foreach (var measure in astMeasureGroup.Measures)
            {
                measureGroup.Measures.Add(ToPerspectiveMeasure(measure, measureGroup));
            }

            return measureGroup;
        }

        private static PerspectiveMeasure ToPerspectiveMeasure(AstMeasureReferenceNode astMeasureReferenceNode, IFrameworkItem parentItem)
        {
            var measure = new PerspectiveMeasure(parentItem);
            
            // MeasureID is the referenced measure's name.
            measure.MeasureID = astMeasureReferenceNode.Measure.Name;
            return measure;
        }

        private static PerspectiveDimension ToPerspectiveDimension(AstPerspectiveCubeDimensionReferenceNode astCubeDimensionReferenceNode, IFrameworkItem parentItem)
        {
            var cubeDimension = new PerspectiveDimension(parentItem);

            // The dimension ID comes from CubeDimensionTranslator, not from a Name property as
            // with the other references here. Attributes and hierarchies are then parented to this
            // dimension.
            cubeDimension.CubeDimensionID = CubeDimensionTranslator.ToCubeDimensionID(astCubeDimensionReferenceNode.CubeDimension);

            foreach (var a in astCubeDimensionReferenceNode.Attributes)
            {
                cubeDimension.Attributes.Add(ToPerspectiveAttribute(a, cubeDimension));
            }

            foreach (var h in astCubeDimensionReferenceNode.Hierarchies)
            {
                cubeDimension.Hierarchies.Add(ToPerspectiveHierarchy(h, cubeDimension));
            }
        
            return cubeDimension;
        }

        private static PerspectiveHierarchy ToPerspectiveHierarchy(AstDimensionHierarchyReferenceNode astDimensionHierarchyReferenceNode, IFrameworkItem parentItem)
        {
            var cubeAttribute = new PerspectiveHierarchy(parentItem);

            // HierarchyID is the referenced dimension hierarchy's name. Nothing else is copied
            // from the reference.
            cubeAttribute.HierarchyID = astDimensionHierarchyReferenceNode.DimensionHierarchy.Name;
 
            return cubeAttribute;
        }

        private static PerspectiveAttribute ToPerspectiveAttribute(AstPerspectiveAttributeReferenceNode astAttributeReferenceNode, IFrameworkItem parentItem)
        {
            var cubeAttribute = new PerspectiveAttribute(parentItem);

            // The visibility flag and default member are copied unchanged from the reference.
            // AttributeID is the referenced attribute's name.
            cubeAttribute.AttributeHierarchyVisible = astAttributeReferenceNode.AttributeHierarchyVisible;
            cubeAttribute.AttributeID = astAttributeReferenceNode.Attribute.Name;
            cubeAttribute.DefaultMember = astAttributeReferenceNode.DefaultMember;

            return cubeAttribute;
        }
    }
}
