/*
 * Spec info string for one link, given by id, tagged with a consumer.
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
