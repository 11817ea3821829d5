/*
 * Holds one project entry in readable form: the type and state come as names (Type, State) rather
 * than ids. Alongside them are the product, version text, revision, document and link flags, lock
 * state, access level, label and guid. There are no methods; each property is a get/set pair
 * tagged with its Column string.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectListExOutputDto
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
            // Document and HasLink are ints, so each holds whatever integer it is given rather
            // than a bool.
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
        public ObjectLockedVariants Locked
        {
            // Locked is typed ObjectLockedVariants here, while GetProjectListOutputDto keeps the
            // same "_LOCKED" column as a plain int. An enum property can still hold an integer
            // that matches no named member.
            get;
            set;
        }


        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel
        {
            // AccessLevel is the AccessLevels enum here, whereas GetProjectListOutputDto holds
            // "_ACCESSLEVEL" as an int.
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
    }
}
