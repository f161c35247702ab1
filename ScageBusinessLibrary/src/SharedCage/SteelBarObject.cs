/*
 * Base for steel bar objects whose mass is the bar length from the subclass times the bar type's
 * linear mass; assigning a bar type asks the parent cage to recompute bar positions.
 */
using System;
using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.SharedCage
{
    [Serializable()]
    /// <summary>
    /// Represents a bar type (a diameter)
    /// </summary>
    public abstract class SteelBarObject : ISteelBarObject
    {
        #region Fields
        IBarType _barType;

        [NonSerialized]
        protected readonly ICage _parentCage;
        #endregion
        protected SteelBarObject(ICage parentCage, IBarType barType)
        {
            // The parent is stored before BarType is assigned because the setter reads ParentCage
            // to start the recompute.
            _parentCage = parentCage;
            this.BarType = barType;
        }

        /// <summary>
        /// Computes the mass of the cage element
        /// </summary>
        /// <returns>mass in kilograms</returns>
        public Mass GetMass()
        {
            if (BarType == null)
            {
                return Mass.Zero;
            }
            // Example: 12 m of needed bar at 0.9 kg/m gives 10.8 kg; with no bar type the mass is
            // zero.
            var length = GetTotalNeededBarLength();
            // mass = linear weight (kg/m) * length (m)
            return Mass.FromKilograms(length.Meters * BarType.LinearMass.Kilograms);
        }

        public IBarType BarType
        {
            get { return _barType; }
            set
            {
                _barType = value;
                if (ParentCage != null) { ParentCage.ComputeBarPositions(); }
            }
        }
        public abstract Length GetTotalNeededBarLength();

        public ICage ParentCage
        {
            get { return _parentCage; }
        }
    }
}
