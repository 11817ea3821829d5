/*
 * Describes one project entry by its version, type, state, lock and label ids, access level and
 * guid, along with the product name, version text and revision, each tagged with its Column
 * string. ConvertToGetTree2OutputDto turns an entry into a GetTree2OutputDto so a project list can
 * be handed on in the same shape as tree rows. The entry has no link data, so the result's link,
 * quantity, measure and unit fields get fixed values instead.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectList2OutputDto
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
        /// Builds a new GetTree2OutputDto on each call and copies field by field, leaving the
        /// source untouched. Ints and enums are copied by value and strings share references. A
        /// property added to this class that the tree row should carry must also be assigned here,
        /// because nothing is copied by convention.
        /// </summary>
        public GetTree2OutputDto ConvertToGetTree2OutputDto()
        {
            GetTree2OutputDto output = new GetTree2OutputDto();
            output.IdVersion = this.IdVersion;
            output.IdType = this.IdType;
            output.Product = this.Product;
            output.Version = this.Version;
            output.IdState = this.IdState;
            output.HasLink = this.HasLink;
            output.IdLock = this.IdLock;
            output.AccessLevel = this.AccessLevel;
            output.Label = this.Label;
            output.LabelName = this.LabelName;
            output.Guid = this.Guid;

            // On every call the link ids are set to -1, the quantities to 0 and the measure and
            // unit fields to null, whatever the entry holds, because this class has no columns to
            // fill them from.
            output.IdLink = -1;
            output.IdLinkType = -1;
            output.MinQuantity = 0;
            output.MaxQuantity = 0;
            output.IdMeasure = null;
            output.Measure = null;
            output.IdUnit = null;
            output.Unit = null;
            return output;
        }
    }
}
