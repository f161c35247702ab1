/*
 * Validates a phasage: the cover distances on both faces, the offset, and a validatable wrapper
 * for each envelope. One constructor flag governs both the cover checks and the sigma-zone checks
 * inside the envelopes, since it is passed on to every ValidatableEnvelope. The calculation
 * parameters are kept so the section type and thickness are read when the delegates run, not at
 * construction.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatablePhasage : ValidatableModel<IPhasage>, IValidatablePhasage
    {
        private readonly ICalculationParameters _calcParameters;
        public IValidatableProperty<Length> Offset { get; }
        public IValidatableProperty<Length> MaxCalculationStep { get; }
        public IValidatableProperty<Length> Dbottom { get; }
        public IValidatableProperty<Length> Dtop { get; }
        public List<IValidatableEnvelope> Envelopes { get; private set; }

        public ValidatablePhasage(IPhasage model, ICalculationParameters calcParameters, bool validateDTopandDBottom = true) : base(model)
        {
            _calcParameters = calcParameters;
            // The condition given with the getter is true only when the flag is set and the
            // section is rectangular; for any other section type it is false whatever the flag.
            Dtop = new ValidatableProperty<Length>(() => Model.PhasageParameters.Dtop, () => validateDTopandDBottom && _calcParameters.SectionType == WallSectionType.Rectangular);
            Dtop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "d" + LocalizationProvider.Get("Right")), () => true));
            Dtop.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            // The bound is half the rectangular thickness, read at evaluation time; for a
            // thickness of 0.30 m the cover must stay below 0.15 m. Dbottom gets the same bound
            // below.
            Dtop.Validations.Add(new LengthIsBelowValueRule(() => _calcParameters.RectangularSectionGeometry.Thickness / 2, false, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), "d" + LocalizationProvider.Get("Right"), LocalizationProvider.Get("Thickness") + " / 2")));

            Dbottom = new ValidatableProperty<Length>(() => Model.PhasageParameters.Dbottom, () => validateDTopandDBottom && _calcParameters.SectionType == WallSectionType.Rectangular);
            Dbottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "d" + LocalizationProvider.Get("Left")), () => true));
            Dbottom.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            Dbottom.Validations.Add(new LengthIsBelowValueRule(() => _calcParameters.RectangularSectionGeometry.Thickness / 2, false, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), "d" + LocalizationProvider.Get("Left"), LocalizationProvider.Get("Thickness") + " / 2")));

            Offset = new ValidatableProperty<Length>(() => Model.PhasageParameters.Offset);
            // Offset is built with no condition and no upper bound, only the non-negative and
            // required rules.
            Offset.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            Offset.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "aL"), () => true));

            Envelopes = new List<IValidatableEnvelope>();
            foreach (var envelope in Model.Envelopes)
            {
                Envelopes.Add(new ValidatableEnvelope(envelope, validateDTopandDBottom));
            }
        }
    }
}
