using ScageBusinessLibrary.Loads;
using SydeNo.Validation;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public interface IValidatableCircularTorsorPreliminaryDesign : IValidatableModel<ICircularTorsorPreliminaryDesign>
    {
        /// <summary>
        /// Normal force (kN)
        /// </summary>
        IValidatableProperty<Force> N { get; }

        /// <summary>
        /// Torsor in X (kN.m)
        /// </summary>
        IValidatableProperty<Torque> Mx { get; }

        /// <summary>
        /// Torsor in Y (kN.m)
        /// </summary>
        IValidatableProperty<Torque> My { get; }

        /// <summary>
        /// Force in X (kN)
        /// </summary>
        IValidatableProperty<Force> Vx { get; }

        /// <summary>
        /// Force in Y (kN)
        /// </summary>
        IValidatableProperty<Force> Vy { get; }
    }
}
