/*
 * Stands for the All entry that goes first among a diameter line's sub-lines. It carries no
 * steel-ratio result, so SubLine is null, and its label is the localized All text instead of a
 * number.
 */
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.Localisation;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    public class AllInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel : UndoableDataVm<IScageFile>, IInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel
    {
        public AllInteractionDiagramGeneratorPreliminaryDesignResultSubLineViewModel(IScageFile context) : 
            base(context)
        {
        }

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        public ICircularPreliminaryDesignSteelRatioAnalysisResults SubLine => null;

        public string SteelRatio => LocalizationProvider.Get("All");
    }
}
