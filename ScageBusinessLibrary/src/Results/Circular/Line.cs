/*
 * Straight line stored as A·x + B·y + C = 0, with slope and ordinate at origin kept alongside. It
 * is used to get y from x, x from y, and a signed point distance.
 */
using System;

namespace ScageBusinessLibrary.Results.Circular;

public class Line
{
    /// <summary>
    /// From y = m·x + q the coefficients are A = -m, B = 1, C = -q; for example, slope 2 and
    /// ordinate 3 give -2x + y - 3 = 0.
    /// </summary>
    public Line(double slope, double ordinateAtOrigin)
    {
        Slope = slope;
        OrdinateAtOrigin = ordinateAtOrigin;
        A = -Slope;
        B = 1;
        C = -OrdinateAtOrigin;
    }

    public Line(double a, double b, double c)
    {
        A = a;
        B = b;
        C = c;
        // B = 0 is a vertical line, given an infinite slope and ordinate; A = B = 0 is degenerate
        // and gets zero for both.
        if (B != 0)
        {
            Slope = -A / B;
            OrdinateAtOrigin = -C / B;
        }
        else if (A != 0)
        {
            Slope = double.PositiveInfinity;
            OrdinateAtOrigin = double.PositiveInfinity;
        }
        else
        {
            Slope = 0;
            OrdinateAtOrigin = 0;
        }
    }

    public double Slope { get; }

    public double OrdinateAtOrigin { get; }

    public double A { get; }

    public double B { get; }

    public double C { get; }

    public Point2D PointOnCircle { get; set; }

    public double GetYFromX(double x)
    {
        return -(A * x + C) / B;
    }

    public double GetXFromY(double y)
    {
        if (!double.Equals(Math.Abs(A), 0d))
        {
            return -(B * y + C) / A;
        }

        // A = 0 is a horizontal line with no single x. The result is negative infinity when
        // OrdinateAtOrigin is positive or NaN, and positive infinity otherwise.
        if (!(OrdinateAtOrigin <= 0))
        {
            return double.NegativeInfinity;
        }

        return double.PositiveInfinity;
    }

    public double GetDistanceFromPoint(double x, double y, bool absoluteValue = false)
    {
        if ((A == 0 && B == 0) || (double.IsNaN(A) && double.IsNaN(B)))
        {
            return 0;
        }

        // Signed distance whose sign gives the side of the line; for example, point (0, 0) against
        // -2x + y - 3 = 0 gives -3/√5 ≈ -1.34.
        var res = (A * x + B * y + C) / Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));

        if (absoluteValue)
        {
            res = Math.Abs(res);
        }


        return res;
    }
}
