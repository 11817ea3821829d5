/*
 * Has the same shape as the object attribute row but is keyed to a link: IdLink under "_ID_LINK"
 * takes the place of a version id. The rest holds the attribute's identity, type, system flag, its
 * current, original and base values, and its unit and measure, all as get/set pairs tagged with
 * Column strings and with no logic between them.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetOriginalLinkAttributesOutputDto
    {
        [Column("_ID")]
        public int Id
        {
            set;
            get;
        }


        /// <summary>
        /// If nothing assigns it, the link id reads 0, the int default.
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink
        {
            set;
            get;
        }


        [Column("_ATTR_ID")]
        public int AttrId
        {
            set;
            get;
        }


        [Column("_ATTR_NAME")]
        public string AttrName
        {
            set;
            get;
        }


        [Column("_ATTR_TYPE")]
        public AttributeTypes AttrType
        {
            set;
            get;
        }


        [Column("_IS_SYSTEM")]
        public int IsSystem
        {
            set;
            get;
        }


        [Column("_VALUE")]
        public string Value
        {
            set;
            get;
        }


        [Column("_ORIGINAL_VALUE")]
        public string OriginalValue
        {
            set;
            get;
        }


        /// <summary>
        /// IdUnit and IdMeasure are strings, so an unset one is null rather than 0.
        /// </summary>
        [Column("_ID_UNIT")]
        public string IdUnit
        {
            set;
            get;
        }


        [Column("_UNIT")]
        public string Unit
        {
            set;
            get;
        }


        [Column("_ID_MEASURE")]
        public string IdMeasure
        {
            set;
            get;
        }


        [Column("_MEASURE")]
        public string Measure
        {
            set;
            get;
        }


        [Column("_BASE_VALUE")]
        public string BaseValue
        {
            set;
            get;
        }
    }

}
