using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.Utilities;

/// <summary>
/// Помощник для работы с файлами.
/// </summary>
public sealed class FileHelper
{
    /// <summary>
    /// Чтение содержимого файла в массив байт.
    /// </summary>
    public byte[] ReadFromFormFile(IFormFile formFile)
    {
        // The whole upload is buffered in memory, so memory use grows with file size.
        using (var ms = formFile.OpenReadStream())
        using (var memoryStream = new MemoryStream())
        {
            ms.CopyTo(memoryStream);
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Проверяет является ли содержимое массива байт корректным jpeg-изображением.
    /// </summary>
    /// <param name="bytes">Массив байт.</param>
    public bool IsValidJpegImage(byte[] bytes)
    {
        if (bytes == null)
            return false;
        if (bytes.Length < 4)
            return false;
        // A JPEG passes if it has both the start and end markers, or if the four-byte start
        // sequence is present even when the end marker is missing.
        bool start = bytes[0] == 0xFF && bytes[1] == 0xD8;
        bool end = bytes[bytes.Length - 2] == 0xFF && bytes[bytes.Length - 1] == 0xD9;
        bool mid = bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF && bytes[3] == 0xE0;
        return (start && end) || mid;
    }

    /// <summary>
    /// Проверяет является ли содержимое массива байт корректным bmp-изображением.
    /// </summary>
    /// <param name="bytes">Массив байт.</param>
    public bool IsValidBmpImage(byte[] bytes)
    {
        if (bytes == null)
            return false;
        if (bytes.Length < 2)
            return false;
        // Both byte orders of the two-byte signature are accepted.
        return (bytes[0] == 0x4D && bytes[1] == 0x42) || (bytes[0] == 0x42 && bytes[1] == 0x4D);       
    }

    /// <summary>
    /// Проверяет является ли содержимое массива байт корректным png-изображением.
    /// </summary>
    /// <param name="bytes">Массив байт.</param>
    public bool IsValidPngImage(byte[] bytes)
    {
        if (bytes == null)
            return false;
        // The first eight bytes must match the PNG signature exactly; nothing after them is
        // checked.
        if (bytes.Length < 8)
            return false;
        return ((bytes[0]==137) && (bytes[1]==80) && (bytes[2]==78) && (bytes[3]==71) && (bytes[4]==13) && (bytes[5]==10) && (bytes[6]==26) && (bytes[7]==10));
    }

    /// <summary>
    /// Содержимое в потоке в памяти, позиция в начале.
    /// </summary>
    public static async Task<Stream> ConvertToStreamAsync(byte[] content, CancellationToken cancellationToken)
    {
        var memoryStream = new MemoryStream();
        await memoryStream.WriteAsync(content, cancellationToken);
        memoryStream.Position = 0;
        return memoryStream;
    }

    /// <summary>
    /// Проверяет, является ли содержимое сертификатом в формате pfx/p12 или der/cer.
    /// </summary>
    public bool IsValidPfxOrDerFile(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
            return false;
        var contentType = GetCertContentType(bytes);
        return contentType == System.Security.Cryptography.X509Certificates.X509ContentType.Pfx
               || contentType == System.Security.Cryptography.X509Certificates.X509ContentType.Cert;
    }

    /// <summary>
    /// Проверяет, является ли содержимое текстом PEM (pem, crt, key).
    /// </summary>
    public bool IsValidPemFile(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
            return false;
        return System.Security.Cryptography.PemEncoding.TryFind(System.Text.Encoding.ASCII.GetString(bytes), out _);
    }

    /// <summary>
    /// Проверяет, является ли содержимое контейнером сертификатов PKCS#7 (p7b, p7c).
    /// </summary>
    public bool IsValidP7bFile(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
            return false;
        return GetCertContentType(bytes) == System.Security.Cryptography.X509Certificates.X509ContentType.Pkcs7;
    }

    private static System.Security.Cryptography.X509Certificates.X509ContentType GetCertContentType(byte[] bytes)
    {
        try
        {
            return System.Security.Cryptography.X509Certificates.X509Certificate2.GetCertContentType(bytes);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return System.Security.Cryptography.X509Certificates.X509ContentType.Unknown;
        }
    }
}
