/*
 * Maps one type definition row. It holds name, icon, default attribute and state, document
 * settings, file extension, creation flags and server-side names.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TypeDto
    {
        [Column("_ID")]
        public int id { get; set; }
        [Column("_TYPENAME")]
        public string typeName { get; set; }
        /// <summary>
        /// The icon arrives as raw bytes and stays null when the column is not set. Its image
        /// format is not checked here.
        /// </summary>
        [Column("_ICON")]
        public byte[] icon { get; set; }
        [Column("_ATTRNAME")]
        public string attrName { get; set; }
        [Column("_DEFAULT")]
        public string defaultValue { get; set; }
        [Column("_LIST")]
        public string list { get; set; }
        /// <summary>
        /// System, document, noVersions, canBeProject and canCreate are int flags, so unset columns
        /// read as 0.
        /// </summary>
        [Column("_SYSTEM")]
        public int system { get; set; }
        [Column("_DEFAULTSTATE")]
        public string defaultState { get; set; }
        [Column("_DOCUMENT")]
        public int document { get; set; }
        [Column("_EXTENSION")]
        public string extension { get; set; }
        [Column("_NOVERSIONS")]
        public int noVersions { get; set; }
        [Column("_CANBEPROJECT")]
        public int canBeProject { get; set; }
        [Column("_CANCREATE")]
        public int canCreate { get; set; }
        [Column("_NATIVENAME")]
        public string nativeName { get; set; }
        [Column("_SERVERNAME")]
        public string serverName { get; set; }
        [Column("_NODE")]
        public string node { get; set; }
    }
}
