/*
 * Reads, creates, updates, deletes and filters typical business processes through two workflow
 * contracts, returning CSharpFunctionalExtensions results. Create and Update write the name and
 * flags through the process contract, then store the description on structure item 1 through the
 * route-items contract. Create finishes by re-reading the new process with GetById. Filtering
 * loads the whole process list and, only when a filter is given, attaches each process's rights
 * list before applying the built predicate in memory.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes.Mappers;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes
{
    public sealed class TypicalRouteRepository
    {
        private readonly ITBPContract _tbpSystem;

        private readonly IRouteItemsContract _routeItemsSystem;
        
        private readonly IFilterExpressionBuilder _filterExpressionBuilder;
        
        public TypicalRouteRepository(ITBPContract tbpSystem, IRouteItemsContract routeItemsSystem,
            IFilterExpressionBuilder filterExpressionBuilder)
        {
            _tbpSystem = tbpSystem ?? throw new ArgumentNullException(nameof(tbpSystem));
            _routeItemsSystem =
                routeItemsSystem ?? throw new ArgumentNullException(nameof(routeItemsSystem));
            _filterExpressionBuilder = filterExpressionBuilder ?? throw new ArgumentNullException(nameof(filterExpressionBuilder));
        }

        public Result<GetInfoAboutTBPOutputDto> GetById(int id)
        {
            // Only the first row read back is used; an empty result becomes a failure below.
            var tbpRow = _tbpSystem.GetInfoAboutTBP(id)
                .ReadToEnumerable<GetInfoAboutTBPOutputDto>()
                .FirstOrDefault();

            if (tbpRow is null)
                return Result.Failure<GetInfoAboutTBPOutputDto>(
                    $"Типовой бизнес-процесс с идентификатором \"{id}\" не найден");

            // The id comes from the argument, not from the row read back.
            tbpRow.Id = id;

            return Result.Success(tbpRow);
        }
        
        /// <summary>
        /// Создает типовой бизнес-процесс
        /// </summary>
        /// <param name="dto">Входные данные</param>
        /// <returns></returns>
        public Result<GetInfoAboutTBPOutputDto> Create(CreateTypicalProcessInputDto dto)
        {
            // Nullable flags map so that only an explicit false gives 0; null or true gives 1,
            // e.g. IsEnabled = null is stored as 1. A null ParentGroupId is passed as 0.
            var id = _tbpSystem.CreateTypicalProcess(dto.Name, dto.IsRightDerived != false ? 1 : 0,
                dto.ParentGroupId ?? 0, dto.AutoNamed != false ? 1 : 0, dto.IsEnabled != false ? 1 : 0);

            // A null, empty or whitespace-only description is stored as an empty string.
            _routeItemsSystem.UpdTBPStructItemDescription(Convert.ToInt32(id), 1,
                !string.IsNullOrWhiteSpace(dto.Description) ? dto.Description : string.Empty);

            // Re-reading gives the caller the stored row, or a failure if the new id cannot be
            // read back.
            return GetById(Convert.ToInt32(id));
        }
        
        /// <summary>
        /// Удаляет типовой бизнес-процесс
        /// </summary>
        /// <param name="id">Идентификатор типового бизнес-процесса</param>
        public void Delete(int id) => _tbpSystem.DelTypicalProc(id);
        
        /// <summary>
        /// Обновляет типовой бизнес-процесс
        /// </summary>
        /// <param name="id">Идентификатор типового бизнес-процесса</param>
        /// <param name="dto">Входные данные</param>
        /// <returns></returns>
        public Result Update(int id, UpdateTypicalProcessInputDto dto)
        {
            // Checking existence first means a missing id returns a failure before anything is
            // written.
            var tbpRow = GetById(id);
            if(tbpRow.IsFailure)
                return Result.Failure(tbpRow.Error);
            
            // Unlike Create, these values are passed through without defaulting.
            _tbpSystem.UpdateTypicalProcess(id, dto.Name, dto.InheritRights, dto.TypicalRoutesGroupId, dto.AutoNamed,
                dto.IsEnabled);

            var description = !string.IsNullOrWhiteSpace(dto.Description) ? dto.Description : string.Empty;

            _routeItemsSystem.UpdTBPStructItemDescription(id, 1, description);

            return Result.Success();
        }
        
        public List<FilterTypicalProcessesOutputDto> FilterTypicalProcesses(QueryFilter filter)
        {   
            var filterTypicalRoutes = _tbpSystem.GetTypicalProcessList(0)
                .ReadToEnumerable<Models.FilterTypicalRouteModel>()
                .ToList();

            // With no filter, Actors is never loaded, so the rights queries are skipped.
            if (filter is null)
                return filterTypicalRoutes.Select(x => x.MapToDto()).ToList();
            
            foreach (var tbp in filterTypicalRoutes)
            {
                // This makes one rights query per process, so cost grows with the list size.
                var actorsTable = _tbpSystem.GetListRightOnTypicalProcess(0, tbp.Id);
                var actors = actorsTable.ReadToEnumerable<GetListRightOnTypicalProcessOutputDto>().ToList();
                tbp.Actors = actors;
            }

            // The predicate can test Actors because it runs after they are attached.
            var predicate = _filterExpressionBuilder.BuildExpression<Models.FilterTypicalRouteModel>(filter);

            // AsQueryable over the in-memory list evaluates the expression locally rather than in
            // a database.
            return filterTypicalRoutes.AsQueryable()
                .Where(predicate)
                .Select(x => x.MapToDto()).ToList();
        }
    }
}
