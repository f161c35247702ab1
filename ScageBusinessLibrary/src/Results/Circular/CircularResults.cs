using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

/// <summary>
/// Base class for circular section results. The torsor position and the equivalent torsor start at
/// zero (UnitsNet refuses NaN).
/// </summary>
public abstract class CircularResults : ICircularResults
{
    #region Interface implement

    /// <summary>
    /// <inheritdoc cref="ICircularResults.NeutralAxisExtremPoints"/>
    /// </summary>
    public List<Point2D> NeutralAxisExtremPoints { get; set; }

    /// <summary>
    /// <inheritdoc cref="ICircularResults.TorsorPosition"/>
    /// </summary>
    public Tuple<Length, Length> TorsorPosition { get; set; } = new ( Length.FromMeters(0), Length.FromMeters(0));

    /// <summary>
    /// <inheritdoc cref="ICircularResults.EquivalentTorsor"/>
    /// </summary>
    public Tuple<Force, Torque> EquivalentTorsor { get; set; } = new (Force.FromKilonewtons(0), Torque.FromKilonewtonMeters(0));

    /// <summary>
    /// <inheritdoc cref="ICircularResults.AllowableBending"/>
    /// </summary>
    public Torque AllowableBending { get; set; }

    /// <summary>
    /// <inheritdoc cref="ICircularResults.MobilizationRateOfBendingStrength"/>
    /// </summary>
    public double MobilizationRateOfBendingStrength { get; set; }

    /// <summary>
    /// <inheritdoc cref="ICircularResults.IsValid"/>
    /// </summary>
    public bool IsValid { get; set; }

    #endregion
}
