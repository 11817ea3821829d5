/*
 * Holds a version's id, type id, product and version strings, and an error code with its message,
 * each tagged with a column name through Column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class KillVersionsOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_ERR_CODE")]
        public int ErrCode { get; set; }
        [Column("_ERR_MSG")]
        public string ErrMsg { get; set; }
    }
}
