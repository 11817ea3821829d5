using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One row of the version-list query, with text Type and State. It carries two modification
    /// dates: DateModifity from _DATEMODIFITY and VersionDateModifity from _VERSION_DATE_MODIFITY.
    /// </summary>
    public class GetVersionListOutputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        [Column("_TYPE")]
        public string Type { get; set; }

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
        /// наименование стадии жизненного цикла
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// номер ревизии
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }

        /// <summary>
        /// признак(0 - не захвачен; id_lock пользователя, если объект захвачен)
        /// </summary>
        [Column("_LOCKED")]
        public int Locked { get; set; }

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
        /// Name of the label whose id is in Label. IdParentVersion uses 0 when there is no parent
        /// version.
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
        /// Источник
        /// </summary>
        [Column("_SOURCE")]
        public string Source { get; set; }

        /// <summary>
        /// дата модификации
        /// </summary>
        [Column("_DATEMODIFITY")]
        public DateTime DateModifity { get; set; }

        /// <summary>
        /// дата модификации версии
        /// </summary>
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime VersionDateModifity { get; set; }
    }
}
