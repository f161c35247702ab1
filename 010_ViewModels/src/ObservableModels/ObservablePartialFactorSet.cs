namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.CalcParameters;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;

    /// <summary>
    /// Wraps the partial factors (GammaS, GammaC, AlphaE). Each setter writes to the model and
    /// re-runs validation.
    /// </summary>
    public class ObservablePartialFactorSet : ObservableModel<IPartialFactorSet, IValidatablePartialFactorSet>, IObservablePartialFactorSet
    {
        public IObservableProperty<double> GammaS { get; }
        public IObservableProperty<double> AlphaE { get; }
        public IObservableProperty<double> GammaC { get; }

        /// <summary>
        /// Plain dimensionless doubles; range checks are left to the validatable model.
        /// </summary>
        public ObservablePartialFactorSet(IPartialFactorSet model, Action onChanged, IValidatablePartialFactorSet validatableModel) : base(model, onChanged, validatableModel)
        {
            GammaS = new ObservableProperty<double>(

                getFunction: () => Model.GammaS,

                setAction: value => Model.GammaS = value,

                onValueChanged: () => Validate(),

                getOwnValidationResult: () => _validatableModel.GammaS);

            GammaC = new ObservableProperty<double>(
                
                getFunction: () => Model.GammaC,

                setAction: value => Model.GammaC = value,

                onValueChanged: () => Validate(),

                getOwnValidationResult: () => _validatableModel.GammaC);
            
            AlphaE = new ObservableProperty<double>(
                
                getFunction: () => Model.AlphaE,

                setAction: value => Model.AlphaE = value,

                onValueChanged: () => Validate(),

                getOwnValidationResult: () => _validatableModel.AlphaE);
        }
    }
}
