/*
 * Handles one command type and reports success or failure as a Result.
 */
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    public interface ICommandHandler<in TCommand>
            where TCommand : ICommand
    {
        Result Handle(TCommand command);
    }
}
