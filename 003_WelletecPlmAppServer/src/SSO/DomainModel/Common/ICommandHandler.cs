using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary>
    /// Контракт обработчика для <see cref="ICommand"/>
    /// </summary>
    public interface ICommandHandler<TCommand>
        where TCommand : ICommand
    {
        /// <summary>
        /// Обработать команду
        /// </summary>
        /// <param name="command">Команда</param>
        Result Handle(TCommand command);
    }
}
