/*
 * Request to remove an attribute id from an input template.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class DelAttrTemplateInputDto
    {
        public int AttrId { get; set; }

        public int TemplateId { get; set; }
    }
}
