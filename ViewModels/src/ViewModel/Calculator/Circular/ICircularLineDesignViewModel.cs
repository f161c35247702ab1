/*
 * Declares a circular line design view model over ICircularDesignParameters. It holds one settable
 * longitudinal bar view model and one settable transversal zone view model, observable SigmaLimSls
 * and MinimalDistanceWithWall inputs, and an observable list of loads with a selected load. It
 * also supplies a drawing service for the longitudinal bars.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using System.Collections.ObjectModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.ViewModel.CircularCage;
using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public interface ICircularLineDesignViewModel : ILineDesignViewModel<ICircularDesignParameters>, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ICircularLongitudinalBarViewModel LongitudinalBar { get; set; }
        ICircularTransversalZoneViewModel TransversalZone { get; set; }
        IObservableProperty<Pressure> SigmaLimSls { get; }
        IObservableProperty<Length> MinimalDistanceWithWall { get; }
        ObservableCollection<ICircularLoadViewModel> Loads { get; }
        /// <summary>
        /// Settable, so list selection in the view can be bound to it.
        /// </summary>
        ICircularLoadViewModel SelectedLoad { get; set; }
        IDrawingService<ICircularDesignParameters, IReinforcedConcreteCalculator> LongitudinalBarsDrawingService { get; }
    }
}
