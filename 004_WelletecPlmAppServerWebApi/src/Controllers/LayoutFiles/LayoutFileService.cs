/*
 * Checks a user profile meta file in order: it must be a layout file, its content must be
 * non-empty, and its UTF-8 text must be valid JSON. The first failed check becomes the failure
 * message; otherwise the decoded text is returned.
 */
using System.Text;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles;

/// <summary>
/// Проверка содержимого файлов компоновки
/// </summary>
public sealed class LayoutFileService
{
    /// <summary>
    /// Возвращает содержимое файла компоновки, если это файл компоновки с корректным JSON
    /// </summary>
    public Result<string> GetValidatedLayoutJsonContent(UserProfileMetaFile metaFile)
    {
        if (!metaFile.IsLayoutFile)
            return Result.Failure<string>($"Файл метаданных с ключом \"{metaFile.Key}\" не является файлом компоновки");

        if (metaFile.Content == null || metaFile.Content.Length == 0)
            return Result.Failure<string>($"Файл компоновки с ключом \"{metaFile.Key}\" пуст");

        string content = Encoding.UTF8.GetString(metaFile.Content);
        try
        {
            // The parsed document serves only as a check and is disposed at once; nothing from it
            // is kept.
            using (JsonDocument.Parse(content))
            {
            }
        }
        catch (JsonException e)
        {
            return Result.Failure<string>($"Файл компоновки с ключом \"{metaFile.Key}\" содержит некорректный JSON: {e.Message}");
        }

        return Result.Success(content);
    }
}
