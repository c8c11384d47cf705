// Stand-in for the Biml language model's task pieces (Ixvatro.Languages.Biml.Task): isolation levels and table resources.
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Task
{
    public enum IsolationLevel
    {
        ReadCommitted,
        Snapshot
    }

    /// <summary>A table named as a resource, for example a table whose changes notify proactive caching.</summary>
    public class AstTableResourceNode : AstNode
    {
        public AstTableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public AstTableNode Table { get; set; }
    }
}
