/*
 * A longitudinal bar between Ztop and Zbottom that reports its height, mass and needed bar length.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface ILongitudinalBar : ICageElementChild, ICageChild, IMassObject, IHasBars
    {
        Length Ztop { get; set; }

        Length Zbottom { get; set; }

        Length GetHeight();
    }
}
