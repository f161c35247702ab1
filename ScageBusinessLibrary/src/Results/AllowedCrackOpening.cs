using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Allowed crack openings for positive and negative bending.
    /// </summary>
    public class AllowedCrackOpening : IAllowedCrackOpening
    {
        /// <inheritdoc />
        public Length Negative { get; set; }

        /// <inheritdoc />
        public Length Positive { get; set; }
    }
}
