/*
 * Request input: an attribute id plus a single document flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAttrTypesInputDto
    {
        public int AttrId { get; set; }
        public bool IsDoc { get; set; }
    }
}
