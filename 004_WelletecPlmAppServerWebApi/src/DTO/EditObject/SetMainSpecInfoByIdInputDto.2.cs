/*
 * Carries spec info text keyed by MainId and tagged with a consumer name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetMainSpecInfoByIdInputDto
    {
        public string Consumer { get; set; }

        public int MainId { get; set; }

        public string SpecInfo { get; set; }
    }
}
