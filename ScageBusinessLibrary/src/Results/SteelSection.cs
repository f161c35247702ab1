/*
 * Wraps one steel area in a serializable object that can be copied on its own.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// A steel area.
    /// </summary>
    [Serializable]
    public class SteelSection : ISteelSection
    {
        #region Properties

        /// <inheritdoc />
        public Area Section { get; set; }

        #endregion

        #region Clone Methods

        /// <inheritdoc />
        public ISteelSection Copy()
        {
            // Area is a value type, so the copy holds its own value.
            return new SteelSection { Section = Section };
        }

        #endregion
    }
}
