using System;
using System.ServiceProcess;
using Microsoft.Win32;
using Windows.Devices.Bluetooth;
using Windows.Devices.Radios;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// What the pages ask of the PC: the Bluetooth state through the Windows Bluetooth API, the
    /// Windows version from the registry, and stopping the vendor's services.
    /// </summary>
    public class DeviceInterface
    {
        private const string CurrentVersionKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public void haveBT(ref bool havebt, ref bool bton, ref bool supportble)
        {
            BluetoothAdapter adapter = BluetoothAdapter.GetDefaultAsync().Result;
            havebt = adapter != null;
            supportble = havebt && adapter.IsLowEnergySupported;
            bton = havebt && adapter.GetRadioAsync().Result.State == RadioState.On;
        }

        /// <summary>
        /// A service that is not installed or not running throws InvalidOperationException, and
        /// Mono has no service control (NotImplementedException); either way the update goes on.
        /// </summary>
        public void StopSvc(string name)
        {
            try
            {
                new ServiceController(name).Stop();
            }
            catch (InvalidOperationException)
            {
            }
            catch (NotImplementedException)
            {
            }
        }

        /// <summary>
        /// Windows 10 and later write CurrentMajorVersionNumber; older versions only CurrentVersion,
        /// "6.2" for Windows 8 and "6.3" for 8.1.
        /// </summary>
        public bool IsWin10orGreater()
        {
            return Convert.ToInt32(Registry.GetValue(CurrentVersionKey, "CurrentMajorVersionNumber", 0)) >= 10;
        }

        public bool IsWin8orGreater()
        {
            return IsWin10orGreater() || WindowsVersion() >= new Version(6, 2);
        }

        public bool IsWin8point1()
        {
            return !IsWin10orGreater() && WindowsVersion() == new Version(6, 3);
        }

        private static Version WindowsVersion()
        {
            return new Version((string)Registry.GetValue(CurrentVersionKey, "CurrentVersion", "0.0"));
        }
    }
}
