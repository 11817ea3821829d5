/*
 * Request input pairing an attribute id and a link name with separate parent and child document
 * flags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAttrTypeTypesInputDto
    {
        public int AttrId { get; set; }
        public string LinkName { get; set; }
        public bool ParentIsDoc { get; set; }
        public bool ChildIsDoc { get; set; }
    }
}
