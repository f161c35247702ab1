/*
 * A case that also carries a settable reinforced concrete calculator.
 */
namespace ScageBusinessLibrary.Cases
{
    public interface ICalculatorCase : IScageCase
    {
        IReinforcedConcreteCalculator Calculator { get; set; }
    }
}
