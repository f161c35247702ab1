/*
 * Declares the footer. It shows read-only license number, customer name and expiration date, a
 * settable customer image with a command to change it, and takes a protection provider through
 * SetProtectionProvider.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared
{
    public interface IFooterViewModel
    {
        void SetProtectionProvider(IProtectionProvider provider);
        RelayCommand ChangeCustormerImageCommand { get; }
        string CustomerImageUrl { get; set; }
        string LicenseNumber { get; }
        string CustomerName { get; }
        string ExpirationDate { get; }
    }
}
