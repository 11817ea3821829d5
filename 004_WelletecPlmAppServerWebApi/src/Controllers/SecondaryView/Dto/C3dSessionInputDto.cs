namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto
{
	/// <summary>
	/// Входные данные для создания c3d сессии
	/// </summary>
	public class C3dSessionInputDto
	{
		/// <summary>
		/// Идентификатор сессии
		/// </summary>
		public string uuid { get; set; }

		/// <summary>
		/// Выполнить очистку сессии перед загрузкой документа
		/// </summary>
		public bool withCleaning { get; set; }

		/// <summary>
		/// Список моделей для загрузки
		/// </summary>
		public string[] models { get; set; }
	}
}
