using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Allowed stresses for positive and negative bending.
    /// </summary>
    public class Stresses : IStresses
    {
        /// <inheritdoc />
        public Pressure Negative { get; set; }

        /// <inheritdoc />
        public Pressure Positive { get; set; }
    }
}
