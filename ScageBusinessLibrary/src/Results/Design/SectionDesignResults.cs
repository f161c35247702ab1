using System;

namespace ScageBusinessLibrary.Results.Design
{
    /// <summary>
    /// ULS and SLS design results of a section. Both start as empty result objects, so their sides
    /// can be read or filled without null checks.
    /// </summary>
    [Serializable]
    public class SectionDesignResults : ISectionDesignResults
    {
        #region Properties

        /// <inheritdoc />
        public Uls.ISectionDesignResultsUls Uls { get; set; } = new Uls.SectionDesignResultsUls();

        /// <inheritdoc />
        public Sls.Flexural.Interfaces.ISectionDesignResultsSls Sls { get; set; } = new Sls.SectionDesignResultsSls();

        #endregion

        #region Clone Methods

        /// <inheritdoc />
        public ISectionDesignResults Copy()
        {
            return new SectionDesignResults
            {
                Uls = Uls?.Copy(),
                Sls = Sls?.Copy()
            };
        }

        #endregion
    }
}
