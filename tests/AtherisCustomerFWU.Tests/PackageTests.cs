/*
 * Checks the package-reading side of the updater against the sample package and against hand-built
 * data. It covers the CRC-32 accumulator, the UpdateInfo values read from the resources file
 * (including a modified copy written by StandIn.Package), and the parsing of a 32-byte query
 * report. Each UpdateInfo test calls StandIn.Setup first, which points Common.resfile at the
 * sample package and resets Common's shared state.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace AtherisCustomerFWU.Tests
{
    public class PackageTests
    {
        [Fact]
        public void Crc32_IsTheStandardCrcOfTheBytesAddedSinceTheReset()
        {
            var crc = new Crc32();
            crc.AddData(Encoding.ASCII.GetBytes("an earlier try"));
            // ResetCRC must discard the earlier bytes. 0xCBF43926 is the standard CRC-32 check
            // value of "123456789", so the assert also shows that data fed in over two calls
            // accumulates as one stream.
            crc.ResetCRC();
            crc.AddData(Encoding.ASCII.GetBytes("1234"));
            crc.AddData(Encoding.ASCII.GetBytes("56789"));
            Assert.Equal(0xCBF43926u, crc.Value);
        }

        [Fact]
        public void UpdateInfo_ReadsTheSamplePackage_AndWritesItsInitPacketAndImage()
        {
            StandIn.Setup(StandIn.PairedMouse);
            var info = new UpdateInfo();
            Assert.Equal("Ixtelin Atheris", info.GetProductName());
            Assert.Equal("1.03.00", info.MouseFWVer);
            byte[] init = File.ReadAllBytes(Common.GetFWFileName(true));
            var crc = new Crc32();
            crc.AddData(init);
            // The init packet's length and CRC, computed here from the file on disk, must match
            // the values UpdateInfo reads from the package.
            Assert.Equal(info.GetInitPKTDataLen(), init.Length);
            Assert.Equal(info.GetInitPKTDataCRC(), crc.Value);
            Assert.Equal(info.GetFWDDataLen(), new FileInfo(Common.GetFWFileName(false)).Length);
        }

        [Fact]
        public void UpdateInfo_WithAFlashUpdate_ReadsTheFlashVersionAndType_ApartFromTheNxpOnes()
        {
            StandIn.Setup(StandIn.PairedMouse);
            // The copy replaces only these six entries and keeps every other entry from the
            // sample. Setting Common.resfile before constructing UpdateInfo makes it read this
            // copy.
            Common.resfile = StandIn.Package(new Dictionary<string, object>
            {
                { "UpdateNXP", "True" }, { "DockNXPFWVer", "2.01" }, { "DockNXPFWType", "1" },
                { "UpdateFlash", "True" }, { "DockFlashFWVer", "3.05" }, { "DockFlashFWType", "2" },
            });
            var info = new UpdateInfo();
            Assert.Equal("2.01", info.GetDockNXPFWVer());
            Assert.Equal("3.05", info.GetFlashNewVer());
            Assert.Equal(2, info.GetFlashFWType());
        }

        [Fact]
        public void RC_QUERY_ParsesA32ByteReport()
        {
            byte[] report = new byte[32];
            report[0] = 0x05;
            report[1] = 0x1E;
            report[2] = 0xAB;
            report[3] = 0xCD;
            report[4] = 0x83;
            report[6] = 0x81;
            report[7] = 0x22;
            // Bytes 20 to 23 holding 1, 2, 3, 4 must read back as Rx_guid 0x04030201, so that
            // field is read little-endian.
            new byte[] { 1, 2, 3, 4 }.CopyTo(report, 20);
            report[26] = 7;
            report[27] = 9;
            report[30] = 0x5A;
            report[31] = 0x03;
            var query = new RC_QUERY(report);
            Assert.Equal(5, query.RC);
            Assert.Equal(0x1E, query.Len);
            Assert.Equal(1, query.Spec.DFU);
            Assert.Equal(3, query.Spec.Tx_type);
            Assert.Equal(1, query.Spec.Rx_Type);
            Assert.Equal(0x8122ABCDu, query.Spec.Tx_guid);
            Assert.Equal(0x04030201u, query.Spec.Rx_guid);
            Assert.Equal(7, query.Spec.Current_profile);
            Assert.Equal(9, query.Spec.Purpose);
            Assert.Equal(0x5A, query.Spec.Last_DL_status);
            Assert.Equal(1, query.Spec.Dongle_ready_status);
        }
    }
}
