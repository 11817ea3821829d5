/*
 * Builds commands from incoming events by choosing a creator for each event type. Init must run
 * first: it finds every class in the assembly of ICommand that directly derives from
 * CommandCreator, creates one instance of each and keys it by its MQEventType. Both CreateCommand
 * overloads, one for queue messages and one for forced-sync actions, look up that shared map and
 * hand the payload to the creator. Failures come back as a Result whose error starts with the
 * event name and its number.
 */
using Welletec.Plm.AppServer.SSO.DomainModel.Commands;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO;
using CSharpFunctionalExtensions;
using System.Reflection;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Utils;

public static class CommandManager
{
    /// <summary>
    /// Использованные создатели, для предотвращения случаев, 
    /// когда сообщениям из очереди соответствуют разные TypeId
    /// </summary>
    static private Dictionary<MQEventTypes, CommandCreator> _creators = null!;

    /// <summary>
    /// Инициализация объекта класса "Менеджер команд"
    /// </summary>
    static public void Init()
    {
        // Init starts from an empty map, so calling it again drops the earlier creators; calling
        // CreateCommand before any Init hits a null map.
        _creators = [];

        // получаем все создатели из сборки
        List<Type> instances = typeof(ICommand).Assembly.GetTypes()
            .Where(x => x.BaseType == typeof(CommandCreator))
            .ToList();

        // Only direct subclasses of CommandCreator are found; a class that derives from another
        // creator subclass is skipped.
        foreach (Type instance in instances)
        {
            if (Activator.CreateInstance(instance) is not CommandCreator commandCreator)
            {
                throw new InvalidOperationException($"Объект с Type = {instance} " +
                                                    $"не является производным типом от {nameof(CommandCreator)}");
            }

            // Dictionary.Add throws on a duplicate key, so two creators with the same MQEventType
            // stop Init rather than one replacing the other.
            _creators.Add(commandCreator.MQEventType, commandCreator);
        }
    }

    /// <summary>
    /// Создание команды
    /// </summary>
    /// <param name="bodyDto">Данные для создания команды</param>
    static public Result<ICommand> CreateCommand(MessageBodyDto bodyDto)
    {
        string result = $"Для события \"{bodyDto.Type}\" с Type = {(int)bodyDto.Type}: ";
        if (!_creators.ContainsKey(bodyDto.Type))
        {
            result += "не определён объект для создания команды";
            return Result.Failure<ICommand>(result);
        }

        CommandCreator creator = _creators[bodyDto.Type];

        Result<ICommand> createResult = creator.CreateCommand(bodyDto.Data);
        if (createResult.IsFailure)
        {
            return Result.Failure<ICommand>(result + createResult.Error);
        }

        return Result.Success(createResult.Value);
    }

    /// <summary>
    /// Создание команды
    /// </summary>
    /// <param name="action">Действие для создания команды</param>
    static public Result<ICommand> CreateCommand(ForcedSyncAction action)
    {
        // Forced-sync actions share the queue creators' map, keyed by ActionType, and errors get
        // the same event-name prefix.
        string result = $"Для события \"{action.ActionType}\" с Type = {(int)action.ActionType}: ";
        if (!_creators.ContainsKey(action.ActionType))
        {
            result += "не определён объект для создания команды";
            return Result.Failure<ICommand>(result);
        }

        CommandCreator creator = _creators[action.ActionType];

        Result<ICommand> createResult = creator.CreateCommand(action);
        if (createResult.IsFailure)
        {
            return Result.Failure<ICommand>(result + createResult.Error);
        }

        return Result.Success(createResult.Value);
    }
}
