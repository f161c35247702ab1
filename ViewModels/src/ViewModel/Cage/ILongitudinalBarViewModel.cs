/*
 * Declares the view model of one longitudinal bar. It has settable PositionCode and BarType
 * strings and read-only Side, Height, BarCount and AvailableSection values, and it reports
 * validity through IValidationReport.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    public interface ILongitudinalBarViewModel : IDataViewModelBased, IViewModelBased, IValidationReport, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// Ztop and Zbottom are the only observable properties here; every other member is a plain
        /// getter or a settable string.
        /// </summary>
        IObservableProperty<Length> Ztop { get; }
        IObservableProperty<Length> Zbottom { get; }
        EnumSide Side { get; }
        Area AvailableSection { get; }
        Length Height { get; }
        int BarCount { get; }
        string PositionCode { get; set; }
        string BarType { get; set; }
        string LengthUnit { get; }
        IRectangularLongitudinalBar LongitudinalBar { get; }

        /// <summary>
        /// Action demandant le rafraichissement des résultats
        /// </summary>
        void RefreshResults();
    }
}
