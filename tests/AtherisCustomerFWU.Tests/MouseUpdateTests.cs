using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class MouseUpdateTests
    {
        [Fact]
        public void Update_SendsTheWholePackage_ThenLeadsToTheReconnect()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            StandIn.ConnectDfu(device);
            using (var page = StandIn.Show(new MouseUpdate(device)))
            {
                // Found first: the page closes itself once the update is done.
                var bar = StandIn.Find<CustomProgressBar.CustomProgressBar>(page, "progressBarupdate");
                var percent = StandIn.Find<Label>(page, "labelUpdateprogress");
                StandIn.Find<Button>(page, "buttonUpdate").PerformClick();
                Assert.True(StandIn.PumpUntil(() => Common.NextPage == PageIndex.ConectAtherisMS, 30));
                Assert.True(Common.reconnect);
                Assert.Equal(100, bar.Value);
                Assert.Equal("100%", percent.Text);
                Assert.Equal(File.ReadAllBytes(Common.GetFWFileName(true)), File.ReadAllBytes(Path.Combine(StandIn.Folder, "received-init.bin")));
                Assert.Equal(File.ReadAllBytes(Common.GetFWFileName(false)), File.ReadAllBytes(Path.Combine(StandIn.Folder, "received-image.bin")));
                Assert.Equal("1.3.0", StandIn.State("Version"));
            }
        }

        [Fact]
        public void Update_OfAPackageOfWholeBlocks_SendsEveryBlockInFull()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            byte[] init = new byte[256], image = new byte[2 * 4096];
            new System.Random(1).NextBytes(image);
            init[0] = 1;
            Common.resfile = StandIn.Package(new Dictionary<string, object>
            {
                { "InitPKTData", init }, { "InitPKTDataLen", "256" }, { "FWPKTData", image }, { "FWPKTDataLen", "8192" },
            });
            try
            {
                Common.updateInfo = new UpdateInfo();
                StandIn.ConnectDfu(device);
                using (var page = StandIn.Show(new MouseUpdate(device)))
                {
                    StandIn.Find<Button>(page, "buttonUpdate").PerformClick();
                    Assert.True(StandIn.PumpUntil(() => Common.reconnect, 30));
                    Assert.Equal(init, File.ReadAllBytes(Path.Combine(StandIn.Folder, "received-init.bin")));
                    Assert.Equal(image, File.ReadAllBytes(Path.Combine(StandIn.Folder, "received-image.bin")));
                }
            }
            finally
            {
                Common.updateInfo = null;
            }
        }

        [Fact]
        public void Update_WhenTheDeviceReportsAnotherCrc_RetriesThenAsksToRetryOrCancel()
        {
            var device = StandIn.Setup(StandIn.PairedMouse.Replace("CorruptBlock=-1", "CorruptBlock=1"));
            StandIn.ConnectDfu(device);
            using (var page = StandIn.Show(new MouseUpdate(device)))
            {
                StandIn.Find<Button>(page, "buttonUpdate").PerformClick();
                Form box = null;
                Assert.True(StandIn.PumpUntil(() => (box = OpenForms().FirstOrDefault(f => f != page && f.Text == page.Text)) != null, 30));
                box.Invoke((MethodInvoker)(() => box.DialogResult = DialogResult.Cancel));
                Assert.True(StandIn.PumpUntil(() => StandIn.Find<Label>(page, "labelUpdateInfor").Text == ResourceStr.updatefail, 10));
                Assert.False(Common.reconnect);
                Assert.Equal("1.2.0", StandIn.State("Version"));
            }
        }

        /// <summary>
        /// The mouse answers no more: the no-response timer tries again every 10 s, and past the
        /// retries the page asks to retry or cancel.
        /// </summary>
        [Fact]
        public void Update_WhenTheMouseIsSwitchedOffDuringIt_TriesAgainOnTheTimer_ThenAsksToRetryOrCancel()
        {
            var device = StandIn.Setup(StandIn.PairedMouse + "PowerOff=2\n");
            StandIn.ConnectDfu(device);
            using (var page = StandIn.Show(new MouseUpdate(device)))
            using (StandIn.DismissMessageBoxes(page))
            {
                StandIn.Find<Button>(page, "buttonUpdate").PerformClick();
                Assert.True(StandIn.PumpUntil(() => StandIn.Find<Label>(page, "labelUpdateInfor").Text == ResourceStr.updatefail, 70));
                Assert.True(StandIn.Find<Button>(page, "buttonCancel").Enabled);
                Assert.False(Common.reconnect);
            }
        }

        /// <summary>
        /// A service that was closed meanwhile makes the version request throw; the page then finds
        /// the mouse's service again and reads the version from it.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AfterTheReconnect_TheNewVersionShowsTheUpdateSucceeded_AndNextLeadsToTheSummary(bool serviceClosed)
        {
            MouseUpdate page = ReconnectedPage("1.3.0", serviceClosed);
            var button = StandIn.Find<Button>(page, "buttonUpdate");
            Assert.True(StandIn.PumpUntil(() => button.Text == ResourceStr.next, 15));
            Assert.True(Common.MousePass);
            Assert.Equal(ResourceStr.updatesuccessful, StandIn.Find<Label>(page, "labelUpdateSucess").Text);
            Assert.Equal(ResourceStr.mousever + "1.03.00", StandIn.Find<Label>(page, "labeltargetver").Text);
            button.PerformClick();
            Assert.Equal(PageIndex.FormSummary, Common.NextPage);
            page.Dispose();
        }

        [Fact]
        public void AfterTheReconnect_AnOlderVersionOffersTheUpdateAgain()
        {
            MouseUpdate page = ReconnectedPage("1.2.0");
            Assert.True(StandIn.PumpUntil(() => StandIn.Find<Label>(page, "labelCurFWver").Text == ResourceStr.mousever + "1.02.00", 15));
            Assert.Equal(ResourceStr.newver + "1.03.00", StandIn.Find<Label>(page, "labeltargetver").Text);
            Assert.Equal(ResourceStr.update, StandIn.Find<Button>(page, "buttonUpdate").Text);
            Assert.False(Common.MousePass);
            page.Dispose();
        }

        static MouseUpdate ReconnectedPage(string version, bool serviceClosed = false)
        {
            var device = StandIn.Setup(StandIn.PairedMouse.Replace("Version=1.2.0", "Version=" + version));
            Common.reconnect = true;
            using (var pairing = StandIn.Show(new ConectAtherisMS(device)))
                Assert.True(StandIn.PumpUntil(() => Common.mouseconn, 15));
            if (serviceClosed)
                Common.Service.Dispose();
            return StandIn.Show(new MouseUpdate(device));
        }

        static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (System.InvalidOperationException)
            {
                return new Form[0];
            }
        }
    }
}
