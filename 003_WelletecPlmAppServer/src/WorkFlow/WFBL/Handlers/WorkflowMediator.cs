using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
	/// <summary>
	/// Resolves handlers from the container by closing the handler interface over the command's
	/// runtime type. A command subclass therefore needs its own registration.
	/// </summary>
	public class WorkflowMediator
	{
		private readonly IServiceProvider _serviceProvider;

		public WorkflowMediator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
		}
		public TResponse Send<TResponse>(IWorkflowCommand<TResponse> command)
		{
			var handlerType = typeof(IWorkflowHandler<,>).MakeGenericType(command.GetType(), typeof(TResponse)); // ищем интерфейс обработчика команды
			// GetRequiredService throws when nothing is registered for the closed interface.
			dynamic handler = _serviceProvider.GetRequiredService(handlerType); // берём сервис с интерфейсом выше
			return handler.Handle((dynamic)command); // и запускаем метод Handle с типизированным параметром
		}

		public void Send(IWorkflowCommand command)
		{
			var handlerType = typeof(IWorkflowHandler<>).MakeGenericType(command.GetType()); // ищем интерфейс обработчика команды
			dynamic handler = _serviceProvider.GetRequiredService(handlerType); // берём сервис с интерфейсом выше
			handler.Handle((dynamic)command); // и запускаем метод Handle с типизированным параметром
		}

		public Task<TResponse> SendAsync<TResponse>(IWorkflowAsyncCommand<TResponse> command, CancellationToken ct = default)
		{
			var handlerType = typeof(IWorkflowAsyncHandler<,>).MakeGenericType(command.GetType(), typeof(TResponse)); // ищем интерфейс обработчика команды
			dynamic handler = _serviceProvider.GetRequiredService(handlerType); // берём сервис с интерфейсом выше
			// The dynamic cast makes HandleAsync bind at run time to the overload for the concrete
			// command type.
			return handler.HandleAsync((dynamic)command, ct); // и запускаем метод HandleAsync с типизированным параметром
		}

		public Task SendAsync(IWorkflowAsyncCommand command, CancellationToken ct = default)
		{
			var handlerType = typeof(IWorkflowAsyncHandler<>).MakeGenericType(command.GetType()); // ищем интерфейс обработчика команды
			dynamic handler = _serviceProvider.GetRequiredService(handlerType); // берём сервис с интерфейсом выше
			return handler.HandleAsync((dynamic)command, ct); // и запускаем метод HandleAsync с типизированным параметром
		}
	}
}
