/*
 * Describes one file row: an id, a name, a local name, the creation time, the size, a read-only
 * flag, a CRC and two modification times.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode7OutputDto
    {
        [Column("_ID_FILE")]
        public int IdFile { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_LOCALNAME")]
        public string LocalName { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        /// <summary>
        /// Size and Crc are long, wider than the int columns in the other row types here.
        /// </summary>
        [Column("_SIZE")]
        public long Size { get; set; }

        [Column("_READONLY")]
        public int ReadOnly { get; set; }

        [Column("_CRC")]
        public long Crc { get; set; }

        [Column("_MODIFIED")]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Modified and ModifiedUtc come from separate columns, _MODIFIED and _MODIFIED_UTC.
        /// </summary>
        [Column("_MODIFIED_UTC")]
        public DateTime ModifiedUtc { get; set; }
    }
}
