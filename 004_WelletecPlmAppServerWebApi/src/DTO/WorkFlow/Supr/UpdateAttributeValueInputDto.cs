/*
 * Carries task, attribute and attribute-value ids, an attribute name and value as strings, and an
 * int ValueType.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UpdateAttributeValueInputDto
    {
        public int TaskId { get; set; }
        public int AttrId { get; set; }
        public int AttrValueId { get; set; }
        public string AttrName { get; set; }
        public string Value { get; set; }
        public int ValueType { get; set; }
    }
}
