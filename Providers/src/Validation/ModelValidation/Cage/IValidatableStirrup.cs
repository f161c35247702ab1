/*
 * Narrows the validatable bent bar to bars bent with stirrup foldings.
 */
using ScageBusinessLibrary.Module2;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableStirrup : IValidatableFoldableSteelBar<IStirrupFolding>
    {
    }
}
