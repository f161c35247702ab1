/*
 * Wraps a cage's property set so the values an editor works with appear as observable properties.
 * Each editable property is built from a getter and a setter on the model, Validate(true) as its
 * validation callback, and the matching member of the validatable model as its error source.
 * Thickness and Width also make the parent cage recompute its bar positions after storing the new
 * value. The group count is not a stored value: it is read from, and resized on, the parent cage's
 * bar group list. Offset, DTop and DBottom are built from a getter alone.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public class ObservableCageProperties : ObservableModel<ICageProperties,
        IValidatableCageProperties>, IObservableCageProperties
{
    public IObservableProperty<Length> Thickness { get; }
    public IObservableProperty<Length> Width { get; }
    public IObservableProperty<int> GroupsCount { get; }
    public IObservableProperty<Length> MinimalZoneDistance { get; }
    public IObservableProperty<Length> MaxElementLength { get; }
    public IObservableProperty<Length> MaxLongitudinalBarLength { get; }
    public IObservableProperty<Length> Offset { get; }
    public IObservableProperty<Length> DTop { get; }
    public IObservableProperty<Length> DBottom { get; }
    public IObservableProperty<int> NumberOfBarEndsToBeChecked { get; }

    public ObservableCageProperties(ICageProperties model, Action onChanged,
        IValidatableCageProperties validatableModel) : base(model, onChanged, validatableModel)
    {
        // The model's member has a longer name, MinimalDistanceBetweenTransversalZoneLevels, while
        // the validatable model uses MinimalZoneDistance.
        MinimalZoneDistance = new ObservableProperty<Length>(
            () => Model.MinimalDistanceBetweenTransversalZoneLevels,
            (length) => Model.MinimalDistanceBetweenTransversalZoneLevels = length,
            () => Validate(true),
            () => _validatableModel.MinimalZoneDistance);
        Thickness = new ObservableProperty<Length>(
            () => Model.Thickness,
            (length) =>
            {
                Model.Thickness = length;
                // Runs after the write, so the parent cage recomputes its bar positions with the
                // new thickness already in place; reversing the two lines would recompute with the
                // old one.
                Model.ParentCage.ComputeBarPositions();
            },
            () => Validate(true),
            () => _validatableModel.Thickness);

        Width = new ObservableProperty<Length>(
            () => Model.Width,
            (length) =>
            {
                Model.Width = length;
                // Same order as for Thickness: store the new width first, then recompute the bar
                // positions.
                Model.ParentCage.ComputeBarPositions();
            },
            () => Validate(true),
            () => _validatableModel.Width);
        // Reading gives the number of entries in the parent cage's bar group list; writing passes
        // the new count to the cage along with a factory that builds each BarGroupPosition it
        // creates, tied to that same cage.
        GroupsCount = new ObservableProperty<int>(
            () => Model.ParentCage.BarGroupPositionItems.Count,
            (length) => Model.ParentCage.SetBarItemsCount(length, () => new BarGroupPosition(Model.ParentCage)),
            () => Validate(true),
            () => _validatableModel.GroupsCount);
        MaxElementLength = new ObservableProperty<Length>(
            () => Model.MaxElementLength,
            (length) => Model.MaxElementLength = length,
            () => Validate(true),
            () => _validatableModel.MaxElementLength);
        MaxLongitudinalBarLength = new ObservableProperty<Length>(
            () => Model.MaxLongitudinalBarLength,
            (length) => Model.MaxLongitudinalBarLength = length,
            () => Validate(true),
            () => _validatableModel.MaxLongitudinalBarLength);
        NumberOfBarEndsToBeChecked = new ObservableProperty<int>(
            () => Model.NumberOfBarEndsToBeChecked,
            (x) => Model.NumberOfBarEndsToBeChecked = x,
            () => Validate(true),
            () => _validatableModel.NumberOfBarEndsToBeChecked);

        // Only a getter is given for Offset, DTop and DBottom, so no setter, validation callback
        // or validatable member is wired up here.
        Offset = new ObservableProperty<Length>(
            () => Model.Offset);
        DTop = new ObservableProperty<Length>(
            () => Model.Dtop);
        DBottom = new ObservableProperty<Length>(
            () => Model.DBottom);
    }
}
