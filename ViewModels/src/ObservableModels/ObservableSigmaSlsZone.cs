/*
 * Wraps one SLS stress zone as observable properties for its level, its left and right crack-width
 * limits and its left and right stresses. A stress can be edited directly or derived: changing a
 * WkMax value recomputes the matching stress from the project's WkMaxCoefficient and writes it
 * through the stress property. Changing Level broadcasts a ReorderCollectionMessage and then
 * validates; stress changes only validate.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Phasage;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;
    using ScageBusinessLibrary.Options;
    using CommonServiceLocator;
    using GalaSoft.MvvmLight.Messaging;
    using ViewModels.Messages;

    public class ObservableSigmaSlsZone : ObservableModel<ISigmaSlsZone,IValidatableSigmaSlsZone>, IObservableSigmaSlsZone
    {
        /// <summary>
        /// Used only to read WkMaxCoefficient at the moment a WkMax value changes, so it must be
        /// non-null before the first such change.
        /// </summary>
        private readonly IProjectInfos _projectInfos;

        public IObservableProperty<Length> Level { get; }
        public IObservableProperty<Length> WkMaxLeft { get; }
        public IObservableProperty<Length> WkMaxRight { get; }
        public IObservableProperty<Pressure> SigmaSlsLeft { get; }
        public IObservableProperty<Pressure> SigmaSlsRight { get; }

        public ObservableSigmaSlsZone(ISigmaSlsZone model, Action onChanged, IValidatableSigmaSlsZone validatableModel, IProjectInfos projectInfos) : base(model, onChanged, validatableModel)
        {
            _projectInfos = projectInfos;

            // The stress properties are created before the WkMax properties whose callbacks write
            // to them.
            SigmaSlsLeft = new ObservableProperty<Pressure>(

                getter: () => Model.SigmaSlsLeft,

                setter: pressure => Model.SigmaSlsLeft = pressure,

                onChanged: () => Validate(),

                validation: () => _validatableModel.SigmaSlsLeft);

            SigmaSlsRight = new ObservableProperty<Pressure>(

                getter: () => Model.SigmaSlsRight,

                setter: pressure => Model.SigmaSlsRight = pressure,

                onChanged: () => Validate(),

                validation: () => _validatableModel.SigmaSlsRight);

            WkMaxLeft = new ObservableProperty<Length>(

                getter: () => Model.WkMaxLeft,

                setter: length => Model.WkMaxLeft = length,

                onChanged: () => 
                {
                    // Stress in MPa = WkMax in millimetres × coefficient; for example, 0.3 mm with
                    // a coefficient of 1000 gives 300 MPa. The result is assigned through
                    // SigmaSlsLeft.Value rather than the model field, and this callback calls no
                    // Validate of its own.
                    SigmaSlsLeft.Value = Pressure.FromMegapascals(Model.WkMaxLeft.Millimeters * _projectInfos.WkMaxCoefficient);
                },

                validation: () => _validatableModel.WkMaxLeft);

            WkMaxRight = new ObservableProperty<Length>(

                getter: () => Model.WkMaxRight,

                setter: length => Model.WkMaxRight = length,

                onChanged: () => 
                {
                    // Right-side counterpart of the left recomputation. Changing only the
                    // coefficient does not refresh either stress.
                    SigmaSlsRight.Value = Pressure.FromMegapascals(Model.WkMaxRight.Millimeters * _projectInfos.WkMaxCoefficient);
                },

                validation: () => _validatableModel.WkMaxRight);

            Level = new ObservableProperty<Length>(
                
                getter: () => Model.Level,

                setter: length => Model.Level = length,

                onChanged: () => 
                { 
                    // As with the design-parameter diameters, the reorder message is sent before
                    // Validate and needs an IMessenger from the service locator.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new ReorderCollectionMessage());
                    Validate();
                },
                
                validation: () => _validatableModel.Level);
        }
    }
}
