/*
 * Unit system choices: None, Metric or Imperial.
 */
namespace SydeNo.ModelUtils
{
    public enum EnumUnitSystem
    {
        None,
        Metric,
        Imperial
    }
}
