/*
 * Wraps an envelope model for validation by building one validatable wrapper per sigma SLS zone,
 * in the model's order, each given the same zone-validation flag.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Phasage;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableEnvelope : ValidatableModel<IEnvelope>, IValidatableEnvelope
    {
        public List<IValidatableSigmaSlsZone> SigmaSlsZones { get; private set; }
        public ValidatableEnvelope(IEnvelope model, bool validateSigmaZones = true) : base(model)
        {
            SigmaSlsZones = new List<IValidatableSigmaSlsZone>();
            // The list is filled only here, so zones added to the model after construction get no
            // wrapper.
            foreach (var sigmaSlsZone in Model.SigmaSlsZones)
            {
                SigmaSlsZones.Add(new ValidatableSigmaSlsZone(sigmaSlsZone, validateSigmaZones));
            }
        }
    }
}
