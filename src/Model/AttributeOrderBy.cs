/*
 * Enumerates four attribute ordering values with explicit integers zero through three.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeOrderBy
    {
        Key = 0,
        Name = 1,
        AttributeKey = 2,
        AttributeName = 3,

    }
}
