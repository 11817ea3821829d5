using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;

/// <summary>
/// Репозиторий для работы с группами типовых маршрутов.
/// </summary>
public sealed class TypicalRoutesGroupRepository
{
  private readonly ITBPContract _tbpSystem;
  private readonly IRouteItemsContract _routeItemsSystem;

  public TypicalRoutesGroupRepository(
      ITBPContract tbpSystem,
      IRouteItemsContract routeItemsSystem)
  {
    _tbpSystem = tbpSystem ?? throw new ArgumentNullException(nameof(tbpSystem));
    _routeItemsSystem = routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
  }

  /// <summary>
  /// Возвращает информацию о группе типового бизнес-процесса по ее идентификатору.
  /// </summary>
  public Result<GetInfoAboutTBPGroupOutputDto> GetById(int id)
  {
    var dto = _tbpSystem.GetInfoAboutTBPGroup(id)
      .ReadToEnumerable<GetInfoAboutTBPGroupOutputDto>()
      .FirstOrDefault();
    if (dto == null)
    {
      return Result.Failure<GetInfoAboutTBPGroupOutputDto>($"Группа типовых бизнес-процессов с идентификатором \"{id}\" не найдена.");
    }

    // The requested id is written onto the result, so callers always get back the id they asked
    // for.
    dto.Id = id;
    return Result.Success(dto);
  }

  /// <summary>
  /// Возвращает все группы типовых процессов с вложенными элементами, формируя полное дерево.
  /// </summary>
  public IEnumerable<TypicalRouteGroupItemWithNestedGroups> GetAllGroups(
      GetTypicalRouteGroupModes mode = GetTypicalRouteGroupModes.All)
  {
    // Parent id 0 asks for the top level, the same value Create sends when no parent group is
    // given.
    var result = _tbpSystem.GetTBPGroupChildItems(0, (int)mode)
        .ReadToEnumerable<TypicalRouteGroupItemWithNestedGroups>()
        .ToList();

    foreach (var item in result)
    {
      // Only items of type Group are expanded; other items keep NestedGroups as read.
      if (item.Type == TypicalRouteGroupItemTypes.Group)
      {
        item.NestedGroups = LoadNestedGroup(item.Id, mode);
      }
    }

    return result;
  }

  /// <summary>
  /// Создает новую группу процессов и проставляет ей описание через RouteItems.
  /// </summary>
  public Result<GetInfoAboutTBPGroupOutputDto> Create(
      string name,
      string description,
      int? parentGroupId,
      bool isRightDerived = true) 
  {
    // The group is created first and the description is written in a separate call. If that call
    // throws, the group already exists. A null description is stored as an empty string.
    var newGroupId = (int)_tbpSystem.AddTBPGroup(
          parentGroupId ?? 0,
          name,
          isRightDerived ? 1 : 0);

    _routeItemsSystem.UpdTBPStructItemDescription(newGroupId, (int)TypicalRouteGroupItemTypes.Group, description ?? "");

    // The group is read back so the result reflects what was stored; a failure here means the new
    // id could not be read back.
    return GetById(newGroupId);
  }

  /// <summary>
  /// Удаляет типовую группу процессов по идентификатору.
  /// </summary>
  public void Delete(int id)
  {
    _tbpSystem.DelTBPGroup(id);
  }

  /// <summary>
  /// Обновляет типовую группу: имя в TBP, описание в RouteItems.
  /// </summary>
  public Result Update(int id, UpdateGroupOfTypicalProcessInputDto dto)
  {
    var getGroupOutput = GetById(id);
    if (getGroupOutput.IsFailure)
      return Result.Failure(getGroupOutput.Error);

    var getGroupOutputDto = getGroupOutput.Value;

    // A null, empty or whitespace name keeps the current name. The rights flag is always re-sent
    // with its stored value, so Update never changes it.
    string newName = !string.IsNullOrWhiteSpace(dto.NewName)
        ? dto.NewName
        : getGroupOutputDto.Name;

    _tbpSystem.UpdateTBPGroup(id, newName, getGroupOutputDto.IsRightsDerived ? 1 : 0);

    if (dto.NewDescription != null)
      _routeItemsSystem.UpdTBPStructItemDescription(id, (int)TypicalRouteGroupItemTypes.Group, dto.NewDescription);

    return Result.Success();
  }

  /// <summary>
  /// Получает полную иерархию групп для указанного родительского узла.
  /// </summary>
  /// <param name="id">Идентификатор родительской группы.</param>
  private List<TypicalRouteGroupItemWithNestedGroups> LoadNestedGroup(int id, GetTypicalRouteGroupModes mode = GetTypicalRouteGroupModes.All)
  {
    // Recurses once per group, one child query per group, so the call depth equals the tree depth.
    var result = _tbpSystem.GetTBPGroupChildItems(id, (int)mode)
        .ReadToEnumerable<TypicalRouteGroupItemWithNestedGroups>()
        .ToList();

    foreach (var item in result)
    {
      if (item.Type == TypicalRouteGroupItemTypes.Group)
      {
        item.NestedGroups = LoadNestedGroup(item.Id, mode);
      }
    }

    return result;
  }
}
