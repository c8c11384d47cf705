// Stand-in for the Biml language model's projects (Ixvatro.Languages.Biml.Project): cube projects and what they include.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Dimension;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Project
{
    public abstract class AstProjectBaseNode : AstNamedNode
    {
        protected AstProjectBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    /// <summary>An Analysis Services project.</summary>
    public class AstCubeProjectNode : AstProjectBaseNode
    {
        public AstCubeProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>Where the project goes, relative to the target path; empty for the SSAS folder.</summary>
        public string ProjectSubpath { get; set; }

        public List<AstCubeReferenceNode> Cubes { get; } = new List<AstCubeReferenceNode>();

        public List<AstDimensionReferenceNode> Dimensions { get; } = new List<AstDimensionReferenceNode>();

        public List<AstConnectionReferenceNode> Connections { get; } = new List<AstConnectionReferenceNode>();

        public List<AstPrincipalReferenceNode> Principals { get; } = new List<AstPrincipalReferenceNode>();
    }

    public class AstCubeReferenceNode : AstNode
    {
        public AstCubeReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstCubeNode Cube { get; set; }

        /// <summary>The name the cube is written under; the cube's own label when not set.</summary>
        public string OutputCubeLabel { get; set; }

        public bool IncludeDimensions { get; set; }

        /// <summary>Whether the connections of the cube's measure groups and dimensions are written; true unless turned off.</summary>
        public bool IncludeConnections { get; set; } = true;
    }

    public class AstDimensionReferenceNode : AstNode
    {
        public AstDimensionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDimensionMetadataNode Dimension { get; set; }

        /// <summary>Whether the connection of the dimension's table is written; true unless turned off.</summary>
        public bool IncludeConnections { get; set; } = true;
    }

    public class AstConnectionReferenceNode : AstNode
    {
        public AstConnectionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstDbConnectionNode Connection { get; set; }
    }

    public class AstPrincipalReferenceNode : AstNode
    {
        public AstPrincipalReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstPrincipalNode Principal { get; set; }
    }
}
