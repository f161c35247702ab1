/*
 * Models a circular-section load torsor: axial force, bending moments about x and y, and shears,
 * each with positive and negative variants, plus a read-only resultant moment and Mx/My sign
 * combination; it can be cleared, filled and cloned.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using UnitsNet;

namespace ScageBusinessLibrary.Loads;

public interface ICircularTorsor
{
    Force N { get; set; }
    Force NPos { get; set; }
    Force NNeg { get; set; }
    Torque Mres { get; }
    EnumCombinationMxMy CombinationMxMy { get;  }
    Torque MxPos { get; set; }
    Torque MxNeg { get; set; }
    Torque MyPos { get; set; }
    Torque MyNeg { get; set; }
    Force Vx { get; set; }
    Force VxPos { get; set; }
    Force VxNeg { get; set; }
    Force Vy { get; set; }
    Force VyPos { get; set; }
    Force VyNeg { get; set; }
    void Clear();
    bool IsEmpty { get;}
    /// <summary>
    /// The fill value is a plain double with no unit attached.
    /// </summary>
    void FillWith(double v);
    ICircularTorsor GetClone();
}
