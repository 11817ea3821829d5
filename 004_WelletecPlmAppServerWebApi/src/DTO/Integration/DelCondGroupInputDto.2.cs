/*
 * Input carrying only the id of the condition group to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelCondGroupInputDto
    {
        public int Id { get; set; }
    }
}
