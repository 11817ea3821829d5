/*
 * Re-encodes Windows-1251 bytes as UTF-8, returning a stream positioned at its start or the
 * decoded text.
 */
using System.IO;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Tools
{
    internal static class Win1251ToUtf8Converter
    {
        public static Stream ConvertToStream(this byte[] win1251Bytes)
        {
            var utf8 = Encoding.Convert(Encoding.GetEncoding(1251), Encoding.UTF8, win1251Bytes);

            var memoryStream = new BinaryWriter(new MemoryStream());
            // Only one trailing zero byte is dropped: with five UTF-8 bytes ending in 0x00, four
            // are written.
            var length = utf8.Length > 0 && utf8[utf8.Length - 1] == 0 ? utf8.Length - 1 : utf8.Length;
            memoryStream.Write(utf8, 0, length);
            // The stream is rewound so readers start at the first byte.
            memoryStream.BaseStream.Position = 0;
            return memoryStream.BaseStream;
        }

        public static string ConvertToText(byte[] win1251Bytes)
        {
            // Disposing the reader also closes the stream.
            using (var stream = ConvertToStream(win1251Bytes))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
