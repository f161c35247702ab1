/*
 * Extends IViewModelBased with a read-only EnumUnitSystem exposed by the view model.
 */
using SydeNo.ModelUtils;
using SydeNo.ViewModels;

namespace ViewModels.Shared;

public interface IDataViewModelBased : IViewModelBased
{
	EnumUnitSystem UnitSystem { get; }
}
