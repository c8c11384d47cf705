/*
 * Holds the root-item members of Dimension: a symbol table with a private setter, assigned once by
 * InitializeAstNode when a Dimension is built, a collection of framework items, and build settings
 * that any caller may replace.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
    
    public partial class Dimension : NamedItem, IRootItem
    {
        public SymbolTable SymbolTable { get; private set; }
              
        public VulcanCollection<IFrameworkItem> Items { get; private set; }
        
        public IBuildSettings BuildSettings { get; set; }
    }
}
