/*
 * Wraps FavoritesXmlService so each favorites change is first applied to the in-memory XML and
 * then persisted. It returns the Result together with an HTTP-style status code: 404 when the
 * group path or route is not found, 500 when saving fails, and 200 otherwise.
 */
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Routes.Favorites;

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
    /// An id of zero or less makes the service throw InvalidOperationException, which is not turned
    /// into a status code here.
    /// </summary>
    public (Result Result, int StatusCode) SetFavoriteRoute(int routeId, string[] pathArray)
    {
        // добавляем в избранное
        var addResult = _favoritesXmlService.AddRouteToFavorites(routeId, pathArray);
        if (addResult.IsFailure)
        {
            return (addResult, 404);
        }

        // сохраняем в UserProperties
        var saveResult = _favoritesXmlService.SaveChanges();
        if (saveResult.IsFailure)
        {
            return (saveResult, 500);
        }

        // Adding a route that is already in the group also ends here, since AddRouteToFavorites
        // succeeds without changing anything.
        return (Result.Success(), 200);
    }

    public (Result Result, int StatusCode) RemoveRouteFromFavorites(int routeId, string[] pathArray)
    {
        // удаляем из избранного
        var removeResult = _favoritesXmlService.RemoveRouteFromFavorites(routeId, pathArray);
        if (removeResult.IsFailure)
        {
            return (removeResult, 404);
        }

        // сохраняем в UserProperties
        var saveResult = _favoritesXmlService.SaveChanges();
        if (saveResult.IsFailure)
        {
            return (saveResult, 500);
        }

        return (Result.Success(), 200);
    }
}
