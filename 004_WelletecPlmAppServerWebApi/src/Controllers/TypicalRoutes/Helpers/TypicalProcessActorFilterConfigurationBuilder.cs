/*
 * Builds a FilterConfiguration that ties the filter keys actorId and actorType to the ElementId
 * and Type properties of GetListRightOnTypicalProcessOutputDto. Each call creates a new
 * configuration.
 */
using Welletec.Plm.AppServer.WebApi.QueryFilters.Configuration;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Helpers;

/// <summary>
/// Строитель <see cref="FilterConfiguration"/>
/// для <see cref="GetListRightOnTypicalProcessOutputDto"/>
/// </summary>
public static class TypicalProcessActorFilterConfigurationBuilder
{
  /// <summary>
  /// Построить <see cref="FilterConfiguration"/>
  /// для <see cref="GetListRightOnTypicalProcessOutputDto"/>
  /// </summary>
  /// <returns><see cref="FilterConfiguration"/></returns>
  public static FilterConfiguration BuildTypicalProcessActorFilterConfiguration()
  {
    // The two strings are the dictionary keys under which the property selectors are registered.
    var actorIdPropertyKey = "actorId";
    var actorTypePropertyKey = "actorType";

    // Each lambda is cast to a typed Expression so that it is stored as an expression tree and not
    // as a delegate. Type keeps its TypicalRoutesGroupRightElementTypes enum type.
    var mappings = new Dictionary<string, LambdaExpression>
    {
      { actorIdPropertyKey, (Expression<Func<GetListRightOnTypicalProcessOutputDto, int>>) (x => x.ElementId) },
      { actorTypePropertyKey, (Expression<Func<GetListRightOnTypicalProcessOutputDto, TypicalRoutesGroupRightElementTypes>>) (x => x.Type) },
    };

    return new FilterConfiguration(mappings, allowEmptyValues: true);
  }
}
