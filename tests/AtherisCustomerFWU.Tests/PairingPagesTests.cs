using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class PairingPagesTests
    {
        [Fact]
        public void ConectAtherisMS_FindsThePairedMouse_StoresItsDfuAddress_AndEnablesNext()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            using (var page = StandIn.Show(new ConectAtherisMS(device)))
            {
                var next = StandIn.Find<Button>(page, "buttonNext");
                Assert.True(StandIn.PumpUntil(() => next.Enabled, 15));
                // The state file gives the mouse address c0ffee000010, and the page is expected to
                // store c0ffee000011 as the DFU address.
                Assert.Equal(0xc0ffee000011UL, Common.GetDFUMac());
                next.PerformClick();
                Assert.Equal(PageIndex.AddDfuMS, Common.NextPage);
            }
        }

        [Fact]
        public void ConectAtherisMS_SearchesWhileItIsOpen_AndStopsWhenItIsClosed()
        {
            var device = StandIn.Setup("Adapter=1\nLowEnergy=1\nRadio=On\n");
            // Clearing Service first lets the later assert tell whether anything connected after
            // the page closed.
            Common.Service = null;
            using (var page = StandIn.Show(new ConectAtherisMS(device)))
            {
                var search = (BackgroundWorker)typeof(ConectAtherisMS).GetField("backgroundWorkerCheckMSconn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Assert.True(search.IsBusy);
                StandIn.Find<Button>(page, "buttonCancel").PerformClick();
                Assert.True(StandIn.PumpUntil(() => !search.IsBusy, 5));
            }
            // The mouse is paired only now: the closed page no longer connects it.
            File.WriteAllText(Path.Combine(StandIn.Folder, "mouse.state"), StandIn.PairedMouse);
            // This wait is expected to time out. Its result is ignored, and the asserts below show
            // that no search outlived the page.
            StandIn.PumpUntil(() => Common.Service != null, 3);
            Assert.Null(Common.Service);
            Assert.False(Common.mouseconn);
        }

        [Fact]
        public void ConectDFUMS_ConnectsTheDfuServiceAtTheStoredAddress_AndLeadsToTheUpdate()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            Common.SetDFUMac(0xc0ffee000011);
            using (var page = StandIn.Show(new ConectDFUMS(device)))
            {
                var next = StandIn.Find<Button>(page, "buttonNext");
                Assert.True(StandIn.PumpUntil(() => Common.dfuconn && next.Enabled, 20));
                Assert.NotNull(Common.dfuctlCharacteristic);
                Assert.NotNull(Common.dfupktCharacteristic);
                next.PerformClick();
                Assert.Equal(PageIndex.MouseUpdate, Common.NextPage);
            }
        }

        [Theory]
        [InlineData("Dfu=0", 0xc0ffee000011UL)]
        [InlineData("Dfu=1", 0xc0ffee000099UL)]
        public void ConectDFUMS_WithNoDfuServiceAtTheAddress_EnablesNextAfterTheWait_AndComesBack(string dfu, ulong dfumac)
        {
            // Both cases leave no DFU service at the stored address. With Dfu=0 the mouse offers
            // none, and with Dfu=1 the stored address c0ffee000099 differs from the c0ffee000011
            // that the connecting test uses.
            var device = StandIn.Setup(StandIn.PairedMouse.Replace("Dfu=1", dfu));
            Common.SetDFUMac(dfumac);
            // dfuexist and the Next button start in the opposite state from the expected one, so
            // the asserts show that the page itself cleared the flag and re-enabled the button.
            Common.dfuexist = true;
            using (var page = StandIn.Show(new ConectDFUMS(device)))
            {
                var next = StandIn.Find<Button>(page, "buttonNext");
                next.Enabled = false;
                Assert.True(StandIn.PumpUntil(() => next.Enabled, 15));
                Assert.False(Common.dfuexist);
                next.PerformClick();
                Assert.Equal(PageIndex.AddDfuMS, Common.NextPage);
            }
        }

        [Theory]
        [InlineData(StandIn.PairedMouse, PageIndex.AddDfuMS)]
        [InlineData("Adapter=1\nLowEnergy=1\nRadio=On\n", PageIndex.ConectAtherisMS)]
        public void RemoveDevice_Next_ScansForTheMouse_AndLeadsOnWhetherItConnects(string state, PageIndex after)
        {
            var device = StandIn.Setup(state);
            using (var page = StandIn.Show(new RemoveDevice(device)))
            {
                StandIn.Find<Button>(page, "buttonNext").PerformClick();
                // The page hides itself once the scan decides, and the expected NextPage then
                // shows which way it went.
                Assert.True(StandIn.PumpUntil(() => !page.Visible, 15));
                Assert.Equal(after, Common.NextPage);
            }
        }
    }
}
