/*
 * Enumerates eight action target types with explicit integer values zero through seven.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum ActionTargetType
    {
        AttributeMembers = 0,
        Cells = 1,
        Cube = 2,
        DimensionMembers = 3,
        Hierarchy = 4,
        HierarchyMembers = 5,
        Level = 6,
        LevelMembers = 7,
    }
}
