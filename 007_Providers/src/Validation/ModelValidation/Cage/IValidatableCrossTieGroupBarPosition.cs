using ScageBusinessLibrary.Module2;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation.Cage
{
    public interface IValidatableCrossTieGroupBarPosition : IValidatableModel<ICrossTieGroupBarPosition>
    {
        /// <summary>
        /// Lateral index of the cross tie on the bar group grid.
        /// </summary>
        IValidatableProperty<int> XPos { get; }
    }
}
