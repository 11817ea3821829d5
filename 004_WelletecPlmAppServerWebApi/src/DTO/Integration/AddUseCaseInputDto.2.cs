/*
 * Input for a use case of a proxy on a document. Its four int? members may be left null, while
 * ProxyId and DocumentId fall back to 0 when unset.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddUseCaseInputDto
    {
        public int ProxyId { get; set; }
        public int DocumentId { get; set; }
        public int? ParentId { get; set; }
        public string Description { get; set; }
        public int? InputTranslatorId { get; set; }
        public int? OutputTranslatorId { get; set; }
        public string ExtensionsList { get; set; }
        public int? ConditionGroupId { get; set; }
    }
}
