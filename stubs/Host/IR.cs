// Stand-in for the Biml compiler host's intermediate representations (Ixvatro.Flow.FlowFramework.Engine.IR): what phases hand each other.
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    public interface IIR
    {
        /// <summary>The compiler settings, for example SsasVersion and TargetPath.</summary>
        IDictionary<string, object> CompilerSettings { get; }
    }

    public class XmlIR : IIR
    {
        public IDictionary<string, object> CompilerSettings { get; } = new Dictionary<string, object>();
    }

    /// <summary>The compiled model.</summary>
    public class AstIR : XmlIR
    {
        public IFrameworkItem RootItem { get; set; }
    }
}
