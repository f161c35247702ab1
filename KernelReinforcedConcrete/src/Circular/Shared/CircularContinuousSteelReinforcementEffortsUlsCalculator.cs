/*
 * Computes the axial force and bending moment of a thin continuous steel ring of radius R over an
 * arc between two angles. The stress is either a uniform fy or Es times a strain that varies
 * linearly with height R·cosθ. Es comes from the ISteelDesign given to the constructor. Each
 * method evaluates an antiderivative at both angles and subtracts, and the factor 2 covers the arc
 * mirrored about θ = 0.
 */
using System;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using static System.Math;

namespace KernelReinforcedConcrete.Circular.Shared;

public class CircularContinuousSteelReinforcementEffortsUlsCalculator
{
    public ISteelDesign SteelDesign { get; }

    public CircularContinuousSteelReinforcementEffortsUlsCalculator(ISteelDesign steelDesign)
    {
        SteelDesign = steelDesign;
    }

    /// <summary>
    /// Force of steel acting on a section with a rectangular stress diagram
    /// </summary>
    public Force NsRectangularStressBlock(Length steelRadiusPosition, Area steelLinearDensity, Pressure fy,
        Angle angleStart, Angle angleEnd)
    {
        // A uniform stress integrates to fy·density·R·Δθ; with fy = 500 MPa, 0.001 m²/m, R = 1 m
        // and angles 0 to π/2, this gives 2·500·0.001·1·1.571 ≈ 1.571 MN.
        return Force.FromMeganewtons(2 * fy.Megapascals * steelLinearDensity.SquareMeters * steelRadiusPosition.Meters *
                                     (angleEnd.Radians - angleStart.Radians));
    }

    public Torque MsRectangularStressBlock(Length steelRadiusPosition, Area steelLinearDensity, Pressure fy,
        Angle angleStart, Angle angleEnd)
    {
        // The lever arm R·cosθ integrates to R·sinθ, hence the sine difference and the R².
        return Torque.FromMeganewtonMeters(2 * fy.Megapascals * steelLinearDensity.SquareMeters *
                                           Pow(steelRadiusPosition.Meters, 2) *
                                           (Sin(angleEnd.Radians) - Sin(angleStart.Radians)));
    }

    /// <summary>
    /// Force of steel acting on a section with a triangular stress diagram
    /// </summary>
    /// <param name="steelLinearDensity">in meters²/meters</param>
    /// <returns>Force in meganewtons</returns>
    public Force NsTriangularStressBlock(Length steelRadiusPosition, Area steelLinearDensity,
        StrainDiagram strainDiagram, Angle angleStart, Angle angleEnd)
    {
        // The stress is Es in MPa times the strain, so the result is in MN when the lengths are in
        // meters.
        return Force.FromMeganewtons(2 * SteelDesign.Es.Megapascals * steelLinearDensity.SquareMeters *steelRadiusPosition.Meters *
                                     (Ns1TriangularPrimitive(strainDiagram, steelRadiusPosition, angleEnd).Meters -
                                        Ns1TriangularPrimitive(strainDiagram, steelRadiusPosition, angleStart).Meters));
    }

    private Length Ns1TriangularPrimitive(StrainDiagram strainDiagram,Length steelRadiusPosition, Angle angle)
    {
        // The derivative is Slope·R·cosθ + OrdinateAtOrigin, the strain at height R·cosθ.
        return Length.FromMeters(strainDiagram.Slope * steelRadiusPosition.Meters * Sin(angle.Radians) +
                                 strainDiagram.OrdinateAtOrigin * angle.Radians);
    }

    /// <summary>
    /// This method takes the strain diagram first, unlike NsTriangularStressBlock, so the argument
    /// order differs between the two.
    /// </summary>
    public Torque MsTriangularStressBlock(StrainDiagram strainDiagram,
        Length steelRadiusPosition, Area steelLinearDensity, Angle angleStart, Angle angleEnd)
    {
        return Torque.FromMeganewtonMeters(2 * SteelDesign.Es.Megapascals * steelLinearDensity.SquareMeters *
                                           Pow(steelRadiusPosition.Meters, 2) *
                                           (Ms1TriangularPrimitive(strainDiagram,steelRadiusPosition, angleEnd).Meters
                                            - Ms1TriangularPrimitive(strainDiagram,steelRadiusPosition, angleStart).Meters));
    }

    private Length Ms1TriangularPrimitive(StrainDiagram strainDiagram,Length steelRadiusPosition, Angle angle)
    {
        // The derivative is cosθ times the strain at R·cosθ; the R² outside completes the lever
        // arm.
        return Length.FromMeters(strainDiagram.Slope * steelRadiusPosition.Meters / 2 *
                                 (angle.Radians + Sin(angle.Radians) * Cos(angle.Radians)) +
                                 strainDiagram.OrdinateAtOrigin * Sin(angle.Radians));
    }
    
}
