/*
 * Exposes a cross tie model for editing by name. The bar type and folding lists are filled from
 * providers obtained through the service locator. Each setter resolves the chosen name back to a
 * provider object, writes it onto the model and broadcasts a cage data-changed message. Width,
 * available section and unit labels are derived from the model and the project's unit system.
 * Update and Refresh rebuild the folding list for the current bar type and make the model's
 * folding consistent with it. Refresh then raises every display property.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using Providers.Module2;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;

namespace ViewModels.ViewModel.Cage
{
    public class CrossTieViewModel : UndoableDataVm<ScageBusinessLibrary.IScageFile>, ICrossTieViewModel
    {

        public ICrossTie CrossTie { get; }
        private IProjectInfos _projectInfos => _context.ProjectInfos;


        public CrossTieViewModel(ICrossTie crossTie, ScageBusinessLibrary.IScageFile scageFile) : base(scageFile)
        {
            CrossTie = crossTie;
            Foldings = new List<string>();
            // The initial folding list depends on the bar type the cross tie has at construction.
            // Later bar type changes are only reflected once UpdateFoldings runs.
            ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldings(crossTie.BarType).ForEach(x => { Foldings.Add(x); });
            BarTypes = new ObservableCollection<string>();
            ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypes().ForEach(x => { BarTypes.Add(x); });
        }
        

        
        
        public Length Width => CrossTie.GetAxialWidth();
        /// <summary>
        /// Twice the bar type's nominal section, e.g. 0.5 cm² gives 1 cm².
        /// </summary>
        public Area AvailableSection => CrossTie.BarType.NominalSection * 2;
        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public string AreaUnit => SquareCentimeterAreaDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";

        public string BarType
        {
            get
            {
                return CrossTie.BarType?.Name;
            }
            set
            {
                // Re-selecting the current name does nothing and sends no message.
                if (BarType == value)
                    return;
                CrossTie.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(value);

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(Messages.DataChangedType.Cage));
            }
        }
        public ObservableCollection<string> BarTypes { get; set; }
        public List<string> Foldings { get; set; }
        public string Folding
        {
            get { return CrossTie.Folding?.Name; }
            set
            {
                // A null or unchanged name leaves the model untouched and sends no message.
                if (Folding == value || value == null)
                    return;
                CrossTie.Folding = ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldingByName(value);

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(Messages.DataChangedType.Cage));
            }
        }

        
        
        public string PositionCode
        {
            get { return CrossTie.PositionCode; }
            set
            {
                // If the model's setter throws, the exception is logged and swallowed, and the
                // refresh message is still sent. An unchanged value returns from inside the try,
                // so no message is sent in that case.
                try
                {
                    if (PositionCode == value)
                        return;
                    CrossTie.PositionCode = value;

                }
                catch (System.Exception ex)
                {
                    ServiceLocator.Current.GetInstance<SydeNo.Logging.ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);

                }
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;



        /// <summary>
        /// Rebuilds Foldings for the current bar type and reconciles the model. A folding still in
        /// the new list is kept, otherwise the first listed folding is chosen, and an empty list
        /// clears it. Example: with current "B", the list ["A","B"] keeps "B" and ["A","C"]
        /// switches to "A".
        /// </summary>
        private void UpdateFoldings()
        {
            var foldingProvider = ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>();
            ICrossTieFolding currentFolding = CrossTie.Folding;
            var newFoldings = foldingProvider.GetFoldings(CrossTie.BarType);
            // With no current folding the compared name is null, so this is true unless the
            // provider list holds a null entry.
            var currentIsNoMoreValid = newFoldings.Exists(x => x == (currentFolding as IFolding)?.Name) == false;
            // A new list instance is assigned, so the view only sees it once RefreshResults raises
            // the Foldings change.
            Foldings = new List<string>();
            foreach (var folding in newFoldings)
            {
                Foldings.Add(folding);
            }
            if (Foldings.Count == 0)
            {
                CrossTie.Folding = null;

            }
            if (currentFolding == null || currentIsNoMoreValid)
            {
                if (Foldings.Count > 0)
                    CrossTie.Folding = foldingProvider.GetFoldingByName(newFoldings[0]);

            }
            if (currentFolding != null && !currentIsNoMoreValid)
            {
                CrossTie.Folding = currentFolding;
            }
        }

        public void RefreshResults()
        {
            RaisePropertyChanged(nameof(BarTypes));
            RaisePropertyChanged(nameof(BarType));
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(AreaUnit));
            RaisePropertyChanged(nameof(PositionCode));
            RaisePropertyChanged(nameof(AvailableSection));
            RaisePropertyChanged(nameof(Width));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(Foldings));
            RaisePropertyChanged(nameof(Folding));
        }

        /// <summary>
        /// Update only reconciles the folding. Refresh does the same and also raises notifications,
        /// so the rebuilt list reaches the view.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateFoldings();
        }
        public override void Refresh()
        {
            base.Refresh();
            UpdateFoldings();
            RefreshResults();
        }
    }
}
