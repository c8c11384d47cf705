/*
 * Enumerates four attribute discretization methods numbered explicitly zero through three.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeDiscretizationMethod
    {
        None = 0,
        Automatic = 1,
        EqualAreas = 2,
        Clusters = 3,
    }
}
