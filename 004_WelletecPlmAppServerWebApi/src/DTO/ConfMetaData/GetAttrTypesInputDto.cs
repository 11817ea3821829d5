/*
 * Gives an attribute id and an IsDoc flag that is false unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAttrTypesInputDto
    {
        public int AttrId { get; set; }
        public bool IsDoc { get; set; }
    }
}
