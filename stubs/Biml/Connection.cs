// Stand-in for the Biml language model's connections (Ixvatro.Languages.Biml.Connection): database connections and their Analysis Services metadata.
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Languages.Biml.Connection
{
    public enum SsasImpersonationMode
    {
        Default,
        ImpersonateAccount,
        ImpersonateServiceAccount,
        ImpersonateCurrentUser
    }

    public class AstDbConnectionNode : AstNamedNode
    {
        public AstDbConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string ConnectionString { get; set; }

        /// <summary>Seconds to wait for a connection.</summary>
        public int ConnectTimeout { get; set; }

        public int MaxActiveConnections { get; set; }

        public AstAnalysisServicesConnectionMetadataNode AnalysisMetadata { get; set; }
    }

    public class AstAnalysisServicesConnectionMetadataNode : AstNode
    {
        public AstAnalysisServicesConnectionMetadataNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public SsasImpersonationMode ImpersonationMode { get; set; }

        public string AccountToImpersonate { get; set; }

        public IsolationLevel IsolationLevel { get; set; }
    }
}
