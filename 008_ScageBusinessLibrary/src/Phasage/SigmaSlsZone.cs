using UnitsNet;

namespace ScageBusinessLibrary.Phasage
{
    /// <summary>
    /// One level band of SLS stress and crack width limits for each side of the wall.
    /// </summary>
    public class SigmaSlsZone : ISigmaSlsZone
    {
        /// <summary>
        /// Every value starts as NaN so that an unfilled zone shows up as NaN in the results
        /// instead of a zero limit.
        /// </summary>
        public SigmaSlsZone()
        {
            Level = Length.FromMeters(double.NaN);
            WkMaxLeft = Length.FromMeters(double.NaN);
            WkMaxRight = Length.FromMeters(double.NaN);
            SigmaSlsLeft = Pressure.FromMegapascals(double.NaN);
            SigmaSlsRight = Pressure.FromMegapascals(double.NaN);
        }

        public Length Level { get; set; }

        public Pressure SigmaSlsLeft { get; set; }

        public Pressure SigmaSlsRight { get; set; }

        public Length WkMaxLeft { get; set; }

        public Length WkMaxRight { get; set; }
    }
}
