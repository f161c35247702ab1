/*
 * Presents the ULS and SLS load torsors of a circular section as observable values, one per
 * component, with every read and write going straight to Model.UlsTorsor or Model.SlsTorsor. The
 * model stores each bending moment as a negative part and a positive part. Each moment property
 * folds those parts into one signed value on read and splits a signed value back into the two
 * parts on write. Every change calls Validate(true), and each property reads its validation state
 * from the same-named member of the validatable model.
 */
using System;
using ScageBusinessLibrary.Loads;
using SydeNo.ObservableObjects;
using Providers.Validation.ModelValidation;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels
{
    public class ObservableCircularLoadsSection : ObservableModel<ICircularLoadsSection, IValidatableCircularLoadSection>, IObservableCircularLoadsSection
    {
        public IObservableProperty<Force> NUls { get; }

        public IObservableProperty<Torque> MxUls { get; }

        public IObservableProperty<Torque> MyUls { get; }

        public IObservableProperty<Force> VxUls { get; }

        public IObservableProperty<Force> VyUls { get; }

        public IObservableProperty<Force> NSls { get; }

        public IObservableProperty<Torque> MxSls { get; }

        public IObservableProperty<Torque> MySls { get; }

        public ObservableCircularLoadsSection(ICircularLoadsSection model, Action onChanged, IValidatableCircularLoadSection validatableModel)
            : base(model, onChanged, validatableModel) 
        {
            // The torsor is reached through Model each time the lambda runs, so the property
            // always acts on whatever torsor the model holds at that moment.
            NUls = new ObservableProperty<Force>(
                getter: () => Model.UlsTorsor.N,
                setter: n => Model.UlsTorsor.N = n,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.NUls
                );

            // Returns MxNeg unless it is zero, in which case MxPos is returned. With MxNeg = -12
            // kN·m the getter yields -12, and with both parts zero it yields zero. If both parts
            // were non-zero, only MxNeg would be shown.
            MxUls = new ObservableProperty<Torque>(
                getter: () => Model.UlsTorsor.MxNeg.Value == 0 ? Model.UlsTorsor.MxPos : Model.UlsTorsor.MxNeg,
                setter: torque =>
                {
                    // The sign decides which part receives the value and the other part is
                    // cleared, so after any set at most one part is non-zero and the getter
                    // returns what was set. Setting -8 stores MxNeg = -8 and MxPos = 0, while zero
                    // takes the else branch and leaves both parts at zero.
                    if (torque.Value < 0)
                    {
                        Model.UlsTorsor.MxNeg = torque;
                        Model.UlsTorsor.MxPos = Torque.Zero;
                    } 
                    else
                    {
                        Model.UlsTorsor.MxNeg = Torque.Zero;
                        Model.UlsTorsor.MxPos = torque;
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MxUls
                );

            // Same sign split as MxUls, applied to the My parts of the ULS torsor.
            MyUls = new ObservableProperty<Torque>(
                getter: () => Model.UlsTorsor.MyNeg.Value == 0 ? Model.UlsTorsor.MyPos : Model.UlsTorsor.MyNeg,
                setter: torque =>
                {
                    if (torque.Value < 0)
                    {
                        Model.UlsTorsor.MyNeg = torque;
                        Model.UlsTorsor.MyPos = Torque.Zero;
                    }
                    else
                    {
                        Model.UlsTorsor.MyNeg = Torque.Zero;
                        Model.UlsTorsor.MyPos = torque;
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MyUls
                );

            VxUls = new ObservableProperty<Force>(
                getter: () => Model.UlsTorsor.Vx,
                setter: v => Model.UlsTorsor.Vx = v,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.VxUls
                );

            VyUls = new ObservableProperty<Force>(
                getter: () => Model.UlsTorsor.Vy,
                setter: v => Model.UlsTorsor.Vy = v,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.VyUls
                );

            // From here on the properties read and write the SLS torsor; only the axial force and
            // the two moments are exposed for it, with no shear.
            NSls = new ObservableProperty<Force>(
                getter: () => Model.SlsTorsor.N,
                setter: n => Model.SlsTorsor.N = n,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.NSls
                );

            MxSls = new ObservableProperty<Torque>(
                getter: () => Model.SlsTorsor.MxNeg.Value == 0 ? Model.SlsTorsor.MxPos : Model.SlsTorsor.MxNeg,
                setter: torque =>
                {
                    if (torque.Value < 0)
                    {
                        Model.SlsTorsor.MxNeg = torque;
                        Model.SlsTorsor.MxPos = Torque.Zero;
                    }
                    else
                    {
                        Model.SlsTorsor.MxNeg = Torque.Zero;
                        Model.SlsTorsor.MxPos = torque;
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MxSls
                );

            MySls = new ObservableProperty<Torque>(
                getter: () => Model.SlsTorsor.MyNeg.Value == 0 ? Model.SlsTorsor.MyPos : Model.SlsTorsor.MyNeg,
                setter: torque =>
                {
                    if (torque.Value < 0)
                    {
                        Model.SlsTorsor.MyNeg = torque;
                        Model.SlsTorsor.MyPos = Torque.Zero;
                    }
                    else
                    {
                        Model.SlsTorsor.MyNeg = Torque.Zero;
                        Model.SlsTorsor.MyPos = torque;
                    }
                },
                onChanged: () => Validate(true),
                validation: () => _validatableModel.MySls
                );
        }
    }
}
