using System;
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Design Parameters of a circular section (pile): its own bars, ring zone and loads.
    /// </summary>
    [Serializable]
    public class CircularDesignParameters : DesignParameters, ICircularDesignParameters
    {
        /// <summary>
        /// Constructor. With the providers, the ring zone and the longitudinal bar start as in the
        /// cage editor (first ring folding, HA16 bars); without them both stay null until set.
        /// </summary>
        /// <param name="barTypeProvider">The bar types</param>
        /// <param name="ringFoldingProvider">The ring foldings</param>
        public CircularDesignParameters(IBarTypeProvider barTypeProvider, IRingFoldingProvider ringFoldingProvider)
        {
            if (barTypeProvider != null && ringFoldingProvider != null)
            {
                TransversalZone = new CircularTransversalZone(null,
                    new Ring(null, ringFoldingProvider.GetFirstFolding(), barTypeProvider.GetBarTypeByName("HA16")));
                LongitudinalBar = new CircularLongitudinalBar(null,
                    new CircularLongitudinalBarWizard(barTypeProvider.GetBarTypeByName("HA16")));
            }
        }

        /// <summary>
        /// Name of the parameter set
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The concrete maximum stress for SLS situation
        /// </summary>
        public Pressure SlsSigma { get; set; }

        /// <summary>
        /// The equivalent diameter for crack opening
        /// </summary>
        public Length PhiEq { get; set; }

        /// <summary>
        /// The minimal distance between the bars and the wall
        /// </summary>
        public Length MinimalDistanceWithWall { get; set; }

        /// <summary>
        /// Maximum crack opening
        /// </summary>
        public Length WkMax { get; set; }

        /// <summary>
        /// The loads, level by level
        /// </summary>
        public List<ICircularLoadsSection> Loads { get; set; } = new List<ICircularLoadsSection>();

        /// <summary>
        /// The longitudinal bars
        /// </summary>
        public ICircularLongitudinalBar LongitudinalBar { get; set; }

        /// <summary>
        /// The ring zone
        /// </summary>
        public ICircularTransversalZone TransversalZone { get; set; }

        /// <summary>
        /// Inserts a load at the given index
        /// </summary>
        public void InsertLoad(int index, ICircularLoadsSection load)
        {
            Loads.Insert(index, load);
        }

        /// <summary>
        /// A copy sharing nothing with this one: bars, zone and loads are copied too.
        /// </summary>
        public ICircularDesignParameters Copy()
        {
            return new CircularDesignParameters(null, null)
            {
                Number = Number,
                UlsSituation = UlsSituation,
                SlsSituation = SlsSituation,
                Name = Name,
                SlsSigma = SlsSigma,
                PhiEq = PhiEq,
                MinimalDistanceWithWall = MinimalDistanceWithWall,
                WkMax = WkMax,
                Loads = Loads.Select(x => x.Copy()).ToList(),
                LongitudinalBar = LongitudinalBar?.GetCopy(null),
                TransversalZone = TransversalZone?.GetCopy(null)
            };
        }
    }
}
