/*
 * Exposes three Length settings of a circular cage as observable properties: the longest allowed
 * longitudinal bar, the minimum gap between transversal zone levels, and the minimum distance to
 * the wall. Every property passes reads and writes straight to the wrapped model, calls
 * Validate(true) after a change, and takes its error state from the member of the same name on the
 * validatable model.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage
{
    public class ObservableCircularCageProperties : ObservableModel<ICircularCageProperties,IValidatableCircularCageProperties>, IObservableCircularCageProperties
    {
        public IObservableProperty<Length> MaxLongitudinalBarLength { get; }
        public IObservableProperty<Length> MinimalDistanceBetweenTransversalZoneLevels { get; }
        public IObservableProperty<Length> MinimalDistanceWithWall { get; }

        public ObservableCircularCageProperties(ICircularCageProperties model, Action onChanged, IValidatableCircularCageProperties validatableModel) : base(model, onChanged, validatableModel)
        {
            // Writes go straight to Model.MaxLongitudinalBarLength and are not range checked here;
            // a zero or negative length is stored as given and only reported through validation.
            MaxLongitudinalBarLength = new ObservableProperty<Length>(

                getter: () => Model.MaxLongitudinalBarLength,
                setter: (length) => Model.MaxLongitudinalBarLength = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MaxLongitudinalBarLength
                );

            // Follows the same getter, setter and validation pattern; because every property calls
            // Validate(true), editing this one can also change the validation results shown for
            // the other two.
            MinimalDistanceBetweenTransversalZoneLevels = new ObservableProperty<Length>(

                getter: () => Model.MinimalDistanceBetweenTransversalZoneLevels,
                setter: (length) => Model.MinimalDistanceBetweenTransversalZoneLevels = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MinimalDistanceBetweenTransversalZoneLevels
                );

            // Follows the same pattern, bound to Model.MinimalDistanceWithWall and to the
            // validator member of the same name.
            MinimalDistanceWithWall = new ObservableProperty<Length>(

                getter: () => Model.MinimalDistanceWithWall,
                setter: (length) => Model.MinimalDistanceWithWall = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MinimalDistanceWithWall
                );
        }
    }
}
