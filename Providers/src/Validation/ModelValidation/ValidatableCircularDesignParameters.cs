/*
 * Builds the validation tree for circular design parameters. The SLS sigma limit and the minimal
 * distance to the wall get their own rules, while the longitudinal bar, the transversal zone and,
 * optionally, each load section are wrapped in child validators. The longitudinal bar receives a
 * getter for MinimalDistanceWithWall rather than a value, so its rules can read the current
 * distance from the model.
 */
using UnitsNet;
using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.Validation;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using SydeNo.Validation.Rules;
using ScageBusinessLibrary.Options;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableCircularDesignParameters : ValidatableModel<ICircularDesignParameters>, IValidatableCircularDesignParameters
    {
        readonly ICircularSectionGeometry _geometry;

        /// <summary>
        /// When checkLoads is false, Loads stays null rather than becoming an empty list, so
        /// callers must null-check it.
        /// </summary>
        public ValidatableCircularDesignParameters(ICircularDesignParameters model, IReinforcedConcreteCalculator calculator, ICircularSectionGeometry geometry, IProjectInfos infos, bool checkLoads = true) : base(model, null)
        {
            _geometry = geometry;

            // Name gets no validation rules; it only exposes the model value through the
            // validatable interface.
            Name = new ValidatableProperty<string>(() => Model.Name);
            SigmaLimSls = new ValidatableProperty<Pressure>(() => Model.SlsSigma);
            // The condition lambda returns true, so this mandatory rule is always active; the
            // message joins "σ " with the localized SLS label.
            SigmaLimSls.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "σ " + LocalizationProvider.Get("Sls")), () => true));

            MinimalDistanceWithWall = new ValidatableProperty<Length>(()=>Model.MinimalDistanceWithWall);
            // Together with the mandatory rule below, a missing distance fails, and so does zero,
            // since the value must be strictly positive.
            MinimalDistanceWithWall.Validations.Add(new LengthGreaterThanZeroValidationRule(()=>string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),LocalizationProvider.Get("MinimalDistanceWithWall"))));
            MinimalDistanceWithWall.Validations.Add(new LengthMandatoryRule(()=>string.Format(LocalizationProvider.Get("IsNeededErrorMessage"),LocalizationProvider.Get("MinimalDistanceWithWall")),()=>true));

            // The calculator contributes only its CalculationParameters here.
            LongitudinalBar = new ValidatableCircularLongitudinalBar(model.LongitudinalBar,infos,calculator.CalculationParameters,()=>Model.MinimalDistanceWithWall,()=>false);
            TransversalZone = new ValidatableCircularTransversalZone(model.TransversalZone,()=>false);
                
            if (checkLoads)
            {
                Loads = new List<IValidatableCircularLoadSection>();
                foreach (var load in Model.Loads)
                {
                    Loads.Add(new ValidatableCircularLoadSection(load));
                }
            }
        }

        public IValidatableProperty<string> Name { get; }
        public IValidatableProperty<Pressure> SigmaLimSls { get; }
        public IValidatableProperty<Length> MinimalDistanceWithWall { get; }
        public IValidatableCircularLongitudinalBar LongitudinalBar { get; private set; }
        public IValidatableCircularTransversalZone TransversalZone { get; private set; }
        public List<IValidatableCircularLoadSection> Loads { get; private set; }
    }
}
