/*
 * Exposes the project's WkMaxCoefficient as a single observable double that reads and writes the
 * model directly and calls the inherited Validate after a change. ObservableSigmaSlsZone reads
 * this coefficient from IProjectInfos, but only when one of a zone's WkMax values changes.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Options;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;

    public class ObservableProjectInfos : ObservableModel<IProjectInfos,IValidatableProjectInfos>, IObservableProjectInfos
    {
        public IObservableProperty<double> WkMaxCoefficient { get; }

        public ObservableProjectInfos(IProjectInfos model, Action onChanged, IValidatableProjectInfos validatableModel) : base(model, onChanged, validatableModel)
        {
            WkMaxCoefficient = new ObservableProperty<double>(
                getter: () => Model.WkMaxCoefficient,
                setter: value => Model.WkMaxCoefficient = value,
                onChanged: () => Validate(),
                validation: () => _validatableModel.WkMaxCoefficient);
        }
    }
}
