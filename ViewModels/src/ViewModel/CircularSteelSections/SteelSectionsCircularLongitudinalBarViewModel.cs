/*
 * Specializes the circular-cage longitudinal bar view model for steel sections. It uses the
 * steel-sections wizard to create bars and builds each bar line as a steel-sections positioned bar
 * type view model. Every change is routed to a Module1 data-changed message. Calculation
 * parameters and the minimal distance to the wall are read from the current case's project on each
 * access, so they follow whichever case is current.
 */
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.CalcParameters;
using UnitsNet;
using static CommonServiceLocator.ServiceLocator;
using ViewModels.Messages;
using GalaSoft.MvvmLight.Messaging;
using System;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    internal class SteelSectionsCircularLongitudinalBarViewModel : CircularLongitudinalBarViewModel, ISteelSectionsCircularLongitudinalBarViewModel
    {
        public SteelSectionsCircularLongitudinalBarViewModel(ICircularLongitudinalBar longitudinalBar,IScageFile scageFile, Func<ICircularLongitudinalBarViewModel, bool> isSelected) : base(longitudinalBar, scageFile, isSelected)
        {
            CreationWizard = new SteelSectionsLongitudinalBarWizardViewModel(scageFile);
            // Bars are initialised here, after the base constructor has run and the wizard has
            // been assigned.
            InitBars();
        }

        protected override void CreateObservableBar()
        {
            // The validator reads the minimal wall distance through a delegate from the bar's own
            // parent cage, so it takes the value at validation time; its last delegate always
            // returns true.
            _longitudinalBar = new ObservableCircularLongitudinalBar(LongitudinalBar, Notify, new ValidatableCircularLongitudinalBar(LongitudinalBar, _projectInfos, _context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters, () => LongitudinalBar.ParentCircularCage.CageProperties.MinimalDistanceWithWall, () => true));
        }

        protected override IPositionedBarTypeViewModel CreateLine(IPositionedBarType fromParams)
        {
            // Line numbers start at 1: with three existing items, the new line gets number 4. It
            // shares this view model's undo root.
            return new SteelSectionsPositionedBarTypeViewModel(BarItems.Count + 1, fromParams, _context) { UndoRootValue = UndoRootValue };
        }

        public override void Notify()
        {
            Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, false));
        }

        protected override ICalculationParameters _calcParameters => _context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters;

        protected override Length GetMinimalDistanceWithWall()
        {
            return _context.ProjectCaseManager.CurrentCase.ScageProject.CircularCage.CageProperties.MinimalDistanceWithWall;
        }
    }
}
