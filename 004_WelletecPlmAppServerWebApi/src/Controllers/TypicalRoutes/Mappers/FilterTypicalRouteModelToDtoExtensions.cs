/*
 * Copies the column-mapped scalar fields of a FilterTypicalRouteModel into a new
 * FilterTypicalProcessesOutputDto through one extension method.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Mappers;

/// <summary>
/// Класс, представляющий собой набор методов-расширений
/// </summary>
public static class FilterTypicalRouteModelToDtoExtensions
{
  /// <summary>
  /// Отобразить в Dto 
  /// </summary>
  /// <param name="model"><see cref="FilterTypicalRouteModel"/></param>
  /// <returns><see cref="FilterTypicalProcessesOutputDto"/></returns>
  public static FilterTypicalProcessesOutputDto MapToDto(this FilterTypicalRouteModel model)
  {
    // Actors is the only model property left out, so this mapping does not set the DTO's Actors. A
    // new model field must be added here to reach the output. A null model throws
    // NullReferenceException on the first property read.
    return new()
    {
      Id = model.Id,
      Name = model.Name,
      OwnerLogin = model.OwnerLogin,
      OwnerFullName = model.OwnerFullName,
      DateOfCreate = model.DateOfCreate,
      LastChangedDate = model.LastChangedDate,
      IsLocked = model.IsLocked,
      CanUse = model.CanUse,
      UserLoginWhoLocked = model.UserLoginWhoLocked,
      CanRun = model.CanRun,
      CanEditAndCreateBy = model.CanEditAndCreateBy,
    };
  }
}
