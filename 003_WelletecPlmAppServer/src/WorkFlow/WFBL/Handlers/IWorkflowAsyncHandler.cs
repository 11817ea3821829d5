/*
 * Async contracts for handling workflow commands: one completes without a result and one produces
 * a TResponse.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
    /// <summary>
    /// Обработчик запросов
    /// </summary>
    /// <typeparam name="TRequest"></typeparam>
    public interface IWorkflowAsyncHandler<TRequest> where TRequest : IWorkflowAsyncCommand
    {
        /// <summary>
        /// Omitting the token passes default, which can never be cancelled.
        /// </summary>
        Task HandleAsync(TRequest command, CancellationToken ct = default);
    }

    /// <summary>
    /// Обработчик запросов
    /// </summary>
    /// <typeparam name="TRequest"></typeparam>
    /// <typeparam name="TResponse"></typeparam>
    public interface IWorkflowAsyncHandler<TRequest, TResponse> where TRequest : IWorkflowAsyncCommand<TResponse>
    {
        /// <summary>
        /// The constraint ties TResponse to the command's IWorkflowAsyncCommand&lt;TResponse&gt;,
        /// so a handler cannot return a different type.
        /// </summary>
        Task<TResponse> HandleAsync(TRequest command, CancellationToken cancellationToken = default);
    }

}
