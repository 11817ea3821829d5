/*
 * Context-search result row matching FindObjectsInContext2OutputDto column for column, with
 * _OBJECT_LOCATION added and exposed as Location.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    /// <summary>
    /// Класс, описывающий выходные данные метода поиска объектов в контексте
    /// </summary>
    public class V4_FindObjectsInContext2OutputDto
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

        [Column("_REVISION")]
        public int Revision { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// Guid stays a string read from _GUID, not a parsed System.Guid.
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// Location is a string from _OBJECT_LOCATION, and its format is not interpreted here.
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location { get; set; }
    }
}
