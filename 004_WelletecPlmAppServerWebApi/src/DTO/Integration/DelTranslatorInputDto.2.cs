/*
 * Input holding only the id of the translator to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelTranslatorInputDto
    {
        public int Id { get; set; }
    }
}
