/*
 * Holds a project entry with the type and state as names, plus the product, version text,
 * revision, document and link flags, lock state, access level and label, but no guid. Here the
 * lock state and access level are plain ints, not enums. There are no methods, only get/set pairs
 * tagged with Column strings.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectListOutputDto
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
        /// Наименование типа
        /// </summary>
        [Column("_TYPE")]
        public string Type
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
        /// Наименование состояния
        /// </summary>
        [Column("_STATE")]
        public string State
        {
            get;
            set;
        }


        /// <summary>
        /// Имеет документ
        /// </summary>
        [Column("_DOCUMENT")]
        public int Document
        {
            // Document is an int too, not a bool, so any integer is kept as given.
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
        /// Заблокирован
        /// </summary>
        [Column("_LOCKED")]
        public int Locked
        {
            // Locked is an int here, but GetProjectListExOutputDto maps the same "_LOCKED" column
            // to ObjectLockedVariants, so moving a value between the two needs a cast.
            get;
            set;
        }


        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel
        {
            // AccessLevel is likewise an int here, where other entries use the AccessLevels enum,
            // so comparing it with enum members needs a cast as well.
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
    }
}
