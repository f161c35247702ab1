using System;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable]
    /// <summary>
    /// Represents a concreting column into a cage.
    /// A concreting column is supposed to be vertical.
    /// In the previous version of the software, this kind of boxes
    /// was defined as 'TrémieBéton', so we use the term that represents
    /// the functionnality rather than ths usage.
    /// </summary>
    public class ConcretingColumn : IConcretingColumn
    {
        [NonSerialized]
        private readonly ICage _parentCage;

        /// <summary>
        /// Position and diameter start at zero until set (UnitsNet refuses NaN).
        /// </summary>
        public ConcretingColumn(ICage parentCage)
        {
            _parentCage = parentCage;
            this.XPosition = Length.FromMeters(0);
            this.YPosition = Length.FromMeters(0);
            this.Diameter = Length.FromMeters(0);
        }

        /// <summary>
        /// Copies the values under a new parent, so a copied cage does not point back to the source
        /// cage.
        /// </summary>
        public IConcretingColumn GetCopy(ICage parent)
        {
            return new ConcretingColumn(parent)
            {
                XPosition = this.XPosition,
                YPosition = this.YPosition,
                Diameter = this.Diameter
            };
        }

        /// <summary>
        /// Local X coordinate of the concreting column in the cage.
        /// </summary>
        public Length XPosition { get; set; }

        /// <summary>
        /// Local Y coordinate of the concreting column in the cage.
        /// </summary>
        public Length YPosition { get; set; }

        /// <summary>
        /// Diameter of the concreting column in the cage
        /// </summary>
        public Length Diameter { get; set; }

        public ICage ParentCage
        {
            get { return _parentCage; }
        }
    }
}
