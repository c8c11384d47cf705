// Stand-in for the Biml compiler host's settings engine (Ixvatro.Flow.FlowFramework.Engine.FrameworkSettingsEngine): only its assembly is asked for.
namespace Ixvatro.Flow.FlowFramework.Engine
{
    public class FrameworkSettingsEngine
    {
    }
}
