/*
 * Holds the settings shared by translators during one run: the runnable context, a target path and
 * the SSAS version. Setters are private, so all three are fixed once the constructor assigns them.
 */
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Biml.SsasEmitter.IR
{
    internal class Context   
    {
        public string TargetPath { get; private set; }
        
        public RunnableContext RunnableContext { get; private set; }

        public SsasVersion SsasVersion { get; private set; }

        public Context(
            RunnableContext runnableContext, 
            string targetPath, 
            SsasVersion ssasVersion)
        {
            RunnableContext = runnableContext;
            TargetPath = targetPath;
            SsasVersion = ssasVersion;
        }
    }
}
