using ScageBusinessLibrary;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.ViewModels;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using static Providers.DataFormater.DataFormater;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    /// <summary>
    /// ViewModel of a search result line (containing one search result).
    /// </summary>
    public class PilePreliminaryDesignSynthesisLineViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignSynthesisLineViewModel
    {
        /// <summary>
        /// Defines the currently used unit system.
        /// </summary>
        public SydeNo.ModelUtils.EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// Defines the result packed into the line.
        /// </summary>
        public ICircularPreliminaryDesignPileAnalysisResults Line { get; }

        public string PileName => Line?.PileName;

        /// <summary>
        /// Formatted minimum diameter of <see cref="Line"/>'s search result.
        /// </summary>
        public string Diameter => IsThereASolution ? Line?.MinimumDiameter.Formater(Providers.DataFormater.EnumDataFormat.CentimeterLength).Get(_context.ProjectInfos.UnitSystem, "") : "-";

        /// <summary>
        /// Concatenation of <see cref="Line"/>'s corresponding search results values.
        /// </summary>
        public string LongitudinalSteelSectionText => IsThereASolution ? $"{Line?.LongitudinalMinimumSteelSection.Formater(Providers.DataFormater.EnumDataFormat.SquareCentimeterArea).Get(_context.ProjectInfos.UnitSystem, "{0:0.0}")} ({Getter(System.Math.Round(Line?.LongitudinalMinimumSteelRatio * 100 ?? double.NaN, 2))}%)" : "-";

        /// <summary>
        /// Formatted transversal steel section of <see cref="Line"/>'s search result.
        /// </summary>
        public string TransversalSteelSection => IsThereASolution ? Line?.TransversalSteelSection.Formater(Providers.DataFormater.EnumDataFormat.SquareCentimeterArea).Get(_context.ProjectInfos.UnitSystem, "{0:0.0}") : "-";

        /// <summary>
        /// Defines wether <see cref="Line"/>'s corresponding search result is a valid solution or not.
        /// </summary>
        public bool IsThereASolution => Line?.IsThereASolution ?? false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PilePreliminaryDesignSynthesisLineViewModel(IScageFile context, ICircularPreliminaryDesignPileAnalysisResults line) : base(context)
        {
            Line = line;
        }
    }
}
