namespace AtherisCustomerFWU
{
    /// <summary>
    /// The standard CRC-32 of all bytes added since the last ResetCRC; Value is what the transfer
    /// compares with the CRC the device reports.
    /// </summary>
    public class Crc32
    {
        private readonly System.IO.Hashing.Crc32 crc = new System.IO.Hashing.Crc32();

        public uint Value
        {
            get { return crc.GetCurrentHashAsUInt32(); }
        }

        public void ResetCRC()
        {
            crc.Reset();
        }

        public void AddData(byte[] data)
        {
            crc.Append(data);
        }
    }
}
