using System.IO;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Welletec.Plm.AppServer.Authentication;

/// <summary>
/// Базовый хэш пароля для СУБД Microsoft SQL Server, поддерживает разные алгоритмы вычисления хэша в зависимости от версии
/// </summary>
internal abstract class PasswordHashSqlServer : PasswordHash
{
   /// <summary>
   /// Stored layout for all SQL Server formats is a 4-byte version, then a 4-byte salt, then the
   /// hash. The salt comes before the hash, the opposite of the OSA and Oracle formats.
   /// </summary>
   private const int HashVersionLength = 4;  // Длина значения версии в байтах
   private const int HashSaltLength = 4;     // Длина значения соли в байтах
   /// <summary>
   /// Версия хэша пароля
   /// </summary>
   protected readonly PasswordHashVersion Version;
   /// <summary>
   /// Значение соли
   /// </summary>
   protected readonly byte[] Salt;
   /// <summary>
   /// Значение хэша пароля
   /// </summary>
   protected readonly byte[] PwdHash;

   /// <summary>
   /// Вычисляет значение хэша пароля на основе данных пароля и соли
   /// </summary>
   /// <param name="salt">Данные соли</param>
   /// <param name="password">Данные пароля</param>
   /// <returns>Данные хэша пароля</returns>
   protected abstract byte[] ComputePasswordHash(byte[] salt, byte[] password);

   /// <summary>
   /// Конструирует хэш пароля указанной версии
   /// </summary>
   /// <param name="salt">Значение соли</param>
   /// <param name="password">Пароль</param>
   /// <param name="version">Версия формата хэша</param>
   public PasswordHashSqlServer(int salt, string password, PasswordHashVersion version)
   {
      // ComputePasswordHash is a virtual call made from the base constructor, before any derived
      // constructor body runs, so overrides must not depend on fields of the derived class.
      Version = version;
      // The int salt becomes 4 bytes in machine byte order and must match what the loading
      // constructor reads back.
      Salt = BitConverter.GetBytes(salt);
      // Passwords are hashed as UTF-16LE bytes. ValidatePassword must use the same encoding.
      PwdHash = ComputePasswordHash(Salt, Encoding.Unicode.GetBytes(password));
   }

   /// <summary>
   /// Конструирует хэш пароля на основе данных, полученных из базы данных
   /// </summary>
   /// <param name="hash">Данные хэша паролья</param>
   /// <param name="pwdHashLength">Длина хэша пароля</param>
   public PasswordHashSqlServer(byte[] hash, int pwdHashLength)
   {
      using var reader = new BinaryReader(new MemoryStream(hash, false));
      // The version is not checked here. Each derived constructor rejects a mismatch after this
      // body has run.
      Version = (PasswordHashVersion)reader.ReadInt32();
      Salt = reader.ReadBytes(HashSaltLength);
      // On truncated input ReadBytes returns fewer bytes than requested instead of throwing.
      PwdHash = reader.ReadBytes(pwdHashLength);
   }

   /// <summary>
   /// Вычисляет массив байт, соответствующий хэшу пароля для записи в базу данных
   /// </summary>
   /// <returns>Данные хэша пароля</returns>
   public override byte[] ComputeHash()
   {
      // The write order version, salt, hash must stay in step with the loading constructor.
      using var hash = new MemoryStream(HashVersionLength + Salt.Length + PwdHash.Length);
      using var writer = new BinaryWriter(hash);
      writer.Write(BitConverter.GetBytes((int)Version));
      writer.Write(Salt);
      writer.Write(PwdHash);
      writer.Flush();
      return hash.ToArray();
   }

   /// <summary>
   /// Проверяет, правильный ли пароль указан
   /// </summary>
   /// <param name="password">Пароль</param>
   /// <returns><see langword="true"/> - если пароль верный; <see langword="false"/> - иначе</returns>
   public override bool ValidatePassword(string password)
   {
      var passwordHash = ComputePasswordHash(Salt, Encoding.Unicode.GetBytes(password));
      return PwdHash.SequenceEqual(passwordHash);
   }
}

