using System;
using System.Collections.Concurrent;
using System.Text;
using Microsoft.AspNetCore.Cryptography.KeyDerivation;
using System.IO;
using System.Security.Cryptography;

namespace Welletec.Plm.AppServer.Authentication;

/// <summary>
/// Вычисляет и проверяет хэш пароля для хранения в базе данных.
/// Поддерживаются хэши версий PBKDF2 (3), SqlServer2005 (0), SqlServer2012 (1) и Oracle11g (2)
/// </summary>
public abstract class PasswordHash
{
   /// <summary>
   /// Вычисляет массив байт, соответствующий хэшу пароля для использования в проверке пароля или для записи в базу данных
   /// </summary>
   /// <returns>Данные хэша</returns>
   public abstract byte[] ComputeHash();

   /// <summary>
   /// Проверяет, правильный ли пароль указан
   /// </summary>
   /// <param name="password">Пароль</param>
   /// <returns><see langword="true"/> - если пароль верный; <see langword="false"/> - иначе</returns>
   public abstract bool ValidatePassword(string password);

   /// <summary>
   /// Проверяет, содержит ли переданный хэш пароля корректную версию алгоритма
   /// </summary>
   /// <param name="hash">Данные хэша</param>
   /// <returns><see langword="true"/> - если версия хэша корректна; <see langword="false"/> - иначе</returns>
   public static bool CheckHashVersion(byte[] hash) => Enum.IsDefined(typeof(PasswordHashVersion), GetHashVersion(hash));

   /// <summary>
   /// Создает хэш пароля из указанных данных
   /// </summary>
   /// <param name="hash">Данные хэша</param>
   /// <returns>Хэш пароля</returns>
   /// <exception cref="InvalidDataException">Обнаружен хэш неподдерживаемого формата</exception>
   public static PasswordHash CreateFromHash(byte[] hash) => GetHashVersion(hash) switch
   {
      PasswordHashVersion.OSA => new PasswordHashOSA(hash),
      PasswordHashVersion.SqlServer2005 => new PasswordHashSqlServer2005(hash),
      PasswordHashVersion.SqlServer2012 => new PasswordHashSqlServer2012(hash),
      PasswordHashVersion.Oracle11g => new PasswordHashOracle11g(hash),

      _ => throw new InvalidDataException()
   };

   /// <summary>
   /// The version is the first four bytes read as an Int32 in machine byte order. Input shorter
   /// than four bytes throws.
   /// </summary>
   private static PasswordHashVersion GetHashVersion(byte[] hash) => (PasswordHashVersion)BitConverter.ToInt32(hash, 0);

   /// <summary>
   /// New passwords always get the PBKDF2 (OSA) format with a fresh random 22-byte salt.
   /// </summary>
   public static PasswordHash CreateFromPassword(string password)
   {
      byte[] array = RandomNumberGenerator.GetBytes(PasswordHashOSA.SALT_LENGTH);
      return new PasswordHashOSA(array, password);
   }
}
