/*
 * Input holding only the id of the use case to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelUseCaseInputDto
    {
        public int Id { get; set; }
    }
}
