using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Resisting moment for each bending sign.
    /// </summary>
    public interface IResistantBending
    {
        #region Properties

        /// <summary>
        /// AU resistante à la tension
        /// </summary>
        Torque Negative { get; set; }

        /// <summary>
        /// AU resistante
        /// </summary>
        Torque Positive { get; set; }

        #endregion
    }
}
