namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{ 
    /// <summary>
    /// Shares its name with System.IO.FileInfo. A file that also imports System.IO has to qualify
    /// it, as NewVersionExInputDto does.
    /// </summary>
    public class FileInfo
    {
        /// <summary>
        /// Имя файла оригинала
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Наименование локального варианта
        /// </summary>
        public string Localname { get; set; }

        /// <summary>
        /// Новое имя оригинала
        /// </summary>
        public string NewFilename { get; set; }

        /// <summary>
        /// Новое наименование локального варианта
        /// </summary>
        public string NewLocalname { get; set; }
    }
}
