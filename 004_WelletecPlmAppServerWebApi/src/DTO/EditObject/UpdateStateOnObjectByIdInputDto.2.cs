/*
 * Pairs a version id with a state name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateStateOnObjectByIdInputDto
    {
        public int IdVersion { get; set; }

        public string StateName { get; set; }
    }
}
