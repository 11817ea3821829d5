/*
 * Builds the ForcedSyncAllDataFromSSOCommand from either a JSON message or a forced-sync action.
 * Both inputs end in the same record, and any failure is returned as a failed Result.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    // The commands of the forcedsync events: each carries the validated data of its message.

    public sealed record ForcedSyncAllDataFromSSOCommand(ForcedSyncDataDto Data) : ICommand;

    public sealed class ForcedSyncAllDataFromSSOCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.ForcedSyncAllDataFromSSO;

        public override Result<ICommand> CreateCommand(string data) => Create<ForcedSyncDataDto>(data, x => new ForcedSyncAllDataFromSSOCommand(x));

        /// <summary>
        /// Only the type of action.Data is checked here, not ActionType, and a null Data fails as
        /// well.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<ForcedSyncDataDto>(action, x => new ForcedSyncAllDataFromSSOCommand(x));
    }
}
