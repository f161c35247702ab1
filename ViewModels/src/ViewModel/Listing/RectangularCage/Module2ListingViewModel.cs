/*
 * Shows the listing for a rectangular cage. Each Update rebuilds one element listing per cage
 * element of the current case's project, plus the bar totals and the cage synthesis. It then
 * raises change notifications so bindings read the new objects and the unit labels. The project
 * and project infos are read through _context on every access, so each Update follows whichever
 * case is current at that moment.
 */
using SydeNo.ViewModels;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using Unity;
using GalaSoft.MvvmLight;
using Providers.DataFormater;
using SydeNo.ModelUtils;
using ViewModels.ViewModel.Cards;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.Listing.RectangularCage
{
    public class Module2ListingViewModel : LayoutContainerViewModel, IModule2ListingViewModel
    {
        /// <summary>
        /// In design mode the file comes from the service locator; at run time this passes null to
        /// the other constructor.
        /// </summary>
        public Module2ListingViewModel() : this(IsInDesignModeStatic ? CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {

        }
        /// <summary>
        /// Unity picks this constructor when it resolves the view model.
        /// </summary>
        [InjectionConstructor]
        public Module2ListingViewModel(IScageFile scageFile) : base(scageFile)
        {

        }
        private IProjectInfos _infos => _context.ProjectInfos;
        /// <summary>
        /// This is evaluated on each access, so it always reaches the case that is current at that
        /// moment.
        /// </summary>
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        public List<IRectangularElementListingViewModel> ElementListingItems { get; private set; }
        public ICageSynthesis CageSynthesis { get; private set; }

        public override void Update()
        {
            // The base update runs first, then the listings are rebuilt from scratch. Old listing
            // objects are dropped, not updated in place.
            base.Update();
            ElementListingItems = new List<IRectangularElementListingViewModel>();
            _project.Cage.CageElementItems.ForEach(n => ElementListingItems.Add(new RectangularElementListingViewModel(n, _infos.UnitSystem)));
            BarTotalSynthesis = new RectangularBarTotalSynthesis(_project.Cage, _infos.UnitSystem);
            CageSynthesis = new CageSynthesis(_project, _project.Cage, _infos);
            // These notifications come after all three objects are rebuilt, so bindings never read
            // a half-built state.
            RaisePropertyChanged(nameof(ElementListingItems));
            RaisePropertyChanged(nameof(MillimeterLengthUnit));
            RaisePropertyChanged(nameof(MeterLengthUnit));
            RaisePropertyChanged(nameof(MassUnit));
            RaisePropertyChanged(nameof(BarTotalSynthesis));
            RaisePropertyChanged(nameof(CageSynthesis));

        }

        /// <summary>
        /// Each unit label is the unit symbol for the current unit system, wrapped in square
        /// brackets for column headers.
        /// </summary>
        public string MillimeterLengthUnit => "[" + MilimeterLengthDataFormater.GetUnit(_infos.UnitSystem) + "]";
        public string MeterLengthUnit => "[" + MeterLengthDataFormater.GetUnit(_infos.UnitSystem) + "]";
        public string MassUnit => "[" + KilogramMassDataFormater.GetUnit(_infos.UnitSystem) + "]";
        public IBarTotalSynthesis BarTotalSynthesis { get; private set; }

        /// <summary>
        /// The listing holds no cards, so it has no layout to write back, like the circular cage listing.
        /// </summary>
        protected override void SaveLayout()
        {
        }
    }
}
