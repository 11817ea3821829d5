/*
 * Like the MainId variant, except that the target is identified by TypeId together with a key
 * attribute string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetMainSpecInfoByTypeIdAndKeyAttrInputDto
    {
        public string Consumer { get; set; }

        public int TypeId { get; set; }

        public string KeyAttr { get; set; }

        public string SpecInfo { get; set; }
    }
}
