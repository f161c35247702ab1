/*
 * Places one longitudinal bar of a circular cage by a polar angle and an edge distance, and turns
 * them into Cartesian coordinates. RadialCoordinate is the distance from the section centre to the
 * bar's centre. X and Y project that distance with the angle measured from the Y axis, and both
 * are rounded to the millimetre. The bar's needed length comes from the Z extent of the parent
 * longitudinal bar set, and GetCopy rebuilds the bar under new parents.
 */
using System;

namespace ScageBusinessLibrary.CircularCage;

public class PositionedBarType :
    ScageBusinessLibrary.SharedCage.SteelBarObject
    , ScageBusinessLibrary.CircularCage.IPositionedBarType
{
    private ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar _longitudinalBarParent;

    private ScageBusinessLibrary.CalcParameters.ICircularSectionGeometry _sectionGeometry;

    public PositionedBarType(
        ScageBusinessLibrary.CalcParameters.ICircularSectionGeometry sectionGeometry,
        ScageBusinessLibrary.CircularCage.ICircularCage parentCage
        , ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar longitudinalBarParent
        , ScageBusinessLibrary.SharedCage.IBarType barType
    ) : base(parentCage, barType)
    {
        this._longitudinalBarParent = longitudinalBarParent;
        this._sectionGeometry = sectionGeometry;
    }

    /// <summary>
    /// Zero until set (UnitsNet refuses NaN).
    /// </summary>
    public UnitsNet.Length EdgeDistance { get; set; } = UnitsNet.Length.FromMeters(0);
    public UnitsNet.Angle PolarAngle { get; set; } = UnitsNet.Angle.FromDegrees(0);
    public int Number { get; set; }

    public UnitsNet.Length RadialCoordinate
    {
        get
        {
            // Example: a 1.0 m section diameter, 0.05 m edge distance and 25 mm overall bar
            // diameter give 0.5 − 0.05 − 0.0125 = 0.4375 m.
            var result = this._sectionGeometry.Diameter / 2 - this.EdgeDistance
                                                            - this.BarType.OverallDiameter / 2;
            return result;
        }
    }

    public UnitsNet.Length X
    {
        //From local origin
        get
        {
            // Sine for X and cosine for Y put angle 0 on the +Y axis; at 0.4375 m and 30°, X =
            // 0.21875 rounds to 0.219 m and Y ≈ 0.3789 rounds to 0.379 m.
            var nonRound = this.RadialCoordinate.Meters * Math.Sin(this.PolarAngle.Radians);
            var result = UnitsNet.Length.FromMeters(Math.Round(nonRound, 3));
            return result;
        }
    }

    public UnitsNet.Length Y
    {
        //From local origin
        get
        {
            var nonRound = this.RadialCoordinate.Meters * Math.Cos(this.PolarAngle.Radians);
            var result = UnitsNet.Length.FromMeters(Math.Round(nonRound, 3));
            return result;
        }
    }


    public ScageBusinessLibrary.CircularCage.IPositionedBarType GetCopy(
        ScageBusinessLibrary.CircularCage.ICircularCage parent,
        ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar longitudinalBarParent)
    {
        // Shares the same section geometry object but copies the bar type.
        var result = new ScageBusinessLibrary.CircularCage.PositionedBarType(this._sectionGeometry,
            parent, longitudinalBarParent, this.BarType.GetCopy())
        {
            Number = this.Number,
            EdgeDistance = this.EdgeDistance,
            PolarAngle = this.PolarAngle
        };

        return result;
    }

    public override UnitsNet.Length GetTotalNeededBarLength()
    {
        var result = UnitsNet.Length.FromMeters(
            Math.Abs(this._longitudinalBarParent.Ztop.Meters - this._longitudinalBarParent.Zbottom.Meters));
        if (double.IsNaN(result.Value))
        {
            return UnitsNet.Length.Zero;
        }

        return result;
    }
}
