/*
 * Represents one numbered line of a positioned bar type for steel sections. After the base
 * constructor runs, it replaces the observable bar with one wired to this class's validator. The
 * replacement also sends a Module1 data-changed message on each change.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Windows;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ObservableModels.CircularCage;
using static CommonServiceLocator.ServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public class SteelSectionsPositionedBarTypeViewModel : PositionedBarTypeViewModel, ISteelSectionsPositionedBarTypeViewModel
    {
        public SteelSectionsPositionedBarTypeViewModel(int lineNb, IPositionedBarType bar, IScageFile context) : base(lineNb, bar, context)
        {
            _bar = new ObservablePositionedBarType(bar, Notify,GetValidatable());
        }

        protected override IValidatablePositionedBarType GetValidatable()
        {
            // The validator checks against the project infos and the current case's calculation
            // parameters. It takes the cage's minimal wall distance as a delegate, so that value
            // is read from whichever case is current at validation time.
            return new ValidatablePositionedBarType(_modelBar, _context.ProjectInfos, _context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters, ()=> _context.ProjectCaseManager.CurrentCase.ScageProject.CircularCage.CageProperties.MinimalDistanceWithWall);
        }

        protected override void Notify()
        {
            Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, false));
        }
    }
}
