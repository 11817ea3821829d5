/*
 * Output row reporting a document refresh. It holds a message type and text, the version with its
 * type, product and version, and access level and lock flag as ints. It also carries a link id, a
 * state string and an attribute name.
 */
using Welletec.Plm.Common.Mapping;
using System;
using System.Reflection.Metadata.Ecma335;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class RefreshDocumentDataOutputDto
    {
        /// <summary>
        /// MessageType is an int kept beside the Message text, and its values are not given meaning
        /// here.
        /// </summary>
        [Column("_MESSAGETYPE")]
        public int MessageType { get; set; }
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        /// <summary>
        /// Locked is an int, not a bool, like the other flag-style columns in these rows.
        /// </summary>
        [Column("_LOCKED")]
        public int Locked { get; set; }
        [Column("_MESSAGE")]
        public string Message { get; set; }
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_STATE")]
        public string State { get; set; }
        /// <summary>
        /// AttrName is a single attribute name per row, so several attributes would need several
        /// rows.
        /// </summary>
        [Column("_ATTRNAME")]
        public string AttrName { get; set; }
    }
}
