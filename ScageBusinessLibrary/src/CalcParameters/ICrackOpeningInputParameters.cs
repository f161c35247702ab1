/*
 * Crack-opening input: a flag that requests the check, plus a settable set of equivalent
 * diameters.
 */
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.CalcParameters
{
    public interface ICrackOpeningInputParameters
    {
        bool CrackOpeningRequested { get; set; }
        IEquivalentDiametersSet EquivalentDiametersSet { get; set; }
    }
}
