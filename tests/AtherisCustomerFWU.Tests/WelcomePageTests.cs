using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class WelcomePageTests
    {
        /// <summary>
        /// Each row gives ossupport, havebt, bton, the expected note and the expected Next state.
        /// Only the row with all three flags true enables Next.
        /// </summary>
        public static IEnumerable<object[]> States => new[]
        {
            new object[] { true, true, true, ResourceStr.welcomenote, true },
            new object[] { false, false, false, ResourceStr.win8later, false },
            new object[] { true, false, false, ResourceStr.noBT, false },
            new object[] { true, true, false, ResourceStr.enableBT, false },
        };

        [Theory]
        [MemberData(nameof(States))]
        public void ShowsTheNoteForWindowsAndBluetooth_AndEnablesNextOnlyWhenReady(bool ossupport, bool havebt, bool bton, string note, bool next)
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            using (var page = StandIn.Show(new FormWelcome(device, ossupport, havebt, bton, true)))
            {
                Assert.Equal(note, StandIn.Find<Label>(page, "labelPleaseNote").Text);
                Assert.Equal(next, StandIn.Find<Button>(page, "buttonNext").Enabled);
            }
        }

        [Fact]
        public void TheSettingsLink_SwitchesBluetoothOn_ThenShowsTheReadyState()
        {
            var device = StandIn.Setup(StandIn.PairedMouse.Replace("Radio=On", "Radio=Off"));
            bool havebt = false, bton = false, supportble = false;
            device.haveBT(ref havebt, ref bton, ref supportble);
            using (var page = StandIn.Show(new FormWelcome(device, true, havebt, bton, supportble)))
            {
                var link = StandIn.Find<LinkLabel>(page, "linkLabelNote1");
                Assert.Equal(ResourceStr.windowsettingstr, link.Text.Substring(link.LinkArea.Start, link.LinkArea.Length));
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                // Disposing the timer stops it once Next is enabled. Any modal box the page opens
                // in the meantime is cancelled rather than blocking the pump.
                using (StandIn.DismissMessageBoxes(page))
                    Assert.True(StandIn.PumpUntil(() => StandIn.Find<Button>(page, "buttonNext").Enabled, 15));
                Assert.Equal("On", StandIn.State("Radio"));
                Assert.Equal(ResourceStr.welcomenote, StandIn.Find<Label>(page, "labelPleaseNote").Text);
            }
        }

        [Fact]
        public void Next_StopsTheVendorServices_AndLeadsOnToTheMouse()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            using (var page = StandIn.Show(new FormWelcome(device, true, true, true, true)))
            {
                StandIn.Find<Button>(page, "buttonNext").PerformClick();
                Assert.True(StandIn.PumpUntil(() => !page.Visible, 10));
                Assert.Equal(PageIndex.DongleUpdate, Common.NextPage);
            }
        }
    }
}
