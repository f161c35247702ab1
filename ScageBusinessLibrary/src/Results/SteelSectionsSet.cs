using System;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Steel areas on the left face, the right face and across. All three sections are created here,
    /// so their areas can be set without null checks.
    /// </summary>
    [Serializable]
    public class SteelSectionsSet : ISteelSectionsSet
    {
        #region Properties

        /// <inheritdoc />
        public ISteelSection AsLeft { get; set; } = new SteelSection();

        /// <inheritdoc />
        public ISteelSection AsRight { get; set; } = new SteelSection();

        /// <inheritdoc />
        public ISteelSection AsTrans { get; set; } = new SteelSection();

        #endregion

        #region Clone Methods

        /// <inheritdoc />
        public ISteelSectionsSet Copy()
        {
            return new SteelSectionsSet
            {
                AsLeft = AsLeft?.Copy(),
                AsRight = AsRight?.Copy(),
                AsTrans = AsTrans?.Copy()
            };
        }

        #endregion
    }
}
