/*
 * Pairs a rule id with the rule's new name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class RenameEffRuleInputDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
