/*
 * A named folding with a mandrel and an additional length, both unit-typed.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IFolding
    {
        string Name { get; }

        Length AdditionalLength { get; }

        Length Mandrel { get; }
    }
}
