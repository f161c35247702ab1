/*
 * Narrows the validatable bent bar to bars bent with cross tie foldings.
 */
using ScageBusinessLibrary.Module2;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableCrossTie : IValidatableFoldableSteelBar<ICrossTieFolding>
    {
    }
}
