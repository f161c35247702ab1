using ScageBusinessLibrary.Wall;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableWallMaterial : IValidatableModel<IWallMaterial>
    {
        /// <summary>
        /// Concrete and steel checks of the wall material.
        /// </summary>
        IValidatableConcreteDesign ConcreteDesign { get; }

        IValidatableSteelDesign SteelDesign { get; }
    }
}
