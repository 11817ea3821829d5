/*
 * Maps one plan attribute definition row, giving its id, name, type, list text and usage, into
 * plain properties.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TaskPlanAttributesDto
    {
        [Column("_ID")]
        public int id { get; set; }
        [Column("_NAME")]
        public string name { get; set; }
        [Column("_ATTRTYPE")]
        public int attrType { get; set; }
        [Column("_LIST")]
        public string list { get; set; }
        /// <summary>
        /// The _ONLYLISTITEMS column lands in an int named onlySystems here. TypeAttributeDto reads
        /// the same column into a bool.
        /// </summary>
        [Column("_ONLYLISTITEMS")]
        public int onlySystems { get; set; }
        [Column("_USEDFOR")]
        public int usedFor { get; set; }
    }
}
