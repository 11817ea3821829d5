/*
 * Describes one object version with its type, product and version strings, state, lock, access
 * level and label; ObjectDto extends it with link fields.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class ProjectDto
    {
        [Column("_ID_VERSION")]
        public int id { get; set; }

        [Column("_ID_TYPE")]
        public int idType { get; set; }

        /// <summary>
        /// hasLink is a bool that reads false when unset.
        /// </summary>
        [Column("_HAS_LINK")]
        public bool hasLink { get; set; }

        [Column("_PRODUCT")]
        public string product { get; set; }

        [Column("_VERSION")]
        public string version { get; set; }

        [Column("_ID_STATE")]
        public int idState { get; set; }

        [Column("_ID_LOCK")]
        public int idLock { get; set; }

        [Column("_ACCESSLEVEL")]
        public int accessLevel { get; set; }

        [Column("_LABEL")]
        public int label { get; set; }

        [Column("_LABEL_NAME")]
        public string labelName { get; set; }
    }
}
