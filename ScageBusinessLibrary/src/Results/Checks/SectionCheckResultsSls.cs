/*
 * Holds a section's SLS check results as a positive-bending part, a negative-bending part and
 * crack results, and can deep-copy all three.
 */
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;

namespace ScageBusinessLibrary.Results.Checks;

public class SectionCheckResultsSls : ISectionCheckResultsSls
{
    /// <inheritdoc />
    public ISectionCheckResultsSlsFlexural PositiveFlexural { get; set; }

    /// <inheritdoc />
    public ISectionCheckResultsSlsFlexural NegativeFlexural { get; set; }

    /// <inheritdoc />
    public ISectionCheckResultsSlsCrackResults CrackResults { get; set; }

    #region Override

    /// <inheritdoc />
    public ISectionCheckResultsSls Copy()
    {
        // Each part is copied through its own Copy, so all three must be non-null beforehand; the
        // new object shares no part objects with the source.
        return new SectionCheckResultsSls
        {
            PositiveFlexural = PositiveFlexural.Copy(),
            NegativeFlexural = NegativeFlexural.Copy(),
            CrackResults = CrackResults.Copy()
        };
    }

    #endregion
}
