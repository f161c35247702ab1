using System;
using SydeNo.Licence;

namespace ViewModels.Shared;

/// <summary>
/// The licence details of the program's licence provider, read when asked: the key of the current licence, its
/// customer and its expiry (DateTime.MinValue when the licence has none or no licence is read).
/// </summary>
public class LicenceProtectionProvider : IProtectionProvider
{
	private readonly ILicenceProvider _licenceProvider;

	public LicenceProtectionProvider(ILicenceProvider licenceProvider)
	{
		_licenceProvider = licenceProvider;
	}

	public string LicenseNumber => _licenceProvider.CurrentLicence?.KeyId ?? "";

	public DateTime ExpirationDate => _licenceProvider.CurrentLicence?.HasExpirationDate == true
		? _licenceProvider.CurrentLicence.ExpirationDate
		: DateTime.MinValue;

	public string CustomerName => _licenceProvider.CustomerName;
}
