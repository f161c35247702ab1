using UnitsNet;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// A bar placed in polar coordinates, with X and Y as its Cartesian position.
    /// </summary>
    public interface IPositionedBarType : ISteelBarObject, IHasBars
    {
        int Number { get; set; }

        /// <summary>
        /// Distance to the moving side (exemple : front side)
        /// </summary>
        Length EdgeDistance { get; set; }

        /// <summary>
        /// Radial coordinate
        /// </summary>
        Length RadialCoordinate { get; }

        /// <summary>
        /// The polar angle in the cartesian coordinate system
        /// </summary>
        Angle PolarAngle { get; set; }
        Length X { get; }
        Length Y { get; }

        /// <summary>
        /// Both the parent cage and the parent longitudinal bar are needed to re-attach the copy.
        /// </summary>
        IPositionedBarType GetCopy(ICircularCage parent, ICircularLongitudinalBar longitudinalBarParent);
    }
}