/// <summary>
/// Хэш пароля, вычисленный в СУБД Microsoft SQL Server, и имеющий версию 0
/// (алгоритм вычисления используется в СУБД (версии 2000, 2005 и 2008) Microsoft SQL Server)
/// </summary>
internal class PasswordHashSqlServer2005 : PasswordHashSqlServer
{
   /// <summary>
   /// A SHA-1 hash is 20 bytes, so a full record is 4 + 4 + 20 = 28 bytes.
   /// </summary>
   private const int Sha1HashLength = 20;
   private const PasswordHashVersion HashVersion = PasswordHashVersion.SqlServer2005;

   /// <summary>
   /// Конструирует хэш пароля для нового указанного пароля на основе данной соли
   /// </summary>
   /// <param name="salt">Значение соли, для конструирования данных для нового хэша пароля</param>
   /// <param name="password">Пароль, для которого создается хэш</param>
   public PasswordHashSqlServer2005(int salt, string password)
       : base(salt, password, PasswordHashVersion.SqlServer2005)
   {
   }

   /// <summary>
   /// Конструирует хэш пароля на основе данных, полученных из базы данных
   /// </summary>
   /// <param name="hash">Данные хэша пароля</param>
   /// <exception cref="InvalidDataException">Обнаружены данные, представляющие хэш пароля неподдерживаемого формата</exception>
   public PasswordHashSqlServer2005(byte[] hash)
       : base(hash, Sha1HashLength)
   {
      // The literal 0 is the SqlServer2005 version number.
      if (Version != 0)
         throw new InvalidDataException();
   }

   /// <summary>
   /// Вычисляет полный хэш пароля, включая соль
   /// </summary>
   /// <param name="salt">Значение соли, сгенерированное случайным образом</param>
   /// <param name="password">Пароль пользователя, для которого рассчитывается хэш</param>
   /// <returns>Полный хэш пароля</returns>
   protected override byte[] ComputePasswordHash(byte[] salt, byte[] password)
   {
      using var sha1 = SHA1.Create();

      // Hash is SHA-1(UTF-16 password || salt). Feeding the salt first would produce a different
      // value.
      sha1.TransformBlock(password, 0, password.Length, null, 0);
      sha1.TransformFinalBlock(salt, 0, salt.Length);
      return sha1.Hash!;
   }
}

/// <summary>
/// Хэш пароля, вычисленный в СУБД Microsoft SQL Server, и имеющий версию 1
/// (алгоритм вычисления используется в СУБД (версий 2012, 2014, 2016 и 2017) Microsoft SQL Server)
/// </summary>
internal class PasswordHashSqlServer2012 : PasswordHashSqlServer
{
   /// <summary>
   /// A SHA-512 hash is 64 bytes, so a full record is 4 + 4 + 64 = 72 bytes.
   /// </summary>
   private const int Sha512HashLength = 64;
   private const PasswordHashVersion HashVersion = PasswordHashVersion.SqlServer2012;

   /// <summary>
   /// Конструирует хэш пароля для нового указанного пароля на основе данной соли
   /// </summary>
   /// <param name="salt">Значение соли для конструирования данных для нового хэша пароля</param>
   /// <param name="password">Пароль, для которого создается хэш</param>
   public PasswordHashSqlServer2012(int salt, string password)
       : base(salt, password, PasswordHashVersion.SqlServer2012)
   {
   }

   /// <summary>
   /// Конструирует хэш пароля на основе данных, полученных из базы данных
   /// </summary>
   /// <param name="hash">Данные хэша пароля</param>
   /// <exception cref="InvalidDataException">Обнаружены данные, представляющие хэш пароля неподдерживаемого формата</exception>
   public PasswordHashSqlServer2012(byte[] hash)
       : base(hash, Sha512HashLength)
   {
      // A record of another version read with this length is rejected here, after the base
      // constructor has parsed it.
      if (Version != PasswordHashVersion.SqlServer2012)
         throw new InvalidDataException();
   }

   /// <summary>
   /// Вычисляет полный хэш пароля, включая соль
   /// </summary>
   /// <param name="salt">Значение соли, сгенерированную случайным образом</param>
   /// <param name="password">Пароль пользователя, для которого рассчитывается хэш</param>
   /// <returns>Полный хэш пароля</returns>
   protected override byte[] ComputePasswordHash(byte[] salt, byte[] password)
   {
      using var sha512 = SHA512.Create();

      // Hash is SHA-512(UTF-16 password || salt), with the same input order as the 2005 format.
      sha512.TransformBlock(password, 0, password.Length, null, 0);
      sha512.TransformFinalBlock(salt, 0, salt.Length);
      return sha512.Hash!;
   }
}
