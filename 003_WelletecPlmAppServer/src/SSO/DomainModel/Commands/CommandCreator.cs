using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Commands
{
    /// <summary>
    /// Makes the command of one event type from the data of a message (JSON, validated by the DTO's attributes)
    /// or of a forced-sync action. CommandManager.Init finds every class derived directly from this one.
    /// </summary>
    public abstract class CommandCreator
    {
        public abstract MQEventTypes MQEventType { get; }

        public abstract Result<ICommand> CreateCommand(string data);

        public abstract Result<ICommand> CreateCommand(ForcedSyncAction action);

        protected static Result<ICommand> Create<TDto>(string data, Func<TDto, ICommand> command) =>
            JsonFunctionalSerializer.TryDeserialize<TDto>(data).Map(command);

        protected static Result<ICommand> Create<TDto>(ForcedSyncAction action, Func<TDto, ICommand> command) =>
            action.Data is TDto dto
                ? Result.Success(command(dto))
                : Result.Failure<ICommand>($"данные действия не являются {typeof(TDto).Name}");
    }
}
