using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Controllers.HealthCheck.DTO
{
	/// <summary>
	/// IsHealth is true only when the COD service, the license server and every listed database
	/// pass.
	/// </summary>
	public class HealthCheckDto
	{
		/// <summary>
		/// Общая работоспособность сервера и выданных ему задач
		/// </summary>
		public bool IsHealth { get; set; }

		/// <summary>
		/// ОС на котором работает сервер
		/// </summary>
		public string OSPlatformName { get; set; }

		/// <summary>
		/// Работоспособность доступа к COD-сервису
		/// </summary>
		public CODServiceDto CODService { get; set; }

		/// <summary>
		/// Работоспособность сервера лицензий
		/// </summary>
		public LicenseServiceDto LicenseService { get; set; }

		/// <summary>
		/// Список состояний подключения к БД
		/// </summary>
		public List<DatabaseDto> Databases{ get; set; }

		/// <summary>
		/// Url is taken from configuration and is reported whether or not the check succeeded.
		/// </summary>
		public class CODServiceDto
		{
			public bool IsHealth { get; set; }

			/// <summary>
			/// URL запроса к cod-сервису
			/// </summary>
			public string Url { get; set; }

			/// <summary>
			/// Дополнительная информация
			/// </summary>
			public string Message { get; set; }
		}

		public class LicenseServiceDto
		{
			public bool IsHealth { get; set; }

			/// <summary>
			/// Дополнительная информация
			/// </summary>
			public string Message { get; set; }
		}

		/// <summary>
		/// After a failed connection, IsHealth is false, Message holds the error text and
		/// SQLAuthType is null. Otherwise SQLAuthType is "Win" or "SQL".
		/// </summary>
		public class DatabaseDto
		{
			/// <summary>
			/// Успешно ли выполнено подключение к конкретной БД
			/// </summary>
			public bool IsHealth { get; set; }

			/// <summary>
			/// Дополнительная информация
			/// </summary>
			public string Message { get; set; }


			/// <summary>
			/// Тип аутентификации БД-клиента из passwd.ini
			/// </summary>
			public string SQLAuthType {get;set;}

			/// <summary>
			/// Имя Бд из LoodsmanCommon.ini
			/// </summary>
			public string DatabaseName{ get; set; }

			/// <summary>
			/// MSSQL/POSTGRES
			/// </summary>
			public string ProviderDbType{get;set;}
		}
	}
}
