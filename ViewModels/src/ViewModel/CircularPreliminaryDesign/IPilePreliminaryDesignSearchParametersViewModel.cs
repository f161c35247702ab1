/*
 * Declares the inputs of the pile preliminary design search. It has an observable list of
 * candidate diameters with add and remove commands. It has minimum and maximum longitudinal steel
 * ratios and a minimum transversal ratio, each paired with a regulatory scope of type
 * EnumSteelRatioType. It also has steel position from edge, the SLS allowed steel stress and a
 * count of ratio values. Numeric inputs are getter-only IObservableProperty wrappers, so the view
 * edits values in place and never replaces the property objects.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.PreliminaryDesign;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignSearchParametersViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        ObservableCollection<IPilePreliminaryDesignDiameterViewModel> Diameters { get; }

        ICommand AddDiameterCommand { get; }

        ICommand RemoveDiameterCommand { get; }

        /// <summary>
        /// This single list feeds all three scope selectors below.
        /// </summary>
        List<EnumSteelRatioType> RegulatoryScopeList { get; }

        string SelectedLongitudinalMaxRegulatoryScopeName { get; }

        EnumSteelRatioType SelectedLongitudinalMaxRegulatoryScope { get; set; }

        IObservableProperty<double> LongitudinalRatioSteelMax { get; }

        /// <summary>
        /// Each ratio has a read-only Show flag next to its scope. Visibility of the numeric field
        /// is therefore settled by the implementation.
        /// </summary>
        bool ShowLongitudinalRatioSteelMax { get; }

        string SelectedLongitudinalMinRegulatoryScopeName { get; }

        EnumSteelRatioType SelectedLongitudinalMinRegulatoryScope { get; set; }

        IObservableProperty<double> LongitudinalRatioSteelMin { get; }

        bool ShowLongitudinalRatioSteelMin { get; }

        string SelectedTransversalMinRegulatoryScopeName { get; }

        EnumSteelRatioType SelectedTransversalMinRegulatoryScope { get; set; }

        IObservableProperty<double> TransversalRatioMin { get; }

        bool ShowTransversalRatioSteelMin { get; }

        IObservableProperty<Length> SteelPositionFromEdge { get; }

        IObservableProperty<Pressure> SteelSlsAllowedStress { get; }

        /// <summary>
        /// Typed as int, unlike the other numeric inputs, which are doubles or UnitsNet quantities.
        /// </summary>
        IObservableProperty<int> RatioSteelNumberOfValues { get; }

        #endregion Properties
    }
}
