/*
 * Wraps one circular load section result and exposes its Uls and Sls mobilization rates as strings
 * ready for display.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public interface ICalculatorCircularLoadResultViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ICircularLoadSectionResult ModelResult { get; }
        
        string UlsMobilizationRateOfBendingStrength { get; }

        string SlsMobilizationRateOfBendingStrength { get; }
    }
}
