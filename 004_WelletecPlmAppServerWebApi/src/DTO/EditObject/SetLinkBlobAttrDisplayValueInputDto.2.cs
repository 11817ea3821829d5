/*
 * Same shape as the object variant, except that the attribute belongs to the link given by LinkId.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetLinkBlobAttrDisplayValueInputDto
    {
        public int LinkId { get; set; }
        public string AttrName { get; set; }
        public string AttrDisplayName { get; set; }
    }
}
