using UnitsNet;
using System;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Both depths start as NaN, so the absence of a value can be detected.
    /// </summary>
    [Serializable]
    public class SteelPositions : ISteelPositions
    {
        public SteelPositions()
        {
            Dbottom = Length.FromMeters(0);
            Dtop = Length.FromMeters(0);
        }

        public Length Dbottom { get; set; }
        public Length Dtop { get; set; }
    }
}
