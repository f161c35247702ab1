/*
 * Presents one stirrup of a cage for editing. The bar type and the folding are chosen by name and
 * resolved through providers taken from the service locator, and the position code is written
 * straight to the model. Each edit writes into the shared stirrup object and broadcasts a cage
 * data-changed message; the setters raise no property notifications of their own. The allowed
 * foldings depend on the bar type, so Update and Refresh rebuild that list and re-select a folding
 * that still fits. Refresh then raises notifications for every displayed value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using CommonServiceLocator;

using GalaSoft.MvvmLight.Messaging;

using Providers.DataFormater;
using Providers.Module2;

using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;

using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;

using UnitsNet;

using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    public class StirrupViewModel : UndoableDataVm<IScageFile>,IStirrupViewModel
    {
        public IStirrup Stirrup { get; }

        private IProjectInfos _projectInfos => _context.ProjectInfos;
        public StirrupViewModel(IStirrup stirrup, IScageFile scageFile) : base(scageFile)
        {
            this.Stirrup = stirrup;

            // Foldings is filled for the bar type the stirrup has at construction, and
            // UpdateFoldings rebuilds it later on Update or Refresh.
            this.Foldings = new List<string>();
            var foldingProvider = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>();
            foldingProvider.GetFoldings(stirrup.BarType).ForEach(x =>
            {
                this.Foldings.Add(x);
            });

            this.BarTypes = new ObservableCollection<string>();
            var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
            barTypeProvider.GetBarTypes().ForEach(x =>
            {
                this.BarTypes.Add(x);
            });
        }


        public Length Width => this.Stirrup.GetAxialWidth();

        /// <summary>
        /// For a bar type with a nominal section of 2 cm², this yields 4 cm².
        /// </summary>
        public Area AvailableSection => this.Stirrup.BarType.NominalSection * 2;

        /// <summary>
        /// A null unit from the formatter is shown as an empty string.
        /// </summary>
        public string LengthUnit => MeterLengthDataFormater.GetUnit(this._projectInfos.UnitSystem) ?? "";
        public string AreaUnit => SquareCentimeterAreaDataFormater.GetUnit(this._projectInfos.UnitSystem) ?? "";

        public string BarType
        {
            get => this.Stirrup.BarType?.Name;
            set
            {
                // Comparing names stops a rebind of the same value from sending the data-changed
                // message again.
                if (this.BarType == value)
                {
                    return;
                }

                var barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
                // The folding list is not rebuilt here; it follows the new bar type on the next
                // Update or Refresh.
                this.Stirrup.BarType = barTypeProvider.GetBarTypeByName(value);

                var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
                messenger.Send(new DataChangedMessage(DataChangedType.Cage));
            }
        }

        public ObservableCollection<string> BarTypes { get; set; }

        public List<string> Foldings { get; set; }

        public string Folding
        {
            get => this.Stirrup.Folding?.Name;
            set
            {
                // A null value is ignored, so clearing the selection in the view never clears the
                // model's folding.
                if (this.Folding == value || value == null)
                {
                    return;
                }

                var foldingProvider = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>();
                this.Stirrup.Folding = foldingProvider.GetFoldingByName(value);

                var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
                messenger.Send(new DataChangedMessage(DataChangedType.Cage));
            }
        }

        public string PositionCode
        {
            get => this.Stirrup.PositionCode;
            set
            {
                // A failed assignment is logged and swallowed, and the data-changed message below
                // is still sent in that case. An unchanged value returns before the message is
                // sent.
                try
                {
                    if (this.PositionCode == value)
                    {
                        return;
                    }

                    this.Stirrup.PositionCode = value;
                }
                catch (Exception ex)
                {
                    var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
                    logger.Error($"{ex.Message}: {ex.StackTrace}");
                }

                var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
                messenger.Send(new DataChangedMessage(DataChangedType.Cage));
            }
        }

        public EnumUnitSystem UnitSystem => this._projectInfos.UnitSystem;

        /// <summary>
        /// Keeps the current folding when its name appears in the list for the current bar type,
        /// and otherwise falls back to the first entry. For example, with the list A, B, a current
        /// B stays B, a current C becomes A, and an empty list leaves the stirrup with no folding.
        /// The list is replaced by a new instance, so views only see it once Foldings is raised.
        /// </summary>
        private void UpdateFoldings()
        {
            var service = ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>();
            var currentFolding = this.Stirrup.Folding;
            var newFoldings = service.GetFoldings(this.Stirrup.BarType);
            var contain = newFoldings.Exists(x => x == currentFolding?.Name);

            this.Foldings = new List<string>();
            foreach (var folding in newFoldings)
            {
                this.Foldings.Add(folding);
            }

            if (this.Foldings.Count == 0)
            {
                this.Stirrup.Folding = null;
            }

            if (currentFolding == null || !contain)
            {
                if (this.Foldings.Count > 0)
                {
                    this.Stirrup.Folding = service.GetFoldingByName(newFoldings[0]);
                }
            }

            if (currentFolding != null && contain)
            {
                this.Stirrup.Folding = currentFolding;
            }
        }

        public void RefreshResults()
        {
            this.RaisePropertyChanged(nameof(this.BarTypes));
            this.RaisePropertyChanged(nameof(this.BarType));
            this.RaisePropertyChanged(nameof(this.LengthUnit));
            this.RaisePropertyChanged(nameof(this.AreaUnit));
            this.RaisePropertyChanged(nameof(this.PositionCode));
            this.RaisePropertyChanged(nameof(this.AvailableSection));
            this.RaisePropertyChanged(nameof(this.Width));
            this.RaisePropertyChanged(nameof(this.UnitSystem));

            this.RaisePropertyChanged(nameof(this.Foldings));
            this.RaisePropertyChanged(nameof(this.Folding));
        }

        public override void Update()
        {
            base.Update();
            this.UpdateFoldings();
        }

        public override void Refresh()
        {
            // UpdateFoldings runs before the notifications so that the raised Foldings and Folding
            // reflect the rebuilt list.
            base.Refresh();
            this.UpdateFoldings();
            this.RefreshResults();
        }
    }
}
