/*
 * Enumerates three action invocation values, numbered explicitly from zero to two.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum ActionInvocation
    {
        Batch = 0,
        Interactive = 1,
        OnOpen = 2,
    }
}
