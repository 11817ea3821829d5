/*
 * Carries a class id, a PDM attribute name and the BO attribute to pair it with.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class MapPDMAttrToBOAttr2InputDto
{
    public int ClassId { get; set; }
    public string AttrName { get; set; }
    public string BoAttr { get; set; }
}
