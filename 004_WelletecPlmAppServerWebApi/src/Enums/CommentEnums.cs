namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// The codes are sparse (1, 5, 6, 9). Values 2 to 4, 7 and 8 name no type.
	/// </summary>
	public enum CommentObjectTypes
	{
		// Объект
		Object = 1,

		// Задание СПР
		SuprTask = 5,

		// Бизнес - процесс
		BusinessProcess = 6,

		// Задание по шаблону
		WorkflowTask = 9
	}

	public enum CommentStates
	{
		// Неопределено
		NotSpecified = 0,

		// Требует решения
		RequiresSolution = 1,

		// Исправлено
		Fixed = 2,

		// Отклонено
		Rejected = 3
	}
}
