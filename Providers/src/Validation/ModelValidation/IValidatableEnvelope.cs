using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableEnvelope : IValidatableModel<IEnvelope>
    {
        /// <summary>
        /// One item per SLS stress zone of the envelope.
        /// </summary>
        List<IValidatableSigmaSlsZone> SigmaSlsZones { get; }
    }
}
