using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cage;
using ViewModels.ViewModel.CalculationDetails;
using ViewModels.ViewModel.Materials;
using ViewModels.ViewModel.PhasesEnvelopes;
using ViewModels.ViewModel.Project;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.SteelSectionsViewModel;
using System.Windows;

namespace ViewModels.ViewModel
{
    /// <summary>
    /// Root view-model of the main window. Each tab view-model is exposed as its own property and
    /// also listed in ViewModels, so the tab set can be enumerated as well as reached directly. It
    /// implements IUndoableDataVm&lt;IScageFile&gt; like its children, so they all work on the same
    /// file type.
    /// </summary>
    public interface IMainViewModel : IUndoableDataVm<IScageFile>, IViewModelBased
    {
        /// <summary>
        /// Permet de savoir le modèle de vue courant
        /// </summary>
        IUndoableDataVm<IScageFile> CurrentViewModel { get; set; }

        /// <summary>
        /// Modèle de vue du pied de page
        /// </summary>
        IFooterViewModel FooterViewModel { get; }

        /// <summary>
        /// Editor of the rectangular cage, shown by ShowModule2EditorCommand. Its results are
        /// checked on the tabs opened by ShowModule2ChecksCommand (SLS) and
        /// ShowModule2UlsChecksCommand (ULS).
        /// </summary>
        IModule2EditorViewModel Module2EditorViewModel { get; }
        /// <summary>
        /// Modèle de vue des matériaux
        /// </summary>
        IMaterialsViewModel MaterialsViewModel { get; }

        /// <summary>
        /// Modèle de vue de la liste des enveloppes
        /// </summary>
        IPhasesEnvelopesViewModel PhasesEnvelopesViewModel { get; }
        /// <summary>
        /// Modèle de vue de l'onglet de calcul d'acier pour les enveloppes et contraintes
        /// </summary>
        ISteelSectionsTabViewModel PhasesEnvelopesSteelDesignViewModel { get; }

        /// <summary>
        /// Modèle de vue du projet
        /// </summary>
        IProjectViewModel ProjectViewModel { get; }

        /// <summary>
        /// Modèle de vue du panneau de l'utilisateur s'il a demandé les détails du calcul
        /// </summary>
        ICalculationDetailsViewModel CalculationDetailsViewModel { get; }

        /// <summary>
        /// Permet de récupérer le titre de l'application
        /// </summary>
        string MainTitle { get; }

        /// <summary>
        /// Retourne le nom du cas courant
        /// </summary>
        string CurrentCaseName { get; }

        /// <summary>
        /// Affiche l'onglet de propriétés
        /// </summary>
        RelayCommand ShowPropertiesEditorCommand { get; }

        /// <summary>
        /// Affiche l'onglet des matériaux
        /// </summary>
        RelayCommand ShowMaterialsEditorCommand { get; }

        /// <summary>
        /// Affiche l'onglet du concreteCalculateur (calculateur sectionnel)
        /// </summary>
        RelayCommand ShowConcreteCalculatorCommand { get; }

        /// <summary>
        /// Affiche l'onglet des enveloppes
        /// </summary>
        RelayCommand ShowPhasesEnvelopsCommand { get; }

        /// <summary>
        /// Affiche l'onglet de calcul d'acier pour les enveloppes et contraintes
        /// </summary>
        RelayCommand ShowPhasesEnvelopsSteelDesignCommand { get; }

        /// <summary>
        /// Affiche l'onglet du cas de charge
        /// </summary>
        RelayCommand ShowCaseManagerCommand { get; }

        /// <summary>
        /// Affiche le menu de la cage
        /// </summary>
        RelayCommand ShowModule2EditorCommand { get; }

        /// <summary>
        /// Affiche l'onglet des résultats E.L.S de la cage
        /// </summary>
        RelayCommand ShowModule2ChecksCommand { get; }

        /// <summary>
        /// Affiche l'onglet des résultats E.L.U de la cage
        /// </summary>
        RelayCommand ShowModule2UlsChecksCommand { get; }

        /// <summary>
        /// Affiche au menu help
        /// </summary>
        RelayCommand ShowHelpCommand { get; }

        /// <summary>
        /// Enregistre le fichier sous un autre nom
        /// </summary>
        RelayCommand SaveFileAsCommand { get; }

        /// <summary>
        /// Enregistre le fichier
        /// </summary>
        RelayCommand SaveFileCommand { get; }

        /// <summary>
        /// Ouvre un fichier
        /// </summary>
        RelayCommand<string> OpenFileCommand { get; }

        /// <summary>
        /// Creer un nouveau fichier
        /// </summary>
        RelayCommand NewFileCommand { get; }

        /// <summary>
        /// Afficher le message de bienvenue
        /// </summary>
        RelayCommand ShowWelcomeCommand { get; }

        /// <summary>
        /// Affiche l'onglet des détails du calcul
        /// </summary>
        RelayCommand ShowCalculationDetailsCommand { get; }

        /// <summary>
        /// Affiche l'onglet PrintWizard
        /// </summary>
        RelayCommand ShowPrintWizardCommand { get; }

        /// <summary>
        /// Index de la page actuel
        /// </summary>
        int CurrentSelectedPageIndex { get; set; }

        /// <summary>
        /// Lien de l'icone de l'onglet des matériaux
        /// </summary>
        string MaterialsIcon { get; }

        /// <summary>
        /// Lien de l'icone de l'onglet des enveloppes
        /// </summary>
        string PhasesEnvelopsIcon { get; }

        /// <summary>
        /// Lien de l'icone de l'onglet "Toiture"
        /// </summary>
        string SteelSectionsIcon { get; }

        /// <summary>
        /// Lien de l'icone de l'onglet des sections
        /// </summary>
        string CrossSectionsIcon { get; }

        /// <summary>
        /// Liste des ViewModels contenus dans l'application
        /// </summary>
        ObservableCollection<IViewModelBased> ViewModels { get; }

        /// <summary>
        /// Permet de savoir si le header est visible
        /// </summary>
        Visibility HeaderVisibility { get; }

        /// <summary>
        /// Permet de savoir si le fichier contient des enveloppes
        /// </summary>
        bool HasEnvelopes { get; }

        /// <summary>
        /// Permet de savoir si le menu principal est visible
        /// </summary>
        Visibility MenuVisibility { get; }

        /// <summary>
        /// Closes the main view-model. Read CanBeClosed first so that closing is not attempted in a
        /// state where it is refused.
        /// </summary>
        void Close();

        /// <summary>
        /// Indique si the modèle de vue peut être fermé
        /// </summary>
        bool CanBeClosed { get; }
    }
}
