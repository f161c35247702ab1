using System;
using LicenceManager.ViewModels;
using Providers.Business;
using Xunit;
using EmsLicence = Providers.Business.Licence;

namespace Main.Tests.Licence
{
    public class LicenceViewModelTests
    {
        [Fact]
        public void Fields_come_from_the_licence()
        {
            var licence = new EmsLicence
            {
                KeyId = "123456",
                KeyType = "HL",
                CustomerName = "Customer",
                LicenceType = LicenceTypeEnum.Trial,
                HasExpirationDate = true,
                ExpirationDate = new DateTime(2027, 3, 31),
                IsStatusChecked = true,
                IsUpToDate = false
            };
            licence.Softwares.Add("Design");
            licence.Softwares.Add("Drawing");

            var viewModel = new LicenceViewModel(licence);

            Assert.Equal("123456", viewModel.KeyId);
            Assert.Equal("Customer", viewModel.CustomerName);
            Assert.True(viewModel.IsTrial);
            Assert.Equal("Design, Drawing", viewModel.Softwares);
            Assert.Equal(new DateTime(2027, 3, 31).ToShortDateString(), viewModel.ExpirationDate);
            Assert.True(viewModel.IsUpdateAvailable);
            Assert.False(viewModel.IsUpToDate);
        }

        [Fact]
        public void A_licence_without_end_or_update_check_shows_neither()
        {
            var licence = new EmsLicence { LicenceType = LicenceTypeEnum.Full, HasExpirationDate = false, ExpirationDate = new DateTime(2027, 3, 31), IsStatusChecked = false, IsUpToDate = true };

            var viewModel = new LicenceViewModel(licence);

            Assert.False(viewModel.IsTrial);
            Assert.Equal(string.Empty, viewModel.ExpirationDate);
            Assert.False(viewModel.IsUpToDate);
            Assert.False(viewModel.IsUpdateAvailable);
        }
    }
}
