/*
 * Load torsor applied to a circular section. The axial force N, the moments Mx and My and the
 * shears Vx and Vy can be set. The resultants Mres and Vres, the load point and the flexion mode
 * have getters only. Two boolean orientation flags and a My/Mx ratio complete it.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface IAppliedTorsor
    {
        #region Properties

        /// <summary>
        /// Compound bending
        /// </summary>
        Torque Mres { get; }
        Torque Mx { get; set; }
        Torque My { get; set; }
        Force N { get; set; }
        Point2D PointLoad { get; }
        ScageBusinessLibrary.Results.Circular.EnumFlexionMode FlexionMode { get; }
        double RatioMyOnMx { get; set; }

        Force Vres { get; }
        Force Vx { get; set; }
        Force Vy { get; set; }

        bool IsInversed { get; set; }
        bool IsReverse { get; set; }

        #endregion
    }
}
