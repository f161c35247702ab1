/*
 * Describes a named pile at X, Y and Z coordinates that can be copied and compared.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Phasage;

public interface IFoxtaGroupiePile
{
    string Name { get; set; }
    Length X { get; set; }
    Length Y { get; set; }
    Length Z { get; set; }

    IFoxtaGroupiePile Copy();
    bool IsEqual(IFoxtaGroupiePile other);
    bool IsDefaultVariant();
}
