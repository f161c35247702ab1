using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    /// <summary>
    /// Represents a cage element item
    /// </summary>
    public abstract class CageElement<TTransversalZone, TLongitudinalBar> : ICageElement<TTransversalZone, TLongitudinalBar>
        where TTransversalZone : ITransversalZone
        where TLongitudinalBar : ILongitudinalBar
    {
        #region Fields

        [NonSerialized]
        private readonly ICage _parentCage;
        
        /// <summary>
        /// List of TransversalZone (mandatory to compute height)
        /// </summary>
        protected readonly List<TTransversalZone> _transversalZoneItems;

        /// <summary>
        /// List of LongitudinalBar (mandatory to compute height)
        /// </summary>
        protected readonly List<TLongitudinalBar> _longitudinalBarItems;
        #endregion

        #region Properties

        /// <summary>
        /// Top Z level of the cage element
        /// </summary>
        public Length Ztop { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// Bottom level of the cage element
        /// </summary>
        public Length Zbottom { get; set; } = Length.FromMeters(0);

        #endregion

        #region Ctor

        /// <summary>
        /// The parent is stored for recomputation; add and remove of zones call it, so it must not
        /// be null then.
        /// </summary>
        public CageElement(ICage parentCage)
        {
            _parentCage = parentCage;
            _transversalZoneItems = new List<TTransversalZone>();
            _longitudinalBarItems = new List<TLongitudinalBar>();
        }

        #endregion

        #region Members

        /// <summary>
        /// Parent cage
        /// </summary>
        public ICage ParentCage => _parentCage;

        public TTransversalZone CurrentTransversalZoneSelected { get; set; }

        public TLongitudinalBar CurrentLongitudinalBarSelected { get; set; }

        /// <summary>
        /// Number of the cage element
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// When setDimensions is true the bar copies the element's current levels at that moment
        /// and does not follow later changes.
        /// </summary>
        public void AddLongitudinalBar(TLongitudinalBar longitudinalBar, bool setDimensions)
        {
            if (setDimensions)
            {
                longitudinalBar.Ztop = this.Ztop;
                longitudinalBar.Zbottom = this.Zbottom;
            }
            _longitudinalBarItems.Add(longitudinalBar);
        }

        public void RemoveLongitudinalBar(TLongitudinalBar longitudinalBar)
        {
            _longitudinalBarItems.Remove(longitudinalBar);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the element's bar list through it.
        /// </summary>
        public List<TLongitudinalBar> GetLongitudinalBarItems()
        {
            return new List<TLongitudinalBar>(_longitudinalBarItems);
        }

        /// <summary>
        /// Computes the upper longitudinal level of the cage element
        /// </summary>
        /// <returns></returns>
        public Length GetUpperLevel()
        {
            // Starts from the element top and raises it to any higher bar top or first transversal
            // level, since index 0 is the highest level.
            var tempZ = this.Ztop;
            foreach (var longitudinalBar in _longitudinalBarItems)
            {
                if (longitudinalBar.Ztop > tempZ)
                {
                    tempZ = longitudinalBar.Ztop;
                }
            }
            foreach (var transversalZone in _transversalZoneItems)
            {
                var levelItems = transversalZone.GetTransversalLevels();
                if (levelItems.Count > 0 && levelItems[0] > tempZ)
                {
                    tempZ = levelItems[0];
                }
            }
            return tempZ;
        }

        /// <summary>
        /// Computes the lower longitudinal level of the cage element
        /// </summary>
        /// <returns></returns>
        public Length GetLowerLevel()
        {
            // Only bars can lower this level; transversal zones are not considered, unlike in
            // GetUpperLevel.
            var tempZ = this.Zbottom;
            foreach (var longitudinalBar in _longitudinalBarItems)
            {
                if (longitudinalBar.Zbottom < tempZ)
                {
                    tempZ = longitudinalBar.Zbottom;
                }
            }
            return tempZ;
        }

        /// <summary>
        /// Compute the transversal zone height
        /// </summary>
        /// <param name="transversalZone"></param>
        /// <returns></returns>
        public Length GetTransversalZoneHeight(ITransversalZone transversalZone)
        {
            // Zero for a zone of another type or one not owned by this element. Math.Abs keeps the
            // height positive even if the levels come back swapped.
            if (!(transversalZone is TTransversalZone tZoneItem))
            {
                return Length.Zero;
            }
            // This cannot append
            if (_transversalZoneItems.IndexOf(tZoneItem) == -1)
            {
                // Specific case : The TZoneItem needs a parent element
                return Length.Zero;
            }
            else
            {
                // We compute the upper level
                var rTop = transversalZone.GetUpperTransversalLevel();
                // We compute the lower level
                var rBottom = transversalZone.GetLowerTransversalLevel();
                return Length.FromMeters(Math.Abs(rTop.Meters - rBottom.Meters));
            }
        }

        /// <summary>
        /// Get the transversal zone items sorted using the z top
        /// </summary>
        /// <returns></returns>
        public List<TTransversalZone> GetTransversalZoneItems()
        {
            // Sorted copy, highest Ztop first; the original list order is kept.
            return new List<TTransversalZone>(_transversalZoneItems.OrderByDescending(n => n.Ztop.Meters));
        }

        /// <summary>
        /// Get the transversal zone items non sorted
        /// </summary>
        /// <returns></returns>
        public List<TTransversalZone> GetTransversalZoneItemsNotOrdered()
        {
            // Returns the live list itself; changing it skips the recomputation done by Add and
            // RemoveTransversalZone.
            return _transversalZoneItems;
        }

        /// <summary>
        /// Add a transversal zone
        /// </summary>
        /// <param name="transversalZone"></param>
        public void AddTransversalZone(TTransversalZone transversalZone)
        {
            _transversalZoneItems.Add(transversalZone);
            // We update longbars accordingly
            ParentCage.ComputeBarPositions();
        }

        /// <summary>
        /// Remove a transversal zone
        /// </summary>
        /// <param name="transversalZone"></param>
        public void RemoveTransversalZone(TTransversalZone transversalZone)
        {
            _transversalZoneItems.Remove(transversalZone);
            // We update longbars accordingly
            ParentCage.ComputeBarPositions();
        }

        /// <summary>
        /// Zero when there is no zone (UnitsNet refuses NaN); the callers in Cage skip such elements.
        /// </summary>
        public Length GetTransversalMaximumLevel()
        {
            // If the transversal zone is empty, we return a zero length
            if (_transversalZoneItems == null || _transversalZoneItems.Count == 0)
            {
                return Length.FromMeters(0);
            }
            // We find the maximum level value
            return _transversalZoneItems.Max(x => x.Ztop);
        }

        public Length GetTransversalMinimumLevel()
        {
            // If the transversal zone is empty, we return a zero length
            if (_transversalZoneItems == null || _transversalZoneItems.Count == 0)
            {
                return Length.FromMeters(0);
            }
            // We find the minimum level value
            return _transversalZoneItems.Min(x => x.GetLowerTransversalLevel());
        }

        #endregion

        public abstract Mass GetMass();
    }
}
