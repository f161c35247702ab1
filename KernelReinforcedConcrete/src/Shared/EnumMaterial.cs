/*
 * Concrete or Steel; ConsumedMaterial returns one of these to flag which stress limit is reached.
 */
namespace KernelReinforcedConcrete.Shared;

public enum EnumMaterial
{
    Concrete,
    Steel
}
