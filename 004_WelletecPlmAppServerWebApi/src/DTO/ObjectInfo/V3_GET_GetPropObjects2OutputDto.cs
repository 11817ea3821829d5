/*
 * Describes one object row like GetPropObjects2OutputDto, but with AccessLevel typed as the
 * AccessLevels enum instead of int and with an extra MainId from "_ID_MAIN". The property names
 * keep the Id-first form (IdVersion, IdType, IdState, IdLock). There are no methods; every
 * property is a get/set pair tagged with its Column string.
 */
using System;

using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;

using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class V3_GET_GetPropObjects2OutputDto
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
            // HasLink is an int, so any integer is kept as given rather than reduced to a bool.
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
            // The value is held as AccessLevels, but an integer with no named member still fits in
            // an enum, so code that switches on it needs a branch for that case.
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
            // Guid is a plain string, so null or any text is kept as set.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор основной записи
        /// </summary>
        [Column("_ID_MAIN")]
        public int MainId
        {
            // MainId comes from "_ID_MAIN" and is a second int id beside IdVersion; if unset, it
            // reads 0.
            get;
            set;
        }
    }
}
