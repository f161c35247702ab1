using UnitsNet;
using System;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Both depths start at zero until set (UnitsNet refuses NaN).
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
