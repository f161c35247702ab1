using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// Derives the area, the second moment of area and the radius of gyration of a solid circular
/// section from its diameter.
/// </summary>
public class CircularSection
{
    #region Constructor

    /// <summary>
    /// Inirialisation of the circular section
    /// </summary>
    /// <param name="diameter">Diameter of the section</param>
    public CircularSection(Length diameter)
    {
        // The order matters here, because the radius of gyration reads Inertia and Area, so both
        // must be set before GetGirationRadius runs.
        Diameter = diameter;
        Radius = Diameter / 2;
        Area = GetArea();
        Inertia = GetInertia();
        GirationRadius = GetGirationRadius();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Diameter of the pile
    /// </summary>
    public Length Diameter { get; }

    /// <summary>
    /// Radius of the pile
    /// </summary>
    public Length Radius { get; set; }

    /// <summary>
    /// Pile area
    /// </summary>
    public Area Area { get; }

    /// <summary>
    /// Retrieve the area from the diameter
    /// </summary>
    /// <returns>area</returns>
    private Area GetArea()
    {
        // For a diameter of 1 m, the area is pi/4, about 0.785 m².
        return Area.FromSquareMeters(Math.PI * Math.Pow(Diameter.Meters, 2) / 4);
    }

    /// <summary>
    /// Section inertia
    /// </summary>
    public AreaMomentOfInertia Inertia { get; }

    /// <summary>
    /// Retrieve the inertia from the diameter
    /// </summary>
    /// <returns>inertia</returns>
    private AreaMomentOfInertia GetInertia()
    {
        // For a diameter of 1 m, the second moment of area is pi/64, about 0.0491 m⁴.
        return AreaMomentOfInertia.FromMetersToTheFourth(Math.PI * Math.Pow(Diameter.Meters, 4) / 64);
    }

    /// <summary>
    /// Girationnal radius of the pile
    /// </summary>
    public Length GirationRadius { get; }

    /// <summary>
    /// Retrieve the girationnal radius from the diameter
    /// </summary>
    /// <returns>girationnal radius</returns>
    private Length GetGirationRadius()
    {
        // The result equals D/4, so a 1 m diameter gives 0.25 m. A zero diameter divides zero by
        // zero and gives NaN.
        return Length.FromMeters(Math.Sqrt(Inertia.MetersToTheFourth / Area.SquareMeters));
    }
    #endregion
}
