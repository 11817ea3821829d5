/*
 * Structure row with id, name, an IsBasic marker, a default state's id and an access value for
 * that state; every member except the name is an int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetTypeStructuresOfTypeOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_IS_BASIC")]
        public int IsBasic { get; set; }

        [Column("_ID_DEFAULT_STATE")]
        public int IdDefaultState { get; set; }

        [Column("_ACCESS_DEF_STATE")]
        public int AccessDefState { get; set; }
    }
}
