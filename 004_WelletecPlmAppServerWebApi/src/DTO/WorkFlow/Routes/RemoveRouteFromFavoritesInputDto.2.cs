using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// The Range attribute rejects 0 and negative identifiers during model validation.
/// </summary>
public class RemoveRouteFromFavoritesInputDto
{
    /// <summary>
    /// Идентификатор маршрута, который будет удален из закладок.
    /// </summary>
    [Range(1, int.MaxValue)]
    public int RouteId { get; set; }

    /// <summary>
    /// Путь до объекта.
    /// </summary>
    public string[]? Path { get; set; }
}
