using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Phasage
{
    /// <summary>
    /// Groups phases for design and holds the SLS stress and crack limits by level for them.
    /// </summary>
    public class Envelope : IEnvelope
    {
        public string Name { get; set; } = string.Empty;
        public bool HasChangedShiftedCurves { get; set; }

        public bool HasChanged { get; set; } = true;
        public int Number { get; set; }

        public EnumUlsSituation UlsSituation { get; set; }

        public EnumSlsSituation SlsSituation { get; set; }
        public List<IPhaseResult> Module2Results { get; set; }
        public ICircularCageResults CircularResults { get; set; }

        public List<ISigmaSlsZone> SigmaSlsZones { get; } = new List<ISigmaSlsZone>();

        /// <summary>
        /// Zones are sorted from the highest level down. A level above the top zone gives zero, and
        /// so does an envelope with no zones (UnitsNet refuses NaN). Otherwise the walk starts at the lowest zone and moves
        /// up while the level is above that zone's level. Example: zones at 10, 5 and 0 m with a
        /// query at 3 m stop on the 5 m zone, so the zone whose level is the nearest one at or
        /// above the query applies.
        /// </summary>
        public Pressure GetSigmaSls(Length atLevel, EnumSide onSide)
        {
            if (!SigmaSlsZones.Any())
            {
                return Pressure.FromMegapascals(0);
            }

            List<ISigmaSlsZone> zones = SigmaSlsZones.OrderByDescending(n => n.Level).ToList();

            if (atLevel > zones[0].Level)
            {
                return Pressure.Zero;
            }
            int index = zones.Count - 1;
            while (atLevel > zones[index].Level && index > 0)
            {
                index--;
            }
            return onSide == EnumSide.Left ? zones[index].SigmaSlsLeft : zones[index].SigmaSlsRight;
        }

        /// <summary>
        /// Uses the same level lookup as GetSigmaSls, applied to the crack width limits.
        /// </summary>
        public Length GetWkMax(Length atLevel, EnumSide onSide)
        {
            if (!SigmaSlsZones.Any())
            {
                return Length.FromMeters(0);
            }

            List<ISigmaSlsZone> zones = SigmaSlsZones.OrderByDescending(n => n.Level).ToList();

            if (atLevel > zones[0].Level)
            {
                return Length.Zero;
            }
            int index = zones.Count - 1;
            while (atLevel > zones[index].Level && index > 0)
            {
                index--;
            }
            return onSide == EnumSide.Left ? zones[index].WkMaxLeft : zones[index].WkMaxRight;
        }

        public override string ToString() => Name;
    }
}
