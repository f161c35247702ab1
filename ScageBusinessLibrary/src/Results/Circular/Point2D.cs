/*
 * Mutable point whose X and Y are UnitsNet lengths, so callers choose and convert units
 * themselves.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular;

public class Point2D
{

    #region Constructor
    public Point2D(Length x, Length y)
    {
        X = x;
        Y = y;
    }
    #endregion

    #region Properties

    public Length X { get; set; }

    public Length Y { get; set; }

    #endregion
}
