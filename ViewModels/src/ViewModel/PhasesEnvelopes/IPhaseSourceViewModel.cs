/*
 * Wraps one IPhaseSource with its infos provider, internal effort file path and name, a wall
 * choice, and commands to select files. ReloadPhasesList returns the phases as a list of IPhase.
 * Read-only flags control the reference level, double wall selector, creation wizard and Excel
 * help.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using System.Collections.Generic;
using System.Windows.Input;
using SydeNo.ViewModels;
using UnitsNet;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public interface IPhaseSourceViewModel : ViewModels.Shared.IDataViewModelBased
    {
        IPhaseSource PhaseSource { get; }

        global::Providers.IPhasagesInfosProvider InfosProvider { get; }

        /// <summary>
        /// Read-only and exposed separately from the settable InternalEffortFile.
        /// </summary>
        string InternalEffortFileName { get; }

        string InternalEffortFile { get; set; }

        EnumWallChoice SelectedWallChoice { get; set; }

        ICommand SelectFileCommand { get; }

        ICommand SelectUlsFileCommand { get; }

        List<IPhase> ReloadPhasesList();

        bool ShowRefLevel { get; }

        bool ShowDoubleWallSelector { get; }

        bool ShowCreationWizard { get; }

        bool ShowExcelHelp { get; }
    }
}
