/*
 * Runs the whole page loop of Program.RunPages from the DongleUpdate entry, with a Windows Forms
 * timer acting as the user. The timer cancels the mouse-pairing page once the mouse is connected
 * and closes the summary, recording each page it acts on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class StartTests
    {
        [Fact]
        public void PageLoop_ShowsThePageEachOneNames_UntilTheSummaryEndsIt()
        {
            var device = StandIn.Setup(StandIn.PairedMouse);
            Common.NextPage = PageIndex.DongleUpdate;
            var seen = new List<string>();
            var clicker = new Timer { Interval = 200 };
            clicker.Tick += (sender, e) =>
            {
                foreach (Form page in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    if (page is ConectAtherisMS && Common.mouseconn)
                    {
                        seen.Add(page.GetType().Name);
                        StandIn.Find<Button>(page, "buttonCancel").PerformClick();
                    }
                    else if (page is FormSummary)
                    {
                        seen.Add(StandIn.Find<Label>(page, "labelResult").Text);
                        StandIn.Find<Button>(page, "buttonClose").PerformClick();
                    }
                }
            };
            clicker.Start();
            // RunPages blocks until the loop ends while the timer keeps ticking on this thread's
            // message loop. The expected list fixes both the order of the two pages and the
            // summary's result text.
            Program.RunPages(device);
            clicker.Stop();
            Assert.Equal(new[] { "ConectAtherisMS", ResourceStr.nodevupdated }, seen);
            Assert.Equal(PageIndex.Close, Common.NextPage);
        }
    }
}
