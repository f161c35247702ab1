/*
 * Wraps one circular cage element for validation. Its top and bottom levels each get a mandatory
 * rule and an ordering rule against the other. Each longitudinal bar and transversal zone of the
 * element gets its own validatable wrapper. The wall-distance delegate and the calculation
 * parameters from the parent cage pass through to the bar wrappers. Extra checks require at least
 * one transversal zone and one longitudinal bar.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularCageElement : ValidatableModel<ICircularCageElement>, IValidatableCircularCageElement
    {
        private readonly IProjectInfos _projectInfos;
        public IValidatableProperty<Length> Ztop { get; }

        public IValidatableProperty<Length> Zbottom { get; }

        public List<IValidatableCircularLongitudinalBar> LongitudinalBars { get; private set; }

        public List<IValidatableCircularTransversalZone> TransversalBars { get; private set; }


        public ValidatableCircularCageElement(ICircularCageElement model, IProjectInfos infos, IScageProject project, ICalculationParameters calcParam, System.Func<Length> getMinimalDistanceWithWall)
            : base(model)
        {
            _projectInfos = infos;
            Ztop = new ValidatableProperty<Length>(() => { return Model.Ztop; });
            // The rule gets Zbottom through a lambda because Zbottom is only assigned further
            // down. Reading it directly here would pass null, while the lambda reads the property
            // when the rule runs.
            Ztop.Validations.Add(
                new IsAboveRule(
                    () => Zbottom,
                    false,
                    () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"),
                    "z" + LocalizationProvider.Get("Top"),
                    "z" + LocalizationProvider.Get("Bottom"))));
            Ztop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Top")), () => true));

            Zbottom = new ValidatableProperty<Length>(() => { return Model.Zbottom; });
            // Paired with the ordering rule on Ztop so that each level is checked against the
            // other; this lambda reads Ztop, which is already set by now.
            Zbottom.Validations.Add(
                new IsBelowRule(
                    () => Ztop,
                    false,
                    () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                    "z" + LocalizationProvider.Get("Bottom"),
                    "z" + LocalizationProvider.Get("Top"))));
            Zbottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Bottom")), () => true));

            LongitudinalBars = new List<IValidatableCircularLongitudinalBar>();
            foreach (var item in Model.GetLongitudinalBarItems())
            {
                // The bar and zone wrappers are built once here from the items present at
                // construction. The count checks in AdditionalValidation read the model's lists
                // again each time they run.
                LongitudinalBars.Add(new ValidatableCircularLongitudinalBar(item, _projectInfos, calcParam, getMinimalDistanceWithWall, () => { return true; }));
            }

            TransversalBars = new List<IValidatableCircularTransversalZone>();
            foreach (var item in Model.GetTransversalZoneItems())
            {
                TransversalBars.Add(new ValidatableCircularTransversalZone(item, () => { return true; }));
            }
        }

        protected override List<string> AdditionalValidation()
        {
            var _additionalValidationResult = base.AdditionalValidation();
            // Messages are appended to the base result rather than replacing it. An element with
            // no zones and no bars gets both messages.
            if (Model.GetTransversalZoneItems().Count < 1)
            {
                _additionalValidationResult.Add(LocalizationProvider.Get("OneTransversalZoneErrorMessage"));
            }
            if (Model.GetLongitudinalBarItems().Count < 1)
            {
                _additionalValidationResult.Add(LocalizationProvider.Get("OneLongitudinalBarErrorMessage"));
            }
            return _additionalValidationResult;
        }
    }
}
