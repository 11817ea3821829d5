/*
 * Describes one eff entry on a version: its id, type id and type name, and a final product id,
 * each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetVersionEffOutputDto
    {
        [Column("_EFF_ID")]
        public int EffId { get; set; }
        [Column("_EFF_TYPE_ID")]
        public int EffTypeId { get; set; }
        [Column("_EFF_TYPE_NAME")]
        public string EffTypeName { get; set; }
        [Column("_FINAL_PRODUCT_ID")]
        public int FinalProductId { get; set; }
    }
}
