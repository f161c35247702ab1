/*
 * A pair of allowed stresses as Pressure values, one for the negative side and one for the
 * positive side.
 */
using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results
{
    public interface IStresses
    {
        #region Properties

        // Contraintes suivant critères ULS
        Pressure Negative { get; set; } // (-)
        Pressure Positive { get; set; } // (+)

        #endregion
    }
}
