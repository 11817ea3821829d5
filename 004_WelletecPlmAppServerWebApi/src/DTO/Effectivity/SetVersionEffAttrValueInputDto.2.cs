/*
 * Targets a named attribute of a version eff entry by id, with the value as text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetVersionEffAttrValueInputDto
    {
        public int VersionEffId { get; set; }
        public string AttrName { get; set; }
        public string AttrValue { get; set; }
    }
}
