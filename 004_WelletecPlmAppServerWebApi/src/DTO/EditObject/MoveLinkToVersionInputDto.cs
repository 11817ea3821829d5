/*
 * Pairs a link id with a version id for moving that link.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class MoveLinkToVersionInputDto
    {
        public int LinkId { get; set; }

        public int VersionId { get; set; }
    }
}
