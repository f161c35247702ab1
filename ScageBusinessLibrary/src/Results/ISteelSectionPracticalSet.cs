using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Practical steel set tied to a level.
    /// </summary>
    public interface ISteelSectionPracticalSet : ISectionsSet
    {
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The e level.</value>
        Length Level { get; set; }

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISteelSectionPracticalSet.</returns>
        ISteelSectionPracticalSet Copy();

        #endregion
    }
}
