// Stand-in for the Biml language model's cube actions (Ixvatro.Languages.Biml.Cube.Action): standard, report and drillthrough actions.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml.Cube.Action
{
    public enum ActionInvocation
    {
        Interactive,
        Batch,
        OnOpen
    }

    public enum ActionTargetType
    {
        Cube,
        Cells,
        AttributeMembers,
        DimensionMembers,
        Hierarchy,
        HierarchyMembers,
        Level,
        LevelMembers
    }

    public enum ActionType
    {
        Url,
        Dataset,
        Proprietary,
        Rowset,
        Statement,
        DrillThrough,
        Report
    }

    public abstract class AstActionNode : AstNamedNode
    {
        protected AstActionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Application { get; set; }

        public string Caption { get; set; }

        public bool CaptionIsMdx { get; set; }

        public string Condition { get; set; }

        public ActionInvocation Invocation { get; set; }

        public ActionTargetType TargetType { get; set; }

        /// <summary>The scoped name of what the action targets, for example Cube.CubeDimension.Attribute.</summary>
        public string Target { get; set; }

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstStandardActionNode : AstActionNode
    {
        public AstStandardActionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public ActionType ActionType { get; set; }

        public string Expression { get; set; }
    }

    public class AstReportActionNode : AstActionNode
    {
        public AstReportActionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string ReportServer { get; set; }

        public string Path { get; set; }

        public List<AstReportActionParameterMappingNode> ReportParameters { get; } = new List<AstReportActionParameterMappingNode>();

        public List<AstReportActionParameterMappingNode> ReportFormatParameters { get; } = new List<AstReportActionParameterMappingNode>();
    }

    public class AstReportActionParameterMappingNode : AstNamedNode
    {
        public AstReportActionParameterMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Value { get; set; }
    }

    public class AstDrillThroughActionNode : AstActionNode
    {
        public AstDrillThroughActionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool Default { get; set; }

        public long MaximumRows { get; set; }

        /// <summary>Scoped names of the measures and attributes returned.</summary>
        public List<string> Columns { get; } = new List<string>();
    }
}
