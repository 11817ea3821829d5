namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Unknown is 3, between WorkFlowTasks 2 and SuprTasks 4, not the last value.
	/// </summary>
	public enum ObjectUsageTypes
	{
		//Обычные объекты
		Objects = 0,
		
		//Бизнес-процессы
		Routes = 1,
		
		//WorkFlow-задания
		WorkFlowTasks = 2,
		
		// Неизвестно
		Unknown = 3,
		
		//СПР-задания
		SuprTasks = 4,
	}
}
