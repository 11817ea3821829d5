/*
 * Spec info string for a version chosen by id, with a consumer.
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
