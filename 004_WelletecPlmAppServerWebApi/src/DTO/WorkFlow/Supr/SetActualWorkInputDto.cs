/*
 * Pairs one task id with a Work amount held as a double.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetActualWorkInputDto
    {
        public int TaskId { get; set; }
        public double Work { get; set; }
    }
}
