/*
 * Input holding one Name; null! only hides the nullable warning, so a new instance still holds
 * null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card
{
    public class DelCardAllAttrInputDto
    {
        public string Name { get; set; } = null!;
    }
}
