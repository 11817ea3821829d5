/*
 * Request to change the use case given by Id; the parent, input translator, output translator and
 * condition group ids are nullable, while DocumentId is a plain int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class UpdateUseCaseInputDto
    {
        public int Id { get; set; }

        public int DocumentId { get; set; }

        public int? ParentId { get; set; }

        public string Description { get; set; }

        public int? InputTranslatorId { get; set; }

        public int? OutputTranslatorId { get; set; }

        public string ExtensionsList { get; set; }

        public int? ConditionGroupId { get; set; }
    }
}
