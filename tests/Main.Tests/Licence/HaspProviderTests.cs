/*
 * Runs HaspProvider on a machine with no licence key. Each call must return its failure value,
 * which is null, false or "-1", and must set a non-empty error. The tests also cover activation,
 * which refuses c2v and V2C files as well as a missing file, and a failed update check, which must
 * clear a licence's status flags. The port check is tested against a loopback listener while it is
 * open and after it is closed.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Providers.Business;
using Providers.HaspAPI;
using Xunit;
using EmsLicence = Providers.Business.Licence;

namespace Main.Tests.Licence
{
    public class HaspProviderTests
    {
        [Fact]
        public void With_no_key_every_call_reports_its_error_and_no_licence_is_listed()
        {
            var hasp = new HaspProvider();
            string error;

            // "-1" is what the diagnostic reads as "no licence manager found".
            Assert.Equal("-1", hasp.GetLDKVersion(out error));
            Assert.NotEmpty(error);
            Assert.Null(hasp.GetLocalLicences(out error));
            Assert.NotEmpty(error);
            Assert.Null(hasp.GenerateC2V(out error));
            Assert.NotEmpty(error);
            Assert.Null(hasp.GenerateC2V("123456", out error));
            Assert.NotEmpty(error);
            Assert.False(hasp.ActivateKey("ABCD1234-AB12-CD34-EF56-ABCDEF123456", out error));
            Assert.NotEmpty(error);
            Assert.False(hasp.ApplyUpdate("123456", out error));
            Assert.NotEmpty(error);
            Assert.False(hasp.CheckEMSUrl(out error));
            Assert.NotEmpty(error);
            // This call returns nothing that is checked, so only its error is asserted.
            hasp.AddSolnerexAdressToEMS(out error);
            Assert.NotEmpty(error);
            // The out flag must also come back false when the check itself fails.
            Assert.False(hasp.CheckLicenceUpdateStatus("123456", out error, out bool hasUpdate));
            Assert.False(hasUpdate);
            Assert.NotEmpty(error);
        }

        [Fact]
        public void C2V_and_V2C_files_are_refused()
        {
            // The random folder name keeps runs apart. The finally block deletes the folder and
            // both files even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string c2v = Path.Combine(folder, "key.c2v");
                string v2c = Path.Combine(folder, "key.V2C");
                // Both files exist and hold small XML bodies, so these refusals are for existing
                // files. The missing-file case is covered separately by the last call.
                File.WriteAllText(c2v, "<hasp_info><haspscope><hasp id=\"123456\" /></haspscope></hasp_info>");
                File.WriteAllText(v2c, "<hasp_info><v2c>update</v2c></hasp_info>");

                var hasp = new HaspProvider();
                Assert.False(hasp.ActivateKey(c2v, out string error));
                Assert.NotEmpty(error);
                Assert.False(hasp.ActivateKey(v2c, out error));
                Assert.NotEmpty(error);
                Assert.False(hasp.ActivateV2C(v2c, out error));
                Assert.NotEmpty(error);
                Assert.False(hasp.ActivateV2C(Path.Combine(folder, "missing.v2c"), out error));
                Assert.NotEmpty(error);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_refused_update_check_leaves_the_licence_unchecked_and_not_up_to_date()
        {
            // Both flags start true, so the asserts below show the failed check set them to false
            // rather than leaving them unchanged.
            var licence = new EmsLicence { KeyId = "123456", IsStatusChecked = true, IsUpToDate = true };

            Assert.False(new HaspProvider().CheckLicencesUpdateStatus(new List<ILicence> { licence }, out string error));

            Assert.NotEmpty(error);
            Assert.False(licence.IsStatusChecked);
            Assert.False(licence.IsUpToDate);
        }

        [Fact]
        public void Port_check_tells_an_open_port_from_a_closed_one()
        {
            // Port 0 gets a free port. While the listener is open, the check must succeed and
            // leave the error empty.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var hasp = new HaspProvider();

            Assert.True(hasp.CheckPortOpen("127.0.0.1", port, out string error));
            Assert.Empty(error);

            // Once the listener is stopped nothing accepts on that port, so the same check must
            // fail and report why.
            listener.Stop();
            Assert.False(hasp.CheckPortOpen("127.0.0.1", port, out error));
            Assert.NotEmpty(error);
        }
    }
}
