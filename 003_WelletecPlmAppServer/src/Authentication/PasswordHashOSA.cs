using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Cryptography.KeyDerivation;

namespace Welletec.Plm.AppServer.Authentication;

/// <summary>
/// Хэш пароля, вычисляемый по алгоритму PBKDF2 (HMAC-SHA256)
/// </summary>
public class PasswordHashOSA : PasswordHash
{
   private const PasswordHashVersion HashVersion = PasswordHashVersion.OSA;

   /// <summary>
   /// Длина в байтах значения хэша пароля
   /// </summary>
   public const int PASSWORD_HASH_LENGTH = 32;
   /// <summary>
   /// Длина в байтах случайного значения соли
   /// </summary>
   public const int SALT_LENGTH = 22;

   /// <summary>
   /// Значение соли
   /// </summary>
   private readonly byte[] _salt;
   /// <summary>
   /// Значение хэша пароля
   /// </summary>
   private readonly byte[] _passwordHash;
   /// <summary>
   /// Оригинальный хэш пароля, полученный при загрузке из базы данных в случае если был загружен хэш
   /// алгоритма, соответствующего <see cref="HashVersion"/>
   /// </summary>
   private readonly byte[]? _originalHash;

   /// <summary>
   /// Конструирует хэш пароля для нового указанного пароля на основе данной соли
   /// </summary>
   /// <param name="salt">Значение соли для конструирования данных для нового хэша пароля</param>
   /// <param name="password">Пароль для которого создается хэш</param>
   public PasswordHashOSA(byte[] salt, string password)
   {
      _salt = salt;
      _passwordHash = ComputePasswordHash(password);
   }

   /// <summary>
   /// Конструирует хэш пароля на основе данных, полученных из базы данных
   /// </summary>
   /// <param name="hash">Данные хэша пароля</param>
   public PasswordHashOSA(byte[] hash)
   {
      // The raw stored bytes are kept so that ValidatePassword can fall back to a legacy hash
      // embedded between the version and the salt.
      _originalHash = hash;
      using var reader = new BinaryReader(new MemoryStream(hash, false));
      // Stored layout is a 4-byte version, then the 32-byte hash, then the 22-byte salt (58
      // bytes). ReadBytes returns shorter arrays on truncated input rather than throwing.
      if ((PasswordHashVersion)reader.ReadInt32() != PasswordHashVersion.OSA) throw new InvalidDataException();

      _passwordHash = reader.ReadBytes(PASSWORD_HASH_LENGTH);
      _salt = reader.ReadBytes(SALT_LENGTH);
   }

   /// <summary>
   /// Вычисляет массив байт, соответствующий хэшу пароля для записи в базу данных
   /// </summary>
   /// <returns>Данные хэша пароля</returns>
   public override byte[] ComputeHash()
   {
      // Capacity is 4 + 32 + 22 = 58 bytes. The order must match the loading constructor: version,
      // hash, salt.
      using var hash = new MemoryStream(4 + _passwordHash.Length + _salt.Length);
      // The encoding has no effect because only byte arrays are written.
      using var writer = new BinaryWriter(hash, System.Text.Encoding.Unicode, true);
      writer.Write(BitConverter.GetBytes((int)HashVersion));
      writer.Write(_passwordHash);
      writer.Write(_salt);
      writer.Flush();
      return hash.ToArray();
   }

   public override bool ValidatePassword(string password)
   {
      var passwordHash = ComputePasswordHash(password);
      if (_passwordHash.SequenceEqual(passwordHash)) return true;

      // Fallback: a record whose middle part (between the 4-byte version and the trailing 22-byte
      // salt) is a legacy hash. With nothing between them there is nothing to try.
      if (_originalHash is null ||
          _originalHash.Length <= sizeof(int) + SALT_LENGTH)
         return false;

      var algorithmHash = _originalHash.Skip(4).SkipLast(SALT_LENGTH).ToArray();

      // The middle bytes are treated as an embedded hash only if their first four bytes name a
      // defined version.
      if (!IsAlgorithmHash(algorithmHash))
         return false;

      var algorithm = PasswordHash.CreateFromHash(algorithmHash);
      return algorithm.ValidatePassword(password);
   }

   private static bool IsAlgorithmHash(byte[] algorithmHash)
   {
      using var reader = new BinaryReader(new MemoryStream(algorithmHash, false));
      var version = (PasswordHashVersion)reader.ReadInt32();
      return Enum.IsDefined(version);
   }

   private byte[] ComputePasswordHash(string password)
   {
      // Changing the PRF, the iteration count or the output length makes every stored OSA hash
      // stop validating.
      return KeyDerivation.Pbkdf2(
         password: password,
         salt: _salt,
         prf: KeyDerivationPrf.HMACSHA256,
         iterationCount: 10000,
         numBytesRequested: PASSWORD_HASH_LENGTH);
   }
}
