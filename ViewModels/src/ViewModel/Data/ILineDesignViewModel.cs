/*
 * Generic base for a design line view model, constrained to IDesignParameters. It exposes an
 * editable number, the design parameters, the ULS and SLS situations and the current unit system.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Data
{
    public interface ILineDesignViewModel<TDesignParameters> : IViewModelBased, IUndoableDataVm<IScageFile> where TDesignParameters : IDesignParameters
    {
        #region Properties

        int Number { get; set; }

        /// <summary>
        /// Getter only, unlike Number and the two situations.
        /// </summary>
        TDesignParameters DesignParameters { get; }

        EnumUlsSituation UlsSituation { get; set; }

        EnumSlsSituation SlsSituation { get; set; }

        EnumUnitSystem UnitSystem { get; }

        #endregion
    }
}
