/*
 * Simple-search result row. It has the same columns as the context-search output except _GUID, and
 * each property is filled from its Column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    public class FindObjectsSimpleOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        [Column("_ID_STATE")]
        public int IdState { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Revision is an int held apart from the Version string.
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// HasLink is an int read from _HAS_LINK rather than a bool.
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
    }
}
