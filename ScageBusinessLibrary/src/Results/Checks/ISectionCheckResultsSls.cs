using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.Results.Checks
{
    /// <summary>
    /// Cheks Sls resultst regarding bending and cracking
    /// </summary>
    public interface ISectionCheckResultsSls
    {
        #region Properties

        /// <summary>
        /// Positive bending results in Sls
        /// </summary>
        ISectionCheckResultsSlsFlexural PositiveFlexural { get; set; }

        /// <summary>
        /// Positive bending results in Sls
        /// </summary>
        ISectionCheckResultsSlsFlexural NegativeFlexural { get; set; }

        /// <summary>
        /// Cheks Cracking resultst regarding bending and cracking
        /// </summary>
        ISectionCheckResultsSlsCrackResults CrackResults { get; set; }

        #endregion

        #region Clone Methods

        /// <summary>
        /// Copies instance.
        /// </summary>
        /// <returns>ISectionCheckResultsSls.</returns>
        ISectionCheckResultsSls Copy();

        #endregion
    }
}
