/*
 * Carries the class id and the PDM attribute name whose mapping is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UnMapPDMAttr2InputDto
{
    public int ClassId { get; set; }
    public string AttrName { get; set; }
}
