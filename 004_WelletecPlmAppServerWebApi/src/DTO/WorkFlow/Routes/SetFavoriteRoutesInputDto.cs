/*
 * Adds a favorite route; a RouteId below 1, including an omitted 0, fails validation, and Path is
 * not checked.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public class SetFavoriteRoutesInputDto
{
    [Range(minimum: 1, maximum: int.MaxValue)]
    public int RouteId { get; set; }

    public string[] Path { get; set; }
}
