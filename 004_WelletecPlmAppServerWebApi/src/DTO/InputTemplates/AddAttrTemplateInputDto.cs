/*
 * Request linking an attribute id to an input template, with an active flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class AddAttrTemplateInputDto
    {
        public int AttrId { get; set; }

        public int TemplateId { get; set; }

        public bool IsActive { get; set; }
    }
}
