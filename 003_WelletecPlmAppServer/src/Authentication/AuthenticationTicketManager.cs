/*
 * Turns an authentication ticket into opaque bytes and back. The ticket is XML-serialized and
 * AES-encrypted under a process-wide key with a fresh random IV. That IV is stored first, and an
 * HMAC-SHA256 over IV plus ciphertext is appended, giving the layout [16-byte
 * IV][ciphertext][32-byte MAC]. Decryption checks the MAC before decrypting anything. Both keys
 * are random static fields, so only the running process can read back its own tickets.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Authentication;

public static class AuthenticationTicketManager
{
   private const int KeyAndIVLengthBytes = 16;
   private const int MacLengthBytes = 32;
   
   public static byte[] GetEncryptedAuthenticationTicket(AuthenticationTicket ticket)
   {
      // This random value is passed as the IV and written at the start of the buffer so decryption
      // can recover it.
      byte[] key = GenerateRandom(KeyAndIVLengthBytes);

      using var aes = Aes.Create();
      using var transform = aes.CreateEncryptor(EncryptionKey, key);
      using var buffer = new MemoryStream();
      buffer.Write(key, 0, key.Length);

      using var cryptoStream = new CryptoStream(buffer, transform, CryptoStreamMode.Write);
      SerializeAuthenticationTicket(cryptoStream, ticket);
      // Writes the final padded block; without it the last block would be missing from the buffer.
      cryptoStream.FlushFinalBlock();
      byte[] data = buffer.ToArray();
      byte[] mac = HMACSHA256.HashData(MacKey, data);

      byte[] result = new byte[data.Length + mac.Length];
      Buffer.BlockCopy(data, 0, result, 0, data.Length);
      Buffer.BlockCopy(mac, 0, result, data.Length, mac.Length);
      return result;
   }

   public static AuthenticationTicket? DecryptAuthenticationTicket(byte[] encryptedTicket)
   {
      // At least IV plus MAC (48 bytes) is needed before the slicing below.
      if (encryptedTicket.Length < KeyAndIVLengthBytes + MacLengthBytes)
         throw new CryptographicException();

      int dataLength = encryptedTicket.Length - MacLengthBytes;
      byte[] expectedMac = HMACSHA256.HashData(
         (ReadOnlySpan<byte>)MacKey, encryptedTicket.AsSpan(0, dataLength));
      // The MAC is compared in fixed time and checked before decryption, so altered bytes are
      // never decrypted or deserialized.
      if (!CryptographicOperations.FixedTimeEquals(expectedMac, encryptedTicket.AsSpan(dataLength)))
         throw new CryptographicException();

      using var buffer = new MemoryStream(encryptedTicket, 0, dataLength, false);

      var key = new byte[KeyAndIVLengthBytes];
      // Reads the 16-byte IV and leaves the stream positioned at the ciphertext.
      buffer.Read(key, 0, key.Length);

      using var aes = Aes.Create();
      using var transform = aes.CreateDecryptor(EncryptionKey, key);

      using var cryptoStream = new CryptoStream(buffer, transform, CryptoStreamMode.Read);
      return DeserializeAuthenticationTicket(cryptoStream);
   }

   private static void SerializeAuthenticationTicket(Stream stream, AuthenticationTicket ticket)
   {
      var serializer = new XmlSerializer(typeof(AuthenticationTicket));
      serializer.Serialize(stream, ticket);
   }

   private static AuthenticationTicket? DeserializeAuthenticationTicket(Stream stream)
   {
      var serializer = new XmlSerializer(typeof(AuthenticationTicket));
      // Returns null when the XML yields another type.
      return serializer.Deserialize(stream) as AuthenticationTicket;
   }

   private static byte[] GenerateRandom(int length)
   {
      byte[] key = new byte[length];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
      {
         rng.GetBytes(key);
      }
      return key;
   }

   /// <summary>
   /// A new 16-byte (AES-128) key is made at each process start, so tickets issued earlier fail the
   /// MAC check with CryptographicException.
   /// </summary>
   private static readonly byte[] EncryptionKey = GenerateRandom(KeyAndIVLengthBytes);

   /// <summary>
   /// The MAC key is 32 bytes and separate from the encryption key.
   /// </summary>
   private static readonly byte[] MacKey = GenerateRandom(MacLengthBytes);
}
