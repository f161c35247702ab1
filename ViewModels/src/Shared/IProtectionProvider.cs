/*
 * Read-only licence details: a number, an expiry date and a customer name.
 */
using System;

namespace ViewModels.Shared;

public interface IProtectionProvider
{
	string LicenseNumber { get; }

	DateTime ExpirationDate { get; }
		
	string CustomerName { get; }
}
