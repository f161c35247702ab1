/*
 * Adapts a rectangular design-parameters model into observable properties for loads, steel
 * positions, SLS stresses, equivalent diameters and practical steel areas. Each getter and setter
 * reaches into a nested part of Model on every access: LoadSection, SteelPositionModule1,
 * CrackOpeningInputParameters or PracticalSteelSectionsSet. Those nested objects must therefore be
 * non-null whenever a property is read or written. Most changes simply call the inherited
 * Validate. The two bending moments split a signed value across separate negative and positive
 * model fields. The two equivalent diameters broadcast a ReorderCollectionMessage before they
 * validate.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Wall;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;
    using ScageBusinessLibrary.Results;
    using ViewModels.Messages;
    using CommonServiceLocator;
    using GalaSoft.MvvmLight.Messaging;

    public class ObservableRectangularDesignParameters : ObservableModel<IRectangularDesignParameters,IValidatableRectangularDesignParameters>, IObservableRectangularDesignParameters
    {
        public IObservableProperty<Length> Level { get; }
        public IObservableProperty<Force> NUls { get; }
        public IObservableProperty<Torque> MUls { get; }
        public IObservableProperty<Force> VUls { get; }
        public IObservableProperty<Force> NSls { get; }
        public IObservableProperty<Torque> MSls { get; }
        public IObservableProperty<Length> Dbottom { get; }
        public IObservableProperty<Length> Dtop { get; }
        public IObservableProperty<Pressure> SlsSigmaLeft { get; }
        public IObservableProperty<Pressure> SlsSigmaRight { get; }
        public IObservableProperty<Length> PhiEqTop { get; }
        public IObservableProperty<Length> PhiEqBottom { get; }
        public ILockableObservableProperty<double> GammaM { get; }
        public IObservableProperty<Area> AsRight { get; }
        public IObservableProperty<Area> AsLeft { get; }
        /// <summary>
        /// Model and the validatable model are expected to describe the same object, since every
        /// validation reads the member that matches its own property.
        /// </summary>
        public ObservableRectangularDesignParameters(IRectangularDesignParameters model, Action onChanged, IValidatableRectangularDesignParameters validatableModel)
            : base(model, onChanged, validatableModel)
        {
            // Level belongs to LoadSection, which is also the object that holds the Uls and Sls
            // load sets used below.
            Level = new ObservableProperty<Length>(

                getter: () => Model.LoadSection.Level,

                setter: length => Model.LoadSection.Level = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.Level);

            // The ULS axial and shear forces map one-to-one onto LoadSection.Uls; only the moment
            // needs sign handling.
            NUls = new ObservableProperty<Force>(

                getter: () => Model.LoadSection.Uls.N,

                setter: length => Model.LoadSection.Uls.N = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.NUls);

            VUls = new ObservableProperty<Force>(

                getter: () => Model.LoadSection.Uls.V,

                setter: length => Model.LoadSection.Uls.V = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.VUls);

            // The getter returns MNeg whenever it is non-zero and MPos otherwise. If both fields
            // were set elsewhere, the negative one wins; if both are zero, it returns MPos, which
            // is zero.
            MUls = new ObservableProperty<Torque>(

                getter: () => Model.LoadSection.Uls.MNeg.Value != 0 ? Model.LoadSection.Uls.MNeg : Model.LoadSection.Uls.MPos,

                setter: torque =>
                {
                    // At most one field of the pair is left non-zero. A negative value goes to
                    // MNeg and clears MPos; zero or a positive value goes to MPos and clears MNeg.
                    // Only the sign is tested, so the torque's unit does not matter. Example:
                    // setting -120 stores MNeg = -120 and MPos = 0, and the getter reads back
                    // -120. Setting 80 afterwards stores MPos = 80 and MNeg = 0, and the getter
                    // reads back 80.
                    if (torque.Value < 0)
                    {
                        Model.LoadSection.Uls.MNeg = torque;
                        Model.LoadSection.Uls.MPos = Torque.Zero;
                    }
                    else
                    {
                        Model.LoadSection.Uls.MPos = torque;
                        Model.LoadSection.Uls.MNeg = Torque.Zero;
                    }
                },

                onChanged: () => Validate(),

                validation: () => _validatableModel.MUls);

            NSls = new ObservableProperty<Force>(

                getter: () => Model.LoadSection.Sls.N,

                setter: length => Model.LoadSection.Sls.N = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.NSls);

            // The SLS moment uses the same split on LoadSection.Sls, so reading the property after
            // a write returns the value just written, including zero.
            MSls = new ObservableProperty<Torque>(

                getter: () => Model.LoadSection.Sls.MNeg.Value != 0 ? Model.LoadSection.Sls.MNeg : Model.LoadSection.Sls.MPos,

                setter: torque =>
                {
                    if (torque.Value < 0)
                    {
                        Model.LoadSection.Sls.MNeg = torque;
                        Model.LoadSection.Sls.MPos = Torque.Zero;
                    }
                    else
                    {
                        Model.LoadSection.Sls.MPos = torque;
                        Model.LoadSection.Sls.MNeg = Torque.Zero;
                    }
                },

                onChanged: () => Validate(),

                validation: () => _validatableModel.MSls);

            // These steel positions come from SteelPositionModule1, not from a phasing model's
            // PhasageParameters.
            Dbottom = new ObservableProperty<Length>(

                getter: () => Model.SteelPositionModule1.Dbottom,

                setter: length => Model.SteelPositionModule1.Dbottom = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.Dbottom);

            Dtop = new ObservableProperty<Length>(

                getter: () => Model.SteelPositionModule1.Dtop,

                setter: length => Model.SteelPositionModule1.Dtop = length,

                onChanged: () => Validate(),

                validation: () => _validatableModel.Dtop);

            // The SLS stresses here are stored exactly as entered; unlike ObservableSigmaSlsZone,
            // nothing derives them from a crack-width value.
            SlsSigmaLeft = new ObservableProperty<Pressure>(

                getter: () => Model.SlsSigmaLeft,

                setter: pressure => Model.SlsSigmaLeft = pressure,

                onChanged: () => Validate(),

                validation: () => _validatableModel.SlsSigmaLeft);

            SlsSigmaRight = new ObservableProperty<Pressure>(

                getter: () => Model.SlsSigmaRight,

                setter: pressure => Model.SlsSigmaRight = pressure,

                onChanged: () => Validate(),

                validation: () => _validatableModel.SlsSigmaRight);

            // PhiEqTop reads and writes the Right entry of EquivalentDiametersSet, and PhiEqBottom
            // reads and writes the Left entry.
            PhiEqTop = new ObservableProperty<Length>(
                getter: () => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Right,
                
                setter: length => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Right = length,

                onChanged: () =>
                { 
                    // IMessenger is resolved from the service locator on every change, so a
                    // locator provider with a registered IMessenger must exist by then. MVVM
                    // Light's Send delivers the message synchronously, so any registered handlers
                    // run before Validate.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new ReorderCollectionMessage());
                    Validate();
                },

                validation: () => _validatableModel.PhiEqTop);

            PhiEqBottom = new ObservableProperty<Length>(
                getter: () => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Left,
                
                setter: length => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Left = length,

                onChanged: () => 
                {                    
                    // Same message-then-validate sequence as PhiEqTop, applied to the Left
                    // diameter.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new ReorderCollectionMessage());
                    Validate();
                },
            
                validation: () => _validatableModel.PhiEqBottom);

            // The practical steel areas are the Section values of the AsLeft and AsRight entries
            // in PracticalSteelSectionsSet. Those entries must already exist, because only their
            // Section is written.
            AsLeft = new ObservableProperty<Area>(

                getter: () => Model.PracticalSteelSectionsSet.AsLeft.Section,

                setter: area => Model.PracticalSteelSectionsSet.AsLeft.Section = area,

                onChanged: () => Validate(),

                validation: () => _validatableModel.AsLeft);

            AsRight = new ObservableProperty<Area>(

                getter: () => Model.PracticalSteelSectionsSet.AsRight.Section,

                setter: area => Model.PracticalSteelSectionsSet.AsRight.Section = area,

                onChanged: () => Validate(),

                validation: () => _validatableModel.AsRight);
        }
    }
}
