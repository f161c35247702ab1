/*
 * Wraps a partial-factor model as three observable double properties, GammaS, GammaC and AlphaE.
 * Each property reads and writes the matching member of Model through lambdas that run on every
 * access, so the wrapper keeps no copy of the values. Each change calls the inherited Validate,
 * and each property takes its validation from the member of the same name on the validatable
 * model.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.CalcParameters;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;

    public class ObservablePartialFactorSet : ObservableModel<IPartialFactorSet, IValidatablePartialFactorSet>, IObservablePartialFactorSet
    {
        public IObservableProperty<double> GammaS { get; }
        public IObservableProperty<double> AlphaE { get; }
        public IObservableProperty<double> GammaC { get; }

        public ObservablePartialFactorSet(IPartialFactorSet model, Action onChanged, IValidatablePartialFactorSet validatableModel) : base(model, onChanged, validatableModel)
        {
            // The three properties do not refer to each other, so the order in which they are
            // built does not matter.
            GammaS = new ObservableProperty<double>(

                getter: () => Model.GammaS,

                setter: value => Model.GammaS = value,

                onChanged: () => Validate(),

                validation: () => _validatableModel.GammaS);

            GammaC = new ObservableProperty<double>(
                
                getter: () => Model.GammaC,

                setter: value => Model.GammaC = value,

                onChanged: () => Validate(),

                validation: () => _validatableModel.GammaC);
            
            AlphaE = new ObservableProperty<double>(
                
                getter: () => Model.AlphaE,

                setter: value => Model.AlphaE = value,

                onChanged: () => Validate(),

                validation: () => _validatableModel.AlphaE);
        }
    }
}
