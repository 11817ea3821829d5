/*
 * Maps the five units events to command records. Every creator delegates to the base class's
 * Create helpers, which deserialize a message's JSON into the event's DTO or take the DTO out of a
 * forced-sync action. Whichever path is taken, the same record type results, and a failure on
 * either path returns a failed Result without a command.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.Units;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    // The commands of the units events: each carries the validated data of its message.

    public sealed record RegisterUnitCommand(RegisterUnitDto Data) : ICommand;

    public sealed class RegisterUnitCommandCreator : CommandCreator
    {
        /// <summary>
        /// Links this creator to the RegisterUnit event; the overloads themselves never compare the
        /// event type with the data.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.RegisterUnit;

        public override Result<ICommand> CreateCommand(string data) => Create<RegisterUnitDto>(data, x => new RegisterUnitCommand(x));

        /// <summary>
        /// The DTO is used as the action holds it; the validation done on the JSON side does not
        /// run on this path.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<RegisterUnitDto>(action, x => new RegisterUnitCommand(x));
    }

    public sealed record AbolitionUnitCommand(AbolitionUnitDto Data) : ICommand;

    public sealed class AbolitionUnitCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AbolitionUnit;

        /// <summary>
        /// A failure from TryDeserialize passes through Map untouched, so the command lambda runs
        /// only for a deserialized AbolitionUnitDto.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<AbolitionUnitDto>(data, x => new AbolitionUnitCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AbolitionUnitDto>(action, x => new AbolitionUnitCommand(x));
    }

    public sealed record UpdateUnitDataCommand(UpdateUnitDataDto Data) : ICommand;

    public sealed class UpdateUnitDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUnitData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUnitDataDto>(data, x => new UpdateUnitDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUnitDataDto>(action, x => new UpdateUnitDataCommand(x));
    }

    public sealed record UpdateUnitAdditionalDataCommand(UpdateUnitAdditionalDataDto Data) : ICommand;

    public sealed class UpdateUnitAdditionalDataCommandCreator : CommandCreator
    {
        /// <summary>
        /// Additional data of a unit has its own DTO, separate from UpdateUnitDataDto.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUnitAdditionalData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUnitAdditionalDataDto>(data, x => new UpdateUnitAdditionalDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUnitAdditionalDataDto>(action, x => new UpdateUnitAdditionalDataCommand(x));
    }

    public sealed record ChangeParentUnitFromUnitCommand(ChangeParentUnitFromUnitDto Data) : ICommand;

    public sealed class ChangeParentUnitFromUnitCommandCreator : CommandCreator
    {
        /// <summary>
        /// This is the unit counterpart of the posts event ChangeParentUnitFromPost; the DTO types
        /// differ, so each event is deserialized against its own DTO.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.ChangeParentUnitFromUnit;

        public override Result<ICommand> CreateCommand(string data) => Create<ChangeParentUnitFromUnitDto>(data, x => new ChangeParentUnitFromUnitCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<ChangeParentUnitFromUnitDto>(action, x => new ChangeParentUnitFromUnitCommand(x));
    }
}
