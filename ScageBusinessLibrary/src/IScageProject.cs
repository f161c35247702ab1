/*
 * A project bundles calculation parameters, phasage, wall material, a rectangular cage and a
 * circular cage, a cross-sections calculator, a circular preliminary design and a work width.
 * HasPhases reports whether any phases exist.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary
{
    public interface IScageProject
    {
        ICalculationParameters CalculationParameters { get; }

        IPhasage Phasage { get; }

        IWallMaterial WallMaterial { get; }

        IRectangularCage Cage { get; set; }

        ICircularCage CircularCage { get; set; }

        IReinforcedConcreteCalculator CrossSectionsCalculator { get; }

        ICircularPreliminaryDesign CircularPreliminaryDesign { get; set; }

        EnumWorkWidth WorkWidth { get; set; }

        /// <summary>
        /// Returns a length multiplicator for a phase source. The out flag tells the caller whether
        /// the multiplicator is used, so the caller should check the flag before relying on the
        /// length.
        /// </summary>
        Length GetMultiplicator(IPhaseSource phaseSource, out bool isMultiplicatorUsed);

        bool HasPhases { get; }
    }
}
