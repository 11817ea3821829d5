/*
 * Request to remove a type and attribute pair, both by id, from an input template.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class DelTypeAttrTemplateInputDto
    {
        public int TypeId { get; set; }

        public int AttrId { get; set; }

        public int TemplateId { get; set; }
    }
}
