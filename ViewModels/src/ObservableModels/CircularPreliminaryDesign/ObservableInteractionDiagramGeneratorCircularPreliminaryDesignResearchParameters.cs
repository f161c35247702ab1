/*
 * Exposes five research parameters for generating circular preliminary design interaction diagrams
 * as observable properties: steel position from the edge, allowed SLS steel stress, the maximum
 * and minimum ratios, and a number of ratio values. Each one writes straight to the wrapped model,
 * then calls Validate(true) on the base model, and reads its error state from the validatable
 * model member of the same name.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign
{
    public class ObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters : ObservableModel<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters, IValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>,IObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
    {
        public IObservableProperty<Length> SteelPositionFromEdge { get; }
        public IObservableProperty<Pressure> SteelSlsAllowedStress { get; }
        public IObservableProperty<double> MaxRatio { get; }        
        public IObservableProperty<double> MinRatio { get; }        
        public IObservableProperty<int> RatioSteelNumberOfValues { get; }

        public ObservableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters model, Action onChanged, IValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters validatableModel) : base(model, onChanged, validatableModel)
        {
            // The position is a Length and is passed to the model unchanged.
            SteelPositionFromEdge = new ObservableProperty<Length>(

                getter: () => Model.SteelPositionFromEdge,
                setter: (length) => Model.SteelPositionFromEdge = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.SteelPositionFromEdge
                );

            // The allowed stress is a Pressure in UnitsNet, so any pressure unit the caller
            // supplies is stored as given.
            SteelSlsAllowedStress = new ObservableProperty<Pressure>(

                getter: () => Model.SteelSlsAllowedStress,
                setter: (pressure) => Model.SteelSlsAllowedStress = pressure,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.SteelSlsAllowedStress
                );

            // MaxRatio and MinRatio are set independently, so nothing here stops MinRatio from
            // exceeding MaxRatio. Because each change revalidates the whole model, a rule that
            // relates the two can update the errors shown on both.
            MaxRatio = new ObservableProperty<double>(

                getter: () => Model.MaxRatio,
                setter: (val) => Model.MaxRatio = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MaxRatio
                );

            // Bound to Model.MinRatio in the same way as MaxRatio.
            MinRatio = new ObservableProperty<double>(

                getter: () => Model.MinRatio,
                setter: (val) => Model.MinRatio = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MinRatio
                );

            // An int count written directly to the model; zero or negative counts are stored as
            // given and are left to validation.
            RatioSteelNumberOfValues = new ObservableProperty<int>(

                getter: () => Model.RatioSteelNumberOfValues,
                setter: (val) => Model.RatioSteelNumberOfValues = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.RatioSteelNumberOfValues
                );
        }
    }
}
