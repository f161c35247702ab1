/*
 * Reports the total bar length an object needs, as a unit-typed Length.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IHasBars
    {
        Length GetTotalNeededBarLength();
    }
}
