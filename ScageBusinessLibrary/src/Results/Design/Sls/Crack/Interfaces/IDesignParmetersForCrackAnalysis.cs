using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces
{
    /// <summary>
    /// Values fed into a crack width calculation for one section and bending sign.
    /// </summary>
    public interface IDesignParmetersForCrackAnalysis
    {
        #region Properties

        /// <summary>
        /// Signe de flexion
        /// </summary>
        EnumBendingSign BendingSign { get; set; }


        /// <summary>
        /// Stockage de l’aire des armatures verticales tendues (m²/m)
        /// </summary>
        Area As1 { get; set; }

        /// <summary>
        /// Stockage de l’aire des armatures verticales de compression (m²/m)
        /// </summary>
        Area As2 { get; set; }

        /// <summary>
        /// Stockage de la tension de traction dans l’acier
        /// </summary>
        Pressure SigmaS1 { get; set; }


        /// <summary>
        /// Gets or sets the equivalent diameter.
        /// </summary>
        /// <value>The equivalent diameter.</value>
        Length EquivalentDiameter { get; set; }

        /// <summary>
        /// Gets or sets the steel position.
        /// </summary>
        /// <value>The steel position.</value>
        Length SteelPosition { get; set; }

        /// <summary>
        /// Gets or sets the d.
        /// </summary>
        /// <value>The d.</value>
        Length D { get; set; }

        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>The x.</value>
        Length X { get; set; }

        /// <summary>
        /// Gets or sets the bending status.
        /// </summary>
        /// <value>The bending status.</value>
        EnumCompoundBendingStatus BendingStatus { get; set; }

        /// <summary>
        /// Gets or sets the Pile Radius.
        /// </summary>
        /// <value>The Pile Radius.</value>
        Length PileRadius { get; set; }

        #endregion
    }
}
