/*
 * Describes one object row with the same columns as V3_GET_GetPropObjects2OutputDto but different
 * property names: Id for the version id, TypeId, StateId, LockId, and Name for the product.
 * AccessLevel is the AccessLevels enum, and MainId comes from "_ID_MAIN". There are no methods;
 * each property is a get/set pair tagged with its Column string.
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
    public class V3_POST_GetPropObjects2OutputDto
    {
        /// <summary>
        /// Идентификатор версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int Id
        {
            // Id holds the "_ID_VERSION" value, not a separate row id, so code reading Id gets the
            // version id that other classes call IdVersion or VersionId.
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
            // Name holds "_PRODUCT", the same value other classes expose as Product.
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
            // MainId is a second int id from "_ID_MAIN", kept apart from Id; if unset, it reads 0.
            get;
            set;
        }
    }
}
