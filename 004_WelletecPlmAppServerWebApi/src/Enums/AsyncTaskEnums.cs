namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// States start at 1, so default(AsyncTaskStates), which is 0, is no valid state.
	/// </summary>
	public enum AsyncTaskStates
	{
		Pending = 1,
		Processing = 2,
		Finalizing = 3,
		Completed = 4,
		Failed = 5,
		Cancelled = 6
	}

	public enum AsyncTaskExternalServiceTypes
	{
		// GSS - Глобальный сервис скриптов. Используется как основной механизм для выполнения всех видов фоновых заданий.
		GSS = 1
	}
}
