/*
 * Row describing one file: version and file ids, a name and a local name, Cached and New flags,
 * and an error text with an integer code. Each property is tagged with the underscore-prefixed
 * column it is paired with.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class FileInfoDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        [Column("_ID_FILE")]
        public int IdFile { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_LOCALNAME")]
        public string Localname { get; set; } = null!;

        [Column("_CACHED")]
        public bool Cached { get; set; }

        [Column("_NEW")]
        public bool New { get; set; }

        /// <summary>
        /// Error starts null, so a row whose error text is never set holds null rather than an
        /// empty string.
        /// </summary>
        [Column("_ERROR")]
        public string Error { get; set; } = null!;

        [Column("_ERRORCODE")]
        public int ErrorCode { get; set; }
    }
}
