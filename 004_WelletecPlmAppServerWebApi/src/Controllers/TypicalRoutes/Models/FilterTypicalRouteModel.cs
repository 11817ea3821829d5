using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.Common.Mapping;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Models;

/// <summary>
/// Модель для маппинга данных с сервера в FilterTypicalProcessesOutputDto.
/// </summary>
public sealed class FilterTypicalRouteModel
{
  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.Id"/>
  [Column("_ID_ROUTE")]
  public int Id { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.Name"/> 
  [Column("_ROUTENAME")]
  public string Name { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.OwnerLogin"/>
  [Column("_OWNERNAME")]
  public string OwnerLogin { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.OwnerFullName"/>
  [Column("_OWNER_FULLNAME")]
  public string OwnerFullName { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.DateOfCreate"/>
  [Column("_DATE_CREATE")]
  public DateTime? DateOfCreate { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.LastChangedDate"/>
  [Column("_DATE_CHANGE")]
  public DateTime? LastChangedDate { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.IsLocked"/>
  [Column("_LOCKED")]
  public bool IsLocked { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.CanUse"/>
  [Column("_ACTIVE")]
  public bool CanUse { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.UserLoginWhoLocked"/>
  [Column("_LOCKED_NAME")]
  public string UserLoginWhoLocked { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.CanRun"/>
  [Column("_RIGHT_RUN")]
  public bool CanRun { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.CanEditAndCreateBy"/>
  [Column("_RIGHT_EDITAPLY")]
  public bool CanEditAndCreateBy { get; set; }

  /// <inheritdoc cref="FilterTypicalProcessesOutputDto.Actors"/>
  public List<GetListRightOnTypicalProcessOutputDto> Actors { get; set; } = [];
}
