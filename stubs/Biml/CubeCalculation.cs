// Stand-in for the Biml language model's cube calculations (Ixvatro.Languages.Biml.Cube.Calculation): MDX scripts, calculated members and named sets.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Fact;
using Ixvatro.Languages.Biml.MeasureGroup;

namespace Ixvatro.Languages.Biml.Cube.Calculation
{
    public enum MdxScriptType
    {
        Member,
        Set
    }

    public enum NamedSetType
    {
        Static,
        Dynamic
    }

    public class AstMdxScriptNode : AstNamedNode
    {
        public AstMdxScriptNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public bool Default { get; set; }

        public string Description { get; set; }

        public List<AstMdxScriptCalculationPropertyNode> CalculationProperties { get; } = new List<AstMdxScriptCalculationPropertyNode>();

        /// <summary>Calculated members, named sets, script commands and MDX files, in script order.</summary>
        public List<AstNamedNode> MdxScriptItems { get; } = new List<AstNamedNode>();
    }

    public class AstMdxScriptCalculationPropertyNode : AstNode
    {
        public AstMdxScriptCalculationPropertyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string CalculationReference { get; set; }

        public MdxScriptType CalculationType { get; set; }

        public List<AstTranslationNode> Translations { get; } = new List<AstTranslationNode>();
    }

    public class AstCalculatedMemberNode : AstNamedNode
    {
        public AstCalculatedMemberNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeDimensionNode ParentDimension { get; set; }

        public AstDimensionHierarchyNode ParentHierarchy { get; set; }

        public AstAttributeNode ParentAttribute { get; set; }

        public string ParentMember { get; set; }

        public string MdxScript { get; set; }

        public string FormatString { get; set; }

        public string BackColor { get; set; }

        public string ForeColor { get; set; }

        public string FontName { get; set; }

        public string FontSize { get; set; }

        public string FontFlags { get; set; }

        public List<AstMeasureReferenceNode> NonemptyBehaviors { get; } = new List<AstMeasureReferenceNode>();

        public string NonemptyBehaviorOverride { get; set; }

        public bool Visible { get; set; } = true;

        public string DisplayFolder { get; set; }

        public AstCubeMeasureGroupNode AssociatedMeasureGroup { get; set; }
    }

    public class AstNamedSetNode : AstNamedNode
    {
        public AstNamedSetNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public NamedSetType NamedSetType { get; set; }

        public string MdxScript { get; set; }

        public string DisplayFolder { get; set; }
    }

    public class AstScriptCommandNode : AstNamedNode
    {
        public AstScriptCommandNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string MdxScript { get; set; }
    }

    /// <summary>An MDX file whose text goes into the script.</summary>
    public class AstMdxFileNode : AstNamedNode
    {
        public AstMdxFileNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string FilePath { get; set; }
    }

    public class AstCalculationReferenceNode : AstNode
    {
        public AstCalculationReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>A calculated member or named set.</summary>
        public AstNamedNode Calculation { get; set; }
    }
}
