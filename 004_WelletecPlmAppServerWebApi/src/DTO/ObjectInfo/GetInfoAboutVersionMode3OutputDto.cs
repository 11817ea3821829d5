/*
 * Describes one attribute row with its value: an id, a name, an AttributeTypes type, the value,
 * measure and unit ids and names, an access level, a System flag and a base value string.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode3OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        /// <summary>
        /// Value and BaseValue are strings for every AttrType.
        /// </summary>
        [Column("_VALUE")]
        public string Value { get; set; }

        /// <summary>
        /// The measure and unit ids are strings, not ints.
        /// </summary>
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        [Column("_MEASURE")]
        public string Measure { get; set; }


        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }

        [Column("_UNIT")]
        public string Unit { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_SYSTEM")]
        public int System { get; set; }

        [Column("_BASE_VALUE")]
        public string BaseValue { get; set; }

    }
}
