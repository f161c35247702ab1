using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Resistant moments for positive and negative bending.
    /// </summary>
    public class ResistantBending : IResistantBending
    {
        /// <inheritdoc />
        public Torque Negative { get; set; }

        /// <inheritdoc />
        public Torque Positive { get; set; }
    }
}
