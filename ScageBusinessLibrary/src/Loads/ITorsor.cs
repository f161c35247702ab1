/*
 * Models a load torsor made of moment, shear and axial force, each with positive and negative
 * variants, which can be cleared, filled, scaled by a factor and cloned.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Loads;

public interface ITorsor : IGenericCloneable<ITorsor>
{
    Torque MPos { get; set; }
    Torque MNeg { get; set; }
    Force V { get; set; }
    Force VPos { get; set; }
    Force VNeg { get; set; }
    Force N { get; set; }
    Force NPos { get; set; }
    Force NNeg { get; set; }
    bool IsEmpty{ get;}
    void Clear();
    void FillWith(double v);
    void Multiply(double multiplicator);
}
