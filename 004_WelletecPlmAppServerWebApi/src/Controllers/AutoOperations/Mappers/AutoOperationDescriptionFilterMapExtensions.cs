/*
 * Extension that turns a filter-model row into the auto-operation list DTO. A null input yields
 * null, and the scalar fields copy across unchanged. Type is chosen from the requested list mode,
 * and Variables is parsed from the same XML string that is also kept in VariablesXml.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models;
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Mappers
{
    public static class AutoOperationDescriptionFilterMapExtensions
    {
        /// <summary>
        /// Mode Condition gives type Condition, and mode AutoOperation gives type AutoOperation.
        /// </summary>
        public static GetAutoOperationListOutputDto Map(this AutoOperationDescriptionFilterModel from, GetAutoOperationListModes mode) => from == null
        ? default
        : new()
        {
            Id = from.Id,
            Name = from.Name,
            VariablesXml = from.VariablesXml,
            IsSystem = from.IsSystem,
            Script = from.Script,
            IsAllowed = from.IsAllowed,
            HandlerId = from.HandlerId,
            IsFinishing = from.IsFinishing,
            Type = mode switch
            {
                GetAutoOperationListModes.Condition => AutoOperationTypes.Condition,
                GetAutoOperationListModes.AutoOperation => AutoOperationTypes.AutoOperation,
            },
            Variables = AutoOperationVariablesParseHelper.ParseFromXmlString(from.VariablesXml),
        };
    }
}
