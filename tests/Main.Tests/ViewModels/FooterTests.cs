using CommonServiceLocator;
using SydeNo.Licence;
using ViewModels.Shared;
using ViewModels.ViewModel.Shared;
using Xunit;

namespace Main.Tests.ViewModels
{
    /// <summary>
    /// The footer as the main view model fills it once the licence is read, on a computer with no licence key.
    /// </summary>
    [Collection("Providers")]
    public class FooterTests
    {
        [Fact]
        public void Footer_shows_the_program_licence_details_and_nothing_without_a_key()
        {
            var licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            licenceProvider.LogIn();
            var footer = new FooterViewModel();

            footer.SetProtectionProvider(new LicenceProtectionProvider(licenceProvider));

            Assert.Equal("", footer.CustomerName);
            Assert.Equal("", footer.LicenseNumber);
            Assert.Equal("", footer.ExpirationDate);
        }
    }
}
