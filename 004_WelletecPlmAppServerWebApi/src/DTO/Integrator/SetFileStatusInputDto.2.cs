/*
 * Input setting the int status of a file, identified by link and use case.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class SetFileStatusInputDto
    {
        public int IdLink { get; set; }
        public int IdFile { get; set; }
        public int IdUseCase { get; set; }
        public int Status { get; set; }
    }
}
