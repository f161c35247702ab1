/*
 * Left, right and transversal steel sections inherited from ISectionsSet, plus a Copy method that
 * returns the same interface.
 */
namespace ScageBusinessLibrary.Results
{
    public interface ISteelSectionsSet : ISectionsSet
    {
        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISteelSectionsSet.</returns>
        ISteelSectionsSet Copy();

        #endregion
    }
}
