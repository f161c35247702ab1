/*
 * Declares a stress diagram generator with only a parameterless constructor and a read-only
 * concrete stress service property.
 */
namespace KernelReinforcedConcrete.Circular.UlsFlexural
{
    public class UlsStressDiagramGenerator
    {
        public UlsStressDiagramGenerator() { }

        private UlsStressConcreteService UlsStressConcreteService { get; }
    }
}
