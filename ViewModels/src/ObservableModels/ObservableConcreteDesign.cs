/*
 * Exposes concrete design parameters to the view in two groups. Cmax and the coefficients are
 * editable observable properties whose setters write straight to the model. The strengths and
 * stress limits are lockable properties built from a getter alone, so this class never writes them
 * back to the model. Every property calls Validate(true) when it changes and reads its validation
 * state from the same-named member of the validatable model, which therefore has to expose each of
 * these names.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels
{
    public class ObservableConcreteDesign : ObservableModel<IConcreteDesignParameters, IValidatableConcreteDesign>, IObservableConcreteDesign
    {
        public IObservableProperty<Pressure> Cmax { get; }

        public IObservableProperty<double> K1 { get; }

        public IObservableProperty<double> K2 { get; }

        public IObservableProperty<double> K3 { get; }

        public IObservableProperty<double> Kf { get; }

        public IObservableProperty<double> AlphaCc { get; }

        public IObservableProperty<double> AlphaCt { get; }

        public IObservableProperty<double> CotgTheta { get; }

        /// <summary>
        /// Lockable group: these are filled only from model getters, and what locking or unlocking
        /// does is left to LockableObservableProperty.
        /// </summary>
        public ILockableObservableProperty<Pressure> Smoylim { get; }

        public ILockableObservableProperty<Pressure> Smaxlim { get; }

        public ILockableObservableProperty<Pressure> EluFcd { get; }

        public ILockableObservableProperty<Pressure> EluFctd { get; }

        public ILockableObservableProperty<Pressure> ElaFcd { get; }

        public ILockableObservableProperty<Pressure> ElaFctd { get; }

        public ILockableObservableProperty<Pressure> Fck { get; }

        public ILockableObservableProperty<Pressure> Fctm { get; }

        public ILockableObservableProperty<Pressure> Fctk005 { get; }

        public ILockableObservableProperty<Pressure> Fckstar { get; }

        public ObservableConcreteDesign(IConcreteDesignParameters model, Action onChanged, IValidatableConcreteDesign validatableModel)
            : base(model, onChanged, validatableModel) 
        {
            // Cmax and the seven double coefficients below share one pattern: a plain getter and
            // setter pair on the model with no conversion and no check in the setter itself.
            Cmax = new ObservableProperty<Pressure>(
                getter: () => Model.Cmax,
                setter: (pressure) => Model.Cmax = pressure,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Cmax
                );

            // K1, K2 and K3 are stored as bare doubles, so no unit conversion happens between the
            // view and the model.
            K1 = new ObservableProperty<double>(
                getter: () => Model.K1,
                setter: (value) => Model.K1 = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.K1
                );

            K2 = new ObservableProperty<double>(
                getter: () => Model.K2,
                setter: (value) => Model.K2 = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.K2
                );

            K3 = new ObservableProperty<double>(
                getter: () => Model.K3,
                setter: (value) => Model.K3 = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.K3
                );

            Kf = new ObservableProperty<double>(
                getter: () => Model.Kf,
                setter: (value) => Model.Kf = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Kf
                );

            AlphaCc = new ObservableProperty<double>(
                getter: () => Model.AlphaCc,
                setter: (value) => Model.AlphaCc = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.AlphaCc
                );

            AlphaCt = new ObservableProperty<double>(
                getter: () => Model.AlphaCt,
                setter: (value) => Model.AlphaCt = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.AlphaCt
                );

            // CotgTheta is held as a ratio rather than an angle, so the view edits the cotangent
            // directly.
            CotgTheta = new ObservableProperty<double>(
                getter: () => Model.CotgTheta,
                setter: (value) => Model.CotgTheta = value,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.CotgTheta
                );

            // Smoylim maps to the model's SlsSigmaMeanAllowed and Smaxlim to SlsSigmaMaxAllowed;
            // the view names differ from the model names, so both sides must be kept paired.
            Smoylim = new LockableObservableProperty<Pressure>(
                getter: () => Model.SlsSigmaMeanAllowed,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Smoylim
                );

            Smaxlim = new LockableObservableProperty<Pressure>(
                getter: () => Model.SlsSigmaMaxAllowed,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Smaxlim
                );

            // EluFcd and EluFctd read the model's UlsFcd and UlsFctd, while ElaFcd and ElaFctd
            // below read UlsAccFcd and UlsAccFctd, so Elu and Ela select two distinct sets of
            // design strengths.
            EluFcd = new LockableObservableProperty<Pressure>(
                getter: () => Model.UlsFcd,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.EluFcd
                );

            EluFctd = new LockableObservableProperty<Pressure>(
                getter: () => Model.UlsFctd,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.EluFctd
                );

            ElaFcd = new LockableObservableProperty<Pressure>(
                getter: () => Model.UlsAccFcd,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.ElaFcd
                );

            ElaFctd = new LockableObservableProperty<Pressure>(
                getter: () => Model.UlsAccFctd,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.ElaFctd
                );

            // The last four read model values with the same names, differing only in letter case
            // for Fckstar and FckStar.
            Fck = new LockableObservableProperty<Pressure>(
                getter: () => Model.Fck,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Fck
                );

            Fctm = new LockableObservableProperty<Pressure>(
                getter: () => Model.Fctm,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Fctm
                );

            Fctk005 = new LockableObservableProperty<Pressure>(
                getter: () => Model.Fctk005,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Fctk005
                );

            Fckstar = new LockableObservableProperty<Pressure>(
                getter: () => Model.FckStar,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Fckstar
                );
        }
    }
}
