/*
 * Copies a Biml KPI node into an emitter Kpi attached to the given parent. References to the
 * associated measure group and to the parent KPI become their names. The status and trend graphic
 * enums are turned into display strings.
 */
using System;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Biml.SsasEmitter;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class KpiTranslator
    {
        public static Kpi ToEmitterModel(AstKpiNode astKpiNode, IFrameworkItem parentEmitterNode)
        {
            Kpi kpi = new Kpi(parentEmitterNode);
            // Object references are stored as name strings that serve as IDs; a missing reference
            // yields a null ID.
            kpi.AssociatedMeasureGroupID = ((astKpiNode.AssociatedMeasureGroup == null) ? null : astKpiNode.AssociatedMeasureGroup.Name);
            kpi.CurrentTimeMember = astKpiNode.CurrentTimeMember;
            kpi.Description = astKpiNode.CombineAnnotations(Languages.Biml.AnnotationType.Description, true);
            kpi.DisplayFolder = astKpiNode.DisplayFolder;
            kpi.Goal = astKpiNode.Goal;
            // ID and Name both take the KPI node's name.
            kpi.ID = astKpiNode.Name;
            kpi.Name = astKpiNode.Name;
            kpi.ParentKpiID = ((astKpiNode.ParentKpi == null) ? null : astKpiNode.ParentKpi.Name);
            kpi.Status = astKpiNode.Status;
            kpi.Trend = astKpiNode.Trend;
            // Each graphic enum is first converted to the Model enum and then rendered as text by
            // EnumFriendlyValueConverter. As a result, StatusGraphic and TrendGraphic hold strings
            // rather than enum values.
            EnumFriendlyValueConverter<Model.KpiStatusGraphic> kpiStatusGraphicFriendlyMap = new EnumFriendlyValueConverter<Model.KpiStatusGraphic>();
            kpi.StatusGraphic = kpiStatusGraphicFriendlyMap.ConvertToString(EnumTranslator.Convert<Languages.Biml.Cube.KpiStatusGraphic, Model.KpiStatusGraphic>(astKpiNode.StatusGraphic));
            EnumFriendlyValueConverter<Model.KpiTrendGraphic> kpiTrendGraphicFriendlyMap = new EnumFriendlyValueConverter<Model.KpiTrendGraphic>();
            kpi.TrendGraphic = kpiTrendGraphicFriendlyMap.ConvertToString(EnumTranslator.Convert<Languages.Biml.Cube.KpiTrendGraphic, Model.KpiTrendGraphic>(astKpiNode.TrendGraphic));
            kpi.Value = astKpiNode.Value;
            kpi.Weight = astKpiNode.Weight;
            // Each translation is created with the new kpi as its parent.
            foreach (AstTranslationNode translation in astKpiNode.Translations)
            {
                kpi.Translations.Add(TranslationTranslator.ToTranslation(translation, kpi));
            }
            return kpi;
        }
    }
}
