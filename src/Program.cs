using System;
using System.Threading;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    static class Program
    {
        /// <summary>
        /// Reads the firmware package in the current folder, asks the PC for its Windows version
        /// and Bluetooth state, shows the welcome page and then each page it leads to.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Thread.CurrentThread.CurrentUICulture = CLocalize.getInstance().getCulture();
            Common.updateInfo = new UpdateInfo();
            DeviceInterface device = new DeviceInterface();
            bool ossupport = device.IsWin8orGreater(), havebt = false, bton = false, supportble = false;
            if (ossupport)
            {
                device.haveBT(ref havebt, ref bton, ref supportble);
            }
            Application.Run(new FormWelcome(device, ossupport, havebt, bton, supportble));
            RunPages(device);
            Common.RestoreSleep();
        }

        /// <summary>
        /// Shows the page that Common.NextPage names, each time the last one closes, until it is
        /// Close.
        /// </summary>
        public static void RunPages(DeviceInterface device)
        {
            while (Common.NextPage != PageIndex.Close)
            {
                Application.Run(NewPage(Common.NextPage, device));
            }
        }

        private static Form NewPage(PageIndex page, DeviceInterface device)
        {
            switch (page)
            {
                // ConectDFUMS is the page that adds and connects the mouse in DFU mode.
                case PageIndex.AddDfuMS:
                case PageIndex.ConectDFUMS:
                    return new ConectDFUMS(device);
                case PageIndex.MouseUpdate:
                    return new MouseUpdate(device);
                // RemoveDevice is the page that removes the old pairing.
                case PageIndex.RemoveDFUMS:
                case PageIndex.RemoveDevice:
                    return new RemoveDevice(device);
                case PageIndex.FormSummary:
                    return new FormSummary();
                // This product has no dongle step: the flow goes on to the mouse.
                case PageIndex.DongleUpdate:
                case PageIndex.ConectAtherisMS:
                default:
                    return new ConectAtherisMS(device);
            }
        }
    }
}
