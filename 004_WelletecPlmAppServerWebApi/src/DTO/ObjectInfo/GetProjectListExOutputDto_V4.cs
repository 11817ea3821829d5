/*
 * Extends the readable project entry with MainId from "_ID_MAIN" and Location from
 * "_OBJECT_LOCATION". ConvertToGetTreeOutputDto maps the entry onto a GetTreeOutputDto_V4. It
 * carries the type and state names rather than ids and sets the link fields to fixed values, so a
 * list entry can stand in for a tree row.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectListExOutputDto_V4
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
        /// Идентификатор основной записи
        /// </summary>
        [Column("_ID_MAIN")]
        public int MainId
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
        /// Путь к карточке объекта
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new GetTreeOutputDto_V4 on each call and assigns it field by field. No line
        /// here reads Guid, Revision or Location, so the result keeps whatever defaults the new
        /// object has for those.
        /// </summary>
        public GetTreeOutputDto_V4 ConvertToGetTreeOutputDto()
        {
            GetTreeOutputDto_V4 output = new GetTreeOutputDto_V4();
            // The property names differ between source and target: IdVersion goes to VersionId,
            // Type to TypeName and State to StateName. Renaming either side means updating this
            // mapping by hand.
            output.VersionId = this.IdVersion;
            output.MainId = this.MainId;
            output.TypeName = this.Type;
            output.Document = this.Document;
            output.Product = this.Product;
            output.Version = this.Version;
            output.StateName = this.State;
            output.HasLink = this.HasLink;
            output.Locked = this.Locked;
            // The enum value is passed unchanged to the target's AccesLevel property.
            output.AccesLevel = this.AccessLevel;
            output.Label = this.Label;
            output.LabelName = this.LabelName;
            // LinkId is always -1 and LinkTypeName always null, because the entry has no link
            // columns to take them from.
            output.LinkId = -1;
            output.LinkTypeName = null;

            return output;
        }
    }
}
