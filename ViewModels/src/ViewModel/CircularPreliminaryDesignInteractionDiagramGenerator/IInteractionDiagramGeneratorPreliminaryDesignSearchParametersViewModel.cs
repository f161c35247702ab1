/*
 * Declares the inputs of the interaction-diagram generator. It reuses the pile search's diameter
 * view model type with add and remove commands. It adds single minimum and maximum steel ratios
 * with read-only scope names, steel position from edge, SLS allowed stress, the number of ratio
 * values, and length and pressure unit labels.
 */
using ScageBusinessLibrary;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;
using ViewModels.ViewModel.CircularPreliminaryDesign;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public interface IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        ObservableCollection<IPilePreliminaryDesignDiameterViewModel> Diameters { get; }

        ICommand AddDiameterCommand { get; }

        ICommand RemoveDiameterCommand { get; }

        /// <summary>
        /// Unlike the pile search parameters, scopes here are exposed only as names, with no member
        /// to choose them.
        /// </summary>
        string SelectedMaxRatioRegulatoryScopeName { get; }

        IObservableProperty<double> MaxRatio { get; }

        string SelectedMinRatioRegulatoryScopeName { get; }

        IObservableProperty<double> MinRatio { get; }

        IObservableProperty<Length> SteelPositionFromEdge { get; }

        IObservableProperty<Pressure> SteelSlsAllowedStress { get; }

        IObservableProperty<int> RatioSteelNumberOfValues { get; }

        string LengthUnit { get; }

        string PressureUnit { get; }
    }
}
