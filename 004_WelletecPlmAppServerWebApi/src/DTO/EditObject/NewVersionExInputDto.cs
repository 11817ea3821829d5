using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewVersionExInputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// VersionNumber and StateName are nullable and may be left out, while the type and product
        /// names have no such marker.
        /// </summary>
        public string? VersionNumber { get; set; }

        public string? StateName { get; set; }

        /// <summary>
        /// 0 - не групповая, 1 - групповая
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// 1 - перезаписать зарегистрированнные файлы
        /// </summary>
        public int Params { get; set; }

        /// <summary>
        /// Список всех файлов основных версий объекта КД.
        /// </summary>
        public List<EditObject.FileInfo> FileList { get; set; } = new List<EditObject.FileInfo>();
    }
}
