using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// A steel area. It starts at NaN, so a section never entered is told apart from zero.
    /// </summary>
    [Serializable]
    public class SteelSection : ISteelSection
    {
        #region Properties

        /// <inheritdoc />
        public Area Section { get; set; } = Area.FromSquareMeters(double.NaN);

        #endregion

        #region Clone Methods

        /// <inheritdoc />
        public ISteelSection Copy()
        {
            return new SteelSection { Section = Section };
        }

        #endregion
    }
}
