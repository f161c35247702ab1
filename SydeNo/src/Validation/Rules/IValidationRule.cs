/*
 * A single check on a value, together with its validation message.
 */
namespace SydeNo.Validation.Rules
{ 
    public interface IValidationRule<in T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
