/*
 * Hosts the materials page as a layout of five cards: standard annex, concrete, steel, partial
 * factors and stress curves. SetDatas, Update, Refresh and the messaging connect and disconnect
 * calls are passed on to every card. IsValid combines the concrete, steel and partial-factor
 * checks. The injected constructor is the run-time path, and the parameterless one serves only the
 * designer. The layout is restored from the option file on construction and written back to it by
 * SaveLayout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using Providers.Files;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using Unity;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    public class MaterialsViewModel : LayoutContainerViewModel, IMaterialsViewModel
	{
		/// <summary>
		/// Holds the cards in display order. It seeds the layout in the injected constructor and
		/// lets the messaging methods connect or disconnect every card in one loop.
		/// </summary>
		private readonly List<ICard> _viewModels;

		#region Cards

		public IPartialFactorMaterialsViewModel PartialFactors { get; }
		public IConcreteEditorMaterialsViewModel ConcreteEditor { get; }
		public ISteelEditorMaterialsViewModel SteelEditor { get; }
		public IStandardAnnexMaterialsViewModel StandardAnnex { get; }
		public IStressesCurvesViewModel StressesCharts { get; }

		#endregion

		/// <summary>
		/// Designer-only constructor: the cards are resolved from the service locator instead of
		/// being injected. The base gets a file from the locator only in design mode and null
		/// otherwise, before the check below throws.
		/// </summary>
		public MaterialsViewModel() : base(GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
		{
			// The default value of the design-mode property is true only when the view is hosted
			// by the WPF designer, so this constructor throws at run time.
			if (!(bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue)
				throw new Exception("Design mode only constructor");

			ConcreteEditor = ServiceLocator.Current.GetInstance<IConcreteEditorMaterialsViewModel>();
			SteelEditor = ServiceLocator.Current.GetInstance<ISteelEditorMaterialsViewModel>();
			PartialFactors = ServiceLocator.Current.GetInstance<IPartialFactorMaterialsViewModel>();
			StressesCharts = ServiceLocator.Current.GetInstance<IStressesCurvesViewModel>();
			// Unlike the other cards, the chart card is handed its wall material and the context
			// explicitly here.
			StressesCharts.SetDatas(ServiceLocator.Current.GetInstance<IWallMaterial>(), _context);
			StandardAnnex = ServiceLocator.Current.GetInstance<IStandardAnnexMaterialsViewModel>();

			_viewModels = new List<ICard>
			{
				StandardAnnex,
				ConcreteEditor,
				SteelEditor,
				PartialFactors,
				StressesCharts
			};

			// This design path restores the saved layout without first calling
			// InitializeLayoutWith.
			RestoreLayout(Options.MaterialsLayout);
		}

		[InjectionConstructor]
		public MaterialsViewModel(IConcreteEditorMaterialsViewModel concreteEditorViewModel, ISteelEditorMaterialsViewModel steelEditorViewModel, IPartialFactorMaterialsViewModel partialFactorViewModel, IStressesCurvesViewModel stressesCurvesViewModel, IStandardAnnexMaterialsViewModel standardAnnex, IScageFile scageFile) : base(scageFile)
		{
			ConcreteEditor = concreteEditorViewModel;
			SteelEditor = steelEditorViewModel;
			PartialFactors = partialFactorViewModel;
			StressesCharts = stressesCurvesViewModel;
			StandardAnnex = standardAnnex;

			_viewModels = new List<ICard>
			{
				StandardAnnex,
				ConcreteEditor,
				SteelEditor,
				PartialFactors,
				StressesCharts
			};

			// Registers the five cards with the layout, then applies the saved MaterialsLayout
			// from the options on top of them.
			InitializeLayoutWith(_viewModels);
			RestoreLayout(Options.MaterialsLayout);
		}

		/// <summary>
		/// Checks the concrete design first, then every partial-factor line, where an invalid
		/// GammaC or GammaS fails the whole page, then the steel design. An empty partial-factor
		/// list passes that check.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (!ConcreteEditor.ConcreteDesign.IsValid)
					return false;
				if (PartialFactors.PartialFactors.Any(n => !n.GammaC.IsValid || !n.GammaS.IsValid))
					return false;
				if (!SteelEditor.SteelDesign.IsValid)
					return false;
				
				return true;
			}
		}

		/// <summary>
		/// The concrete, steel, partial-factor and annex cards read what they need from the file
		/// themselves. The chart card is given the current case's wall material and is then updated
		/// at once so its curves match the new data.
		/// </summary>
		public override void SetDatas(IScageFile scageFile)
		{
			IWallMaterial wallMaterial = scageFile.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial;

			ConcreteEditor.SetDatas(scageFile);
			SteelEditor.SetDatas(scageFile);
			PartialFactors.SetDatas(scageFile);
			StandardAnnex.SetDatas(scageFile);

			StressesCharts.SetDatas(wallMaterial, scageFile);
			StressesCharts.Update();
		}

        public override void Update()
        {
	        base.Update();
	        SteelEditor.Update();
	        ConcreteEditor.Update();
	        StressesCharts.Update();
	        PartialFactors.Update();
	        StandardAnnex.Update();
        }

        public override void Refresh()
        {
	        base.Refresh();
	        SteelEditor.Refresh();
	        ConcreteEditor.Refresh();
	        StressesCharts.Refresh();
	        PartialFactors.Refresh();
	        StandardAnnex.Refresh();
        }

        /// <summary>
        /// Stores the current layout in the options, then serializes the whole option file to its
        /// destination path straight away.
        /// </summary>
        protected override void SaveLayout()
		{
			Options.MaterialsLayout = GetLayout();
			Options.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(Options.DestPath);
		}

		public override void ConnectMessaging()
		{
			base.ConnectMessaging();
			foreach (ICard viewModel in _viewModels)
				viewModel.ConnectMessaging();
		}

		public override void DisconnectMessaging()
		{
			base.DisconnectMessaging();
			foreach (ICard viewModel in _viewModels)
				viewModel.DisconnectMessaging();
		}
	}
}
