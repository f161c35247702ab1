using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Represent an equivalent diameter set
    /// </summary>
    public class EquivalentDiametersSet : IEquivalentDiametersSet
    {
        /// <summary>
        /// The equivalent diameter Left
        /// </summary>
        public Length Left { get; set; }

        /// <summary>
        /// The equivalent diameter Right
        /// </summary>
        public Length Right { get; set; }
    }
}
