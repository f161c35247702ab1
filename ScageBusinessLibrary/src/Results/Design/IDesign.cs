using UnitsNet;

namespace ScageBusinessLibrary.Results.Design
{
    /// <summary>
    /// Read-only steel areas by wall face, shared by ULS and SLS design results.
    /// </summary>
    public interface IDesign
    {
        #region Properties

        /// <summary>
        /// Gets the AsRight.
        /// </summary>
        /// <value>The AsRight.</value>
        Area AsRight { get; }
        
        /// <summary>
        /// Gets the AsLeft.
        /// </summary>
        /// <value>The AsLeft.</value>
        Area AsLeft { get; }

        #endregion
    }
}
