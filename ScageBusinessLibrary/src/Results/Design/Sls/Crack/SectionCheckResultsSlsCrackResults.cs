/*
 * Crack check results split into a positive side and a negative side, with copying.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack;

/// <summary>
/// CrackRequested is true only when both sides are set, so a result with either side null counts as
/// not requested.
/// </summary>
[Serializable]
public class SectionCheckResultsSlsCrackResults : Interfaces.ISectionCheckResultsSlsCrackResults
{
    #region Override

    /// <inheritdoc />
    public Interfaces.ISlsCrackSideResults Positive { get; set; }

    /// <inheritdoc />
    public Interfaces.ISlsCrackSideResults Negative { get; set; }

    /// <inheritdoc />
    public bool CrackRequested => Positive != null && Negative != null;

    #region Interface implementation

    /// <inheritdoc />
    public Interfaces.ISectionCheckResultsSlsCrackResults Copy()
    {
        // The null-conditional copies keep a missing side null, so the copy reports the same
        // CrackRequested value as the source.
        return new SectionCheckResultsSlsCrackResults
        {
            Positive = Positive?.Copy(),
            Negative = Negative?.Copy()
        };
    }

    #endregion

    #endregion
}
