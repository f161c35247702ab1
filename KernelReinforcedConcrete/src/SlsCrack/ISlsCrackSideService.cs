using ScageBusinessLibrary.Results.Checks;
using UnitsNet;

namespace KernelReinforcedConcrete.SlsCrack;

/// <summary>
/// Crack width quantities for one side of the section. CalculateCrackOpening produces SrMax and Wk.
/// </summary>
public interface ISlsCrackSideService
{
    /// <summary>
    /// Aceff equal to the smaller area among 2.5(h-d), (h-x)b/3 and h*b/2
    /// </summary>
    Area Aceff { get; }
    
    /// <summary>
    /// Effective tensile area
    /// </summary>
    Area AsTraction { get; }
    
    Length C { get; }

    /// <summary>
    /// Strain deformation
    /// </summary>
	double EpsilonSmMinusEpsilonCm { get; }

    /// <summary>
    /// Effective height of tension zone
    /// </summary>
    Length Hceff { get; }

    /// <summary>
    /// Mechanical tensile strength at concrete determine as a function of fltmoy, which coefficient "t" depend of final state
    /// </summary>
    Pressure Fcteff { get; }

    /// <summary>
    /// K1 to K4 and Kt are crack width coefficients.
    /// </summary>
    double K1 { get; }
	double K2 { get; }
	double K3 { get; }
	double K4 { get; }
	double Kt { get; }

    /// <summary>
    /// Effective reinforcement ratio
    /// </summary>
    double RhoPeff { get; }

    /// <summary>
    /// Maximum gap between two crack edge 
    /// </summary>
	Length SrMax { get; }

    /// <summary>
    /// Mean crack width
    /// </summary>
	Length Wk { get; }
    
    /// <summary>
    /// Aceff is taken as the smallest of the three candidate areas named in its summary.
    /// </summary>
    Area CalculateAceff();
    void CalculateCrackOpening();
}
