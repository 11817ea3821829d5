/*
 * Input giving a rule id and its new name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class RenameEffRuleInputDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
