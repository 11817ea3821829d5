/*
 * Maps one row of link-type information onto properties, each property taking the column named in
 * its Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    /// <summary>
    /// Тип связи типа объекта (GetInfoAboutType, режим 11).
    /// </summary>
    public class AboutLinkTypeDto
    {
        [Column("_TYPE")]
        public string type { get; set; }
        [Column("_NAME")]
        public string name { get; set; }
        [Column("_DIRECTION")]
        public int direction { get; set; }
        [Column("_ID_LINKTYPE")]
        public int idLinkType { get; set; }
        [Column("_INVERSENAME")]
        public string inverseName { get; set; }
        /// <summary>
        /// The link icon comes as raw bytes.
        /// </summary>
        [Column("_LINKICON")]
        public byte[] icon { get; set; }
        [Column("_LINKORDER")]
        public int linkOrder { get; set; }
        [Column("_LINKKIND")]
        public int linkKind { get; set; }
    }
}
