namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
    /// <summary>
    /// Обработчик синхронных запросов
    /// </summary>
    /// <typeparam name="TRequest"></typeparam>
    public interface IWorkflowHandler<TRequest> where TRequest : IWorkflowCommand
    {
        /// <summary>
        /// Обработка запроса
        /// </summary>
        /// <param name="command"></param>
        void Handle(TRequest command);
    }

    /// <summary>
    /// Variant for commands that return a result; the constraint requires TRequest to declare
    /// TResponse as its response type.
    /// </summary>
    public interface IWorkflowHandler<TRequest, TResponse> where TRequest : IWorkflowCommand<TResponse>
    {
        TResponse Handle(TRequest command);
    }
}
