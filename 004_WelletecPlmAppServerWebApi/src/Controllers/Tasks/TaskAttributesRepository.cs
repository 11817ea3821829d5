using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.Tasks.Dto;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using System;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Tasks;

/// <summary>
/// Репозиторий для атрибутов задач.
/// </summary>
public sealed class TaskAttributesRepository
{
  private readonly ITaskAttributeMetaDataContract _taskAttributeMetaDataSystem;

  public TaskAttributesRepository(ITaskAttributeMetaDataContract taskAttributeMetaDataSystem)
  {
    _taskAttributeMetaDataSystem = taskAttributeMetaDataSystem ?? throw new ArgumentNullException(nameof(taskAttributeMetaDataSystem));
  }

  /// <summary>
  /// Создать айтрибут на задачу с определенными полями и связать с TBP один или для всех элементов.
  /// </summary>
  /// <param name="dto">Параметры создания задачи.</param>
  public Result<int> CreateTaskAttributeWithApplicability(CreateTaskAttributeWithApplicabilityInputDto dto)
  {
    // Whitespace-only names are rejected along with null and empty ones.
    if (string.IsNullOrWhiteSpace(dto.Name))
    {
      return Result.Failure<int>("Имя атрибута не может быть пустым.");
    }

    // Uniqueness follows GetTaskAttributeByName, which ignores case under the invariant culture,
    // so "Priority" and "PRIORITY" count as the same name.
    var attribute = GetTaskAttributeByName(dto.Name);
    if (attribute.IsSuccess)
    {
      return Result.Failure<int>($"Атрибут с именем \"{dto.Name}\" уже существует.");
    }

    // A null ListItems is sent as an empty string. The returned id is what the applicability call
    // below uses.
    var newTaskAttributeErlangId = _taskAttributeMetaDataSystem.suNewTaskAttribute(
        dto.Name,
        (int)dto.AttributeType,
        dto.ListItems ?? "",
        dto.OnlyListItems);

    // Applicability is set in a second call, only after the attribute exists.
    _taskAttributeMetaDataSystem.suSetTaskAttributeUsed(newTaskAttributeErlangId, (int)dto.Applicability);

    return Result.Success(newTaskAttributeErlangId);
  }

  /// <summary>
  /// Прочитать атрибут на задачу по его идентификатору.
  /// </summary>
  /// <param name="id">Идентификатор атрибута на задачи.</param>
  public Result<GetTaskPlanAttributesOutputDto> GetTaskAttributeById(int id)
  {
    // The whole list is read and filtered in memory; the first match wins.
    var attribute = _taskAttributeMetaDataSystem
        .suGetTaskPlanAttributes(7)
        .ReadToEnumerable<GetTaskPlanAttributesOutputDto>()
        .FirstOrDefault(x => x.Id == id);
    if (attribute == null)
    {
      return Result.Failure<GetTaskPlanAttributesOutputDto>($"Атрибут с идентификатором \"{id}\" не найден.");
    }

    return Result.Success(attribute);
  }

  /// <summary>
  /// Прочитать атрибут на задачу по его имени.
  /// </summary>
  /// <param name="name">Имя атрибута.</param>
  public Result<GetTaskPlanAttributesOutputDto> GetTaskAttributeByName(string name)
  {
    if (string.IsNullOrWhiteSpace(name))
    {
      return Result.Failure<GetTaskPlanAttributesOutputDto>("Имя атрибута не может быть пустым.");
    }

    var attribute = _taskAttributeMetaDataSystem
        .suGetTaskPlanAttributes(7)
        .ReadToEnumerable<GetTaskPlanAttributesOutputDto>()
        .FirstOrDefault(x => x.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
    if (attribute == null)
    {
      return Result.Failure<GetTaskPlanAttributesOutputDto>($"Атрибут с именем \"{name}\" не найден.");
    }

    return Result.Success(attribute);
  }

  /// <summary>
  /// Обновить атрибут на задачу определенными полями и связать с TBP один или для всех элементов.
  /// </summary>
  /// <param name="id">Идентификатор атрибута на задачу.</param>
  /// <param name="dto">Параметры обновленния атрибута на задачу.</param>
  public Result UpdateTaskAttributeWithApplicability(int id, UpdateTaskAttributeWithApplicabilityInputDto dto)
  {
    // Existence is checked first, so a missing id is reported as not found even when the name is
    // also invalid.
    var attributeResult = GetTaskAttributeById(id);
    if (attributeResult.IsFailure)
    {
      return Result.Failure($"Атрибут с идентификатором \"{id}\" не найден.");
    }

    if (string.IsNullOrEmpty(dto.Name))
    {
      return Result.Failure($"Имя атрибута не может быть пустым.");
    }

    // If the new name differs only by case or not at all, the uniqueness check is skipped;
    // otherwise the attribute would clash with its own name.
    var isSameName = attributeResult.Value.Name.Equals(dto.Name, StringComparison.InvariantCultureIgnoreCase);
    if (!isSameName)
    {
      var otherAttribute = GetTaskAttributeByName(dto.Name);
      if (otherAttribute.IsSuccess)
      {
        return Result.Failure($"Атрибут с именем \"{dto.Name}\" уже существует.");
      }
    }

    _taskAttributeMetaDataSystem
        .suUpdateTaskAttribute(
            id,
            dto.Name,
            (int)dto.AttributeType,
            dto.ListItems ?? "",
            dto.OnlyListItems);
    // Applicability is rewritten on every update, even when it is unchanged.
    _taskAttributeMetaDataSystem.suSetTaskAttributeUsed(id, (int)dto.Applicability);

    return Result.Success();
  }

  /// <summary>
  /// Удалить атрибут на задачу по его идентификатору.
  /// </summary>
  /// <param name="id">Идентификатор атрибута.</param>
  public Result DeleteTaskAttribute(int id)
  {
    // A missing id returns a failure and the delete call is never made.
    var attribute = GetTaskAttributeById(id);
    if (attribute.IsFailure)
    {
      return Result.Failure($"Атрибут с идентификатором \"{id}\" не найден.");
    }

    _taskAttributeMetaDataSystem.suDeleteTaskAttribute(id);
    return Result.Success();
  }
}
