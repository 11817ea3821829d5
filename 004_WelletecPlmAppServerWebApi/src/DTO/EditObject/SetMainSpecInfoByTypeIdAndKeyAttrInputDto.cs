/*
 * Spec info for a main object chosen by type id and key attribute instead of by id, with a
 * consumer.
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
