using UnitsNet;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Steel area at one level, as an entry of a steel sections diagram.
    /// </summary>
    public interface ICircularSteelSectionSet : DalveNo.DiagramManager.IDiagramEntry
    {
        #region Properties

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The e level.</value>
        Length Level { get; set; }

        /// <summary>
        /// Gets or sets the section.
        /// </summary>
        /// <value>The section.</value>
        Area Section { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ICircularSteelSectionSet.</returns>
        ICircularSteelSectionSet Copy();

        #endregion
    }
}
