using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.Utilities;

/// <summary>
/// Создание загружаемых файлов из массива байт и чтение их содержимого.
/// </summary>
public static class FormFileFactory
{
    /// <summary>
    /// Файл формы с содержимым из массива байт.
    /// </summary>
    public static IFormFile Create(byte[] content, string fileName, string name)
    {
        var stream = new MemoryStream(content ?? []);
        return new FormFile(stream, 0, stream.Length, name, fileName);
    }

    /// <summary>
    /// Содержимое файла в потоке в памяти, позиция в начале.
    /// </summary>
    public static async Task<MemoryStream> UnpackToStreamAsync(this IFormFile formFile)
    {
        var memoryStream = new MemoryStream();
        await using (var stream = formFile.OpenReadStream())
        {
            await stream.CopyToAsync(memoryStream);
        }

        memoryStream.Position = 0;
        return memoryStream;
    }

    /// <summary>
    /// Содержимое файла в массиве байт.
    /// </summary>
    public static async Task<byte[]> UnpackToBytesAsync(this IFormFile formFile)
    {
        using var memoryStream = await UnpackToStreamAsync(formFile);
        return memoryStream.ToArray();
    }
}
