using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    /// <summary>
    /// Represents a cage type item
    /// </summary>
    public abstract class Cage<TCageElement, TTransversalZone, TLongitudinalBar> : ICage<TCageElement, TTransversalZone, TLongitudinalBar>
       where TCageElement : ICageElement<TTransversalZone, TLongitudinalBar>
       where TTransversalZone : class, ITransversalZone
       where TLongitudinalBar : ILongitudinalBar
    {

        /// <summary>
        /// Starts true so a freshly built cage counts as changed; nothing shown here sets it back
        /// to false.
        /// </summary>
        public bool HasChanged { get; set; } = true;

        public Cage()
        {
            // The three lists are created once and exposed through get-only properties, so callers
            // change their contents but never replace them.
            _cageElementItems = new List<TCageElement>();
            ConcretingColumnItems = new List<IConcretingColumn>();
            PersonnalizedLevels = new List<Length>();
        }

        public List<Length> PersonnalizedLevels { get; }

        public int IndexOfElement(TCageElement elementItem)
        {
            return _cageElementItems.IndexOf(elementItem);
        }

        /// <summary>
        /// Every add or remove re-runs ComputeBarPositions, so a batch of N edits recomputes N
        /// times.
        /// </summary>
        public void AddCageElement(TCageElement element)
        {
            _cageElementItems.Add(element);
            // We update longbars accordingly
            ComputeBarPositions();
        }

        public void RemoveCageElement(TCageElement element)
        {
            _cageElementItems.Remove(element);
            // We update longbars accordingly
            ComputeBarPositions();
        }

        public TCageElement CurrentElementSelected { get; set; }

        public List<TCageElement> CageElementItems
        {
            get { return _cageElementItems; }
        }

        protected List<TCageElement> _cageElementItems { get; }

        /// <summary>
        /// Zones whose Ztop or Spacing is NaN are left out, so callers never see half-defined
        /// zones. The result is ordered from the highest Ztop down, across all elements.
        /// </summary>
        public List<ITransversalZone> GetSortedTransversalZones()
        {
            // Instantiation of the output list
            var list = new List<ITransversalZone>();
            // We take each transversal zone ...
            CageElementItems.ForEach(x =>
            {
                x.GetTransversalZoneItemsNotOrdered().ForEach(y =>
                {
                    // If the current transversal zone is valid, we add it to the list
                    if (!double.IsNaN(y.Ztop.Value))
                    {
                        if (!double.IsNaN(y.Spacing.Value))
                        {
                            list.Add(y);
                        }
                    }
                });
            });
            // ... returning an ordered list
            return new List<ITransversalZone>(list.OrderByDescending(n => n.Ztop.Meters));
        }

        /// <summary>
        /// The test is inclusive at both ends. Where zones touch, the one met last in element order
        /// and then in descending Ztop wins. Returns null when no zone covers atZ.
        /// </summary>
        public ITransversalZone GetTransversalZoneAt(Length atZ)
        {
            // We initialize the first value
            ITransversalZone res = null;

            // We take each CageElement...
            foreach (var cageElement in CageElementItems)
            {
                //... then each transversal zone...
                foreach (var transversalZone in cageElement.GetTransversalZoneItems())
                {
                    // ... and we check if the input z belongs to a trasversal zone 
                    if (!(atZ > transversalZone.Ztop) && !(atZ < (transversalZone.Ztop - transversalZone.GetHeight())))
                    res = transversalZone;
                }
            }

            // We return the selected transversal zone, or null if it does not exist
            return res;
        }

        /// <summary>
        /// Compute transversal bars properties for each cage element in the cage
        /// </summary>
        public abstract void ComputeBarPositions();

        public Mass GetTransversalBarsMass()
        {
            // Initialization of the mass output value
            var massValue = Mass.Zero;

            // We run through all cage elements ...
            foreach (var cageElement in CageElementItems)
            {
                // ... and we run through all transversal zones ...
                foreach (var transversalZone in cageElement.GetTransversalZoneItems())
                {
                    // ... and we update the mass value
                    massValue += transversalZone.GetMass();
                }
            }

            // We return the mass
            return massValue;
        }

        /// <summary>
        /// Percentage of transversal bar mass in the total cage mass. An empty cage gives a zero
        /// total mass, so the division is not guarded here.
        /// </summary>
        public double GetCageTransversalMassRatio()
        {
            // Initialization of the mass output value
            var totalMass = this.GetMass();
            // We return the ratio A + R
            return (GetTransversalBarsMass() / totalMass) * 100;
        }

        /// <summary>
        /// Elements with no transversal zone are skipped, so the list can be shorter than the element
        /// list or empty.
        /// </summary>
        public List<Length> GetTransversalMaximums()
        {
            // Initialization of the transversal maximums list
            var transversalMaximums = new List<Length>();

            // Scan of each cage element
            for (var i = 0; i < _cageElementItems.Count; i++)
            {
                // We take the maximum local value
                var localValue = _cageElementItems[i].GetTransversalMaximumLevel();
                
                // If the element has a transversal zone, we add the value
                if (_cageElementItems[i].GetTransversalZoneItemsNotOrdered().Count > 0)
                {
                    transversalMaximums.Add(localValue);
                }
            }

            // We return the list of maximums
            return transversalMaximums;
        }

        /// <summary>
        /// Element minimums come from the computed lowest bar level, not from a zone's Ztop, so
        /// they can differ from the declared zone bounds.
        /// </summary>
        public List<Length> GetTransversalMinimums()
        {
            // Initialization of the transversal minimums list
            var transversalMinimums = new List<Length>();

            // Scan of each cage element
            for (var i = 0; i < _cageElementItems.Count; i++)
            {
                // We take the minimum local value
                var localValue = _cageElementItems[i].GetTransversalMinimumLevel();
                
                // If the element has a transversal zone, we add the value
                if (_cageElementItems[i].GetTransversalZoneItemsNotOrdered().Count > 0)
                {
                    transversalMinimums.Add(localValue);
                }
            }

            // We return the list of minimums
            return transversalMinimums;
        }

        /// <summary>
        /// Both bounds are inclusive, so a bar whose end sits exactly at atZ is returned.
        /// </summary>
        public List<TLongitudinalBar> GetLongitudinalBarAt(Length atZ)
        {
            // We initialize the output list
            var res = new List<TLongitudinalBar>();

            // We take each cage element
            foreach (var cageElement in CageElementItems)
            {
                // and each longitudinal bar
                foreach (var longBarItem in cageElement.GetLongitudinalBarItems())
                {
                    // If the bar is found at input level...
                    if (atZ <= longBarItem.Ztop && atZ >= longBarItem.Zbottom)
                    {
                        // ... we add it to the output list
                        res.Add(longBarItem);
                    }
                }
            }

            // We return the list
            return res;
        }

        /// <summary>
        /// Overlap test with inclusive bounds: a bar that only touches the interval at one end is
        /// included. It expects zTop &gt;= zBottom.
        /// </summary>
        public List<TLongitudinalBar> GetLongitudinalBarBetween(Length zTop, Length zBottom)
        {
            // We initialize the output list
            var res = new List<TLongitudinalBar>();

            // We take each cage element
            foreach (var cageElement in CageElementItems)
            {
                // and each longitudinal bar
                foreach (var longBarItem in cageElement.GetLongitudinalBarItems())
                {
                    // if the bar is found in the interval...
                    if (!(zTop < longBarItem.Zbottom) && !(zBottom > longBarItem.Ztop))
                    {
                        // .. we add it to the output list
                        res.Add(longBarItem);
                    }
                }
            }

            // We return the list
            return res;
        }

        public Mass GetLongitudinalBarsMass()
        {
            // Initialization of the mass output value
            var massValue = Mass.Zero;

            // We run through all cage elements ...
            foreach (var cageElement in CageElementItems)
            {
                // ... and we run through all longitudinal bars ...
                foreach (var longitudinalBarItem in cageElement.GetLongitudinalBarItems())
                {
                    // ... and we update the mass value
                    massValue += longitudinalBarItem.GetMass();
                }
            }

            // We return the mass
            return massValue;
        }

        /// <summary>
        /// Same ratio as the transversal one, using longitudinal bar mass; it has the same
        /// zero-total case.
        /// </summary>
        public double GetCageLongitudinalMassRatio()
        {
            // Initialization of the mass output value
            var totalMass = this.GetMass();
            // We return the ratio A + R
            return (GetLongitudinalBarsMass() / totalMass) * 100;
        }

        public abstract double SteelConcreteRatio { get; }

        public Mass GetMass()
        {
            // Initialization of the mass output value
            var massValue = Mass.Zero;

            // We run through all cage elements ...
            foreach (var cageElement in CageElementItems)
            {
                // ... and we update the mass value
                massValue += cageElement.GetMass();
            }

            // We return the mass
            return massValue;
        }

        /// <summary>
        /// The span runs from the lowest bottom to the highest top over elements and their bars,
        /// since bars may stick out of their element. A NaN level never wins a comparison, so it is
        /// ignored.
        /// </summary>
        public Length GetHeight()
        {
            // Instantiation of the output length
            var height = Length.Zero;

            // If the input list is null or empty, we return zero
            if (CageElementItems == null || CageElementItems.Count == 0)
            {
                return height;
            }

            // We initialize the lenght values
            var maxLenght = Length.FromMeters(double.MinValue);
            // Start at the opposite extremes so that the first real level always replaces them.
            var minLength = Length.FromMeters(double.MaxValue);

            // We loop through each cage element
            foreach (var cageElement in CageElementItems)
            {
                // We get the top and bottom levels of the cage elements
                if (cageElement.Ztop > maxLenght)
                {
                    maxLenght = cageElement.Ztop;
                }
                if (cageElement.Zbottom < minLength)
                {
                    minLength = cageElement.Zbottom;
                }

                // We loop through each longitudinal bars
                foreach (var longitudinalBar in cageElement.GetLongitudinalBarItems())
                {
                    // We get the top and bottom levels of the longitudinal bars
                    if (longitudinalBar.Ztop > maxLenght)
                    {
                        maxLenght = longitudinalBar.Ztop;
                    }
                    if (longitudinalBar.Zbottom < minLength)
                    {
                        minLength = longitudinalBar.Zbottom;
                    }
                }
            }

            // We compute the difference between top and bottom levels
            height = maxLenght - minLength;

            // We return the height
            return height;
        }

        /// <summary>
        /// Only element tops count here, unlike GetHeight, so bars rising above an element do not
        /// raise the result. An empty cage gives zero.
        /// </summary>
        public Length GetZTop()
        {
            // Instantiation of the output length
            var zTop = Length.Zero;

            // If the input list is null or empty, we return zero
            if (CageElementItems == null || CageElementItems.Count == 0)
            {
                return zTop;
            }

            // We initialize the level values
            zTop = Length.FromMeters(double.MinValue);

            // We loop through each cage element
            foreach (var cageElement in CageElementItems)
            {
                // We get the top level of the cage elements
                if (cageElement.Ztop > zTop)
                {
                    zTop = cageElement.Ztop;
                }
            }

            // We return the top level
            return zTop;
        }

        protected abstract Area GetAverageSection();

        /// <summary>
        /// Gets the average computed diameter based on the sections.
        /// </summary>
        /// <returns>Average diameter</returns>
        public Length GetAverageDiameter()
        {
            // The diameter of the circle with the same area: d = sqrt(4A/π). For example, A =
            // 0.7854 m² gives d = 1 m.
            return Length.FromMeters(Math.Sqrt(GetAverageSection().SquareMeters * 4 / Math.PI));
        }

        public List<IConcretingColumn> ConcretingColumnItems { get; }
        public void AddConcretingColumn(IConcretingColumn column)
        {
            ConcretingColumnItems.Add(column);
        }

        public void RemoveConcretingColumn(IConcretingColumn column)
        {
            ConcretingColumnItems.Remove(column);
        }
    }
}
