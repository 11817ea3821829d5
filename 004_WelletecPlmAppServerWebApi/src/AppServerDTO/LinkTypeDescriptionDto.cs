/*
 * Describes one link type with its id, name, inverse name, ordering value and an int kind tagged
 * with the _TYPE column; the class is internal.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    class LinkTypeDescriptionDto
    {
        [Column("_ID")]
        public int id { get; set; }

        [Column("_Name")]
        public string name { get; set; }

        [Column("_TYPE")]
        public int kind { get; set; }

        [Column("_INVERSENAME")]
        public string inverseName { get; set; }
        
        [Column("_ORDER")]
        public int order { get; set; }
    }
}
