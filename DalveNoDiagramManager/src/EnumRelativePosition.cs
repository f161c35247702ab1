/*
 * Defines an internal three-valued enumeration of relative positions: above, below, single.
 */
namespace DalveNo.DiagramManager
{
    internal enum EnumRelativePosition
    {
        Above,
        Below,
        Single,
    }
}
