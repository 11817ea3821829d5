/*
 * Holds report input: object ids, string parameters, configuration rules and custom text. ToString
 * renders it as indented JSON using the snake_case names set on each property.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.ServerReports;

using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Некоторые данные отчёта
/// </summary>
public sealed class UserData
{
    /// <summary>
    /// Коллекция идентификаторов объектов для которых запускается создание отчёта
    /// </summary>
    [JsonPropertyName("object_ids")]
    public List<int> ObjectIds { get; set; } = new List<int>();

    /// <summary>
    /// Параметры отчёта
    /// </summary>
    [JsonPropertyName("params")]
    public Dictionary<string, string> ReportParameters { get; set; } = new Dictionary<string, string>();

    [JsonPropertyName("conf_rules")]
    public ConfRuleDto ConfRule { get; set; }

    [JsonPropertyName("custom_data")]
    public string CustomData { get; set; }

    /// <summary>
    /// Static, so every ToString call reuses one options instance. The explicit JsonPropertyName
    /// values override the camel-case policy. Relaxed escaping leaves non-ASCII text such as
    /// Cyrillic unescaped. Empty lists and dictionaries serialize as [] and {}, and an unset
    /// ConfRule or CustomData as null.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    public override string ToString() =>
        JsonSerializer.Serialize(this, _jsonSerializerOptions);
}
