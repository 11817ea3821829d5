/*
 * One effectivity row with id and name; CanRefEndProduct is read into a bool, unlike the int flags
 * of sibling rows.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetEffsOutputDto
    {
        [Column("_EFF_ID")]
        public int EffId { get; set; }

        [Column("_EFF_NAME")]
        public string EffName { get; set; }

        [Column("_CAN_REF_END_PRODUCT")]
        public bool CanRefEndProduct { get; set; }
    }
}
