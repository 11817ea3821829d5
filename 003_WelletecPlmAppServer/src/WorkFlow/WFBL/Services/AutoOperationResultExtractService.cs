/*
 * Pulls an AutoOperationResult out of free-form script output by finding the first JSON object
 * that mentions OperationResult and can be deserialized with case-insensitive property names.
 * ExtractResult reports failure as an Error result with a message, while TryExtractResult reports
 * it as false with a null result. Both scan the text with FindNextJson, which matches braces
 * outside string literals and returns each top-level object together with the index just after it.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

public sealed class AutoOperationResultExtractService
{
    #region Fields

    static readonly JsonSerializerOptions _jsonSerializerOptions = new()
    {
        PropertyNameCaseInsensitive = true,
    };

    // Кешируем подстроку чтобы не делать ToLower 
    static readonly string _propName = nameof(AutoOperationResult.OperationResult);

    #endregion

    #region Public methods

    public AutoOperationResult ExtractResult(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new AutoOperationResult
            {
                OperationResult = AutoOperationResultTypes.Error,
                Message = "Не удалось извлечь результат автооперации из пустого ответа"
            };
        }

        // i jumps to just past each object found. For example, in the text: log {"a":1}
        // {"OperationResult":...}, the first object is skipped because it lacks the property name,
        // and the second one is deserialized.
        for (var i = 0; i < text.Length;)
        {
            var objectJson = FindNextJson(text, i, out var nextStartPosition);
            if (objectJson == null)
            {
                return new AutoOperationResult
                {
                    OperationResult = AutoOperationResultTypes.Error,
                    Message = "В ответа нет JSON объектов"
                };
            }

            i = nextStartPosition;

            if (objectJson.Contains(_propName, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    return JsonSerializer.Deserialize<AutoOperationResult>(objectJson, _jsonSerializerOptions);
                }
                catch
                {
                    // Не удалось, но поиск ещё можно продожать далее
                }
            }
        }

        return new AutoOperationResult
        {
            OperationResult = AutoOperationResultTypes.Error,
            Message = "В ответе не содержался объект результата автооперации"
        };
    }

    /// <summary>
    /// Uses the same scan as ExtractResult. Returns false for null or empty text, for text with no
    /// objects, and when no candidate deserializes; result then stays null.
    /// </summary>
    public bool TryExtractResult(string text, out AutoOperationResult result)
    {
        result = null;

        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        for (var i = 0; i < text.Length;)
        {
            var objectJson = FindNextJson(text, i, out var nextStartPosition);
            if (objectJson == null)
            {
                return false;
            }

            i = nextStartPosition;

            if (objectJson.Contains(_propName, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    result = JsonSerializer.Deserialize<AutoOperationResult>(objectJson, _jsonSerializerOptions);
                    return true;
                }
                catch
                {
                    // Не удалось, но поиск ещё можно продожать далее
                }
            }
        }

        return false;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Returns the first complete top-level object at or after startindex, with endIndex set one
    /// past its closing brace. For text x{a} and start 0, startObj is 1 and i is 3, so it returns
    /// {a} with endIndex 4. Returns null when no object is found, and endIndex then stays at
    /// startindex.
    /// </summary>
    private static string FindNextJson(string text, int startindex, out int endIndex)
    {
        endIndex = startindex;

        if (string.IsNullOrEmpty(text) || startindex >= text.Length)
        {
            return null;
        }

        var startObj = -1;
        var depth = 0;
        var inString = false;

        for (var i = startindex; i < text.Length; i++)
        {
            var c = text[i];

            // обработка строк с экранированными кавычками
            if (c == '"')
            {
                // A quote toggles string mode only when it follows an even number of backslashes,
                // so \" stays inside the string and \\" closes it. The backslash scan can reach
                // before startindex.
                int backslashCount = 0;
                var j = i - 1;
                while (j >= 0 && text[j] == '\\')
                {
                    backslashCount++;
                    j--;
                }

                if (backslashCount % 2 == 0)
                {
                    inString = !inString;
                }
            }

            // Braces inside string literals do not change depth.
            if (inString)
                continue;

            if (c == '{')
            {
                if (depth == 0)
                    startObj = i;

                depth++;
            }
            else if (c == '}' && depth > 0)
            {
                depth--;

                if (depth == 0 && startObj != -1)
                {
                    // нашли полный объект
                    endIndex = i + 1; // индекс сразу после закрывающей скобки
                    return text.Substring(startObj, i - startObj + 1);
                }
            }
        }

        return null; // ничего не найдено
    }

    #endregion
}
