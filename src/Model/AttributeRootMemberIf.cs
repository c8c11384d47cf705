/*
 * Enumerates four attribute root-member conditions numbered zero through three.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeRootMemberIf
    {
        ParentIsBlankSelfOrMissing = 0,
        ParentIsBlank = 1,
        ParentIsSelf = 2,
        ParentIsMissing = 3,
    }
}
