/*
 * Holds one integer id, left at 0 unless the caller sets it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteTaskWorkInputDto
    {
        public int Id { get; set; }
    }
}
