/*
 * Exposes six research parameters for circular preliminary design as observable properties: steel
 * position from the edge, allowed SLS steel stress, the maximum and minimum longitudinal steel
 * ratios, the minimum transversal ratio, and a number of ratio values. Every property passes reads
 * and writes to the wrapped model, calls Validate(true) after a change, and takes its error state
 * from the validatable model member of the same name.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign
{
    public class ObversableCircularPreliminaryDesignResearchParameters : ObservableModel<ICircularPreliminaryDesignResearchParameters, IValidatableCircularPreliminaryDesignResearchParameters>,IObversableCircularPreliminaryDesignResearchParameters
    {
        public IObservableProperty<Length> SteelPositionFromEdge { get; }
        public IObservableProperty<Pressure> SteelSlsAllowedStress { get; }
        public IObservableProperty<double> LongitudinalRatioSteelMax { get; }        
        public IObservableProperty<double> LongitudinalRatioSteelMin { get; }        
        public IObservableProperty<double> TransversalRatioMin { get; }        
        public IObservableProperty<int> RatioSteelNumberOfValues { get; }

        public ObversableCircularPreliminaryDesignResearchParameters(ICircularPreliminaryDesignResearchParameters model, Action onChanged, IValidatableCircularPreliminaryDesignResearchParameters validatableModel) : base(model, onChanged, validatableModel)
        {
            // Stored as a Length on the model, with no conversion or range check here.
            SteelPositionFromEdge = new ObservableProperty<Length>(

                getter: () => Model.SteelPositionFromEdge,
                setter: (length) => Model.SteelPositionFromEdge = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.SteelPositionFromEdge
                );

            // Stored as a Pressure; any limits on it come only from the validatable model.
            SteelSlsAllowedStress = new ObservableProperty<Pressure>(

                getter: () => Model.SteelSlsAllowedStress,
                setter: (pressure) => Model.SteelSlsAllowedStress = pressure,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.SteelSlsAllowedStress
                );

            // The maximum and minimum longitudinal ratios are separate doubles that are not
            // compared here; whole-model validation after each edit is what reports an inverted
            // pair.
            LongitudinalRatioSteelMax = new ObservableProperty<double>(

                getter: () => Model.LongitudinalRatioSteelMax,
                setter: (val) => Model.LongitudinalRatioSteelMax = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.LongitudinalRatioSteelMax
                );

            // Bound to Model.LongitudinalRatioSteelMin in the same way as the maximum.
            LongitudinalRatioSteelMin = new ObservableProperty<double>(

                getter: () => Model.LongitudinalRatioSteelMin,
                setter: (val) => Model.LongitudinalRatioSteelMin = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.LongitudinalRatioSteelMin
                );

            // The transversal ratio has only a minimum among these properties and is bound the
            // same way as the others.
            TransversalRatioMin = new ObservableProperty<double>(

                getter: () => Model.TransversalRatioMin,
                setter: (val) => Model.TransversalRatioMin = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.TransversalRatioMin
                );

            // An int count that is stored unchanged; zero or negative values are reported only
            // through validation.
            RatioSteelNumberOfValues = new ObservableProperty<int>(

                getter: () => Model.RatioSteelNumberOfValues,
                setter: (val) => Model.RatioSteelNumberOfValues = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.RatioSteelNumberOfValues
                );
        }
    }
}
