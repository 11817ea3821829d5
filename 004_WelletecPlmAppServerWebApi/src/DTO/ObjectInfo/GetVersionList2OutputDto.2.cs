using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One row of the second version-list query, with numeric type and state ids. DateOfCreate and
    /// DateModifity are non-nullable DateTime, so the mapper has no way to represent an empty date
    /// here.
    /// </summary>
    public class GetVersionList2OutputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// код типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// обозначение
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// номер версии
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// дата создания
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        /// <summary>
        /// id статуса
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// номер ревизии
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }

        /// <summary>
        /// признак захвачен или нет
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// _ACCESSLEVEL
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// id метки - REAL|INDEPENDENT|VIRTUAL
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Name of the label whose id is in Label. IdParentVersion below uses 0 to mean the version
        /// has no ancestor.
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// id ревизии, на основании которой создана данная ревизия (0 - нет предков)
        /// </summary>
        [Column("_ID_PARENTVERSION")]
        public int IdParentVersion { get; set; }

        /// <summary>
        /// Имя владельца
        /// </summary>
        [Column("_OWNER")]
        public string Owner { get; set; }

        /// <summary>
        /// Полное имя владельца
        /// </summary>
        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

        /// <summary>
        /// дата модификации версии файла
        /// </summary>
        [Column("_DATEMODIFITY")]
        public DateTime DateModifity { get; set; }

        /// <summary>
        /// Источник
        /// </summary>
        [Column("_SOURCE")]
        public string Source { get; set; }
    }
}
