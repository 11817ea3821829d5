using System;

using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;

using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Same columns as V3_GET_GetPropObjects2OutputDto plus _OBJECT_LOCATION, with the same
    /// property names, so only the location is new to callers.
    /// </summary>
    public class V4_GET_GetPropObjects2OutputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType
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
        /// Ревизия
        /// </summary>
        [Column("_REVISION")]
        public int Revision
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор состояния
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState
        {
            get;
            set;
        }


        /// <summary>
        /// Имеет связи
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink
        {
            get;
            set;
        }


        /// <summary>
        /// Идентификатор блокировки
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock
        {
            get;
            set;
        }


        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel
        {
            // Enum-typed as in V3, while GetPropObjects2OutputDto keeps this column as an int.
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
        /// GUID
        /// </summary>
        [Column("_GUID")]
        public string Guid
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор основной записи
        /// </summary>
        [Column("_ID_MAIN")]
        public int MainId
        {
            get;
            set;
        }

        /// <summary>
        /// Путь к карточке объекта
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location
        {
            // The only column this record adds over its V3 form. The path to the object card is
            // kept as a string.
            get;
            set;
        }
    }
}
