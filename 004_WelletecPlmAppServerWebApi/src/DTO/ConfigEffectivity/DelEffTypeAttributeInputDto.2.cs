/*
 * Input pairing an effectivity type name with an attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class DelEffTypeAttributeInputDto
    {
        public string EffTypeName { get; set; } = null!;
        public string AttrName { get; set; } = null!;
    }
}
