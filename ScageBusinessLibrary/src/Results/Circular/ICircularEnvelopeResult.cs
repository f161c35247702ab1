/*
 * Envelope for a circular cage, built as a diagram of section validity domains that is also
 * exposed as a settable list.
 */
using System.Collections.Generic;
using DalveNo.DiagramManager;
using Unity;

namespace ScageBusinessLibrary.Results.Circular
{
    public interface ICircularEnvelopeResult : IDiagram<ICircularSectionValidityDomain>
    {
        #region Properties

        List<ICircularSectionValidityDomain> SectionValidityDomains { get; set; }

        #endregion
    }
}
