/*
 * One effectivity with its id and name and an Access value held as a plain int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetTypeStateEffAccessOutputDto
    {
        [Column("_EFF_ID")]
        public int EffId { get; set; }

        [Column("_EFF_NAME")]
        public string EffName { get; set; }

        [Column("_ACCESS")]
        public int Access { get; set; }
    }
}
