/*
 * A concreting column with settable position and diameter; GetCopy takes an ICage parent argument.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IConcretingColumn : ICageChild
    {
        Length XPosition { get; set; }

        Length YPosition { get; set; }

        Length Diameter { get; set; }

        IConcretingColumn GetCopy(ICage parent);
    }
}
