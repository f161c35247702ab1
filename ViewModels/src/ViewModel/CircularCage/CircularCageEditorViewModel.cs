using System.Collections.Generic;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.DataFormater;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;

namespace ViewModels.ViewModel.CircularCage
{
    /// <summary>
    /// Editor of the circular cage of the current case: one element editor per cage element, the
    /// selection kept in the model like the rectangular cage editor does.
    /// </summary>
    public class CircularCageEditorViewModel : UndoableDataVm<IScageFile>, ICircularCageEditorViewModel
    {
        [InjectionConstructor]
        public CircularCageEditorViewModel(IScageFile scageFile) : base(scageFile)
        {
            RefreshElementLists();
        }

        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        private IProjectInfos _projectInfos => _context.ProjectInfos;

        public string LengthUnit => MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public string CentimeterLengthUnit => CentimeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public string MassUnit => KilogramMassDataFormater.GetUnit(_projectInfos.UnitSystem) ?? "";
        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        public List<ICircularCageElementEditorViewModel> CageElementItems { get; set; }

        /// <summary>
        /// The editor of the element selected in the model, or null when none matches.
        /// </summary>
        public ICircularCageElementEditorViewModel CurrentCageElementEditorViewModel =>
            CageElementItems?.FindFirst(x => x.Element == _project.CircularCage.CurrentElementSelected);

        public void SetCurrentElement(ICircularCageElementEditorViewModel cageElementItem)
        {
            _project.CircularCage.CurrentElementSelected = cageElementItem?.Element;
            // Every editor re-reads IsSelected, so the previous selection is cleared too.
            CageElementItems.ForEach(x => x.RefreshSelection());
            RaisePropertyChanged(nameof(CurrentCageElementEditorViewModel));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        /// <summary>
        /// Rebuilds one editor per element of the cage, numbered from one in the model's order.
        /// </summary>
        private void RefreshElementLists()
        {
            var cage = _project.CircularCage;
            CageElementItems = new List<ICircularCageElementEditorViewModel>();
            foreach (var item in cage.CageElementItems)
            {
                item.Number = cage.IndexOfElement(item) + 1;
                CageElementItems.Add(new CircularCageElementEditorViewModel(item, _context, e => e == CurrentCageElementEditorViewModel));
            }

            RaisePropertyChanged(nameof(CageElementItems));
            RaisePropertyChanged(nameof(CurrentCageElementEditorViewModel));
        }

        /// <summary>
        /// The editors are rebuilt on the cage of the newly loaded file.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            RefreshElementLists();
        }

        /// <summary>
        /// The cage may have been replaced or changed its elements (case change, cage import), so
        /// the editors are rebuilt before each is updated.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RefreshElementLists();
            foreach (var item in CageElementItems)
            {
                item.Update();
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(LengthUnit));
            RaisePropertyChanged(nameof(CentimeterLengthUnit));
            RaisePropertyChanged(nameof(MassUnit));
            RaisePropertyChanged(nameof(UnitSystem));
            foreach (var item in CageElementItems)
            {
                item.Refresh();
            }
        }
    }
}
