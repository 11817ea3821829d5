/*
 * Copies a FilterProcessModel into GetProcessesWithFilterOutputDto property by property, with no
 * lookups or calculations. Filtering-only data is not copied: IsFavorite, PdmTypeId,
 * IsCurrentUserSubscriber, Subscribers, Executors and Attributes stay behind.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Mappers;

public static class ModelToDtoExtensions
{
    public static GetProcessesWithFilterOutputDto MapToDto(this FilterProcessModel model)
    {
        // State is cast between two ProcessStates enums, which keeps the numeric value, so both
        // enums must keep matching numbers; a null model throws on the first property read.
        return new GetProcessesWithFilterOutputDto
        {
            Id = model.Id,
            Name = model.Name,
            State = (Enums.Workflow.ProcessStates)model.State,
            OwnerId = model.OwnerId,
            OwnerName = model.OwnerName,
            OwnerFullName = model.OwnerFullName,
            DateOfCreate = model.DateOfCreate,
            LastChangedDate = model.LastChangedDate,
            StartDate = model.StartDate,
            EndDate = model.EndDate,
            PdmProduct = model.PdmProduct,
            ParentRouteId = model.ParentRouteId,
            PdmId = model.PdmId,
            Task = model.Task,
            IsLocked = model.IsLocked,
            UserLoginWhoLocked = model.UserLoginWhoLocked,
            ResultCode = model.ResultCode,
            HasWarnings = model.HasWarnings,
            PdmType = model.PdmType,
            PdmVersion = model.PdmVersion,
            PdmState = model.PdmState,
            PdmIsDocument = model.PdmIsDocument,
            PdmAccessLevel = model.PdmAccessLevel,
            PdmLocked = model.PdmLocked,
            TypicalRouteId = model.TypicalRouteId,
        };
    }
}
