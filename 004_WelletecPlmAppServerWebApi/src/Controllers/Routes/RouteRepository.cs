/*
 * Reads business processes (routes) and their related data from several contracts and shapes it
 * into DTOs. Lookups that can miss return a CSharpFunctionalExtensions Result instead of throwing.
 * Most methods follow the same pattern: query a contract, materialize the rows with
 * ReadToEnumerable or ToDataTable, then post-process them, for example converting RTF task text or
 * merging note counts. GetProcessByFilter is the main path. It loads every found process and runs
 * a visitor over the filter to learn which computed fields the filter uses. The private Populate
 * helpers fill only those fields, then the filter is compiled into a predicate, applied in memory,
 * and each match is mapped to a DTO with the current user's rights and subscription flag.
 */
using IConnectionContract = Welletec.Plm.AppServer.Contracts.WorkFlow.IConnectionContract;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.FilterVisitors;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Mappers;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.DTO.Note;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.Tools;
using CSharpFunctionalExtensions;
using System.Collections.ObjectModel;
using System.Data;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes
{
    /// <summary>
    /// Holds only the injected contracts in readonly fields. Every public method queries them
    /// afresh, so no results are cached between calls.
    /// </summary>
    public sealed class RouteRepository
    {
        private readonly IBPContract _bpSystem;
        private readonly ITBPContract _tbpSystem;
        private readonly INoteContract _noteSystem;
        private readonly IBProcAttributeMetaDataContract _bpAttributeMetaDataSystem;
        private readonly IFilterExpressionBuilder _filterExpressionBuilder;
        private readonly IRouteItemsContract _routeItemsSystem;
        /// <summary>
        /// Supplies the ids of the current user's favorite routes. It is consulted only when a
        /// filter refers to favorites.
        /// </summary>
        private readonly Favorites.FavoritesFacade _favoritesService;
        private readonly IMetaDataContract _metaDatasystem;
        /// <summary>
        /// Supplies CurrentUserID, which is used for access-right and subscriber checks in
        /// GetProcessByFilter.
        /// </summary>
        private readonly IConnectionContract _connectionContract;

        /// <summary>
        /// All nine dependencies are required, and a null for any of them throws
        /// ArgumentNullException here. The methods below therefore use the fields without null
        /// checks.
        /// </summary>
        public RouteRepository(IBPContract bpSystem,
                               ITBPContract tbpSystem,
                               INoteContract noteSystem,
                               IBProcAttributeMetaDataContract bpAttributeMetaDataSystem,
                               IFilterExpressionBuilder filterExpressionBuilder,
                               Favorites.FavoritesFacade favoritesService,
                               IRouteItemsContract routeItemsSystem,
                               IMetaDataContract metaDatasystem,
                               IConnectionContract connectionContract)
        {
            _bpSystem = bpSystem ?? throw new ArgumentNullException(nameof(bpSystem));
            _tbpSystem = tbpSystem ?? throw new ArgumentNullException(nameof(tbpSystem));
            _noteSystem = noteSystem ?? throw new ArgumentNullException(nameof(noteSystem));
            _bpAttributeMetaDataSystem = bpAttributeMetaDataSystem ?? throw new ArgumentNullException(nameof(bpAttributeMetaDataSystem));
            _filterExpressionBuilder = filterExpressionBuilder ?? throw new ArgumentNullException(nameof(filterExpressionBuilder));
            _routeItemsSystem = routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
            _favoritesService = favoritesService ?? throw new ArgumentNullException(nameof(favoritesService));
            _metaDatasystem = metaDatasystem ?? throw new ArgumentNullException(nameof(metaDatasystem));
            _connectionContract = connectionContract ?? throw new ArgumentNullException(nameof(connectionContract));
        }

        /// <summary>
        /// Извлечь бизнес-процесс по идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор бизнес-процесса.</param>
        public Result<GetInfoAboutRouteOutputDto> GetById(int id)
        {
            // Existence is checked first through the route list query, with warnings off and the
            // id passed as text. If no rows come back, the method fails before asking for details.
            var existingRoutes = _bpSystem.GetInfoAboutRoutes2(id.ToString(), false).ToDataTable();
            if (existingRoutes.Rows.Count <= 0)
            {
                return Result.Failure<GetInfoAboutRouteOutputDto>($"Бизнес-процесс с идентификатором \"{id}\" не найден.");
            }

            // Details come from a separate call and only the first row is used. A missing row
            // fails with the same not-found message as the existence check.
            var route = _bpSystem.GetInfoAboutRoute(id)
                                 .ReadToEnumerable<GetInfoAboutRouteOutputDto>()
                                 .FirstOrDefault();

            if (route == null)
            {
                return Result.Failure<GetInfoAboutRouteOutputDto>($"Бизнес-процесс с идентификатором \"{id}\" не найден.");
            }

            // A null or non-positive typical route id means there is no template to look up, so
            // TypicalRouteName stays as loaded. A positive id must resolve to an existing
            // template; otherwise the whole lookup fails even though the route itself was found.
            if (route.TypicalRouteId.HasValue && route.TypicalRouteId.Value > 0)
            {
                var typicalRouteName = _tbpSystem.GetInfoAboutTBP(route.TypicalRouteId.Value)
                                                 .ReadToEnumerable<GetInfoAboutTBPOutputDto>()
                                                 .FirstOrDefault();

                if (typicalRouteName == null)
                {
                    return Result.Failure<GetInfoAboutRouteOutputDto>($"Типовой бизнес-процесс с идентификатором \"{route.TypicalRouteId.Value}\" не найден.");
                }

                route.TypicalRouteName = typicalRouteName.Name;
            }

            return Result.Success(route);
        }

        /// <summary>
        /// Извлечь имущество бизнес-процесса.
        /// </summary>
        /// <param name="route">Бизнес-процесс.</param>
        /// <param name="routeItem">Этап, может быть не задан.</param>
        /// <returns>Набор имущества.</returns>
        public IReadOnlyList<GetBPAttachedObjectsOutputDto> GetAttachedObjectsBy(GetInfoAboutRouteOutputDto route,
                                                                                 V4_GetInfoAboutItemOutputDto? routeItem = null)
        {
            // A null stage is sent as stage id 0. Each row's task text arrives as RTF and is
            // replaced with plain text while the list is materialized.
            var attachedObjects = _bpSystem.GetBPAttachedObjects(route.Id, routeItem?.RouteItemId ?? 0, string.Empty)
                                          .ReadToEnumerable<GetBPAttachedObjectsOutputDto>()
                                          .Select(x =>
                                          {
                                              x.TaskText = RtfToTextConverter.Convert(x.TaskText);

                                              return x;
                                          })
                                          .ToList();

            // Only positive object ids are used for the note query, and duplicates are removed.
            // For example, rows with ids 5, 5, 0 and null give the single id 5.
            var ids = attachedObjects.Where(ao => ao.Id is not null && ao.Id > 0)
                                     .Select(ao => ao.Id!.Value)
                                     .Distinct()
                                     .ToArray();
            // With no usable ids, the note query is skipped and the rows are returned with their
            // converted task text only.
            if (ids.Length == 0)
            {
                return attachedObjects;
            }

            // Open-issue counts are fetched in one call for all ids. The literal arguments are
            // passed unchanged.
            var notes = _noteSystem.GetAdditionalInfoForObjects(ids, 1, [1], 1)
                                   .ReadToEnumerable<GetAdditionalInfoForObjectsOutputDto>()
                                   .ToList();
            if (notes.Count == 0)
            {
                return attachedObjects;
            }

            // Objects without a positive id, or without a matching note row, keep OpenIssuesCount
            // as it was loaded. When several rows are returned for an id, the first one supplies
            // the count.
            foreach (var attachedObject in attachedObjects)
            {
                if (attachedObject.Id is not null && attachedObject.Id > 0)
                {
                    var noteInfo = notes.FirstOrDefault(n => n.ObjectId == attachedObject.Id.Value);
                    if (noteInfo is not null)
                    {
                        attachedObject.OpenIssuesCount = noteInfo.Count;
                    }
                }
            }

            return attachedObjects;
        }

        /// <summary>
        /// Извлечь значение переменной по её имени.
        /// </summary>
        /// <param name="route">Бизнес-процесс.</param>
        /// <param name="variableName">Имя переменной.</param>
        public Result<GetBPVariableOutputDto> GetRouteVariableByName(GetInfoAboutRouteOutputDto route, string variableName)
        {
            // Null, empty or whitespace-only names are rejected before any query is made.
            if (string.IsNullOrWhiteSpace(variableName))
            {
                return Result.Failure<GetBPVariableOutputDto>($"Имя переменной не может быть пустым.");
            }

            // All variables of the route are loaded and compared by name with invariant culture,
            // ignoring case. If several variables share a name in this sense, the first one
            // returned wins.
            var variable = _bpSystem.GetBPVariables([route.Id])
                                    .ReadToEnumerable<GetBPVariableOutputDto>()
                                    .FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase));
            if (variable is null)
            {
                return Result.Failure<GetBPVariableOutputDto>($"Переменная \"{variableName}\" для бизнес-процесса с идентификатором \"{route.Id}\" не найдена.");
            }

            return Result.Success(variable);
        }

        /// <summary>
        /// Извлечь аттрибут бизнес-процесса по его имени.
        /// </summary>
        /// <param name="route">Бизнес-процесс.</param>
        /// <param name="attributeName">Имя атрибута.</param>
        public Result<GetBProcAttributesOutputDto> GetRouteAttributeByName(GetInfoAboutRouteOutputDto route, string attributeName)
        {
            if (string.IsNullOrWhiteSpace(attributeName))
            {
                return Result.Failure<GetBProcAttributesOutputDto>($"Имя атрибута не может быть пустым.");
            }

            // Attribute metadata is loaded as one global list that does not depend on the route.
            // The route id appears only in the failure message. Matching ignores case, and the
            // first match is returned.
            var attribute = _bpAttributeMetaDataSystem.GetBProcAttributes()
                                                      .ReadToEnumerable<GetBProcAttributesOutputDto>()
                                                      .FirstOrDefault(at => at.Name.Equals(attributeName, StringComparison.InvariantCultureIgnoreCase));
            if (attribute is null)
            {
                return Result.Failure<GetBProcAttributesOutputDto>($"Атрибут с именем \"{attributeName}\" для бизнес-процесса \"{route.Id}\" не найден.");
            }

            return Result.Success(attribute);
        }


        /// <summary>
        /// Извлечь процессы по заданному фильтру.
        /// </summary>
        /// <param name="filter">Фильтры.</param>
        /// <param name="showWarnings">Признак, что нужно проверять предупреждения.</param>
        public IReadOnlyList<GetProcessesWithFilterOutputDto> GetProcessByFilter(QueryFilter? filter, bool showWarnings)
        {
            // Collects the _ID_ROUTE column from the FindBProcesses result. These ids are then
            // joined with commas so that details for all processes come from a single
            // GetInfoAboutRoutes2 call, with showWarnings passed through.
            var processIds = (from r in _bpSystem.FindBProcesses(string.Empty, null, 0, DateTime.FromOADate(0.0), DateTime.FromOADate(0.0)).ToDataTable().AsEnumerable()
                              select r.Field<int>("_ID_ROUTE")).ToList();

            var processes = _bpSystem.GetInfoAboutRoutes2(string.Join(',', processIds), showWarnings)
                                     .ReadToEnumerable<FilterProcessModel>()
                                     .ToList();

            // Read once here, so every process in this call is evaluated for the same user.
            var currentUserId = _connectionContract.CurrentUserID;

            // Without a filter, nothing is enriched and every process is returned. Each one costs
            // an auditor query, plus a rights query when its typical route id is positive.
            if (filter is null)
            {
                return processes
                    .Select(x =>
                    {
                        var route = x.MapToDto();
                        route.CurrentUserRouteAccessRights = GetUserAccessRights(route.TypicalRouteId, currentUserId);
                        route.IsCurrentUserSubscriber = CheckCurrentUserIsSubscriber(route.Id, currentUserId);

                        return route;
                    })
                    .ToList().AsReadOnly();
            }

            // The visitor walks the filter tree and reports which computed FilterProcessModel
            // fields it references. Only those fields are loaded, because several helpers issue
            // one or more queries per process.
            var routeFilterNestedMethodVisitor = new RoutesFilterNestedMethodVisitor();
            routeFilterNestedMethodVisitor.Visit(filter);
            var resultVisit = routeFilterNestedMethodVisitor.GetVisitResult();

            // These helpers must run before the expression is applied, because the predicate reads
            // the fields they set. A field whose flag is off keeps its default value, and a filter
            // would compare against that value.
            if (resultVisit.IsSubscribersRequested)
            {
                PopulateSubscribers(processes, currentUserId);
            }

            if (resultVisit.IsFavoriteRequested)
            {
                PopulateIsFavorite(processes);
            }

            if (resultVisit.IsAttributeRequested)
            {
                PopulateAttributes(processes);
            }

            if (resultVisit.IsExecutorRequested)
            {
                PopulateExecutors(processes);
            }

            if (resultVisit.IsPdmTypeIdRequested)
            {
                PopulatePdmTypeIds(processes);
            }

            // The filter is turned into an expression over FilterProcessModel. It is evaluated in
            // memory through AsQueryable over the already loaded list, so no filtering happens at
            // the data source.
            var expression = _filterExpressionBuilder.BuildExpression<FilterProcessModel>(filter);

            return processes
                .AsQueryable()
                .Where(expression)
                .AsEnumerable()
                .Select(x =>
                {
                    var route = x.MapToDto();

                    route.CurrentUserRouteAccessRights = GetUserAccessRights(route.TypicalRouteId, currentUserId);
                    // When subscribers were already populated, the flag computed there is reused,
                    // which avoids a second auditor query per process. Otherwise the flag is
                    // queried here for each matching process only.
                    route.IsCurrentUserSubscriber = resultVisit.IsSubscribersRequested
                        ? x.IsCurrentUserSubscriber
                        : CheckCurrentUserIsSubscriber(route.Id, currentUserId);

                    return route;
                })
                .ToList()
                .AsReadOnly();
        }

        /// <summary>
        /// Извлечь прикрепленные этапы у бизнес-процесса.
        /// </summary>
        /// <param name="id">id бизнес-процесса.</param>
        public IReadOnlyList<V4_GetAttachStagesIntoBProcessOutputDto> GetAttachedToStages(int id)
        {
            // Returns the stages attached to the process, with each stage's RTF task text
            // converted to plain text.
            return _routeItemsSystem.GetAttachStagesIntoBProcess(id)
                                    .ReadToEnumerable<V4_GetAttachStagesIntoBProcessOutputDto>()
                                    .Select(x =>
                                    {
                                        x.TaskText = RtfToTextConverter.Convert(x.TaskText);

                                        return x;
                                    })
                                    .ToList()
                                    .AsReadOnly();
        }

        /// <summary>
        /// Извлечь активные бизнес-процессы.
        /// </summary>
        public ReadOnlyCollection<GetActiveBPOutputDto> GetActiveBP()
        {
            return _bpSystem.GetActiveBP()
                            .ReadToEnumerable<GetActiveBPOutputDto>()
                            .ToList()
                            .AsReadOnly();
        }

        /// <summary>
        /// Извлечь этапы бизнес-процесса.
        /// </summary>
        /// <param name="routeId">Идентификатор бизнес-процесса.</param>
        public ReadOnlyCollection<GetRouteItemsOutputDto> GetRouteItems(int routeId)
        {
            return _routeItemsSystem.GetRouteItems(routeId)
                                    .ReadToEnumerable<GetRouteItemsOutputDto>()
                                    .ToList()
                                    .AsReadOnly();
        }

        /// <summary>
        /// Maps type names to ids, comparing names with invariant culture and ignoring case.
        /// ToDictionary throws if two types have names that differ only in case. Processes whose
        /// PdmType is empty or not found keep PdmTypeId unchanged.
        /// </summary>
        private void PopulatePdmTypeIds(IEnumerable<FilterProcessModel> processes)
        {
            var types = _metaDatasystem.GetTypeListEx()
                                       .ReadToEnumerable<GetTypeListExOutputDto>()
                                       .ToDictionary(k => k.TypeName, StringComparer.InvariantCultureIgnoreCase);
            foreach (var process in processes)
            {
                if (!string.IsNullOrEmpty(process.PdmType) && types.ContainsKey(process.PdmType))
                {
                    process.PdmTypeId = types[process.PdmType].Id;
                }
            }
        }

        /// <summary>
        /// Builds a distinct set of executor user ids for each process. This costs one task query
        /// per process plus one worker query per multi-task stage.
        /// </summary>
        private void PopulateExecutors(IEnumerable<FilterProcessModel> processes)
        {
            foreach (var process in processes)
            {
                var executorIds = new HashSet<int>();
                var tasks = _routeItemsSystem.GetRouteTasks(process.Id, 0)
                                             .ReadToEnumerable<GetRouteTasksOutputDto>().ToList();
                foreach (var task in tasks)
                {
                    // A stage that is not a multi-task contributes its own UserId when one is set.
                    // A multi-task stage instead contributes its workers' positive user ids. For
                    // example, stages with user 7, user 7, and a multi-task with workers 3, 0 and
                    // 7 give the executor set 7 and 3.
                    if (task.Type != StageTypes.MultiTask)
                    {
                        if (task.UserId.HasValue)
                        {
                            executorIds.Add(task.UserId.Value);
                        }
                    }

                    if (task.Type == StageTypes.MultiTask)
                    {
                        var workers = _routeItemsSystem.GetMultiTaskWorkers(task.OperationId)
                                                       .ReadToEnumerable<GetMultiTaskWorkersOutputDto>()
                                                       .Where(x => x.UserId > 0).Select(x => x.UserId).ToList();
                        foreach (var worker in workers)
                        {
                            executorIds.Add(worker);
                        }
                    }
                }

                // Replaces any earlier Executors list. The order of the ids follows the HashSet
                // and is not specified.
                process.Executors = executorIds.ToList();
            }
        }

        /// <summary>
        /// Replaces each process's Attributes with the raw attribute values from one query per
        /// process.
        /// </summary>
        private void PopulateAttributes(IEnumerable<FilterProcessModel> processes)
        {
            var atrrMetaData = _bpAttributeMetaDataSystem.GetBProcAttributes()
                                                         .ReadToEnumerable<GetBProcAttributesOutputDto>()
                                                         .ToDictionary(x => x.Id);
            foreach (var process in processes)
            {
                var attrValues = _bpSystem.GetBProcAttrValues(process.Id)
                                          .ReadToEnumerable<GetBProcAttrValuesOutputDto>().ToList();
                process.Attributes = attrValues;
            }
        }

        /// <summary>
        /// Treats the auditors of each process as its subscribers, using one auditor query per
        /// process. It also records whether the current user is among them, so the caller can reuse
        /// that flag.
        /// </summary>
        private void PopulateSubscribers(IEnumerable<FilterProcessModel> processes, int currentUserId)
        {
            foreach (var process in processes)
            {
                var subscribersIds = _bpSystem.GetBPAuditors(process.Id)
                                              .ReadToEnumerable<GetBPAuditorsOutputDto>()
                                              .Select(x => x.Id)
                                              .ToHashSet();
                process.Subscribers = [.. new HashSet<int>(subscribersIds)];
                process.IsCurrentUserSubscriber = subscribersIds.Contains(currentUserId);
            }
        }

        /// <summary>
        /// Loads the favorite route ids once, then sets IsFavorite by set membership for each
        /// process, so the cost does not grow with the number of processes.
        /// </summary>
        private void PopulateIsFavorite(IEnumerable<FilterProcessModel> processes)
        {
            var favoriteIds = _favoritesService.GetFavoritesRoutesIds().ToHashSet();

            foreach (var process in processes)
            {
                process.IsFavorite = favoriteIds.Contains(process.Id);
            }
        }

        /// <summary>
        /// A typical route id of zero or less returns None without a query. Otherwise the numeric
        /// right returned by the contract is cast directly to TypicalRouteRights.
        /// </summary>
        private TypicalRouteRights GetUserAccessRights(int typicalRouteId, int userId)
        {
            if (typicalRouteId > 0)
            {
                return (TypicalRouteRights)_tbpSystem.GetActorRightOnBP(typicalRouteId, userId);
            }

            return TypicalRouteRights.None;
        }

        /// <summary>
        /// Issues one auditor query per call and checks whether the given user id is among the
        /// returned ids.
        /// </summary>
        private bool CheckCurrentUserIsSubscriber(int processId, int currentUserId)
        {
            var route = _bpSystem.GetBPAuditors(processId)
                                .ReadToEnumerable<GetBPAuditorsOutputDto>()
                                .Select(x => x.Id)
                                .ToHashSet();

            return route.Contains(currentUserId);
        }
    }
}
