using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.C3DClient;

/// <summary>
/// When present, Matrix must hold exactly 16 floats, one 4x4 matrix. MinLength and MaxLength let
/// null through.
/// </summary>
public class ModelsExt
{
    // "Ссылка на файл сцены где находится сборка."
    [JsonPropertyName("url")]
    public string? Url { get; set; }

    // "Матрица трансформации."
    [MinLength(16)]
    [MaxLength(16)]
    [JsonPropertyName("matrix")]
    public List<float>? Matrix { get; set; }

    // Id сборки на стороне плагина
    [JsonPropertyName("embodiment_uuid")]
    public Guid EmbodimentUuid { get; set; }
}
