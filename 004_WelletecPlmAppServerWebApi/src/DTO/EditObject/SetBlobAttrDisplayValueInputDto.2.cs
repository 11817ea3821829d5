/*
 * Names an attribute of an object by ObjectId and attribute name, and carries its display text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetBlobAttrDisplayValueInputDto
    {
        public int ObjectId { get; set; }
        public string AttrName { get; set; }
        public string AttrDisplayName { get; set; }
    }
}
