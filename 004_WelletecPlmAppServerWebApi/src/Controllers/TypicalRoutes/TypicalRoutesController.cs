/*
 * Serves the version 3.0 GET endpoints for typical business processes. The three id-based
 * endpoints first confirm through TypicalRouteRepository that the process exists and answer 404
 * with the repository's message when it does not. Only after that check do they call a contract.
 * The group endpoint skips the existence check and returns whatever child items the contract
 * yields.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Extensions;
using System;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;

/// <summary>
/// Типовые бизнес-процессы
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("3.0")]
public class TypicalRoutesController : ApiController
{
    /// <summary>
    /// Serves the group listing and the actor-rights query.
    /// </summary>
    private readonly ITBPContract _typicalRoutesSystem;
    /// <summary>
    /// Used here only to read the process state.
    /// </summary>
    private readonly IBPContract _bpSystem;
    private readonly TypicalRouteRepository _typicalRouteRepository;

    public TypicalRoutesController(
        ITBPContract typicalRoutesSystem,
        IBPContract bpSystem,
        TypicalRouteRepository typicalRouteRepository)
    {
        _typicalRoutesSystem = typicalRoutesSystem ?? throw new ArgumentNullException(nameof(typicalRoutesSystem));
        _bpSystem = bpSystem ?? throw new ArgumentNullException(nameof(bpSystem));
        _typicalRouteRepository = typicalRouteRepository ?? throw new ArgumentNullException(nameof(typicalRouteRepository));
    }

    /// <summary>
    /// Метод возвращает дочерние типовые бизнес-процессы для группы типовых БП
    /// </summary>
    [HttpGet("groups/{id:int}")]
    public ActionResult<IEnumerable<TypicalRouteGroupItem>> GetTBPGroupChildItems(
        int id,
        [FromQuery(Name = "mode")] GetTypicalRouteGroupModes mode = GetTypicalRouteGroupModes.All)
    {
        // The mode enum is sent to the contract as its integer value. A request without a "mode"
        // query parameter uses All.
        var groupItems = _typicalRoutesSystem.GetTBPGroupChildItems(id, (int)mode).ReadToEnumerable<TypicalRouteGroupItem>();

        return Ok(groupItems);
    }

    /// <summary>
    /// Метод возвращает права актёра на типовой бизнес-процесс
    /// </summary>
    [HttpGet("{id:int}/actors/{actorId:int}/access-rights")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(TypicalRouteRights), 200)]
    [ProducesResponseType(typeof(string), 404)]
    public ActionResult<TypicalRouteRights> GetActorRightOnBP(int id, int actorId)
    {
        // The existence check comes first, so an unknown id gives 404 before the rights query
        // runs.
        var tbp = _typicalRouteRepository.GetById(id);
        if (tbp.IsFailure)
        {
            return NotFound(tbp.Error);
        }

        // The contract's return value is cast directly to the TypicalRouteRights enum and returned
        // with 200.
        var typicalRouteRights = (TypicalRouteRights)_typicalRoutesSystem.GetActorRightOnBP(id, actorId);

        return Ok(typicalRouteRights);
    }

    /// <summary>
    /// Метод получает информацию о типовом бизнес-процессе
    /// </summary>
    [HttpGet("{id:int}")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(GetInfoAboutTBPOutputDto), 200)]
    [ProducesResponseType(typeof(string), 404)]
    public ActionResult<GetInfoAboutTBPOutputDto> GetInfoAboutTBP(int id)
    {
        var tbp = _typicalRouteRepository.GetById(id);
        if (tbp.IsFailure)
        {
            return NotFound(tbp.Error);
        }

        // Returns the DTO already fetched by the existence check, so the contract is not queried a
        // second time.
        return Ok(tbp.Value);
    }

    /// <summary>
    /// Метод возвращает состояние процесса
    /// </summary>
    [HttpGet("{id:int}/state")]
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(TypicalRouteUseStates), 200)]
    [ProducesResponseType(typeof(string), 404)]
    public ActionResult<TypicalRouteUseStates> GetStateOfProcess(int id)
    {
        var tbp = _typicalRouteRepository.GetById(id);
        if (tbp.IsFailure)
        {
            return NotFound(tbp.Error);
        }

        // The state comes from the process contract rather than the typical-process contract,
        // using the same id. The value is cast to TypicalRouteUseStates.
        var typicalRouteState = (TypicalRouteUseStates)_bpSystem.GetStateOfProcess(id);

        return Ok(typicalRouteState);
    }
}
