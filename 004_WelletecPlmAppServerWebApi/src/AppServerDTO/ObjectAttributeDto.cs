/*
 * Describes one attribute on an object: id, name and value, its type code, measure and unit as id
 * plus display string, a system flag and an access level.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class ObjectAttributeDto
    {
        [Column("_ID")]
        public int id { get; set; }

        [Column("_NAME")]
        public string name { get; set; }

        /// <summary>
        /// value and the measure and unit fields are nullable, while name is not.
        /// </summary>
        [Column("_VALUE")]
        public string? value { get; set; }

        [Column("_ATTRTYPE")]
        public int attrType { get; set; }

        [Column("_ID_MEASURE")]
        public string? idMeasure { get; set; }

        [Column("_MEASURE")]
        public string? measure { get; set; }

        [Column("_ID_UNIT")]
        public string? idUnit { get; set; }

        [Column("_UNIT")]
        public string? unit { get; set; }

        [Column("_SYSTEM")]
        public int isSystem { get; set; }

        [Column("_ACCESSLEVEL")]
        public int accessLevel { get; set; }
    }
}
