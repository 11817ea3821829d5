/*
 * Carries spec info text for a version id, tagged with a consumer name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetVersionSpecInfoInputDto
    {
        public string Consumer { get; set; }

        public int VersionId { get; set; }

        public string SpecInfo { get; set; }
    }
}
