/*
 * Wraps cage properties for validation, exposing each editable value as a validatable property.
 * Thickness, width, element and bar lengths and zone distance are UnitsNet Length quantities,
 * while the group count and the number of bar ends to check are plain integers.
 */
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableCageProperties : IValidatableModel<ICageProperties>
    {
        IValidatableProperty<Length> Thickness { get; }
        IValidatableProperty<Length> Width { get; }
        IValidatableProperty<Length> MaxElementLength { get; }
        IValidatableProperty<Length> MaxLongitudinalBarLength { get; }
        IValidatableProperty<int> GroupsCount { get; }
        IValidatableProperty<Length> MinimalZoneDistance { get; }
        IValidatableProperty<int> NumberOfBarEndsToBeChecked { get; }
    }
}
