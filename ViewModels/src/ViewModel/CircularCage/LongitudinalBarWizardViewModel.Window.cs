using System.Windows;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ObservableModels.CircularCage;

namespace ViewModels.ViewModel.CircularCage
{
    public abstract partial class LongitudinalBarWizardViewModel
    {
        /// <summary>
        /// Called when the dialog opens, after the caller has set LongitudinalBarWizard to the copy
        /// to edit: N, Position and AlphaZero then edit that copy and are checked against the
        /// current section and wall distance.
        /// </summary>
        public void Load(Window window)
        {
            _observableBar = new ObservableLongitudinalBarWizard(LongitudinalBarWizard, Refresh,
                new ValidatableCircularLongitudinalBarWizard(LongitudinalBarWizard, _calcParameters, GetMinimalDistanceWithWall, _context.ProjectInfos));
            _observableBar.Validate(false);
            Refresh();
        }
    }
}
