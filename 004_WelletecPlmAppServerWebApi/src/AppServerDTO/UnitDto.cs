/*
 * Holds a measurement unit row with its id, name and basic-unit marker.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class UnitDto
    {
        /// <summary>
        /// The unit id is a string, not an int.
        /// </summary>
        [Column("_ID_UNIT")]
        public string id { get; set; }
        [Column("_NAME")]
        public string name { get; set; }
        [Column("_BASICUNIT")]
        public int basicUnit { get; set; }
    }
}
