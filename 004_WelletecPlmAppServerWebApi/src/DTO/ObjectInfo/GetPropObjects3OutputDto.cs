using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Property-set row that mixes system columns, ownership and timestamps with additional
    /// attributes read from named columns.
    /// </summary>
    public class GetPropObjects3OutputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int TypeId
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор состояния
        /// </summary>
        [Column("_ID_STATE")]
        public int StateId
        {
            get;
            set;
        }


        /// <summary>
        /// Наименование
        /// </summary>
        [Column("_PRODUCT")]
        public string Product
        {
            get;
            set;
        }


        /// <summary>
        /// Версия
        /// </summary>
        [Column("_VERSION")]
        public string Version
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор блокировки
        /// </summary>
        [Column("_ID_LOCK")]
        public int LockId
        {
            get;
            set;
        }


        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel
        {
            // Plain int, not AccessLevels, for the same _ACCESSLEVEL column.
            get;
            set;
        }


        /// <summary>
        /// Признак объекта
        /// </summary>
        [Column("_LABEL")]
        public int Label
        {
            get;
            set;
        }


        /// <summary>
        /// Имя признтка объекта
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор владельца
        /// </summary>
        [Column("_ID_OWNER")]
        public int OwnerId
        {
            get;
            set;
        }


        /// <summary>
        /// Дата создания
        /// </summary>
        [Column("_CREATED")]
        public DateTime Created
        {
            // DateTime is a value type, so this and DataModifity cannot hold a missing date.
            get;
            set;
        }


        /// <summary>
        /// Дата модификации
        /// </summary>
        [Column("_DATEMODIFITY")]
        public DateTime DataModifity
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор доп. атрибута Вид объекта
        /// </summary>
        [Column("_ID1")]
        public int Id1
        {
            get;
            set;
        }


        /// <summary>
        /// Доп. атрибут Название
        /// </summary>
        [Column("Наименование")]
        public string Name
        {
            // This and Position bind to Cyrillic column names without the leading underscore used
            // by the system columns. The string must match the result column exactly, script
            // included.
            get;
            set;
        }


        /// <summary>
        /// Доп. атрибут Позиция
        /// </summary>
        [Column("Позиция")]
        public string Position
        {
            get;
            set;
        }
    }
}
