using System;
using Welletec.Plm.AppServer.Common;
using CSharpFunctionalExtensions;
using Welletec.Plm.DbAccess;
using Result = CSharpFunctionalExtensions.Result;

namespace Welletec.Plm.AppServer.SSO.Utils
{
    /// <summary>
    /// Объект, отвечающий за поиск и выполнение необходимого действия для команды
    /// </summary>
    public sealed class CommandAndQueryResolver
    {
        private readonly IServiceProvider _provider;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="provider">Объект, обеспечивающий создание объектов по требованию через механизм Dependency Injection</param>
        public CommandAndQueryResolver(IServiceProvider provider)
        {
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        /// <summary>
        /// Обработать команду
        /// </summary>
        /// <param name="command">Команда. Сущность, содержащая в себе все данные, необходимые для выполнения действия</param>
        public Result Handle(DomainModel.Common.ICommand command)
        {
            // The handler is looked up by the runtime type of the command, so each concrete
            // command needs its own registered ICommandHandler<T>.
            var commandHandlerType = typeof(DomainModel.Common.ICommandHandler<>).MakeGenericType(command.GetType());
            dynamic commandHandler = _provider.GetService(commandHandlerType);
            try
            {
                // The dynamic cast binds Handle at run time to the overload for the concrete
                // command type.
                return commandHandler.Handle((dynamic)command);
            }
            catch (PdmException ex)
            {
                // Domain and database errors become a failed Result carrying the exception
                // message; any other exception reaches the caller.
                return Result.Failure(ex.Message);
            }
            catch (DbInvocationException dbEx)
            {
                return Result.Failure(dbEx.Message);
            }
        }

        /// <summary>
        /// Обработать запрос
        /// </summary>
        /// <typeparam name="TResult">Тип результата, который будет возвращен</typeparam>
        /// <param name="query">Запрос. Сущность, содержащая данные, необходимыен для получения информации</param>
        public TResult Handle<TResult>(DomainModel.Common.IQuery<TResult> query)
        {
            // The handler key uses both the concrete query type and TResult, matching
            // IQueryHandler<TQuery, TResult>.
            var queryType = typeof(DomainModel.Common.IQueryHandler<,>).MakeGenericType(query.GetType(), typeof(TResult));
            dynamic commandHandler = _provider.GetService(queryType);
            // No exceptions are converted here; they reach the caller unchanged.
            TResult result = commandHandler.Handle((dynamic)query);
            return result;
        }
    }
}
