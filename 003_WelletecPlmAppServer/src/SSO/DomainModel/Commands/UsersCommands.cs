/*
 * Maps the ten users events to command records. Each creator turns a message's JSON, or a
 * forced-sync action's DTO, into its record through the base class's Create helpers.
 * Deserialization failures, and actions carrying another DTO type, end as failed Results, so a
 * command exists only when its data was obtained in the expected DTO type. Message and forced-sync
 * inputs produce the same record, so later handling does not depend on the source.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.Users;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    // The commands of the users events: each carries the validated data of its message.

    public sealed record RegisterUserCommand(RegisterUserDto Data) : ICommand;

    public sealed class RegisterUserCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.RegisterUser;

        /// <summary>
        /// Failed JSON comes back from TryDeserialize as a failure that Map returns unchanged; the
        /// RegisterUserCommand lambda runs only on success.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<RegisterUserDto>(data, x => new RegisterUserCommand(x));

        /// <summary>
        /// Example: an action holding a DismissUserDto fails here, with a message naming
        /// RegisterUserDto.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<RegisterUserDto>(action, x => new RegisterUserCommand(x));
    }

    public sealed record DismissUserCommand(DismissUserDto Data) : ICommand;

    public sealed class DismissUserCommandCreator : CommandCreator
    {
        /// <summary>
        /// Tied to DismissUser alone; the creator itself never reads the ActionType of an action.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.DismissUser;

        public override Result<ICommand> CreateCommand(string data) => Create<DismissUserDto>(data, x => new DismissUserCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<DismissUserDto>(action, x => new DismissUserCommand(x));
    }

    public sealed record UpdateUserDataCommand(UpdateUserDataDto Data) : ICommand;

    public sealed class UpdateUserDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUserData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUserDataDto>(data, x => new UpdateUserDataCommand(x));

        /// <summary>
        /// A null action.Data fails the is-pattern, so a failure is returned instead of a command.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUserDataDto>(action, x => new UpdateUserDataCommand(x));
    }

    public sealed record UpdateUserAdditionalDataCommand(UpdateUserAdditionalDataDto Data) : ICommand;

    /// <summary>
    /// Additional data has its own DTO and record, apart from UpdateUserDataDto.
    /// </summary>
    public sealed class UpdateUserAdditionalDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUserAdditionalData;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUserAdditionalDataDto>(data, x => new UpdateUserAdditionalDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUserAdditionalDataDto>(action, x => new UpdateUserAdditionalDataCommand(x));
    }

    /// <summary>
    /// The record keeps the whole SetNewUserPasswordDto as Data, and record equality compares it
    /// with Data's own Equals.
    /// </summary>
    public sealed record SetNewUserPasswordCommand(SetNewUserPasswordDto Data) : ICommand;

    public sealed class SetNewUserPasswordCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.SetNewUserPassword;

        public override Result<ICommand> CreateCommand(string data) => Create<SetNewUserPasswordDto>(data, x => new SetNewUserPasswordCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<SetNewUserPasswordDto>(action, x => new SetNewUserPasswordCommand(x));
    }

    public sealed record UpdateUserStatusCommand(UpdateUserStatusDto Data) : ICommand;

    public sealed class UpdateUserStatusCommandCreator : CommandCreator
    {
        /// <summary>
        /// Status changes arrive as their own event, with their own DTO.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUserStatus;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUserStatusDto>(data, x => new UpdateUserStatusCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUserStatusDto>(action, x => new UpdateUserStatusCommand(x));
    }

    public sealed record SetMainPostToUserCommand(SetMainPostToUserDto Data) : ICommand;

    public sealed class SetMainPostToUserCommandCreator : CommandCreator
    {
        /// <summary>
        /// Setting the main post is a users event, apart from AssignPostToUser among the posts
        /// events.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.SetMainPostToUser;

        public override Result<ICommand> CreateCommand(string data) => Create<SetMainPostToUserDto>(data, x => new SetMainPostToUserCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<SetMainPostToUserDto>(action, x => new SetMainPostToUserCommand(x));
    }

    public sealed record AssignRoleToUserCommand(AssignRoleToUserDto Data) : ICommand;

    public sealed class AssignRoleToUserCommandCreator : CommandCreator
    {
        /// <summary>
        /// This is the user counterpart of AssignRoleToPost; each has its own DTO, so JSON is
        /// deserialized against the user-side type here.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.AssignRoleToUser;

        public override Result<ICommand> CreateCommand(string data) => Create<AssignRoleToUserDto>(data, x => new AssignRoleToUserCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AssignRoleToUserDto>(action, x => new AssignRoleToUserCommand(x));
    }

    public sealed record CancelRoleFromUserCommand(CancelRoleFromUserDto Data) : ICommand;

    public sealed class CancelRoleFromUserCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.CancelRoleFromUser;

        public override Result<ICommand> CreateCommand(string data) => Create<CancelRoleFromUserDto>(data, x => new CancelRoleFromUserCommand(x));

        /// <summary>
        /// No JSON validation runs on the forced-sync path; the CancelRoleFromUserDto is used as
        /// the action holds it.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<CancelRoleFromUserDto>(action, x => new CancelRoleFromUserCommand(x));
    }

    public sealed record UpdateUserPhotoCommand(UpdateUserPhotoDto Data) : ICommand;

    /// <summary>
    /// Each creator here is stateless, so one instance can build any number of commands.
    /// </summary>
    public sealed class UpdateUserPhotoCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdateUserPhoto;

        public override Result<ICommand> CreateCommand(string data) => Create<UpdateUserPhotoDto>(data, x => new UpdateUserPhotoCommand(x));

        /// <summary>
        /// Photo updates take the same two paths as every other users event, with no handling of
        /// their own here.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdateUserPhotoDto>(action, x => new UpdateUserPhotoCommand(x));
    }
}
