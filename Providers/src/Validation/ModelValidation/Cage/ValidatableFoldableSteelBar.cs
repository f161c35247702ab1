using System.Collections.Generic;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.Validation;
using ScageBusinessLibrary.SharedCage;
using Providers.DataFormater;

namespace Providers.Validation.ModelValidation.Cage
{
    /// <summary>
    /// Validatable class that encapsulate IFoldableSteelBar
    /// to provide some validation rules and results about folding compatibility
    /// </summary>
    /// <typeparam name="T">Folding type</typeparam>
    public class ValidatableFoldableSteelBar<T> : ValidatableModel<IFoldableSteelBar<T>>, IValidatableFoldableSteelBar<T>
        where T : IFolding
    {
        private readonly IHasEnumSystem _hasEnumSystem;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="model">Steel bar model object to validate</param>
        /// <param name="hasEnumSystem">Unit system provider</param>
        public ValidatableFoldableSteelBar(IFoldableSteelBar<T> model, IHasEnumSystem hasEnumSystem) : base(model)
        {
            _hasEnumSystem = hasEnumSystem;
        }

        /// <summary>
        /// Additional validations 
        /// </summary>
        /// <returns>Errors list</returns>
        protected override List<string> AdditionalValidation()
        {
            // Base errors come first, and the bend check adds to that list.
            var errors = base.AdditionalValidation();

            CheckFoldableObjectCompatibility(errors);

            return errors;
        }

        /// <summary>
        /// Check folding compatibility
        /// </summary>
        /// <param name="errors">List of errors to fill</param>
        private void CheckFoldableObjectCompatibility(List<string> errors)
        {
            // A bar with no bend gives only the "no folding" error. The compatibility test is
            // skipped because it needs a bend.
            if (Model.Folding == null)
            {
                errors.Add(LocalizationProvider.Get("NofoldingCompatible"));
            }
            else
            {
                // The message shows the bend name with its mandrel, then the bend name with the
                // bar type's minimal mandrel. Both are in millimetres in the unit system.
                if (!Model.BarType.IsFoldingCompatible(Model.Folding))
                    errors.Add(string.Format(LocalizationProvider.Get("BarAndFoldingNotCompatible"),
                        new object[] { Model.Folding.Name, Providers.DataFormater.DataFormater.Formater(Model.Folding.Mandrel, EnumDataFormat.MilimeterLength).Get(_hasEnumSystem.UnitSystem) + " " + MilimeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem), Model.Folding.Name, Providers.DataFormater.DataFormater.Formater(Model.BarType.MinimalMandrel, EnumDataFormat.MilimeterLength).Get(_hasEnumSystem.UnitSystem) + " " + MilimeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem) }));
            }
        }
    }
}
