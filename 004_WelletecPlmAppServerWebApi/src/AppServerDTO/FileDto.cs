/*
 * Describes one stored file: its id, name and local name, creation and modification times, size,
 * CRC and read-only flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class FileDto
    {
        [Column("_ID_FILE")]
        public int id { get; set; }

        [Column("_NAME")]
        public string name { get; set; }

        [Column("_LOCALNAME")]
        public string localName { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime dateCreation { get; set; }

        [Column("_SIZE")]
        public int size { get; set; }

        /// <summary>
        /// crc is a long here, while FileDataDto stores its _CRC value as an int.
        /// </summary>
        [Column("_CRC")]
        public long crc { get; set; }

        [Column("_MODIFIED")]
        public DateTime dateModified { get; set; }

        [Column("_MODIFIED_UTC")]
        public DateTime dateModifiedUtc { get; set; }

        /// <summary>
        /// readOnly is an int rather than a bool.
        /// </summary>
        [Column("_READONLY")]
        public int readOnly { get; set; }
    }
}
