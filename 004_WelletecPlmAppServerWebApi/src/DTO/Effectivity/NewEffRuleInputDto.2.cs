/*
 * Names a new rule and gives its integer SingleVersion setting.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class NewEffRuleInputDto
    {
        public string Name { get; set; }
        public int SingleVersion { get; set; }
    }
}
