/*
 * Carries per-bar stress results for crack opening. Each bar is kept with its stress, its stress
 * status and its cover, alongside the equivalent diameter, the index of the most tensioned bar and
 * the total tensioned steel area.
 */
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.CircularCage;
using UnitsNet;
using System.Collections.Generic;

namespace KernelReinforcedConcrete.SlsCrack
{
    public class BarAnalyseResultsForCrackOpening
    {
        public List<BarStressStatus> BarStressStatus { get; set; }
        public Length EquivalentDiameter { get; set; }

        public int MostTensionedBarIndex { get; set; }
        public Area TotalSteelTensionArea { get; internal set; }
    }
    public class BarStressStatus
    {
        public IPositionedBarType PositionedBar { get; set; }
        public EnumStressStatus StressStatus { get; set; }
        public Pressure Stress { get; set; }
        public Length Coating { get; set; }
    }
}
