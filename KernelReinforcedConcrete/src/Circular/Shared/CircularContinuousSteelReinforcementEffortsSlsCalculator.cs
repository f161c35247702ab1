/*
 * Computes the axial force and bending moment carried by a thin continuous steel ring of radius R
 * whose stress varies linearly with height, as alphaE times (slope·R·cosθ + ordinate). Each public
 * method evaluates a closed-form antiderivative at the end and start angles and subtracts. The
 * factor 2 matches integrating over both arcs mirrored about θ = 0, since the integrands are even
 * in θ.
 */
using System;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using static System.Math;

namespace KernelReinforcedConcrete.Circular.Shared;

public class CircularContinuousSteelReinforcementEffortsSlsCalculator
{
    /// <summary>
    /// Force of steel acting on a section with a triangular stress diagram
    /// </summary>
    public Force NsTriangularStressBlock(Length steelRadiusPosition, Area steelLinearDensity, double alphaE, 
    double stressDiagramSlope,Pressure stressDiagramOrdinateAtOrigine
    , Angle angleStart, Angle angleEnd)
    {
        // With slope 0, ordinate 10 MPa, alphaE 15, density 0.001 m²/m, R = 1 m and angles 0 to π,
        // this gives 2·15·0.001·1·10π ≈ 0.942 MN, which is the whole ring at 150 MPa.
        return Force.FromMeganewtons(2 * alphaE * steelLinearDensity.SquareMeters * steelRadiusPosition.Meters *
               (Ns1TriangularPrimitive(steelRadiusPosition,  stressDiagramSlope,stressDiagramOrdinateAtOrigine, angleEnd).Meters -
                Ns1TriangularPrimitive(steelRadiusPosition, stressDiagramSlope,stressDiagramOrdinateAtOrigine, angleStart).Meters));
    }

    private Length Ns1TriangularPrimitive(Length steelRadiusPosition, double stressDiagramSlope,Pressure stressDiagramOrdinateAtOrigine, Angle angle)
    {
        // The derivative is slope·R·cosθ + ordinate, the stress at height R·cosθ; the Length only
        // carries the number, which is read back with .Meters.
        return Length.FromMeters(stressDiagramSlope * steelRadiusPosition.Meters * Sin(angle.Radians) + stressDiagramOrdinateAtOrigine.Megapascals * angle.Radians);
    }

    public Torque MsTriangularStressBlock(Length steelRadiusPosition, Area steelLinearDensity, double alphaE,
        double stressDiagramSlope,Pressure stressDiagramOrdinateAtOrigine
        , Angle angleStart, Angle angleEnd)
    {
        return Torque.FromMeganewtonMeters(2 * alphaE * steelLinearDensity.SquareMeters *
                                           Pow(steelRadiusPosition.Meters, 2)
                                           * (Ms1TriangularPrimitive(steelRadiusPosition,stressDiagramSlope,stressDiagramOrdinateAtOrigine, angleEnd).Meters
                                              -Ms1TriangularPrimitive(steelRadiusPosition, stressDiagramSlope, stressDiagramOrdinateAtOrigine, angleStart).Meters));
    }
    private Length Ms1TriangularPrimitive(Length steelRadiusPosition, double stressDiagramSlope, Pressure stressDiagramOrdinateAtOrigine, Angle angle)
    {
        // The derivative is cosθ·(slope·R·cosθ + ordinate), the stress times the lever arm R·cosθ
        // divided by R; the R² outside restores it.
        return Length.FromMeters(stressDiagramSlope* steelRadiusPosition.Meters / 2* (angle.Radians + Sin(angle.Radians) * Cos(angle.Radians))
                                 +  stressDiagramOrdinateAtOrigine.Megapascals * Sin(angle.Radians));
    }
}
