/*
 * Encrypts and decrypts pairs of 32-bit words with RC5. The word rotations take their shift counts
 * from the data. The constructor checks the key length and round count, then builds a table of
 * 2·(rounds+1) words from the key. Encrypt and Decrypt both read this table, applying the rounds
 * in opposite order.
 */
using System;

namespace Welletec.Plm.Common.Protect
{
	/// <summary>
	/// Реализация алгоитма RC5
	/// </summary>
	public class RC5CryptoAlgorithm
	{
		private readonly int _rounds;
		private readonly uint[] _keyTable;

		public RC5CryptoAlgorithm(byte[] key, int rounds)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			// Keys of 1–255 bytes are accepted. A null key is rejected first.
			if (key.Length < 1 || key.Length > 255)
			{
				throw new ArgumentOutOfRangeException("key.Length");
			}

			if (rounds < 1 || rounds > 255)
			{
				throw new ArgumentOutOfRangeException("rounds");
			}

			_rounds = rounds;
			_keyTable = BuildExpandedKeyTable(key, _rounds);
		}

		public (uint word1, uint word2) Encrypt(uint a, uint b)
		{
			a += _keyTable[0];
			b += _keyTable[1];

			// Round i uses table entries 2i and 2i+1, so with 12 rounds it reads up to index 25 of
			// a 26-word table.
			for (var i = 1; i < _rounds + 1; ++i)
			{
				// Only the low five bits of b act as the rotation count, because C# masks shift
				// counts for uint.
				a = RotateLeft(a ^ b, (int)b) + _keyTable[2 * i];
				b = RotateLeft(b ^ a, (int)a) + _keyTable[2 * i + 1];
			}

			return (a, b);
		}

		public (uint word1, uint word2) Decrypt(uint a, uint b)
		{
			// Undoes the rounds from last to first, reversing each step of Encrypt exactly:
			// subtract, rotate right, then XOR.
			for (var i = _rounds; i > 0; --i)
			{
				b = RotateRight(b - _keyTable[2 * i + 1], (int)a) ^ a;
				a = RotateRight(a - _keyTable[2 * i], (int)b) ^ b;
			}

			b -= _keyTable[1];
			a -= _keyTable[0];

			return (a, b);
		}

		private static uint[] BuildExpandedKeyTable(byte[] key, int rounds)
		{
		  var keyLength = key.Length;

		  // Rounds up to whole 32-bit words. For example, a 64-byte key gives 16 words and a
		  // 5-byte key gives 2.
		  var keyTableLength = keyLength % 4 > 0 ? keyLength / 4 + 1 : keyLength / 4;

		  var expandedKey = new uint[keyTableLength];

		  for (var i = keyLength - 1; i >= 0; i--)
		  {
				// Packs four bytes per word with the first byte lowest. For example, bytes 1,2,3,4
				// become 0x04030201.
				expandedKey[i / 4] = RotateLeft(expandedKey[i / 4], 8) + key[i];
		  }

		  var tableLength = 2 * (rounds + 1);

		  var keyTable = new uint[tableLength];

		  // The table is seeded from a fixed start value and a fixed step before the key is mixed
		  // in.
		  keyTable[0] = 3084996963;

		  for (var i = 1; i < tableLength; i++)
		  {
				keyTable[i] = keyTable[i - 1] + 0x9E3779B9;
		  }

		  uint leftMessageChunk = 0;
		  uint rightMessageChunk = 0;
		  // Both arrays are cycled three times over the longer one. With 12 rounds and a 64-byte
		  // key that is 3·max(26,16) = 78 steps.
		  var iterations = 3 * Math.Max(tableLength, keyTableLength);

		  var keyTableIndex = 0;
		  var expandedKeyIndex = 0;

		  for (var i = 0; i < iterations; i++)
		  {
				leftMessageChunk = keyTable[keyTableIndex] = RotateLeft(keyTable[keyTableIndex] + leftMessageChunk + rightMessageChunk, 3);
				rightMessageChunk = expandedKey[expandedKeyIndex] = RotateLeft(expandedKey[expandedKeyIndex] + leftMessageChunk + rightMessageChunk, (int)(leftMessageChunk + rightMessageChunk));

				keyTableIndex = (keyTableIndex + 1) % tableLength;
				expandedKeyIndex = (expandedKeyIndex + 1) % keyTableLength;
		  }
		  
		  return keyTable;
		}

		/// <summary>
		/// Циклический сдвиг влево
		/// </summary>
		/// <param name="a">Число, для которого будет делаться циклический сдвиг</param>
		/// <param name="offset">На сколько будет циклический сдвиг влево</param>
		private static uint RotateLeft(uint a, int offset)
		{
			// C# masks the shift count to its low five bits, so -offset acts as 32 - offset. An
			// offset of 0 or 32 returns a unchanged.
			return a << offset | a >> -offset;
		}

		/// <summary>
		/// Циклический сдвиг вправо
		/// </summary>
		/// <param name="a">Число, для которого будет делаться циклический сдвиг</param>
		/// <param name="offset">На сколько будет циклический сдвиг вправо</param>
		private static uint RotateRight(uint a, int offset)
		{
			return a >> offset | a << -offset;
		}
	}
}
