/*
 * Implemented by any object that carries a settable unit system.
 */
namespace SydeNo.ModelUtils
{
    public interface IHasEnumSystem
    {
        EnumUnitSystem UnitSystem { get; set; }
    }
}
