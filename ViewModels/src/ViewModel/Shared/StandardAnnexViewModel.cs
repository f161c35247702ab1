/*
 * Abstract card for picking the national annex of a wall material supplied by the subclass,
 * offering only the French and Belgian annexes. Setting the annex first stores it with undo, then
 * applies it through ChangeNationalAnnex, raises the change and calls the subclass's Notify.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using SydeNo.Localisation;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.ModelUtils;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public abstract class StandardAnnexViewModel : CardViewModel, IStandardAnnexViewModel
    {
        public ObservableCollection<StandardAnnexEnum> StandardAnnexes { get; } = new ObservableCollection<StandardAnnexEnum>
        {
            StandardAnnexEnum.French,
            StandardAnnexEnum.Belgian
        };

        protected abstract IWallMaterial _wallMaterial { get; }

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// The localisation key is the prefix plus the enum name, for example
        /// "StandardAnnexEnum_French".
        /// </summary>
        public string SelectedStandardAnnexName => LocalizationProvider.Get("StandardAnnexEnum_" + SelectedStandardAnnex);

        public StandardAnnexEnum SelectedStandardAnnex
        {
            get => _wallMaterial.StandardAnnex;
            set
            {
                // The value is stored through StackUndo before ChangeNationalAnnex applies the
                // newly chosen annex to the material.
                _wallMaterial.StandardAnnex = StackUndo(value, SelectedStandardAnnex);
                _wallMaterial.ChangeNationalAnnex(value);
                RaisePropertyChanged();

                Notify();
            }
        }

        protected abstract void Notify();

        public StandardAnnexViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        public override void Refresh()
        {
            // Only SelectedStandardAnnex is raised here; SelectedStandardAnnexName and UnitSystem
            // get no notification from this method.
            RaisePropertyChanged(nameof(SelectedStandardAnnex));
        }
    }
}
