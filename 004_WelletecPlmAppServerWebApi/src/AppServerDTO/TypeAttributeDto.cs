/*
 * Describes one attribute of a type: its value type, default value, list text, access level and
 * whether only list items are allowed.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TypeAttributeDto
    {
        [Column("_ID")]
        public int id { get; set; }
        [Column("_NAME")]
        public string name { get; set; }
        [Column("_ATTRTYPE")]
        public int attrType { get; set; }
        [Column("_DEFAULT")]
        public string defaultValue { get; set; }
        [Column("_LIST")]
        public string list { get; set; }
        [Column("_ACCESSLEVEL")]
        public int accessLevel { get; set; }
        /// <summary>
        /// onlyListItems is a bool, unlike the int flags elsewhere. The mapper must therefore turn
        /// the column's value into true or false.
        /// </summary>
        [Column("_ONLYLISTITEMS")]
        public bool onlyListItems { get; set; }
        [Column("_SYSTEM")]
        public int isSystem { get; set; }
    }
}
