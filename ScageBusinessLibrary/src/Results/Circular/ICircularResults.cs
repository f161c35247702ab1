using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Bending check results shared by ULS and SLS for a circular section.
    /// </summary>
    public interface ICircularResults
    {
        #region Properties

        /// <summary>
        /// End points of the neutral axis line across the section.
        /// </summary>
        List<Point2D> NeutralAxisExtremPoints { get; set; }

        /// <summary>
        /// Bending. Max bending you can achieve at a given torsor Mu
        /// </summary>
        Torque AllowableBending { get; set; }

        /// <summary>
        /// Bending mobilization rate. (Mu/Max bending that can be achieved) bending in the torsor quadrant
        /// Mu is calculated as explain above. 
        /// </summary>
        double MobilizationRateOfBendingStrength { get; set; }

        /// <summary>
        /// Torsor Position
        /// </summary>
        Tuple<Length, Length> TorsorPosition { get; set; }

        /// <summary>
        /// Reduced Torsor
        /// </summary>
        Tuple<Force, Torque> EquivalentTorsor { get; set; }

        /// <summary>
        /// Overall verdict of this check.
        /// </summary>
        bool IsValid { get; set; }

        #endregion
    }
}
