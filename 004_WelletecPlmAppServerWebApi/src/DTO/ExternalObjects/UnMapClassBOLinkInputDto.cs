/*
 * Carries the class id and the types link id whose BO link mapping is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UnMapClassBOLinkInputDto
{
    public int ClassId { get; set; }
    public int TypesLinkId { get; set; }
}
