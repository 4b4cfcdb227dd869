// Stand-in for the PC's Bluetooth adapter and the paired mouse behind the Windows Bluetooth API.
//
// State file, its path in the environment variable FWU_BT_STATE, one key=value a line:
//   Adapter=1        the PC has a Bluetooth adapter (0: none)
//   LowEnergy=1      the adapter supports Bluetooth LE
//   Radio=On         Bluetooth is on (Off: off; the stand-in bthprops.cpl switches it on)
//   VID=2F1E PID=0062 Address=c0ffee000010    the paired mouse (no Address: none paired)
//   Version=1.2.0    its firmware version
//   Dfu=1            its DFU service is shown, at Address + 1 (0: not shown)
//   CorruptBlock=-1  index of the image block that arrives damaged, as over a bad radio link
//   PowerOff=-1      index of the control write of an update, counted from the select of the init
//                    packet, that the mouse takes and then is switched off: it sends no reply
//                    and its DFU service is gone (Dfu=0)
//
// Vendor service: the client writes 8 bytes, byte 5 = 0x81, on the write characteristic; the
// mouse answers on the read characteristic with bytes 0..2 = version and byte 7 = 0x02.
//
// DFU service 0000fe59: control point (write, notify) and packet characteristic (write without
// response). The client writes on the control point:
//   06 part            Select. Part 1 is the init packet, 2 the firmware image. Selecting the
//                      init packet starts a new update: what was received of both parts is dropped;
//                      selecting the image drops what was received of the image.
//   01 part len(4)     Create: opens a block of len bytes (little-endian), at most the part's
//                      maximum, of the selected part; the client then writes its bytes on the
//                      packet characteristic in slices.
//   03                 Checksum: closes the block, which must hold exactly len bytes.
//   04                 Execute: the init packet must be received; executing the image makes the
//                      received image the mouse's firmware, whose version is then bytes 0..2 of the
//                      received init packet, and the mouse leaves DFU mode.
// Each control write is answered by a notification: 60 status crc(4) max(4), status 01 for
// success and 02 for a refused step, crc the CRC-32 of all bytes received of the selected part,
// max its largest block (init packet 256, image 4096). On execute of the image the received init
// packet and image are written to received-init.bin and received-image.bin beside the state file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Windows.Devices.Bluetooth
{
    internal static class StandInMouse
    {
        static readonly Guid VendorService = new Guid("165c1de0-b8e0-4f7f-8aa8-0e5246d784ca");
        static readonly Guid VendorRead = new Guid("1bea8449-66cf-44b0-a76f-0ad11dc2f11c");
        static readonly Guid VendorWrite = new Guid("1f6b13df-c49f-4398-82e1-c7fca176e74c");
        static readonly Guid DfuService = new Guid("0000fe59-0000-1000-8000-00805f9b34fb");
        static readonly Guid DfuControl = new Guid("8ec90001-f315-4f60-9fb8-838830daea50");
        static readonly Guid DfuPacket = new Guid("8ec90002-f315-4f60-9fb8-838830daea50");
        static readonly object dfuLock = new object();
        static readonly List<byte>[] received = { null, new List<byte>(), new List<byte>() };
        static int part = 1, imageBlocks, controlWrites;
        static List<byte> block;
        static int blockLength;

        static string StatePath => Environment.GetEnvironmentVariable("FWU_BT_STATE");

        static Dictionary<string, string> Read() =>
            File.ReadAllLines(StatePath).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());

        internal static string Setting(string key) => Read().TryGetValue(key, out string value) ? value : "";

        static void Save(string key, string value) =>
            File.WriteAllLines(StatePath, Read().Where(p => p.Key != key).Select(p => p.Key + "=" + p.Value).Concat(new[] { key + "=" + value }));

        internal static bool RadioOn() => Setting("Adapter") == "1" && Setting("Radio") == "On";

        /// <summary>The Ids of the paired mouse's services with that UUID, as Windows builds them.</summary>
        internal static IEnumerable<string> ServiceIds(Guid uuid)
        {
            var s = Read();
            if (!RadioOn() || !s.ContainsKey("Address"))
                yield break;
            ulong address = Convert.ToUInt64(s["Address"], 16);
            if (uuid == VendorService)
                yield return Id(uuid, s, address, "000C");
            if (uuid == DfuService && s["Dfu"] == "1")
                yield return Id(uuid, s, address + 1, "0010");
        }

        static string Id(Guid uuid, Dictionary<string, string> s, ulong address, string handle) =>
            @"\\?\BTHLEDevice#{" + uuid + "}_Dev_VID&02" + s["VID"].ToLower() + "_PID&" + s["PID"].ToLower() + "_REV&0001_"
            + address.ToString("x12") + "#8&2c1c8f1&0&" + handle + "#{6e3bb679-4372-40c8-9eaa-4509df260cd8}";

        internal static GattDeviceService Open(string deviceId)
        {
            foreach (var uuid in new[] { VendorService, DfuService })
            {
                if (!ServiceIds(uuid).Contains(deviceId))
                    continue;
                var service = new GattDeviceService(uuid);
                foreach (var characteristic in uuid == VendorService ? new[] { VendorRead, VendorWrite } : new[] { DfuControl, DfuPacket })
                    new GattCharacteristic(service, characteristic);
                return service;
            }
            return null;
        }

        internal static GattCommunicationStatus Write(GattCharacteristic characteristic, byte[] data)
        {
            if (!characteristic.Reachable())
                return GattCommunicationStatus.Unreachable;
            if (characteristic.Uuid == VendorWrite && data.Length == 8 && data[5] == 0x81)
            {
                byte[] version = Setting("Version").Split('.').Select(byte.Parse).ToArray();
                characteristic.Service.Characteristics.First(c => c.Uuid == VendorRead).Notify(new byte[] { version[0], version[1], version[2], 0, 0, 0, 0, 0x02 });
            }
            else if (characteristic.Uuid == DfuPacket)
            {
                lock (dfuLock)
                {
                    if (part == 2 && block != null && block.Count == 0 && imageBlocks == int.Parse(Setting("CorruptBlock")))
                        data[0] ^= 0xFF;
                    block?.AddRange(data);
                }
            }
            else if (characteristic.Uuid == DfuControl)
            {
                byte[] reply = Control(data);
                if (controlWrites++.ToString() == Setting("PowerOff"))
                    Save("Dfu", "0");
                else
                    characteristic.Notify(reply);
            }
            return GattCommunicationStatus.Success;
        }

        static byte[] Control(byte[] command)
        {
            lock (dfuLock)
            {
                bool ok = true;
                switch (command[0])
                {
                    case 0x06:
                        part = command[1];
                        if (part == 1)
                        {
                            received[1].Clear();
                            controlWrites = 0;
                        }
                        received[2].Clear();
                        imageBlocks = 0;
                        block = null;
                        break;
                    case 0x01:
                        blockLength = BitConverter.ToInt32(command, 2);
                        ok = command[1] == part && blockLength > 0 && blockLength <= MaxBlock();
                        block = ok ? new List<byte>() : null;
                        break;
                    case 0x03:
                        ok = block != null && block.Count == blockLength;
                        if (ok)
                        {
                            received[part].AddRange(block);
                            imageBlocks += part - 1;
                        }
                        block = null;
                        break;
                    case 0x04:
                        ok = received[1].Count >= 3 && (part == 1 || received[2].Count > 0);
                        if (ok && part == 2)
                            TakeImage();
                        break;
                    default:
                        ok = false;
                        break;
                }
                byte[] reply = new byte[10];
                reply[0] = 0x60;
                reply[1] = (byte)(ok ? 0x01 : 0x02);
                BitConverter.GetBytes(System.IO.Hashing.Crc32.HashToUInt32(received[part].ToArray())).CopyTo(reply, 2);
                BitConverter.GetBytes(MaxBlock()).CopyTo(reply, 6);
                return reply;
            }
        }

        static int MaxBlock() => part == 1 ? 256 : 4096;

        static void TakeImage()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(StatePath));
            File.WriteAllBytes(Path.Combine(folder, "received-init.bin"), received[1].ToArray());
            File.WriteAllBytes(Path.Combine(folder, "received-image.bin"), received[2].ToArray());
            Save("Version", string.Join(".", received[1].Take(3)));
        }
    }
}
