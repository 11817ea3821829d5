/*
 * Request input with exactly the fields of GetAttrTypeTypesInputDto: attribute id, link name and
 * two document flags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetNotAttrTypeTypesInputDto
    {
        public int AttrId { get; set; }
        public string LinkName { get; set; }
        public bool ParentIsDoc { get; set; }
        public bool ChildIsDoc { get; set; }
    }
}
