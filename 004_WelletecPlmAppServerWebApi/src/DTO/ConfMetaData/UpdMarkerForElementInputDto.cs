/*
 * Input setting an element's marker: the element id and type, a text value and raw byte content.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class UpdMarkerForElementInputDto
{
    public int MarkerElementId { get; set; }
    
    public int ElementType { get; set; }
    
    public string MarkerValue { get; set; }
    
    public byte[] MarkerContent { get; set; }
}
