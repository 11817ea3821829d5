/*
 * One effectivity of a version with its type id and name and the final product id; same columns as
 * the link-version row.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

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
