using Providers.Licensing;
using Xunit;

namespace Main.Tests.Providers
{
    /// <summary>
    /// The licence provider of the desktop program on a computer with no licence key.
    /// </summary>
    [Collection("Providers")]
    public class LicenceProviderTests
    {
        [Fact]
        public void With_no_key_refresh_and_login_report_the_refusal_and_nothing_is_logged_in()
        {
            var provider = new LicenceProvider();

            provider.RefreshLicences(out var error);
            Assert.StartsWith("HaspNotFound", error);
            Assert.Empty(provider.Licences);
            Assert.Null(provider.CurrentLicence);

            Assert.StartsWith("HaspNotFound", provider.LogIn());
            Assert.False(provider.IsLoggedScage);
            Assert.False(provider.IsEvaluation);
            Assert.Equal("", provider.CustomerName);
        }
    }
}
