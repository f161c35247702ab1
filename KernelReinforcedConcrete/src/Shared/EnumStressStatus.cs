/*
 * Tells whether a stress is compressive or tensile, with Compression as the zero default.
 */
namespace KernelReinforcedConcrete.Shared;

public enum EnumStressStatus
{
    Compression,
    Traction
}
