using System.Collections.Generic;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Circular element results: whole cage plus per-phase results.
    /// </summary>
    public interface IModule1CircularResults
    {
        /// <summary>
        /// If true, then envelope loads are calculated, diagrams are painted
        /// </summary>
        bool IsReinforcedConcreteCalculationDone { get; set; }
        
        /// <summary>
        /// Calcul des résultats par sections (sauvegardées dans CircularLoadsSectionResult)
        /// </summary>
        ICircularCageResults CircularCageResults { get; set; }

        /// <summary>
        /// One entry per phase, each with its own section results.
        /// </summary>
        List<ICircularPhaseResult> CircularPhaseResults { get; set; }

    }
}
