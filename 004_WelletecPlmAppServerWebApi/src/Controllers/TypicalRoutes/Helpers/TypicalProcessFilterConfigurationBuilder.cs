/*
 * Builds a FilterConfiguration with a single key, actors, mapped to the Actors collection of
 * FilterTypicalRouteModel. The filter target is therefore a list of actor rows, not a scalar
 * value.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Helpers;

/// <summary>
/// Строитель <see cref="FilterConfiguration"/>
/// для <see cref="FilterTypicalRouteModel"/>
/// </summary>
public static class TypicalProcessFilterConfigurationBuilder
{
  /// <summary>
  /// Построить <see cref="FilterConfiguration"/>
  /// для <see cref="FilterTypicalRouteModel"/>
  /// </summary>
  /// <returns><see cref="FilterConfiguration"/></returns>
  public static FilterConfiguration BuildTypicalProcessFilterConfiguration()
  {
    var actorsPropertyKey = "actors";

    // The selector returns the whole collection. The keys for its element type,
    // GetListRightOnTypicalProcessOutputDto, are defined in
    // TypicalProcessActorFilterConfigurationBuilder.
    var mappings = new Dictionary<string, LambdaExpression>
    {
      { actorsPropertyKey, (Expression<Func<FilterTypicalRouteModel, IEnumerable<GetListRightOnTypicalProcessOutputDto>>>) (x => x.Actors) },
    };

    return new FilterConfiguration(mappings, allowEmptyValues: true);
  }
}
