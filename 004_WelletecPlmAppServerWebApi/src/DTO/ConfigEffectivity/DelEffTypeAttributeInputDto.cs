/*
 * Input removing an attribute, by name, from a named effectivity type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class DelEffTypeAttributeInputDto
{
    public string EffTypeName { get; set; }

    public string AttrName { get; set; }
}
