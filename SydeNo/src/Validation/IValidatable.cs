/*
 * An object that validates itself on demand, returns a bool and exposes the resulting errors.
 */
namespace SydeNo.Validation
{
    public interface IValidatable : IValidationResult
    {
        bool Validate();
    }
}
