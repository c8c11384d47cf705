/*
 * Enumerates two attribute relationship types: Rigid as zero, Flexible as one.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeRelationshipType
    {
        Rigid = 0,
        Flexible = 1,
    }
}
