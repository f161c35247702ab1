/*
 * Supplies the longitudinal bar creation wizard with its steel-sections data sources. Both the
 * calculation parameters and the minimal distance to the wall come from the project of the current
 * case. Neither is stored, so a change of current case changes what the wizard reads on its next
 * access.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using ScageBusinessLibrary.CalcParameters;
using SydeNo.ModelUtils;
using UnitsNet;
using static CommonServiceLocator.ServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public class SteelSectionsLongitudinalBarWizardViewModel : LongitudinalBarWizardViewModel, ISteelSectionsLongitudinalBarWizardViewModel
    {
        public SteelSectionsLongitudinalBarWizardViewModel(IScageFile context) : base(context)
        {

        }

        protected override ICalculationParameters _calcParameters => _context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters;

        protected override Length GetMinimalDistanceWithWall()
        {
            return _context.ProjectCaseManager.CurrentCase.ScageProject.CircularCage.CageProperties.MinimalDistanceWithWall;
        }
    }
}
