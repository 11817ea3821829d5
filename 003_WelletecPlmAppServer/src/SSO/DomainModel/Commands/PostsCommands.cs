/*
 * Pairs each posts event type with a record and with a creator that turns the event's data into
 * that record. The creator either deserializes a message's JSON or takes the DTO held in a
 * forced-sync action. All creators delegate to the base class's Create helpers, so a malformed
 * message, or an action carrying another DTO type, yields a failed Result and no command. Both
 * overloads of a creator return the same record type, so message and forced sync reach the same
 * handling.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.Posts;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    // The commands of the posts events: each carries the validated data of its message.

    public sealed record RegisterPostCommand(RegisterPostDto Data) : ICommand;

    public sealed class RegisterPostCommandCreator : CommandCreator
    {
        /// <summary>
        /// Only this value links the creator to its event; the overloads below check the type of
        /// the data, not the event.
        /// </summary>
        public override MQEventTypes MQEventType => MQEventTypes.RegisterPost;

        /// <summary>
        /// The string overload hands the data to TryDeserialize. Its failure passes through Map
        /// unchanged, and the lambda runs only on success.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<RegisterPostDto>(data, x => new RegisterPostCommand(x));

        /// <summary>
        /// Example: an action whose Data is an AbolitionPostDto fails here, with a message naming
        /// RegisterPostDto.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<RegisterPostDto>(action, x => new RegisterPostCommand(x));
    }

    /// <summary>
    /// A record, so two commands compare equal when their Data compare equal under Data's own
    /// Equals.
    /// </summary>
    public sealed record AbolitionPostCommand(AbolitionPostDto Data) : ICommand;

    /// <summary>
    /// Each creator here has no fields and builds a fresh command on every call; nothing is cached
    /// between calls.
    /// </summary>
    public sealed class AbolitionPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AbolitionPost;

        /// <summary>
        /// Malformed or invalid JSON never reaches the AbolitionPostCommand constructor; the
        /// failure from TryDeserialize is returned instead.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<AbolitionPostDto>(data, x => new AbolitionPostCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AbolitionPostDto>(action, x => new AbolitionPostCommand(x));
    }

    public sealed record UpdatePostDataCommand(UpdatePostDataDto Data) : ICommand;

    public sealed class UpdatePostDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdatePostData;

        /// <summary>
        /// Deserializes only into UpdatePostDataDto; the same JSON given to another creator is
        /// validated against that creator's DTO instead.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<UpdatePostDataDto>(data, x => new UpdatePostDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdatePostDataDto>(action, x => new UpdatePostDataCommand(x));
    }

    public sealed record AssignPostToUserCommand(AssignPostToUserDto Data) : ICommand;

    /// <summary>
    /// AssignPostToUser and CancelPostFromUser have separate creators and records, so each maps to
    /// its own MQEventTypes value.
    /// </summary>
    public sealed class AssignPostToUserCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AssignPostToUser;

        public override Result<ICommand> CreateCommand(string data) => Create<AssignPostToUserDto>(data, x => new AssignPostToUserCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AssignPostToUserDto>(action, x => new AssignPostToUserCommand(x));
    }

    public sealed record CancelPostFromUserCommand(CancelPostFromUserDto Data) : ICommand;

    public sealed class CancelPostFromUserCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.CancelPostFromUser;

        public override Result<ICommand> CreateCommand(string data) => Create<CancelPostFromUserDto>(data, x => new CancelPostFromUserCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<CancelPostFromUserDto>(action, x => new CancelPostFromUserCommand(x));
    }

    public sealed record UpdatePostAdditionalDataCommand(UpdatePostAdditionalDataDto Data) : ICommand;

    public sealed class UpdatePostAdditionalDataCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.UpdatePostAdditionalData;

        /// <summary>
        /// The additional-data event uses its own DTO, UpdatePostAdditionalDataDto, distinct from
        /// the UpdatePostDataDto of the data event.
        /// </summary>
        public override Result<ICommand> CreateCommand(string data) => Create<UpdatePostAdditionalDataDto>(data, x => new UpdatePostAdditionalDataCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<UpdatePostAdditionalDataDto>(action, x => new UpdatePostAdditionalDataCommand(x));
    }

    public sealed record AssignRoleToPostCommand(AssignRoleToPostDto Data) : ICommand;

    public sealed class AssignRoleToPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AssignRoleToPost;

        public override Result<ICommand> CreateCommand(string data) => Create<AssignRoleToPostDto>(data, x => new AssignRoleToPostCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AssignRoleToPostDto>(action, x => new AssignRoleToPostCommand(x));
    }

    public sealed record CancelRoleFromPostCommand(CancelRoleFromPostDto Data) : ICommand;

    public sealed class CancelRoleFromPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.CancelRoleFromPost;

        public override Result<ICommand> CreateCommand(string data) => Create<CancelRoleFromPostDto>(data, x => new CancelRoleFromPostCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<CancelRoleFromPostDto>(action, x => new CancelRoleFromPostCommand(x));
    }

    public sealed record AssignDeputyPostToPostCommand(AssignDeputyPostToPostDto Data) : ICommand;

    /// <summary>
    /// The deputy-post pair mirrors the role pair: assignment and cancellation are separate events,
    /// each with its own DTO and record.
    /// </summary>
    public sealed class AssignDeputyPostToPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.AssignDeputyPostToPost;

        public override Result<ICommand> CreateCommand(string data) => Create<AssignDeputyPostToPostDto>(data, x => new AssignDeputyPostToPostCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<AssignDeputyPostToPostDto>(action, x => new AssignDeputyPostToPostCommand(x));
    }

    public sealed record CancelDeputyPostFromPostCommand(CancelDeputyPostFromPostDto Data) : ICommand;

    public sealed class CancelDeputyPostFromPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.CancelDeputyPostFromPost;

        public override Result<ICommand> CreateCommand(string data) => Create<CancelDeputyPostFromPostDto>(data, x => new CancelDeputyPostFromPostCommand(x));

        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<CancelDeputyPostFromPostDto>(action, x => new CancelDeputyPostFromPostCommand(x));
    }

    public sealed record ChangeParentUnitFromPostCommand(ChangeParentUnitFromPostDto Data) : ICommand;

    /// <summary>
    /// Changing a post's parent unit is a posts event; units have their own
    /// ChangeParentUnitFromUnit creator with a different DTO.
    /// </summary>
    public sealed class ChangeParentUnitFromPostCommandCreator : CommandCreator
    {
        public override MQEventTypes MQEventType => MQEventTypes.ChangeParentUnitFromPost;

        public override Result<ICommand> CreateCommand(string data) => Create<ChangeParentUnitFromPostDto>(data, x => new ChangeParentUnitFromPostCommand(x));

        /// <summary>
        /// No JSON validation runs on this path; the DTO is used exactly as the action holds it.
        /// </summary>
        public override Result<ICommand> CreateCommand(ForcedSyncAction action) => Create<ChangeParentUnitFromPostDto>(action, x => new ChangeParentUnitFromPostCommand(x));
    }
}
