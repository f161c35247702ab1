/*
 * Groups the concrete and steel validators for a wall material. The concrete validator receives
 * the whole material as well as its concrete parameters, and the steel validator receives the
 * standard annex, which chooses its ratio label.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableWallMaterial : ValidatableModel<IWallMaterial>, IValidatableWallMaterial
    {
        public IValidatableConcreteDesign ConcreteDesign { get; private set; }
        public IValidatableSteelDesign SteelDesign { get; private set; }

        public ValidatableWallMaterial(IWallMaterial model):base(model, null)
        {
            ConcreteDesign = new ValidatableConcreteDesign(Model.ConcreteDesignParameters, model);
            SteelDesign = new ValidatableSteelDesign(Model.Steel, Model.StandardAnnex);
        }
    }
}
