/*
 * One zone identified by a level, holding a left and a right SLS stress and a left and a right wk
 * max length, all settable.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Phasage
{
    public class SigmaSlsZone : ISigmaSlsZone
    {
        /// <summary>
        /// Every value starts at zero until filled (UnitsNet refuses NaN).
        /// </summary>
        public SigmaSlsZone()
        {
            Level = Length.FromMeters(0);
            WkMaxLeft = Length.FromMeters(0);
            WkMaxRight = Length.FromMeters(0);
            SigmaSlsLeft = Pressure.FromMegapascals(0);
            SigmaSlsRight = Pressure.FromMegapascals(0);
        }

        /// <summary>
        /// Envelope lookups sort and compare zones by this level, so it must be set for each zone.
        /// </summary>
        public Length Level { get; set; }

        public Pressure SigmaSlsLeft { get; set; }

        public Pressure SigmaSlsRight { get; set; }

        public Length WkMaxLeft { get; set; }

        public Length WkMaxRight { get; set; }
    }
}
