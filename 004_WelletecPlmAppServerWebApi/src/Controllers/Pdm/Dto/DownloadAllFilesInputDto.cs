namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    /// <summary>
    /// Используется для выгрузки всех файлов введеного объекта в заданную папку
    /// </summary>
    public class DownloadAllFilesInputDto
    {
        /// <summary>
        /// Имя типа
        /// </summary>
        public string              TypeName      { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        public string              ProductName   { get; set; }

        /// <summary>
        /// Номер версии объекта
        /// </summary>
        public string              VersionNumber { get; set; }

        /// <summary>
        /// Имя базы
        /// </summary>
        public string              FileName      { get; set; }

        /// <summary>
        /// Путь
        /// </summary>
        public string              FilePath      { get; set; }
    }
}
