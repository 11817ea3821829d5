/*
 * Gives an eff entry's id and name with an integer access value, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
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
