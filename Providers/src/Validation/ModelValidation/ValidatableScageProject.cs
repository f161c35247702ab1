/*
 * Root of the project validation tree: it builds validators for the cage, the rectangular section
 * geometry, the wall material and the phasage from the matching parts of the project model.
 */
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;


namespace Providers.Validation.ModelValidation
{
    public class ValidatableScageProject : ValidatableModel<IScageProject>, IValidatableScageProject
    {
        public IValidatableRectangularCage Cage { get; private set; }
        public IValidatableRectangularSectionGeometry RectangularSection { get; private set; }
        public IValidatableWallMaterial WallMaterial { get; private set; }
        public IValidatablePhasage Phasage { get; private set; }
        public ValidatableScageProject(IScageProject model, IProjectInfos projectInfos) : base(model,null)
        {
            // The cage validator receives the whole project as well as its cage, and passes the
            // project on to each element validator.
            Cage = new ValidatableRectangularCage(Model.Cage,Model,projectInfos);
            // The geometry validator needs the calculation parameters as well as the geometry,
            // because its rules depend on the section type.
            RectangularSection = new ValidatableRectangularSectionGeometry(Model.CalculationParameters,Model.CalculationParameters.RectangularSectionGeometry,projectInfos);
            WallMaterial  = new ValidatableWallMaterial(Model.WallMaterial);
            Phasage =new ValidatablePhasage(Model.Phasage, model.CalculationParameters,true);
        }
    }
}
