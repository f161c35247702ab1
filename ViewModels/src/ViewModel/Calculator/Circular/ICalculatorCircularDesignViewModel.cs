using ScageBusinessLibrary.Wall;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// Circular design lines of the calculator.
    /// </summary>
    public interface ICalculatorCircularDesignViewModel : IDesignViewModel<ICircularDesignParameters, ICircularLineDesignViewModel>
    {
    }
}
