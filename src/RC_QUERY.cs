using System.Runtime.InteropServices;

namespace AtherisCustomerFWU
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class RC_QUERY
    {
        public byte RC;
        public byte Len;
        public SPEC Spec;

        public RC_QUERY()
        {
            Reset();
        }

        /// <summary>
        /// buf needs at least 32 bytes, since the highest index read is 8 + 23 = 31. A shorter
        /// buffer throws IndexOutOfRangeException.
        /// </summary>
        public RC_QUERY(byte[] buf)
        {
            RC = buf[0];
            Len = buf[1];

            Spec = new SPEC();
            // Bit 7 of byte 4 is DFU and its low seven bits are Tx_type.
            Spec.DFU = (byte)(buf[4] >> 7);
            Spec.Rx_Type = (byte)((buf[6] >> 7) & 0x01);

            // Built from bytes 6, 7, 2, 3, most significant first. Byte 6 also supplies Rx_Type,
            // so that flag bit lands in the top byte.
            Spec.Tx_guid = (uint)((buf[6] << 24) | (buf[7] << 16) | (buf[2] << 8) | buf[3]);
         
            Spec.Tx_type = (byte)((buf[4]) & 0x7F);
            // Little-endian from bytes 20 to 23, e.g. 01 02 03 04 gives 0x04030201.
            Spec.Rx_guid = (uint)((buf[8 + 15] << 24) | (buf[8 + 14] << 16) | (buf[8 + 13] << 8) | buf[8 + 12]);

            //buf[26]
            Spec.Current_profile = buf[8 + 18];
            //buf[27]
            Spec.Purpose = buf[8 + 19];
            //buf[30]
            Spec.Last_DL_status = buf[8 + 22];
            Spec.Dongle_ready_status = (byte)((buf[8 + 23]) & 1);
        }

        public void Reset()
        {
            RC = 0;
            Len = 0;
            Spec = new SPEC();
        }

        public struct SPEC
        {
            public byte DFU;//12-5
            public byte Rx_Type;//14-7
            public uint Rx_guid;
            public uint Tx_guid;//14-5
            public byte Tx_type;//12-6~0
            public byte Current_profile;//26
            public byte Purpose;//27
            public byte Last_DL_status;//30
            public byte Dongle_ready_status;//31
        }
    }
}
