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
    /// Same columns as V3_POST_GetPropObjects2OutputDto plus _OBJECT_LOCATION. It keeps the POST
    /// naming, with Id, Name and the Id suffix, so it differs in property names from
    /// V4_GET_GetPropObjects2OutputDto over identical columns.
    /// </summary>
    public class V4_POST_GetPropObjects2OutputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int Id
        {
            // Holds the version id from _ID_VERSION. The main-record id is kept separately in
            // MainId.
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
        /// Наименование
        /// </summary>
        [Column("_PRODUCT")]
        public string Name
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
        public int StateId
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
        public int LockId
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
            // The only column this record adds over its V3 POST form.
            get;
            set;
        }
    }
}
