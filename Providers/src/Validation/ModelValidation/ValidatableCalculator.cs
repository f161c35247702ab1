/*
 * Wraps a reinforced concrete calculator for validation. It builds validatable wrappers for its
 * wall material and for both its rectangular and circular section geometries. Both geometries are
 * always built. The predicate given to each reads the section type each time it is called, so it
 * reflects the current type rather than the type at construction.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableCalculator : ValidatableModel<IReinforcedConcreteCalculator>, IValidatableCalculator
    {
        public ValidatableCalculator(IReinforcedConcreteCalculator model, IProjectInfos infos) :
        base(model)
        {
            WallMaterial = new ValidatableWallMaterial(Model.WallMaterial);
            RectangularSection = new ValidatableRectangularSectionGeometry(Model.CalculationParameters,
                Model.CalculationParameters.RectangularSectionGeometry, infos,
                () => Model.CalculationParameters.SectionType == ScageBusinessLibrary.CalcParameters.WallSectionType.Rectangular);
            CircularSection = new ValidatableCircularSectionGeometry(Model.CalculationParameters,
                Model.CalculationParameters.CircularSectionGeometry, infos, () => Model.CalculationParameters.SectionType == ScageBusinessLibrary.CalcParameters.WallSectionType.Circular);
        }
        public IValidatableWallMaterial WallMaterial { get; private set; }


        public IValidatableRectangularSectionGeometry RectangularSection { get; private set; }


        public IValidatableCircularSectionGeometry CircularSection { get; private set; }
    }
}
