/*
 * Re-encodes Windows-1251 bytes as UTF-8, returning either a stream rewound to the start or the
 * decoded string read back from it.
 */
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Tools;

internal static class Win1251ToUtf8Converter
{
	public static Stream ConvertToStream(byte[] win1251Bytes)
	{
		var utf8Bytes = Encoding.Convert(Encoding.GetEncoding(1251), Encoding.UTF8, win1251Bytes);
		var writer = new BinaryWriter(new MemoryStream());

		// A single trailing zero byte is dropped, e.g. four bytes ending in 0x00 write only three.
		var length = utf8Bytes.Length > 0 && utf8Bytes[^1] == 0 
			? utf8Bytes.Length - 1 
			: utf8Bytes.Length;
			
		writer.Write(utf8Bytes, 0, length);
		writer.BaseStream.Position = 0;

		return writer.BaseStream;
	}

	public static string ConvertToText(byte[] win1251Bytes)
	{
		using var stream = ConvertToStream(win1251Bytes);
		using var reader = new StreamReader(stream);
		return reader.ReadToEnd();
	}
}
