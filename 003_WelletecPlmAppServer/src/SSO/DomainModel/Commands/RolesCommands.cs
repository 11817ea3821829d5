/*
 * Maps the four roles events to their command records. Each creator turns a message's JSON, or a
 * forced-sync action's DTO, into its record through the base class's Create helpers. A parse
 * failure, or an action holding some other DTO type, gives a failed Result with no command built.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.Roles;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    // The commands of the roles events: each carries the validated data of its message.

    public sealed record RegisterRoleCommand(RegisterRoleDto Data) : ICommand;

    /// <summary>
    /// Bad JSON and a wrong DTO type both surface as failed Results rather than as a command.
    /// </summary>
    public sealed class RegisterRoleCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.RegisterRole;

        public override Result<ICommand> CreateCommand(string data) => Create<RegisterRoleDto>(data, x => new RegisterRoleCommand(x));

        /// <summary>
        /// A null action.Data fails the is-pattern, so a failure is returned.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<RegisterRoleDto>(action, x => new RegisterRoleCommand(x));
    }

    public sealed record AbolitionRoleCommand(AbolitionRoleDto Data) : ICommand;

    public sealed class AbolitionRoleCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AbolitionRole;

        /// <summary>
        /// Example: the JSON of a RegisterRole message given to this creator is checked against
        /// AbolitionRoleDto, not RegisterRoleDto.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<AbolitionRoleDto>(data, x => new AbolitionRoleCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AbolitionRoleDto>(action, x => new AbolitionRoleCommand(x));
    }

    public sealed record UpdateRoleDataCommand(UpdateRoleDataDto Data) : ICommand;

    public sealed class UpdateRoleDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateRoleData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateRoleDataDto>(data, x => new UpdateRoleDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateRoleDataDto>(action, x => new UpdateRoleDataCommand(x));
    }

    public sealed record UpdateRoleAdditionalDataCommand(UpdateRoleAdditionalDataDto Data) : ICommand;

    /// <summary>
    /// The data and additional-data events of a role use distinct DTOs and records, so the two
    /// never share a creator.
    /// </summary>
    public sealed class UpdateRoleAdditionalDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateRoleAdditionalData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateRoleAdditionalDataDto>(data, x => new UpdateRoleAdditionalDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateRoleAdditionalDataDto>(action, x => new UpdateRoleAdditionalDataCommand(x));
    }
}
