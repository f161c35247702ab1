/*
 * Groups the section, material, situations, length settings and steel positions that a rectangular
 * module calculation reads, and serves as the base for the Module2 input.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.KernelInputs
{
    public class RectangularModuleInput : IModuleInput
    {
        #region Properties

        public IRectangularSectionGeometry RectangularSection { get; set; }
        public IWallMaterial WallMaterial { get; set; }

        public EnumUlsSituation UlsSituation { get; set; }
        public EnumSlsSituation SlsSituation { get; set; }
        public Length OffsetLength { get; set; }
        public Length MaxCalculationStep { get; set; }
        /// <summary>
        /// Only PhasesItems starts as an empty list; the other reference properties stay null until
        /// set.
        /// </summary>
        public List<IPhase> PhasesItems { get; set; } = new List<IPhase>();

        public ISteelPositions SteelPosition { get; set; }

        #endregion
    }
}
