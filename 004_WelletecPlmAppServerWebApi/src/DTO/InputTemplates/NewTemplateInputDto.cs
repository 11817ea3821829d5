/*
 * Request to create an input template from a name, a mask and a description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class NewTemplateInputDto
    {
        public string Name { get; set; }

        public string Mask { get; set; }

        public string Description { get; set; }
    }
}
