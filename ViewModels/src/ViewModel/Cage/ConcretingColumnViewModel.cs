/*
 * Wraps a concreting column model for editing. The constructor builds an observable wrapper from
 * the model, the caller's change callback and a validation object. The position and diameter
 * properties forward to that wrapper. Refresh re-runs validation and re-raises every exposed
 * property, so bindings pick up changes made to the model elsewhere.
 */
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using System;
using ScageBusinessLibrary.Options;
using SydeNo.ModelUtils;
using UnitsNet;
using ScageBusinessLibrary.SharedCage;
using Providers.Validation.ModelValidation.Cage;
using ViewModels.ObservableModels.Cage;
using SydeNo.ObservableObjects;

namespace ViewModels.ViewModel.Cage
{
    public class ConcretingColumnViewModel : UndoableDataVm<IScageFile>, IConcretingColumnViewModel
    {
        private IProjectInfos _projectInfos => _context.ProjectInfos;


        public ConcretingColumnViewModel(IConcretingColumn model, IScageFile scageFile, Action onDataChanged) : base(scageFile)
        {
            ConcretingColumn = new ObservableConcretingColumn(model, onDataChanged, new ValidatableConcretingColumn(model));
        }

        public IObservableProperty<Length> XPosition => ConcretingColumn.XPosition;
        public IObservableProperty<Length> YPosition => ConcretingColumn.YPosition;
        public IObservableProperty<Length> Diameter => ConcretingColumn.Diameter;
        public IObservableConcretingColumn ConcretingColumn { get; private set; }

        /// <summary>
        /// Falls back to metric when the context has no project info.
        /// </summary>
        public EnumUnitSystem UnitSystem => _projectInfos?.UnitSystem ?? EnumUnitSystem.Metric;

        public override void Refresh()
        {
            base.Refresh();

            // Validation runs before the notifications, so bindings that read the wrapper see its
            // updated validation state.
            ConcretingColumn.Validate(false);
            RaisePropertyChanged(nameof(XPosition));
            RaisePropertyChanged(nameof(YPosition));
            RaisePropertyChanged(nameof(Diameter));
            RaisePropertyChanged(nameof(ConcretingColumn));
        }
    }
}
