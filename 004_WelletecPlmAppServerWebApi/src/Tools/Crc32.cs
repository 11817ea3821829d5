namespace Welletec.Plm.AppServer.WebApi.Tools
{
    /// <summary>
    /// Контрольная сумма CRC-32 содержимого файла.
    /// </summary>
    public static class Crc32
    {
        /// <summary>
        /// CRC-32 потока, прочитанного до конца.
        /// </summary>
        public static long ComputeHash(Stream stream)
        {
            var crc = new System.IO.Hashing.Crc32();
            crc.Append(stream);
            return crc.GetCurrentHashAsUInt32();
        }
    }
}
