namespace SydeNo.Validation
{
    /// <summary>
    /// Validation of a whole model: the errors of its validatable properties, plus its own checks.
    /// </summary>
    public interface IValidatableModel<T> : IValidatable where T : class
    {
        T Model { get; set; }
    }
}
