// Stand-in for the Biml language model's root node (Ixvatro.Languages.Biml.AstRootNode): the compiled model.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml
{
    public class AstRootNode : AstNode
    {
        public AstRootNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public List<AstTableNode> Tables { get; } = new List<AstTableNode>();

        public List<AstCubeNode> Cubes { get; } = new List<AstCubeNode>();

        public List<AstPrincipalNode> Principals { get; } = new List<AstPrincipalNode>();

        public List<AstProjectBaseNode> Projects { get; } = new List<AstProjectBaseNode>();
    }
}
