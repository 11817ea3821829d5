/*
 * Input adding an attribute, by name, to the effectivity type named EffTypeName.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class AddEffTypeAttributeInputDto
{
    public string EffTypeName { get; set; }

    public string AttrName { get; set; }
}
