using ScageBusinessLibrary.SharedCage;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.Cage
{
    /// <summary>
    /// A bent bar checked against its folding.
    /// </summary>
    public interface IValidatableFoldableSteelBar<T> : IValidatableModel<IFoldableSteelBar<T>>
        where T : IFolding
    {
    }
}
