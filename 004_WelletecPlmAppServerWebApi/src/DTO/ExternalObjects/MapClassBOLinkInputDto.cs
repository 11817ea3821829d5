/*
 * Carries a class id and a types link id with the BO link code and the BO quantity code;
 * UnMapClassBOLinkInputDto carries only the two ids.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class MapClassBOLinkInputDto
{
    public int ClassId { get; set; }
    public int TypesLinkId { get; set; }
    public string LinkBOCode { get; set; }
    public string QuantityBOCode { get; set; }
}
