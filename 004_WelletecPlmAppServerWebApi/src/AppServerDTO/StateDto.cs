/*
 * Holds one state with an int id, a name and icon bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class StateDto
    {
        [Column("_ID")]
        public int id { get; set; }

        [Column("_NAME")]
        public string name { get; set; }

        [Column("_ICON")]
        public byte[] icon { get; set; }

    }
}
