/*
 * Carries spec info text for a link id, tagged with a consumer name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetLinkSpecInfoInputDto
    {
        public string Consumer { get; set; }
        public int LinkId { get; set; }
        public string SpecInfo { get; set; }
    }
}
