/*
 * Request linking a type and an attribute, both by id, to an input template, with an active flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class AddTypeAttrTemplateInputDto
    {
        public int TypeId { get; set; }

        public int AttrId { get; set; }

        public int TemplateId { get; set; }

        public bool IsActive { get; set; }
    }
}
