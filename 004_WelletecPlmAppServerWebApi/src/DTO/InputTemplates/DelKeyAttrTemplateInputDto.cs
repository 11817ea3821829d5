/*
 * Request to remove a type id from an input template.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class DelKeyAttrTemplateInputDto
    {
        public int TypeId { get; set; }

        public int TemplateId { get; set; }
    }
}
