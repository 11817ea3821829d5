/*
 * Removes a favorite route; a RouteId of 0 or below, including an omitted one, fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public class RemoveRouteFromFavoritesInputDto
{
    [Range(minimum: 1, maximum: int.MaxValue)]
    public int RouteId { get; set; }

    public string[] Path { get; set; }
}
