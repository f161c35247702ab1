/*
 * Specialises the line design view model for IRectangularDesignParameters. It adds settable
 * section results with separate SLS and ULS design parts, left and right descriptions and text
 * outputs. It also adds observable UnitsNet quantities for lengths, steel areas, torques, forces
 * and pressures. ValidatableLineDesign exposes an observable form of the parameters, and GammaM is
 * the only lockable property.
 */
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using SydeNo.ObservableObjects;
using UnitsNet;
using ViewModels.ObservableModels;

namespace ViewModels.ViewModel.Data
{
    public interface IRectangularLineDesignViewModel : ILineDesignViewModel<ScageBusinessLibrary.Wall.IRectangularDesignParameters>
    {
        #region Properties

        /// <summary>
        /// Results has a setter, while SlsDesign and UlsDesign are read-only.
        /// </summary>
        ISectionResults Results { get; set; }

        string LeftDescription { get; }

        string RightDescription { get; }

        string AsTrans { get; }

        string Wk { get; }

        bool IsFrequent { get; }

        ISectionDesignResultsSls SlsDesign { get; }

        ISectionDesignResultsUls UlsDesign { get; }

        IObservableRectangularDesignParameters ValidatableLineDesign { get; }

        /// <summary>
        /// These are UnitsNet quantities, so the unit travels with each value instead of being
        /// applied in the view.
        /// </summary>
        IObservableProperty<Length> Dbottom { get; }

        IObservableProperty<Length> Level { get; }

        IObservableProperty<Length> Dtop { get; }

        IObservableProperty<Area> AsRight { get; }

        IObservableProperty<Area> AsLeft { get; }

        IObservableProperty<Torque> MSls { get; }

        IObservableProperty<Torque> MUls { get; }

        IObservableProperty<Force> NSls { get; }

        IObservableProperty<Force> NUls { get; }

        IObservableProperty<Force> VUls { get; }

        IObservableProperty<Pressure> SlsSigmaLeft { get; }

        IObservableProperty<Pressure> SlsSigmaRight { get; }

        IObservableProperty<Length> PhiEqTop { get; }

        IObservableProperty<Length> PhiEqBottom { get; }

        ILockableObservableProperty<double> GammaM { get; }

        #endregion
    }
}
