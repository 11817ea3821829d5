/*
 * Carries one attribute row of an object version: which attribute it is, its name, type and system
 * flag, its current, original and base values, and its unit and measure. Each member is an auto
 * get/set property whose only tie to the data is the string in its Column tag, so renaming a
 * property leaves that tag unchanged.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetOriginalAttributesOutputDto
    {
        [Column("_ID")]
        public int Id
        {
            set;
            get;
        }


        [Column("_ID_VERSION")]
        public int IdVersion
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


        /// <summary>
        /// IsSystem is an int, not a bool, so any integer it is given is kept as is rather than
        /// reduced to true or false.
        /// </summary>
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
        /// The unit and measure ids are strings, unlike the int ids above, so an unset one is null
        /// while an unset int reads 0.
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
