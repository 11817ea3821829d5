/*
 * Pads a text with eight spaces and runs each full 8-byte block through RC5CryptoAlgorithm, using
 * 12 rounds and a 64-byte key built by EnvolveKey; Decrypt reverses this. Both directions read
 * each block as two 32-bit words, transform them, and write the result back at the same offset.
 * Bytes after the last full block are copied unchanged, and Decrypt trims trailing spaces from the
 * result.
 */
using System;
using System.IO;
using System.Text;

namespace Welletec.Plm.Common.Protect
{
	/// <summary>
	/// Класс для работы с алгоритмом шифрования,используемым в токенах приложений клиентского ФО
	/// </summary>
	public class ApplicationTokenCryptoAlgorithm
	{
		/// <summary>
		/// Метод для шифрования сообщения
		/// </summary>
		/// <param name="key">Ключ</param>
		/// <param name="text">Сообщение для шифрования</param>
		/// <returns>Зашифрованное сообщение</returns>
		public static string Encrypt(string key, string text)
		{
			var rc5 = new RC5CryptoAlgorithm(EnvolveKey(key), 12);

			// With eight extra bytes there is always at least one full block. For example, a
			// 5-character text gives 13 bytes: bytes 0–7 form one encrypted block and bytes 8–12
			// are copied as spaces.
			var dataBytes = new byte[text.Length + 8];
			CurrentEncoding.Current.GetBytes(text, 0, text.Length, dataBytes, 0);

			for (var i = text.Length; i < dataBytes.Length; i++)
			{
				// Padding with spaces (32) is what TrimEnd(' ') removes in Decrypt, so any
				// trailing spaces in the original text are also gone after decryption.
				dataBytes[i] = 32;
			}

			var cryptedArray = new byte[dataBytes.Length];
			var cryptedBytes = new BinaryWriter(new MemoryStream(cryptedArray, true));

			int i2;
			// Masking with ~7 rounds the length down to a multiple of 8, so the loop handles whole
			// blocks only and leaves i2 at the start of the tail.
			for  (i2 = 0; i2 < (dataBytes.Length & ~7); )  {
				var words = BitConverter.ToUInt32(dataBytes, i2);
				i2 += 4;
				var words2 = BitConverter.ToUInt32(dataBytes, i2);
				i2 += 4;
				
				(uint word1, uint word2) = rc5.Encrypt(words, words2);

				// The writer's position moves 8 bytes per block in step with i2, so each cipher
				// block lands at the offset it was read from.
				cryptedBytes.Write(word1);
				cryptedBytes.Write(word2);
			}

			while (i2 < dataBytes.Length)
			{
				cryptedArray[i2] = dataBytes[i2];
				i2++;
			}

			return CurrentEncoding.GetString(cryptedArray);
		}

		/// <summary>
		/// Метод для расшифровки сообщения
		/// </summary>
		/// <param name="key">Ключ</param>
		/// <param name="cryptedText">Зашифрованное сообщение</param>
		/// <returns>Расшифрованное сообщение</returns>
		public static string Decrypt(string key, string cryptedText)
		{
			var data = CurrentEncoding.GetBytes(cryptedText);

			var rc5 = new RC5CryptoAlgorithm(EnvolveKey(key), 12);

			var decryptedArray = new byte[data.Length];
			var decryptedBytes = new BinaryWriter(new MemoryStream(decryptedArray, true));

			int i;
			// The block boundaries here match Encrypt, so each block is decrypted at the offset
			// where it was encrypted.
			for (i = 0; i < (data.Length & ~7); )
			{
				var words = BitConverter.ToUInt32(data, i);
				i += 4;
				var words2 = BitConverter.ToUInt32(data, i);
				i += 4;

				(uint word1, uint word2) = rc5.Decrypt(words, words2);
					
				decryptedBytes.Write(word1);
				decryptedBytes.Write(word2);
			}

			while (i < decryptedArray.Length)
			{
				decryptedArray[i] = data[i];
				i++;
			}

			// This strips the space padding added by Encrypt.
			return CurrentEncoding.GetString(decryptedArray).TrimEnd(' ');
		}

		/// <summary>
		/// Needs a key of at least seven ASCII characters, because positions 3 and 6 are
		/// overwritten with fixed bytes before expansion.
		/// </summary>
		private static byte[] EnvolveKey(string key)
		{
			var keyBytes = Encoding.ASCII.GetBytes(key);
			keyBytes[3] = 34;
			keyBytes[6] = 31;

			var realKey = new byte[64];
			for (var i = 0; i < realKey.Length; i++)
			{
				// Repeats the key bytes cyclically to 64 bytes. For example, with a 10-byte key,
				// realKey[10] is keyBytes[0]. The length of 64 is within the 1–255 range that
				// RC5CryptoAlgorithm accepts.
				realKey[i] = keyBytes[i % keyBytes.Length];
			}

			return realKey;
		}
	}
}
