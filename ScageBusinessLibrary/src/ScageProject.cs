using System;
using System.Linq;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary
{
    /// <summary>
    /// A design case's model. The cages are built on the project's own section geometries, and the
    /// cross-section calculator shares the project's section and material.
    /// </summary>
    [Serializable]
    public class ScageProject : IScageProject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScageProject(ICalculationParameters calculationParameters, IWallMaterial wallMaterial, IPhasage phasage,
            ICircularPreliminaryDesign circularPreliminaryDesign)
        {
            CalculationParameters = calculationParameters;
            WallMaterial = wallMaterial;
            Phasage = phasage;
            CircularPreliminaryDesign = circularPreliminaryDesign;
            Cage = new RectangularCage(calculationParameters.RectangularSectionGeometry);
            CircularCage = new CircularCage.CircularCage(calculationParameters.CircularSectionGeometry);
            CrossSectionsCalculator = new ReinforcedConcreteCalculator(calculationParameters, wallMaterial);
        }

        public ICalculationParameters CalculationParameters { get; }

        public IPhasage Phasage { get; }

        public IWallMaterial WallMaterial { get; }

        public IRectangularCage Cage { get; set; }

        public ICircularCage CircularCage { get; set; }

        public IReinforcedConcreteCalculator CrossSectionsCalculator { get; }

        public ICircularPreliminaryDesign CircularPreliminaryDesign { get; set; }

        public EnumWorkWidth WorkWidth { get; set; }

        public bool HasPhases => Phasage.Phases.Any();

        /// <summary>
        /// The width the loads of a source are multiplied by, the sources giving loads per metre:
        /// the pile spacing for a circular section, the section width when the work width is the
        /// cage. A unit length, not used, otherwise. A width not entered gives zero. A pile-program
        /// source gives the loads of one pile: its spacing is not used.
        /// </summary>
        public Length GetMultiplicator(IPhaseSource phaseSource, out bool isMultiplicatorUsed)
        {
            if (CalculationParameters.SectionType == WallSectionType.Circular)
            {
                isMultiplicatorUsed = phaseSource.PhaseSourceType != EnumPhaseSourceType.Foxta;
                return phaseSource.PileSpacing;
            }

            if (WorkWidth == EnumWorkWidth.Cage)
            {
                isMultiplicatorUsed = true;
                return CalculationParameters.RectangularSectionGeometry.Width;
            }

            isMultiplicatorUsed = false;
            return Length.FromMeters(1);
        }
    }
}
