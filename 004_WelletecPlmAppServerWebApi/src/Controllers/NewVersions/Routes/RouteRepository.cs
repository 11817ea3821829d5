/*
 * Reads workflow route data through the injected contracts and shapes it into result DTOs for
 * callers. Each method makes its own contract calls and maps the returned rows with
 * ReadToEnumerable. Lookups that can miss return a Result failure that carries a message, while
 * GetAttachedObjectsBy returns a list, which may be empty. GetById yields the route DTO that the
 * other three methods take as input, so a caller resolves a route first and then passes it on. The
 * class keeps no state between calls apart from the four contract references.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;
using Welletec.Plm.AppServer.WebApi.DTO.Note;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Routes;

/// <summary>
///     Репозиторий для работы с бизнес-процессами
/// </summary>
public sealed class RouteRepository(
    IBPContract bpSystem,
    ITBPContract tbpSystem,
    INoteContract noteSystem,
    IBProcAttributeMetaDataContract bpAttributeMetaDataSystem)
{
    /// <summary>
    /// Every dependency is checked when the repository is constructed, so a missing contract fails
    /// at creation rather than on the first call that uses it.
    /// </summary>
    private readonly IBPContract _bpSystem = bpSystem ?? throw new ArgumentNullException(nameof(bpSystem));
    private readonly ITBPContract _tbpSystem = tbpSystem ?? throw new ArgumentNullException(nameof(tbpSystem));
    private readonly INoteContract _noteSystem = noteSystem ?? throw new ArgumentNullException(nameof(noteSystem));

    private readonly IBProcAttributeMetaDataContract _bpAttributeMetaDataSystem =
        bpAttributeMetaDataSystem ?? throw new ArgumentNullException(nameof(bpAttributeMetaDataSystem));

    /// <summary>
    ///     Получает информацию о бизнес-процессе по его идентификатору.
    /// </summary>
    /// <param name="id">Идентификатор бизнес-процесса.</param>
    /// <returns>
    ///     Результат, содержащий информацию о бизнес-процессе, если процесс существует;
    ///     в противном случае — ошибку с описанием.
    /// </returns>
    public Result<GetInfoAboutRouteOutputDto> GetById(int id)
    {
        // Existence is checked by a separate call whose rows are only counted. Zero rows ends the
        // lookup before the detail query runs.
        if (_bpSystem.GetInfoAboutRoutes2(id.ToString(), false).ToDataTable().Rows.Count <= 0)
        {
            return Result.Failure<GetInfoAboutRouteOutputDto>($"Бизнес-процесс с идентификатором \"{id}\" не найден.");
        }

        var route = _bpSystem
            .GetInfoAboutRoute(id)
            .ReadToEnumerable<GetInfoAboutRouteOutputDto>()
            .FirstOrDefault();

        // The detail query can still come back empty, so the same not-found failure is returned
        // here as well.
        if (route == null)
        {
            return Result.Failure<GetInfoAboutRouteOutputDto>($"Бизнес-процесс с идентификатором \"{id}\" не найден.");
        }

        // A null or non-positive typical route id both mean the route has no typical route. The
        // route is returned as mapped, and TypicalRouteName is not filled.
        if (route.TypicalRouteId is null)
        {
            return Result.Success(route);
        }

        if (route.TypicalRouteId.Value <= 0)
        {
            return Result.Success(route);
        }

        var typicalRoute = _tbpSystem
             .GetInfoAboutTBP(route.TypicalRouteId.Value)
             .ReadToEnumerable<GetInfoAboutTBPOutputDto>()
             .FirstOrDefault();

        // A positive id that matches no typical route makes the whole call a failure, even though
        // the route itself was found.
        if (typicalRoute == null)
        {
            return Result.Failure<GetInfoAboutRouteOutputDto>(
                $"Типовой бизнес-процесс с идентификатором \"{route.TypicalRouteId.Value}\" не найден.");
        }

        // The name is written into the route DTO itself, so the returned object carries both the
        // route data and the name of its typical route.
        route.TypicalRouteName = typicalRoute.Name;

        return Result.Success(route);
    }

    /// <summary>
    ///     Получает список объектов, прикреплённых к элементу бизнес-процесса или бизнес-процессу в целом.
    /// </summary>
    /// <param name="route">Информация о бизнес-процессе.</param>
    /// <param name="routeItem">Информация об элементе бизнес-процесса.</param>
    /// <returns>Список объектов, прикреплённых к элементу или процессу.</returns>
    public IReadOnlyList<GetBPAttachedObjectsOutputDto> GetAttachedObjectsBy(
        GetInfoAboutRouteOutputDto route,
        GetInfoAboutItemOutputDto? routeItem = null)
    {
        // Without a route item, the item id is sent as 0. With one, its RouteItemId is used.
        var attachedObjects = _bpSystem
            .GetBPAttachedObjects(route.Id,
                routeItem?.RouteItemId ?? 0, "")
            .ReadToEnumerable<GetBPAttachedObjectsOutputDto>()
            .ToList();

        // Only positive ids are kept, and duplicates are removed. For example, ids 5, null, 5, 0,
        // 7 give [5, 7].
        int[] objectIdList = attachedObjects
            .Where(ao => ao.Id is > 0)
            .Select(ao => ao.Id!.Value)
            .Distinct()
            .ToArray();

        // With no usable id, the list is returned as fetched and the note lookup is skipped.
        if (objectIdList.Length == 0)
        {
            return attachedObjects;
        }

        var additionalInfoStorage = _noteSystem
            .GetAdditionalInfoForObjects(objectIdList, 
                1, 
                [1],
                1)
            .ReadToEnumerable<GetAdditionalInfoForObjectsOutputDto>()
            .ToList();

        if (additionalInfoStorage.Count == 0)
        {
            return attachedObjects;
        }

        // Each object with a positive id takes the Count of the first note row whose ObjectId
        // matches it. Objects with no matching row keep their OpenIssuesCount as mapped.
        foreach (var attachedObject in attachedObjects)
        {
            if (attachedObject.Id is not > 0)
            {
                continue;
            }

            var additionalInfo = additionalInfoStorage
                .FirstOrDefault(n => n.ObjectId == attachedObject.Id!.Value);

            if (additionalInfo != null)
            {
                attachedObject.OpenIssuesCount = additionalInfo.Count;
            }
        }
        
        return attachedObjects;
    }

    /// <summary>
    ///     Получает переменный бизнес-процесса по его имени.
    /// </summary>
    /// <param name="variableName">Имя переменной.</param>
    /// <param name="route">Информация о бизнес-процессе.</param>
    /// <returns>Информацию о переменной.</returns>
    public Result<GetBPVariableOutputDto> GetRouteVariableByName(GetInfoAboutRouteOutputDto route, string variableName)
    {
        // A blank or whitespace-only name fails before any contract call is made.
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return Result.Failure<GetBPVariableOutputDto>("Имя переменной не может быть пустым.");
        }
        
        // Variables are fetched for this route only and matched by name, ignoring case under the
        // invariant culture. So "Status" and "STATUS" find the same variable, and the first match
        // wins.
        var variableData = _bpSystem
            .GetBPVariables([route.Id])
            .ReadToEnumerable<GetBPVariableOutputDto>()
            .FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase));

        if (variableData == null)
        {
            return Result.Failure<GetBPVariableOutputDto>(
                $"Переменная \"{variableName}\" для бизнес-процесса с идентификатором \"{route.Id}\" не найдена.");
        }

        return Result.Success(variableData);
    }

    /// <summary>
    ///     Получает атрибут бизнес-процесса по его имени
    /// </summary>
    /// <param name="route">Информация о бизнес-процессе.</param>
    /// <param name="attributeName">Имя атрибута.</param>
    /// <returns>Результат, содержащий информацию об атрибуте, если атрибут существует.</returns>
    public Result<GetBProcAttributesOutputDto> GetRouteAttributeByName(GetInfoAboutRouteOutputDto route, string attributeName)
    {
        if (string.IsNullOrWhiteSpace(attributeName))
        {
            return Result.Failure<GetBProcAttributesOutputDto>($"Имя атрибута не может быть пустым.");
        }
        
        // The attribute list is fetched without any route argument, so the match is made over all
        // attributes returned. The route supplies only the id shown in the failure message.
        var attributeData = _bpAttributeMetaDataSystem.GetBProcAttributes()
            .ReadToEnumerable<GetBProcAttributesOutputDto>()
            .FirstOrDefault(at => at.Name.Equals(attributeName, StringComparison.InvariantCultureIgnoreCase));

        if (attributeData == null)
        {
            return Result.Failure<GetBProcAttributesOutputDto>(
                $"Атрибут с именем \"{attributeName}\" для бизнес-процесса \"{route.Id}\" не найден.");
        }

        return Result.Success(attributeData);
    }
}
