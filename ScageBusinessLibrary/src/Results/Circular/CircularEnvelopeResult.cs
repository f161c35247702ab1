/*
 * Envelope of validity domains along a circular section, exposed both as a settable list and,
 * through GetValues, as a diagram for the diagram manager.
 */
using System.Collections.Generic;
using DalveNo.DiagramManager;
using ScageBusinessLibrary.Results.Design.Sls;

namespace ScageBusinessLibrary.Results.Circular;

public class CircularEnvelopeResult : ICircularEnvelopeResult, IDiagram<ICircularSectionValidityDomain>
{
    public CircularEnvelopeResult()
    {
        SectionValidityDomains = new List<ICircularSectionValidityDomain>();
    }

    #region Interface implementation

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<ICircularSectionValidityDomain> SectionValidityDomains { get; set; }

    /// <inheritdoc />
    public List<ICircularSectionValidityDomain> GetValues()
    {
        // Returns the stored list itself, not a copy, so changes made through either path are seen
        // by both.
        return SectionValidityDomains;
    }

    #endregion
}
