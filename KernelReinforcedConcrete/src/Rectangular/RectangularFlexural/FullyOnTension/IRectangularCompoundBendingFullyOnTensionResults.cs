using ScageBusinessLibrary.Wall;
using System.Linq;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyOnTension;

/// <summary>
/// Results for a rectangular section fully in tension, with separate values for steel sides s1 and
/// s2.
/// </summary>
public interface IRectangularCompoundBendingFullyOnTensionResults : ISectionResults, IGeometryAnalysis
{
    /// <summary>
    /// Nominal reinforcement on tension steel side s1
    /// </summary>
    Area As1 { get; set; }

    /// <summary>
    /// Nominal reinforcement on tension steel side s2
    /// </summary>
    Area As2 { get; set; }

    /// <summary>
    /// Axial load
    /// </summary>
    Force AxialLoad { get; set; }

    /// <summary>
    /// Eccentricity for axial load 'Nu' from the center of gravity of tension steel 's1'
    /// </summary>
    Length EccentricityAs1 { get; set; }

    /// <summary>
    /// Eccentricity for axial load 'Nu' from the center of gravity of tension steel 's2'
    /// </summary>
    Length EccentricityAs2 { get; set; }

    /// <summary>
    /// Elastic stress applied on steel s1
    /// </summary>
    Pressure SigmaS1 { get; set; }

    /// <summary>
    /// Elastic stress applied on steel s2
    /// </summary>
    Pressure SigmaS2 { get; set; }

    /// <summary>
    /// Strain applied on steel s1
    /// </summary>
    double EpsilonS1 { get; set; }

    /// <summary>
    /// Strain applied on steel s2
    /// </summary>
    double EpsilonS2 { get; set; }
}
