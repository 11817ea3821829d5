
/*
 * Turns favorites edits into a Result plus an HTTP status code. Each change is applied in memory
 * by FavoritesXmlService and only then persisted with SaveChanges, so nothing is saved when the
 * change itself fails. A missing group path or route maps to 404, a failed save maps to 500, and
 * success maps to 200.
 */
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Favorites;

public sealed class FavoritesFacade
{
    private readonly FavoritesXmlService _favoritesXmlService;

    public FavoritesFacade(FavoritesXmlService favoritesXmlService)
    {
        _favoritesXmlService = favoritesXmlService ?? throw new ArgumentNullException(nameof(favoritesXmlService));
    }

    public IReadOnlyList<int> GetFavoritesRoutesIds()
    {
        return _favoritesXmlService.GetFavoritesRoutesIds();
    }

    /// <summary>
    /// A non-positive routeId throws from the service and is not turned into a status here, while
    /// re-adding a route already in the group still returns 200.
    /// </summary>
    public (Result, int) SetFavoriteRoute(int routeId, string[] pathArray)
    {
        var addResult = _favoritesXmlService.AddRouteToFavorites(routeId, pathArray);
        if (addResult.IsFailure)
        {
            return (addResult, StatusCodes.Status404NotFound);
        }

        var saveResult = _favoritesXmlService.SaveChanges();
        if (saveResult.IsFailure)
        {
            return (saveResult, StatusCodes.Status500InternalServerError);
        }

        return (Result.Success(), StatusCodes.Status200OK);
    }

    public (Result, int) RemoveRouteFromFavorites(int routeId, string[] pathArray)
    {
        var removeResult = _favoritesXmlService.RemoveRouteFromFavorites(routeId, pathArray);
        if (removeResult.IsFailure)
        {
            return (removeResult, StatusCodes.Status404NotFound);
        }

        var saveResult = _favoritesXmlService.SaveChanges();
        if (saveResult.IsFailure)
        {
            return (saveResult, StatusCodes.Status500InternalServerError);
        }

        return (Result.Success(), StatusCodes.Status200OK);
    }
}
