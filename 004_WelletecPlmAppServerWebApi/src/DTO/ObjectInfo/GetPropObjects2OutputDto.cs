/*
 * Describes one object row by its version, type, state and lock ids, with the product name,
 * version text, revision, link flag, access level, label and guid. It carries data only, through
 * get/set pairs tagged with Column strings, and has no methods.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjects2OutputDto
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
            // HasLink is an int, so whatever integer comes from "_HAS_LINK" is kept rather than
            // turned into true or false.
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
        public int AccessLevel
        {
            // AccessLevel is an int here, not the AccessLevels enum that
            // V3_GET_GetPropObjects2OutputDto uses for the same "_ACCESSLEVEL" column, so moving a
            // value between the two needs a cast.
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
            // Guid is a string, not System.Guid, so no format check happens when it is set; any
            // text, or null, is kept.
            get;
            set;
        }
    }
}
