/*
 * Public two-valued enumeration that tells a positive sign from a negative one.
 */
namespace DalveNo.DiagramManager
{
    public enum EnumSign
    {
        Positive,
        Negative,
    }
}
