/*
 * Exposes a circular design parameters model as three observable properties for a view to bind to.
 * Each property's getter and setter lambdas read and write the model on every access. Each change
 * calls Validate(true), and each property takes its validation state from the matching member of
 * the validatable model.
 */
using System;
using ScageBusinessLibrary.Wall;
using SydeNo.ObservableObjects;
using Providers.Validation.ModelValidation;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels
{
    public class ObservableCircularDesignParameters : ObservableModel<ICircularDesignParameters, IValidatableCircularDesignParameters>, IObservableCircularDesignParameters
    {
        public ObservableCircularDesignParameters(ICircularDesignParameters model, Action onChanged, IValidatableCircularDesignParameters validatableModel)
            : base (model, onChanged, validatableModel) 
        {
            Name = new ObservableProperty<string>(
                getter: () => Model.Name,
                setter: name => Model.Name = name,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Name
                );

            // The view-side name SigmaLimSls is backed by the model's SlsSigma, so the two names
            // must stay paired if either is renamed.
            SigmaLimSls = new ObservableProperty<Pressure>(
                getter: () => Model.SlsSigma,
                setter: slsSigma => Model.SlsSigma = slsSigma,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.SigmaLimSls
                );

            MinimalDistanceWithWall = new ObservableProperty<Length>(
                getter: () => Model.MinimalDistanceWithWall,
                setter: dist => Model.MinimalDistanceWithWall = dist,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MinimalDistanceWithWall
                );
        }

        public IObservableProperty<string> Name { get; }

        public IObservableProperty<Pressure> SigmaLimSls { get; }

        public IObservableProperty<Length> MinimalDistanceWithWall { get; }
    }
}
