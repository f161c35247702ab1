/*
 * Exposes the width and thickness of a rectangular section model as two observable lengths. Each
 * getter and setter reads or writes the model member directly on every access, so values entered
 * here go straight into the model. Every change calls the inherited Validate, and each property's
 * validation is the member of the same name on the validatable model.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.CalcParameters;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;

    public class ObservableRectangularSectionGeometry : ObservableModel<IRectangularSectionGeometry,IValidatableRectangularSectionGeometry>, IObservableRectangularSectionGeometry
    {
        public IObservableProperty<Length> Width { get; }
        public IObservableProperty<Length> Thickness { get; }

        public ObservableRectangularSectionGeometry(IRectangularSectionGeometry model, Action onChanged, IValidatableRectangularSectionGeometry validatableModel) : base(model, onChanged, validatableModel)
        {
            Width = new ObservableProperty<Length>(

                getter: () => Model.Width,

                setter: length => Model.Width = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.Width);

            Thickness = new ObservableProperty<Length>(

                getter: () => Model.Thickness,

                setter: length => Model.Thickness = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.Thickness);
        }
    }
}
