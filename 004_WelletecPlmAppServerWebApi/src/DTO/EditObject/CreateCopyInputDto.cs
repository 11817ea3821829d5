using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class CreateCopyInputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// Имя изделия
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Название состояния
        /// </summary>
        public string StateName { get; set; }

        /// <summary>
        /// Параметры
        ///     - 1 - скопировать переопределенные файлы
        /// </summary>
        public int Params { get; set; }

        /// <summary>
        /// Список файлов основных версий объекта КД
        /// </summary>
        public List<FileInfo> FileList { get; set; } = new List<FileInfo>();

    }
}
