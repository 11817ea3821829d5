/*
 * Describes one project entry much like GetProjectList2OutputDto, but with Id-last names
 * (VersionId, TypeId, StateId, LockId), a MainId from "_ID_MAIN" and a Location from
 * "_OBJECT_LOCATION". ConvertToGetTree2OutputDto maps an entry onto a GetTree2OutputDto_V4. It
 * copies the shared fields and gives every link-related field a fixed value, so list entries can
 * be used where tree rows are expected.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectList2OutputDto_V4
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
        /// Идентификатор основной записи
        /// </summary>
        [Column("_ID_MAIN")]
        public int MainId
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
        /// Путь к карточке объекта
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location
        {
            get;
            set;
        }

        /// <summary>
        /// Despite the method name, the result type is GetTree2OutputDto_V4. Each call builds a new
        /// object: ints and enums are copied by value, strings by reference, and MainId and
        /// Location are carried across along with the other shared fields.
        /// </summary>
        public GetTree2OutputDto_V4 ConvertToGetTree2OutputDto()
        {
            GetTree2OutputDto_V4 output = new GetTree2OutputDto_V4();
            output.VersionId = this.VersionId;
            output.MainId = this.MainId;
            output.TypeId = this.TypeId;
            output.Product = this.Product;
            output.Version = this.Version;
            output.StateId = this.StateId;
            output.HasLink = this.HasLink;
            output.LockId = this.LockId;
            output.AccessLevel = this.AccessLevel;
            output.Label = this.Label;
            output.LabelName = this.LabelName;
            output.Guid = this.Guid;
            output.Location = this.Location;
            
            // For every entry converted here, the link ids become -1, the quantities 0, and the
            // measure guid, measure, unit guid, unit and link order null. Only the assignments
            // above carry data from the entry.
            output.LinkId = -1;
            output.LinkTypeId = -1;
            output.MinQuantity = 0;
            output.MaxQuantity = 0;
            output.MeasureGuid = null;
            output.Measure = null;
            output.UnitGuid = null;
            output.Unit = null;
            // Because LinkOrder is assigned null, its type on GetTree2OutputDto_V4 must be a
            // reference or nullable type; otherwise this line would not compile.
            output.LinkOrder = null;
            return output;
        }
    }
}
