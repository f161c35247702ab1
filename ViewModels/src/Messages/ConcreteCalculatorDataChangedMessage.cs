/*
 * Hands listeners the calculator view model whose data changed; it is a plain class, not a
 * MessageBase.
 */
using ViewModels.ViewModel.Calculator;

namespace ViewModels.Messages;

public class ConcreteCalculatorDataChangedMessage(IConcreteCalculatorViewModel calculator)
{
    public IConcreteCalculatorViewModel ConcreteCalculatorViewModel { get; } = calculator;
}
