/*
 * Builds the listing for the circular cage of the current project case: one element listing per
 * cage element, the bar totals, a cage synthesis and an elevation drawing. The project and project
 * infos are read from the context on every access, so each Update follows whichever case is
 * current. Update recreates all of these objects rather than editing them and then raises change
 * notifications so the bound views pick up the new instances.
 */
using System.Collections.Generic;
using Unity;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using UnitsNet;
using ViewModels.ViewModel.Cards;
using ICircularCageElement = ScageBusinessLibrary.CircularCage.ICircularCageElement;

namespace ViewModels.ViewModel.Listing.CircularCage
{
	public class CircularCageListingViewModel :
		LayoutContainerViewModel, ICircularCageListingViewModel
	{
		#region Fields

		private IProjectInfos _infos => _context.ProjectInfos;

		private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

		#endregion

		#region Constructors

		[InjectionConstructor]
		public CircularCageListingViewModel(IScageFile scageFile) : base(scageFile)
		{
		}

		#endregion

		#region Public methods

		public override void Update()
		{
			base.Update();

			ElementListingItems = new List<IElementListingViewModel>();
			// One element listing per cage element, in the cage's element order, each formatted in
			// the project unit system.
			_project.CircularCage.CageElementItems.ForEach(n => ElementListingItems.Add(new CircularElementListingViewModel(n, _infos.UnitSystem)));

			BarTotalSynthesis = new CircularBarTotalSynthesis(_project.CircularCage, _infos.UnitSystem);
			CageSynthesis = new CageSynthesis(_project, _project.CircularCage, _infos);

			RefreshElevationDrawing();

			// updating bound content
			RaisePropertyChanged(nameof(ElementListingItems));
			RaisePropertyChanged(nameof(MillimeterLengthUnit));
			RaisePropertyChanged(nameof(MassUnit));
			RaisePropertyChanged(nameof(BarTotalSynthesis));
			RaisePropertyChanged(nameof(CageSynthesis));
		}

		#endregion

		#region Properties

		public List<IElementListingViewModel> ElementListingItems { get; private set; }

		public ICageSynthesis CageSynthesis { get; private set; }

		public string MillimeterLengthUnit =>
			string.Format("[{0}]",
				MilimeterLengthDataFormater.GetUnit(_infos.UnitSystem));

		public string MeterLengthUnit =>
			string.Format("[{0}]",
				MeterLengthDataFormater.GetUnit(_infos.UnitSystem));

		public string MassUnit =>
			string.Format("[{0}]",
				KilogramMassDataFormater.GetUnit(_infos.UnitSystem));

		public IBarTotalSynthesis BarTotalSynthesis { get; private set; }

		public IDrawingService<ICircularCage, IScageProject> ElevationDrawingService { get; set; }

		#endregion

		/// <summary>
		/// The vertical scale is the cage height in metres plus 2, so a 10 m cage gives 12; the
		/// horizontal scale is left as NaN. A new drawing service instance is resolved on every
		/// refresh.
		/// </summary>
		private void RefreshElevationDrawing()
		{
			IScalingParameters scalingParameters = new ScalingParameters()
			{
				XScale = double.NaN,
				YScale = _project.CircularCage.GetHeight().Meters + 2,
				ScalingMargin = 0.05
			};

			ElevationDrawingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDrawingService<ICircularCage, IScageProject>>();
			ElevationDrawingService.SetModel(_project.CircularCage, _project, scalingParameters, _infos);

			RaisePropertyChanged(nameof(ElevationDrawingService));
		}

        /// <summary>
        /// Nothing is persisted for this layout.
        /// </summary>
        protected override void SaveLayout()
        {
        }
    }
}
