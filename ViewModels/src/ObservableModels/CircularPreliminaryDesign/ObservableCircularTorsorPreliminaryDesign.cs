/*
 * Presents a circular load torsor for preliminary design as five observable values: axial force N,
 * moments Mx and My, and shears Vx and Vy. N, Vx and Vy map directly onto Model.CircularTorsor.
 * Each moment, however, is stored on the model as a positive part and a negative part, and its
 * getter and setter fold these two fields into one signed Torque. Every setter is followed by
 * Validate(true), and each property reads its error state from the validatable model member of the
 * same name.
 */
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign
{
    public class ObservableCircularTorsorPreliminaryDesign : ObservableModel<ICircularTorsorPreliminaryDesign,IValidatableCircularTorsorPreliminaryDesign>, IObservableCircularTorsorPreliminaryDesign
    {
        public IObservableProperty<Force> N { get; }
        public IObservableProperty<Torque> Mx { get; }
        public IObservableProperty<Torque> My { get; }
        public IObservableProperty<Force> Vx { get; }
        public IObservableProperty<Force> Vy { get; }

        public ObservableCircularTorsorPreliminaryDesign(ICircularTorsorPreliminaryDesign model, Action onChanged, IValidatableCircularTorsorPreliminaryDesign validatableModel) : base(model, onChanged, validatableModel)
        {
            // N is read from and written to Model.CircularTorsor rather than Model, so the torsor
            // object has to exist before this property is used.
            N = new ObservableProperty<Force>(

                getter: () => Model.CircularTorsor.N,
                setter: (val) => Model.CircularTorsor.N = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.N
                ); ;

            // The getter rebuilds one signed moment from the MxPos and MxNeg pair.
            Mx = new ObservableProperty<Torque>(

                 getter: () =>
                 {
                     // A positive MxPos is returned first, so if both parts happen to be set, for
                     // example MxPos 5 kN·m and MxNeg −3 kN·m, the result is 5 kN·m.
                     if (Model.CircularTorsor.MxPos > Torque.Zero)
                         return Model.CircularTorsor.MxPos;
                     // When MxPos is not positive, a negative MxNeg is returned; for example,
                     // MxPos 0 and MxNeg −30 kN·m gives −30 kN·m.
                     if (Model.CircularTorsor.MxNeg < Torque.Zero)
                         return Model.CircularTorsor.MxNeg;
                     // When both parts are exactly zero in kilonewton-metres, the moment is zero.
                     if ((Model.CircularTorsor.MxNeg.KilonewtonMeters == Torque.Zero.KilonewtonMeters)
                         && (Model.CircularTorsor.MxPos.KilonewtonMeters == Torque.Zero.KilonewtonMeters))
                         return Torque.Zero;

                     // Every other combination gives NaN. This covers a NaN part, and also a
                     // negative MxPos such as −2 kN·m paired with MxNeg 0.
                     return Torque.FromKilonewtonMeters(double.NaN);
                 },
                setter: (val) =>
                {
                    // The setter splits a signed value into the two fields and always overwrites
                    // both, so the getter reads back what was set. For example, setting −30 kN·m
                    // stores MxPos 0 and MxNeg −30, and the getter then returns −30.
                    if (val > Torque.Zero)
                    {
                        Model.CircularTorsor.MxPos = val;
                        Model.CircularTorsor.MxNeg = Torque.Zero;
                    }
                    else if (val < Torque.Zero)
                    {
                        Model.CircularTorsor.MxPos = Torque.Zero;
                        Model.CircularTorsor.MxNeg = val;
                    }
                    else if ((val.KilonewtonMeters == Torque.Zero.KilonewtonMeters))
                    {
                        // An exact zero clears both parts, and the getter then returns
                        // Torque.Zero.
                        Model.CircularTorsor.MxPos = Torque.Zero;
                        Model.CircularTorsor.MxNeg = Torque.Zero;
                    }
                    else
                    {
                        // Only NaN reaches this branch, because every other value is greater than,
                        // less than or equal to zero. Both parts are stored as NaN, and the getter
                        // then returns NaN.
                        Model.CircularTorsor.MxPos = Torque.FromKilonewtonMeters(double.NaN);
                        Model.CircularTorsor.MxNeg = Torque.FromKilonewtonMeters(double.NaN);
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Mx
                );

            // My uses the same pair folding as Mx, applied to MyPos and MyNeg, and behaves the
            // same in every case.
            My = new ObservableProperty<Torque>(

                 getter: () =>
                 {
                     if (Model.CircularTorsor.MyPos > Torque.Zero)
                         return Model.CircularTorsor.MyPos;
                     if (Model.CircularTorsor.MyNeg < Torque.Zero)
                         return Model.CircularTorsor.MyNeg;
                     if ((Model.CircularTorsor.MyNeg.KilonewtonMeters == Torque.Zero.KilonewtonMeters)
                         && (Model.CircularTorsor.MyPos.KilonewtonMeters == Torque.Zero.KilonewtonMeters))
                         return Torque.Zero;

                     return Torque.FromKilonewtonMeters(double.NaN);
                 },
                setter: (val) =>
                {
                    if (val > Torque.Zero)
                    {
                        Model.CircularTorsor.MyPos = val;
                        Model.CircularTorsor.MyNeg = Torque.Zero;
                    }
                    else if (val < Torque.Zero)
                    {
                        Model.CircularTorsor.MyPos = Torque.Zero;
                        Model.CircularTorsor.MyNeg = val;
                    }
                    else if ((val.KilonewtonMeters == Torque.Zero.KilonewtonMeters))
                    {
                        Model.CircularTorsor.MyPos = Torque.Zero;
                        Model.CircularTorsor.MyNeg = Torque.Zero;
                    }
                    else
                    {
                        Model.CircularTorsor.MyPos = Torque.FromKilonewtonMeters(double.NaN);
                        Model.CircularTorsor.MyNeg = Torque.FromKilonewtonMeters(double.NaN);
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.My
                );

            // Vx and Vy map directly onto the torsor with no sign split.
            Vx = new ObservableProperty<Force>(

                getter: () => Model.CircularTorsor.Vx,
                setter: (val) => Model.CircularTorsor.Vx = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Vx
                ); ;

            Vy = new ObservableProperty<Force>(

                getter: () => Model.CircularTorsor.Vy,
                setter: (val) => Model.CircularTorsor.Vy = val,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Vy
                ); ;
        }
    }
}
