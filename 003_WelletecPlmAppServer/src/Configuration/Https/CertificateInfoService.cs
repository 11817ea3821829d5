using System.Formats.Asn1;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System;

namespace Welletec.Plm.AppServer.Configuration.Https;

/// <summary>
/// Сервис для проверки сертификатов
/// </summary>
public static class CertificateInfoService
{
    /// <summary>
    /// Проверяет действительность сертификата
    /// </summary>
    public static bool IsValid(X509Certificate2 cert)
    {
        if (cert == null)
        {
            return false;
        }

        try
        {
            // NotBefore and NotAfter are in local time, so local time is used here. The same
            // instant goes to the chain so that both checks agree.
            DateTime now = DateTime.Now;

            // Проверка срока действия
            if (now < cert.NotBefore || now > cert.NotAfter)
            {
                return false;
            }

            // Проверка, что сертификат может быть использован для сервера
            using X509Chain chain = new();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            // Revocation is not checked and an unknown root is tolerated, so a chain ending in an
            // untrusted root can still build.
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
            chain.ChainPolicy.VerificationTime = now;

            return chain.Build(cert);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Получает имя субъекта сертификата
    /// </summary>
    public static string? GetSubjectName(X509Certificate2 cert)
    {
        try
        {
            return cert.GetNameInfo(X509NameType.SimpleName, forIssuer: false);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Получает DNS-имена и IP-адреса из Subject Alternative Names сертификата
    /// </summary>
    public static IEnumerable<string> GetSubjectAlternativeNames(X509Certificate2 cert)
    {
        // OID для Subject Alternative Name: 2.5.29.17
        X509Extension? sanExtension = cert.Extensions["2.5.29.17"];
        // As an iterator, this method does nothing until the result is enumerated. A certificate
        // without the extension yields an empty sequence.
        if (sanExtension == null)
        {
            yield break;
        }

        // C# forbids yield return inside a try with a catch, so names are collected here first.
        // Names read before a malformed entry are still returned.
        IList<string> result = [];
        try
        {
            byte[] rawData = sanExtension.RawData;

            AsnReader reader = new(rawData, AsnEncodingRules.DER);
            AsnReader sequenceReader = reader.ReadSequence();

            // Читаем значения SAN (могут быть разных типов)
            while (sequenceReader.HasData)
            {
                Asn1Tag tag = sequenceReader.PeekTag();

                // DNS-имя (dNSName, tag = [2])
                if (tag.TagClass == TagClass.ContextSpecific && tag.TagValue == 2)
                {
                    try
                    {
                        string dnsName = sequenceReader.ReadCharacterString(UniversalTagNumber.IA5String, tag);
                        if (!string.IsNullOrWhiteSpace(dnsName) && IsValidDnsName(dnsName))
                        {
                            result.Add(dnsName);
                        }
                    }
                    catch (AsnContentException)
                    {
                        // A failed read leaves the reader in place, so the element is skipped
                        // explicitly to keep the loop advancing.
                        sequenceReader.ReadEncodedValue();
                    }
                }
                // IP-адрес (iPAddress, tag = [7])
                else if (tag.TagClass == TagClass.ContextSpecific && tag.TagValue == 7)
                {
                    try
                    {
                        byte[] ipBytes = sequenceReader.ReadOctetString(tag);

                        // IP-адрес может быть 4 байта (IPv4) или 16 байт (IPv6)
                        if (ipBytes.Length == 4 || ipBytes.Length == 16)
                        {
                            IPAddress ipAddress = new(ipBytes);
                            result.Add(ipAddress.ToString());
                        }
                    }
                    catch (AsnContentException)
                    {
                        // This is the same skip as for DNS names. Lengths other than 4 or 16 are
                        // dropped without error.
                        sequenceReader.ReadEncodedValue();
                    }
                }
                else
                {
                    // Пропускаем другие типы записей SAN (email, URI, directoryName и т.д.)
                    sequenceReader.ReadEncodedValue();
                }
            }
        }
        catch (Exception ex) when (ex is AsnContentException or ArgumentException or InvalidOperationException)
        {
        }

        foreach (string name in result)
        {
            yield return name;
        }
    }

    /// <summary>
    /// Проверяет, является ли строка валидным DNS-именем
    /// </summary>
    public static bool IsValidDnsName(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return false;
        }

        // IP literals pass even without letters. Otherwise a digits-only string such as "1234" is
        // rejected.
        if (IPAddress.TryParse(name, out _))
        {
            return true;
        }

        // DNS-имя должно содержать хотя бы одну букву
        return name.Any(char.IsLetter);
    }
}
