/*
 * Looks up a typical business process by id through the contract and wraps the outcome in a
 * Result. The first row returned by the contract is mapped to the DTO, and the absence of any row
 * becomes a failure carrying a not-found message. The controller endpoints turn that failure into
 * a 404 response.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Welletec.Plm.AppServer.WebApi.Controllers.TypicalRoutes;

public sealed class TypicalRouteRepository
{
    private readonly ITBPContract _tbpSystem;

    public TypicalRouteRepository(ITBPContract tbpSystem)
    {
        // A missing contract fails at construction, not on the first lookup.
        _tbpSystem = tbpSystem ?? throw new ArgumentNullException(nameof(tbpSystem));
    }

    /// <summary>
    /// Метод возвращает информацию о типовом бизнес-процессе по его Id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Result<GetInfoAboutTBPOutputDto> GetById(int id)
    {
        // Only the first mapped row is used and any extra rows are ignored. An empty result leaves
        // tbp null, which takes the failure branch.
        var tbp = _tbpSystem
            .GetInfoAboutTBP(id)
            .ReadToEnumerable<GetInfoAboutTBPOutputDto>()
            .FirstOrDefault();

        if (tbp == null)
        {
            return Result.Failure<GetInfoAboutTBPOutputDto>($"Типовой бизнес-процесс с идентификатором \"{id}\" не найден");
        }

        return Result.Success(tbp);
    }
}
