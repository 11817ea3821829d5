/*
 * Carries raw file bytes with two int values tagged _READINGBYTE and _CRC, and an id property
 * tagged with the _SIZE column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class FileDataDto
    {
        [Column("_SIZE")]
        public int id { get; set; }

        [Column("_READINGBYTE")]
        public int readingByte { get; set; }

        [Column("_CRC")]
        public int crc { get; set; }

        [Column("_FILEDATA")]
        public byte[] fileData { get; set; }
    }
}
