/*
 * Access row with id, name, an integer Access, IsAdmin, an Inherited marker and a state's id and
 * name, each tagged with its column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetEffectivityOfTypeACLOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_ACCESS")]
        public int Access { get; set; }

        /// <summary>
        /// Unlike GetTypeStateACLOutputDto, the numeric fields here are int, not short.
        /// </summary>
        [Column("_IS_ADMIN")]
        public int IsAdmin { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_STATE_ID")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; } = null!;
    }
}
