using System;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    /// <summary>
    /// Represents a bar type (a diameter)
    /// </summary>
    public abstract class LongitudinalBar : ILongitudinalBar
    {
        #region Properties

        [NonSerialized]
        protected readonly ICageElement _parentCageElement;

        /// <summary>
        /// Top Z level of the bar
        /// </summary>
        public Length Ztop { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// Bottom level of the bar
        /// </summary>
        public Length Zbottom { get; set; } = Length.FromMeters(0);
        #endregion

        public LongitudinalBar(ICageElement parentCageElement)
        {
            _parentCageElement = parentCageElement;
        }

        /// <summary>
        /// Parent cage element
        /// </summary>
        public ICageElement ParentCageElement => _parentCageElement;

        /// <summary>
        /// Parent cage
        /// </summary>
        public ICage ParentCage => _parentCageElement?.ParentCage;

        /// <summary>
        /// Get the longitudinal bar height
        /// </summary>
        /// <returns></returns>
        public Length GetHeight()
        {
            // Clamped at zero, so reversed levels give zero. NaN levels also give zero, because
            // the comparison is false.
            return (this.Ztop - this.Zbottom) > Length.Zero ? this.Ztop - this.Zbottom : Length.Zero;
        }

        public abstract Mass GetMass();
        public abstract Length GetTotalNeededBarLength();
    }
}
