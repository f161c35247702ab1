/*
 * Declares the cage checks card. It holds four graph-with-table charts for steel stress, concrete
 * stress, crack opening and allowable moment, the EnumSlsSituation with its localized text, and a
 * settable envelope selection handler.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.SlsChecks
{
    public interface ICageChecksViewModel : ICard, IAbstractCageResultViewModel
    {
        IGraphWithTableViewModel SteelStressCheckChart { get; }
        IGraphWithTableViewModel ConcreteStressCheckChart { get; }
        IGraphWithTableViewModel CrackOpeningCheckChart { get; }
        IGraphWithTableViewModel AllowableMomentChart { get; }
        EnumSlsSituation Situation { get; }
        string SituationLocalizedText { get; }
        IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }
        /// <summary>
        /// IsCrackOpeningVisible has no setter, so only the implementation controls whether crack
        /// opening shows.
        /// </summary>
        bool IsCrackOpeningVisible { get; }
        /// <summary>
        /// ShowGraphTable has no setter here, unlike the settable property with the same name on
        /// IPhasesEnvelopesBasedViewModel.
        /// </summary>
        EnumGraphTable ShowGraphTable { get; }
    }
}
