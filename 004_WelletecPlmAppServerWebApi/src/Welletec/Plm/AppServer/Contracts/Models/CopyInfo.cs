using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// The null! initializers only silence nullable warnings, so Product and State are still null
    /// until they are set. FileCopyList is declared nullable.
    /// </summary>
    [DataContract]
    public class CopyInfo
    {
        /// <summary>
        /// VersionId(в скопированном или типовом документе), 
        /// нужен для получения информации об исходном атрибуте - множественном значении
        /// </summary>
        [DataMember]
        public int SourceId { get; set; }

        /// <summary>
        /// Имя Product в файловом хранилище исходного документа
        /// </summary>
        [DataMember]
        public string Product { get; set; } = null!;

        /// <summary>
        /// Статус в файловом хранилище исходного документа
        /// </summary>
        [DataMember]
        public string State { get; set; } = null!;

        /// <summary>
        /// Файлы для копирования
        /// </summary>
        [DataMember]
        public List<FileCopyInfo>? FileCopyList { get; set; }
    }
}
