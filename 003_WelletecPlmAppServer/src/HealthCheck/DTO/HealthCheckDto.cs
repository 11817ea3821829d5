using System.Collections.Generic;

namespace Welletec.Plm.AppServer.HealthCheck.DTO
{
    /// <summary>
    /// Overall health report. The nested objects are nullable, so a section that was never checked
    /// stays null rather than reporting false.
    /// </summary>
    public class HealthCheckDto
    {
        #region Public properties

        /// <summary>
        /// Признак того, что сервер работоспособный
        /// </summary>
        public bool IsHealth { get; set; }
        /// <summary>
        /// Версия Windows
        /// </summary>
        public string? OSPlatformName { get; set; }
        /// <summary>
        /// Информация о CodService
        /// </summary>
        public CODServiceDto? CODService { get; set; }
        /// <summary>
        /// Информация о сервере лицензий
        /// </summary>
        public LicenseServiceDto? LicenseService { get; set; }
        /// <summary>
        /// Статус подключения к базам данных
        /// </summary>
        public List<DatabaseDto>? Databases { get; set; }

        #endregion

        /// <summary>
        /// Result of the file service check; Message carries either the success text or the joined
        /// exception messages.
        /// </summary>
        public class CODServiceDto
        {
            /// <summary>
            /// Признак того, что CodService доступен
            /// </summary>
            public bool IsHealth { get; set; }
            /// <summary>
            /// Адрес, где находится CodService
            /// </summary>
            public string? Url { get; set; }
            /// <summary>
            /// Сообщение с результатами обращения к CodService
            /// </summary>
            public string? Message { get; set; }
        }

        public class LicenseServiceDto
        {
            /// <summary>
            /// Признак того, что подключение к серверу лицензий работает
            /// </summary>
            public bool IsHealth { get; set; }
            /// <summary>
            /// Сообщение с результатом проверки лицензий
            /// </summary>
            public string? Message { get; set; }
        }
        
        /// <summary>
        /// One entry per configured database, so a failure in one database does not hide the
        /// others.
        /// </summary>
        public class DatabaseDto
        {
            /// <summary>
            /// Признак того, что база данных доступна
            /// </summary>
            public bool IsHealth { get; set; }
            /// <summary>
            /// Сообщение с результатом подключения к базе
            /// </summary>
            public string? Message { get; set; }
            /// <summary>
            /// Тип подключения
            /// </summary>
            public string? SQLAuthType { get; set; }
            /// <summary>
            /// Наименование базы данных
            /// </summary>
            public string? DatabaseName { get; set; }
            /// <summary>
            /// Тип базы данных
            /// </summary>
            public string? ProviderDbType { get; set; }
        }
    }
}
