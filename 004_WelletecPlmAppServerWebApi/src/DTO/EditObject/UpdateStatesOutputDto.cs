/*
 * Result row for one version: version id, type id, product and version strings, and an error code
 * and message. All of these are bound through Column attributes, and the error code here is not
 * nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateStatesOutputDto
    {
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        [Column("_ERR_CODE")]
        public int ErrorCode { get; set; }

        [Column("_ERR_MSG")]
        public string ErrorMessage { get; set; }
    }
}
