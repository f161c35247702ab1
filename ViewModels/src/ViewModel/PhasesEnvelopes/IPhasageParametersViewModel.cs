/*
 * Exposes phasage settings: a maximum calculation step as an observable Length with its unit
 * label, initial moment flags, a phases graph flag and the graph's left and right legends.
 */
using ScageBusinessLibrary;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public interface IPhasageParametersViewModel : ViewModels.Shared.IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        string LengthUnit { get; }
        IObservableProperty<Length> MaxCalculationStep { get; }
        /// <summary>
        /// ShowDisplayInitialMoment is read-only while ShowInitialMoment is settable, so the first
        /// can gate the option the user toggles.
        /// </summary>
        bool ShowDisplayInitialMoment { get; }
        bool ShowInitialMoment { get; set; }
        string LeftLegendOfGraph { get; set; }
        string RightLegendOfGraph { get; set; }
        bool ShowPhasesGraph { get; set; }
    }
}
