/*
 * Exposes only the Dtop and Dbottom lengths of a phasing model's PhasageParameters as observable
 * properties; Offset is handled by the other phasing wrappers. Both properties read and write the
 * model on every access and call the inherited Validate after a change. Their validation comes
 * from the members of the same name on the validatable model.
 */
namespace ViewModels.ObservableModels
{
    using ScageBusinessLibrary.Phasage;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;
    using System;

    public class ObservablePhasageSteelSections : ObservableModel<IPhasage,IValidatablePhasage>, IObservablePhasageSteelSections
    {
        public IObservableProperty<Length> Dbottom { get; }
        public IObservableProperty<Length> Dtop { get; }

        public ObservablePhasageSteelSections(IPhasage model, Action onChanged, IValidatablePhasage validatableModel) : base(model, onChanged, validatableModel)
        {
            Dtop = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Dtop,
                setter: length => Model.PhasageParameters.Dtop = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Dtop);

            Dbottom = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Dbottom,
                setter: length => Model.PhasageParameters.Dbottom = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Dbottom);
        }
    }
}
