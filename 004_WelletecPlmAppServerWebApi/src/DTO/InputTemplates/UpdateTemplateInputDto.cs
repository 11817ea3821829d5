/*
 * Request to change an existing template's name, mask and description, with the template chosen by
 * Id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class UpdateTemplateInputDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Mask { get; set; }

        public string Description { get; set; }
    }
}
