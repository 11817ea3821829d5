using System.Net;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.C3DClient;

/// <summary>
/// Результат выполнения запроса получения сборки.
/// </summary>
public class GetEmbodimentsOutput
{
    /// <summary>
    /// HTTP код возвращенный в результате выполнения запроса.
    /// </summary>
    public HttpStatusCode StatusCode { get; set; }

    /// <summary>
    /// Результат выполнения запроса получения сборки.
    /// </summary>
    public EmbodimentNode? Data { get; set; }

    /// <summary>
    /// Nullable like Data; nothing in this class ties either one to StatusCode.
    /// </summary>
    public string? ErrorMessage { get; set; }
}
