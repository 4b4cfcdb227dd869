using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using AtherisCustomerFWU;
using Xunit;

// The pages share Common's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AtherisCustomerFWU.Tests
{
    /// <summary>
    /// Sets up the stand-ins from stubs/ for one test: the mouse's state file in a folder of its
    /// own, the stand-in settings applet on PATH, Windows 10 in the registry, the sample package.
    /// </summary>
    static class StandIn
    {
        public const string PairedMouse = "Adapter=1\nLowEnergy=1\nRadio=On\nVID=2F1E\nPID=0062\nAddress=c0ffee000010\nVersion=1.2.0\nDfu=1\nCorruptBlock=-1\n";
        static readonly string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));

        public static string Folder { get; private set; }

        public static DeviceInterface Setup(string state)
        {
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fwu-test-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(Folder, "mouse.state"), state);
            Environment.SetEnvironmentVariable("FWU_BT_STATE", Path.Combine(Folder, "mouse.state"));
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(stubs, "registry"));
            if (!Environment.GetEnvironmentVariable("PATH").Contains(stubs))
                Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Common.resfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fwfiles.resources");
            if (Common.updateInfo == null)
                Common.updateInfo = new UpdateInfo();
            Common.updateInfo.SetCurMouseFWVer("");
            Common.updateInfo.SetMouseSameVer(-1);
            Common.reconnect = Common.mouseconn = Common.MousePass = Common.dfuconn = Common.dfuexist = false;
            Common.NextPage = PageIndex.Close;
            return new DeviceInterface();
        }

        /// <summary>Writes a copy of the sample package with some entries changed, and returns its path.</summary>
        public static string Package(IDictionary<string, object> changes)
        {
            string path = Path.Combine(Folder, "fwfiles.resources");
            using (var sample = new ResourceSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fwfiles.resources")))
            using (var writer = new ResourceWriter(path))
            {
                foreach (DictionaryEntry entry in sample)
                    if (!changes.ContainsKey((string)entry.Key))
                        writer.AddResource((string)entry.Key, entry.Value);
                foreach (var change in changes)
                    writer.AddResource(change.Key, change.Value);
            }
            return path;
        }

        public static string State(string key) =>
            File.ReadAllLines(Path.Combine(Folder, "mouse.state")).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Runs the form's messages until done holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Closes any message box the page opens on this thread, so that a page that stops to ask
        /// fails its test instead of waiting for a click.
        /// </summary>
        public static Timer DismissMessageBoxes(Form page)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != page && f.Modal).ToArray())
                    box.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            return timer;
        }

        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            PumpUntil(() => false, 1);
            return form;
        }

        /// <summary>Connects the mouse's DFU service as the program does, through its pairing pages.</summary>
        public static void ConnectDfu(DeviceInterface device)
        {
            using (var pairing = Show(new ConectAtherisMS(device)))
                Assert.True(PumpUntil(() => Common.mouseconn, 15));
            using (var dfu = Show(new ConectDFUMS(device)))
                Assert.True(PumpUntil(() => Common.dfuconn, 20));
        }
    }
}
