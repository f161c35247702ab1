/*
 * Exposes three steel material inputs as observable properties: Fyk and Es as Pressure values, and
 * EpsilonUdEpsilonUk as a plain double. Each one reads and writes the wrapped ISteel model
 * directly, calls Validate(true) after a change, and takes its error state from the
 * IValidatableSteelDesign member of the same name.
 */
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using ViewModels.ObservableModels;
using SydeNo.Validation;

namespace ViewModels.ObservableModels
{
    public class ObservableSteelDesign : ObservableModel<ISteel,IValidatableSteelDesign>,IObservableSteelDesign
    {
        public IObservableProperty<Pressure> Fyk { get; }
        public IObservableProperty<Pressure> Es { get; }
        public IObservableProperty<double> EpsilonUdEpsilonUk { get; }

        public ObservableSteelDesign(ISteel model, Action onChanged, IValidatableSteelDesign validatableSteelDesign) : base(model, onChanged, validatableSteelDesign)
        {
            // Fyk is a UnitsNet Pressure, so values in any pressure unit are accepted and stored
            // without conversion.
            Fyk = new ObservableProperty<Pressure>(

                getter: () => Model.Fyk,
                setter: (pressure) => Model.Fyk = pressure,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Fyk
                );

            // Es is bound in the same way as Fyk; the two are not checked against each other here.
            Es = new ObservableProperty<Pressure>(

                getter: () => Model.Es,
                setter: (pressure) => Model.Es = pressure,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Es
                );

            // This is a unitless double, unlike the two Pressure properties, so NaN or negative
            // values are passed to the model as given and only validation flags them.
            EpsilonUdEpsilonUk = new ObservableProperty<double>(

                getter: () => Model.EpsilonUdEpsilonUk,
                setter: (d) => Model.EpsilonUdEpsilonUk = d,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.EpsilonUdEpsilonUk
                );
        }
    }
}
