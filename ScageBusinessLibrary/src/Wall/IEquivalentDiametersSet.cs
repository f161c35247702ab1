/*
 * Pairs two settable Length values, one for Left and one for Right.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface IEquivalentDiametersSet
    {
        Length Left { get; set; }

        Length Right { get; set; }
    }
}
