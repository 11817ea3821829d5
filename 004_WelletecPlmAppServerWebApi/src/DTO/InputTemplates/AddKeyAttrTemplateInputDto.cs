/*
 * Request linking a type id to an input template, with an active flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class AddKeyAttrTemplateInputDto
    {
        public int TypeId { get; set; }

        public int TemplateId { get; set; }

        public bool IsActive { get; set; }
    }
}
