using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Stress pair by sign; negative is tension and positive is compression, as the member notes
    /// say.
    /// </summary>
    public interface IMaterialStress
    {
        #region Properties

        /// <summary>
        /// Tension dans le matériau (-)
        /// </summary>
        Pressure NegativeStress { get; set; }

        /// <summary>
        /// Contrainte dans le matériau (+)
        /// </summary>
        Pressure PositiveStress { get; set; }

        #endregion
    }
}
