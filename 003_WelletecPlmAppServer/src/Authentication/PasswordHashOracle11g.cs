using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Welletec.Plm.AppServer.Authentication;

/// <summary>
/// Хэш пароля, вычисленный в СУБД Oracle 11g, или полученный в хэше формата <see cref="PasswordHashVersion.Oracle11g"/>
/// </summary>
internal class PasswordHashOracle11g : PasswordHash
{
   private const PasswordHashVersion HashVersion = PasswordHashVersion.Oracle11g;
   private const int PwdHashLength = 20;
   /// <summary>
   /// Stored layout is a 4-byte version, then the 20-byte SHA-1 hash, then the 10-byte salt (34
   /// bytes). Unlike the SQL Server formats, the hash comes before the salt.
   /// </summary>
   private const int SaltLength = 10;

   /// <summary>
   /// Значение соли
   /// </summary>
   private readonly byte[] Salt;
   /// <summary>
   /// Значение хэша пароля
   /// </summary>
   private readonly byte[] PwdHash;

   /// <summary>
   /// Конструирует хэш пароля на основе данных datafile
   /// </summary>
   /// <param name="hash">Данные хэша пароля</param>
   /// <exception cref="InvalidDataException">Обнаружены данные, представляющие хэш пароля неподдерживаемого формата</exception>
   public PasswordHashOracle11g(byte[] hash)
   {
      using var reader = new BinaryReader(new MemoryStream(hash, false));

      if ((PasswordHashVersion)reader.ReadInt32() != PasswordHashVersion.Oracle11g)
         throw new InvalidDataException();

      // Truncated input yields shorter arrays instead of an exception, and such a record then
      // never validates.
      PwdHash = reader.ReadBytes(PwdHashLength);
      Salt = reader.ReadBytes(SaltLength);
   }

   /// <summary>
   /// Вычисляет данные хэша пароля для записи в базу данных
   /// </summary>
   /// <returns>Массив байт с данными хэша пароля</returns>
   public override byte[] ComputeHash()
   {
      // Capacity is 4 + 20 + 10 = 34 bytes. The write order must match the read order in the
      // constructor.
      using var hashValue = new MemoryStream(4 + PwdHash.Length + Salt.Length);
      using var writer = new BinaryWriter(hashValue, Encoding.Unicode, true);

      writer.Write(BitConverter.GetBytes((int)HashVersion));
      writer.Write(PwdHash);
      writer.Write(Salt);
      writer.Flush();

      return hashValue.ToArray();
   }

   /// <summary>
   /// Вычисляет полный хэш пароля, включая соль
   /// </summary>
   /// <param name="salt">Случайно сгенерированное значение для соли</param>
   /// <param name="password">Пароль пользователя, для которого рассчитывается хэш</param>
   /// <returns>Хэш пароля</returns>
   private byte[] ComputePasswordHash(byte[] salt, string password)
   {
      using var sha1 = SHA1.Create();

      // Password bytes are in code page 1251, and the hash is SHA-1(password bytes || salt). On
      // .NET Core this code page is available only once the code pages encoding provider has been
      // registered.
      byte[] pwd = Encoding.GetEncoding(1251).GetBytes(password);

      sha1.TransformBlock(pwd, 0, pwd.Length, null, 0);
      sha1.TransformFinalBlock(Salt, 0, Salt.Length);
      return sha1.Hash!;
   }

   public override bool ValidatePassword(string password)
   {
      var pwdHash = ComputePasswordHash(Salt, password);
      return PwdHash.SequenceEqual(pwdHash);
   }
}
