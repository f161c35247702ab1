/*
 * Read-only steel design values, giving strengths, strains, modulus, class and branch, plus Sigma,
 * which maps a strain given as a plain double to a stress as a Pressure.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface ISteelDesign
    {
        Pressure Fyk { get; }

        double GammaS { get; }

        Pressure Fyd { get; }

        Pressure Es { get; }

        double EpsilonE { get; }

        double EpsilonUk { get; }

        double EpsilonUd { get; }

        double EpsilonUs { get; }

        double AlphaE { get; }

        EnumSteelBranch Branch { get; }

        EnumSteelClass Class { get; }

        Pressure Sigma(double epsilon);
    }
}
