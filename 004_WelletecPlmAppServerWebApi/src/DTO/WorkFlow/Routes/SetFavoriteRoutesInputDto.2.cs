using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// The Range attribute rejects route ids below 1.
/// </summary>
public class SetFavoriteRoutesInputDto
{
    /// <summary>
    /// Идентификатор добавляемого в закладки процесса.
    /// </summary>
    /// <remarks> Маршрут, который нужно сделать избранным.</remarks>
    [Range(1, int.MaxValue)]
    public int RouteId { get; set; }

    /// <summary>
    /// Путь до объекта.
    /// </summary>
    public string[]? Path { get; set; }
}
