/*
 * Edits one rectangular transversal zone of a cage. Its top level and spacing go through an
 * observable wrapper that also validates the zone, and its hoops, overlapping hoops, stirrups and
 * cross ties are shown as lists of child view models. Each add or remove command changes the
 * model's own collection, rebuilds the matching child list from scratch, then raises Ztop and
 * Spacing and sends a cage data-changed message. Update and Refresh cascade to all child view
 * models. RefreshResults replaces the wrapper's model and validator so the error text follows the
 * current project settings.
 */
using System.Collections.Generic;

using CommonServiceLocator;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Providers.Module2;
using Providers.Validation.ModelValidation.Cage;

using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;

using System.Windows.Media;

using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using SydeNo.ViewModels;

using UnitsNet;

using ViewModels.Messages;
using ViewModels.ObservableModels.Cage;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    public class TransversalZoneViewModel : UndoableDataVm<IScageFile>, ITransversalZoneViewModel
    {
        /// <summary>
        /// Wraps the model zone for binding and validation; IsValid, Errors, Ztop, Spacing and
        /// Height all read through it.
        /// </summary>
        private readonly IObservableRectangularTransversalZone _transversalZone;

        private IProjectInfos _projectInfos => _context.ProjectInfos;

        private IScageProject _project => this._context.ProjectCaseManager.CurrentCase.ScageProject;

        public TransversalZoneViewModel(IRectangularTransversalZone zone, IScageFile scageFile) : base(scageFile)
        {
            this.TransversalZone = zone;
            // RefreshValues is handed to the wrapper, so it can be invoked from there as well as
            // from the add and remove methods.
            this._transversalZone = new ObservableRectangularTransversalZone(zone, this.RefreshValues,
                    new ValidatableRectangularTransversalZone(zone, this._projectInfos, _project.CalculationParameters.RectangularSectionGeometry));

            // Each remove command receives from the view the child view model to remove as its
            // parameter.
            this.RemoveCrossTieCommand = new RelayCommand<ICrossTieViewModel>(RemoveCrossTie);
            this.RemoveStirrupCommand = new RelayCommand<IStirrupViewModel>(RemoveStirrup);
            this.RemoveHoopCommand = new RelayCommand<IHoopViewModel>(RemoveHoop);
            this.RemoveOverlappingHoopCommand = new RelayCommand<IHoopViewModel>(RemoveOverlappingHoop);

            AddOverlappingHoopCommand = new RelayCommand(AddOverlappingHoop);
            AddHoopCommand = new RelayCommand(AddHoop);
            AddStirrupCommand = new RelayCommand(AddStirrup);
            AddCrossTieCommand = new RelayCommand(AddCrossTie);

            // The four lists are built last and are not null after construction, which Update and
            // Refresh rely on when they iterate them.
            RefreshHoopItems();
            RefreshOverlappinghoopItems();
            RefreshStirrupItems();
            RefreshCrossTiesItems();
        }

        private void RefreshHoopItems()
        {
            // A new list of new child view models replaces the old one on each call, so existing
            // children are dropped. The property must be raised again for the view to rebind. The
            // other three collections are rebuilt the same way.
            this.HoopItems = new List<IHoopViewModel>();

            foreach (var item in TransversalZone.HoopItems)
            {
                this.HoopItems.Add(new HoopViewModel(item, _context));
            }

            this.RaisePropertyChanged(nameof(this.HoopItems));
        }

        private void RefreshOverlappinghoopItems()
        {
            this.OverlappingHoopItems = new List<IHoopViewModel>();

            foreach (var item in TransversalZone.OverlappingHoopItems)
            {
                this.OverlappingHoopItems.Add(new HoopViewModel(item, _context));
            }

            this.RaisePropertyChanged(nameof(this.OverlappingHoopItems));
        }

        private void RefreshStirrupItems()
        {
            this.StirrupItems = new List<IStirrupViewModel>();

            foreach (var item in TransversalZone.StirrupItems)
            {
                this.StirrupItems.Add(new StirrupViewModel(item, _context));
            }

            this.RaisePropertyChanged(nameof(this.StirrupItems));
        }

        private void RefreshCrossTiesItems()
        {
            this.CrossTieItems = new List<ICrossTieViewModel>();

            foreach (var item in TransversalZone.CrossTieItems)
            {
                this.CrossTieItems.Add(new CrossTieViewModel(item, _context));
            }

            this.RaisePropertyChanged(nameof(this.CrossTieItems));
        }

        private void RefreshValues()
        {
            this.RaisePropertyChanged(nameof(this.Ztop));
            this.RaisePropertyChanged(nameof(this.Spacing));

            var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            // The cage data-changed message lets other listeners react to any edit made in this
            // zone.
            messenger.Send(new DataChangedMessage(DataChangedType.Cage));
        }

        /// <summary>
        /// When the zone is valid the text is "Ok" and the colour is green; otherwise the wrapper's
        /// combined error text is shown in orange-red.
        /// </summary>
        public string Errors => this.IsValid ? "Ok" : this._transversalZone.AllErrorsInOne;
        public Brush ErrorColor => this.IsValid ? Brushes.Green : Brushes.OrangeRed;
        public bool IsValid => this._transversalZone.IsValid;
        public EnumUnitSystem UnitSystem => this._projectInfos.UnitSystem;
        public IObservableProperty<Length> Ztop => this._transversalZone.Ztop;
        public IObservableProperty<Length> Spacing => this._transversalZone.Spacing;
        /// <summary>
        /// Height is computed by the model on every read and is raised only in Refresh.
        /// </summary>
        public Length Height => _transversalZone.Model.GetHeight();
        public string LengthUnit => Providers.DataFormater.MeterLengthDataFormater.GetUnit(this._projectInfos.UnitSystem) ?? "";
        public IRectangularTransversalZone TransversalZone { get; }
        public List<IHoopViewModel> HoopItems { get; private set; }
        public List<IHoopViewModel> OverlappingHoopItems { get; private set; }
        public List<IStirrupViewModel> StirrupItems { get; private set; }
        public List<ICrossTieViewModel> CrossTieItems { get; private set; }
        public RelayCommand AddOverlappingHoopCommand { get; }
        public RelayCommand AddHoopCommand { get; }
        public RelayCommand AddStirrupCommand { get; }
        public RelayCommand AddCrossTieCommand { get; }
        /// <summary>
        /// With three levels and a localised word "Levels", this produces "3 levels".
        /// </summary>
        public string LevelsCountText => string.Format("{0} {1}", this._transversalZone.Model.GetTransversalLevels().Count,
                                        LocalizationProvider.Get("Levels").ToLowerInvariant());
        public void AddOverlappingHoop()
        {
            // Each new item starts with the bar type looked up by this fixed name and with the
            // first folding listed for that bar type.
            var barType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16");
            var foldingProvider = ServiceLocator.Current.GetInstance<IHoopFoldingProvider>();
            var foldings = foldingProvider.GetFoldings(barType);

            // If the bar type has no folding, no overlapping hoop is added and no refresh happens.
            if (foldings.Count > 0)
            {
                // The new item is attached to the zone's parent cage, which it receives at
                // construction.
                TransversalZone.OverlappingHoopItems.Add(new OverlappingHoop(TransversalZone.ParentRectangularCage, foldingProvider.GetFoldingByName(foldings[0]), barType));
                RefreshOverlappinghoopItems();
                this.RefreshValues();
            }
        }

        public void AddHoop()
        {
            var barType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16");
            var foldingProvider = ServiceLocator.Current.GetInstance<IHoopFoldingProvider>();
            var foldings = foldingProvider.GetFoldings(barType);

            // The model collection is changed first and the child list is rebuilt from it
            // afterwards, so the view mirrors the model.
            TransversalZone.HoopItems.Add(new Hoop(TransversalZone.ParentRectangularCage, foldingProvider.GetFoldingByName(foldings[0]), barType));
            RefreshHoopItems();
            this.RefreshValues();
        }

        public void AddStirrup()
        {
            var barType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16");
            var foldingProvider = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>();
            var foldings = foldingProvider.GetFoldings(barType);

            TransversalZone.StirrupItems.Add(new Stirrup(TransversalZone.ParentRectangularCage, foldingProvider.GetFoldingByName(foldings[0]), barType));
            RefreshStirrupItems();
            this.RefreshValues();
        }

        public void AddCrossTie()
        {
            var barType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("HA16");
            var foldingProvider = ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>();
            var foldings = foldingProvider.GetFoldings(barType);

            TransversalZone.CrossTieItems.Add(new CrossTie(TransversalZone.ParentRectangularCage, foldingProvider.GetFoldingByName(foldings[0]), barType));
            RefreshCrossTiesItems();
            this.RefreshValues();
        }

        public void RefreshResults()
        {
            // A new validatable zone is created from the current project infos and section
            // geometry, so a changed unit system or geometry is taken into account before
            // validating.
            this._transversalZone.SetModel(TransversalZone,
                                new ValidatableRectangularTransversalZone(TransversalZone, _projectInfos, _project.CalculationParameters.RectangularSectionGeometry));

            _transversalZone.Validate(false);
        }

        private void RemoveOverlappingHoop(IHoopViewModel obj)
        {
            // The child view model carries the model item it wraps, and that item is what gets
            // removed. The child list is then rebuilt, so the view model passed in is discarded.
            TransversalZone.OverlappingHoopItems.Remove(obj.Hoop);
            RefreshOverlappinghoopItems();
            this.RefreshValues();
        }

        private void RemoveHoop(IHoopViewModel obj)
        {
            TransversalZone.HoopItems.Remove(obj.Hoop);
            RefreshHoopItems();
            this.RefreshValues();
        }

        private void RemoveStirrup(IStirrupViewModel obj)
        {
            TransversalZone.StirrupItems.Remove(obj.Stirrup);
            RefreshStirrupItems();
            this.RefreshValues();
        }

        private void RemoveCrossTie(ICrossTieViewModel obj)
        {
            TransversalZone.CrossTieItems.Remove(obj.CrossTie);
            RefreshCrossTiesItems();
            this.RefreshValues();
        }

        public RelayCommand<IStirrupViewModel> RemoveStirrupCommand { get; }
        public RelayCommand<ICrossTieViewModel> RemoveCrossTieCommand { get; }
        public RelayCommand<IHoopViewModel> RemoveOverlappingHoopCommand { get; }
        public RelayCommand<IHoopViewModel> RemoveHoopCommand { get; }

        public override void Update()
        {
            base.Update();

            // Children are updated in the order hoops, overlapping hoops, stirrups, cross ties,
            // and each stirrup's Update rebuilds its folding list.
            HoopItems.ForEach(x => x.Update());
            OverlappingHoopItems.ForEach(x => x.Update());
            StirrupItems.ForEach(x => x.Update());
            CrossTieItems.ForEach(x => x.Update());
        }

        public override void Refresh()
        {
            base.Refresh();
            this.RaisePropertyChanged(nameof(this.Height));
            this.RaisePropertyChanged(nameof(this.LengthUnit));
            this.RaisePropertyChanged(nameof(this.ErrorColor));
            this.RaisePropertyChanged(nameof(this.Ztop));
            this.RaisePropertyChanged(nameof(this.Spacing));
            this.RaisePropertyChanged(nameof(this.Errors));
            this.RaisePropertyChanged(nameof(this.IsValid));
            this.RaisePropertyChanged(nameof(this.LevelsCountText));
            this.RaisePropertyChanged(nameof(this.UnitSystem));

            // Each child refreshes its own values before its list property is raised again.
            this.HoopItems.ForEach(x => x.Refresh());
            this.RaisePropertyChanged(nameof(this.HoopItems));
            this.OverlappingHoopItems.ForEach(x => x.Refresh());
            this.RaisePropertyChanged(nameof(this.OverlappingHoopItems));
            this.StirrupItems.ForEach(x => x.Refresh());
            this.RaisePropertyChanged(nameof(this.StirrupItems));
            this.CrossTieItems.ForEach(x => x.Refresh());
            this.RaisePropertyChanged(nameof(this.CrossTieItems));
        }
    }
}
