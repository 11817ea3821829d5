/*
 * Request carrying only the id of the input template to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class DelTemplateInputDto
    {
        public int Id { get; set; }
    }
}
