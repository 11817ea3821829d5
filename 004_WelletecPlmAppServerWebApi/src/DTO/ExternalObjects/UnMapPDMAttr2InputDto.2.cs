/*
 * Input that names one attribute by integer class id and attribute name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UnMapPDMAttr2InputDto
{
    public int ClassId { get; set; }
    public string AttrName { get; set; }
}
