/*
 * Input setting Access, held as a short, for a role name on a type, a state and an effectivity
 * type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class SetTypeStateEffectivityAccessInputDto
    {
        public int TypeId { get; set; }
        public int StateId { get; set; }
        public int EffTypeId { get; set; } 
        public string RoleName { get; set; } = null!;
        public short Access { get; set; } 
    }
}
