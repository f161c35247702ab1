using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Steel areas for the left face, right face and transversal steel.
    /// </summary>
    public interface ISectionsSet
    {
        #region Properties

        /// <summary>
        /// Section d'acier en mur à gauche
        /// </summary>
        ISteelSection AsLeft { get; set; }

        /// <summary>
        /// Section d'acier en mur à droite
        /// </summary>
        ISteelSection AsRight { get; set; }

        /// <summary>
        /// Section d'acier en mur tranversal
        /// </summary>
        ISteelSection AsTrans { get; set; }

        #endregion
    }
}
