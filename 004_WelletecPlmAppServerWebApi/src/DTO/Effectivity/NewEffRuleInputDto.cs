/*
 * Input for a new rule: its name and an int SingleVersion value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class NewEffRuleInputDto
    {
        public string Name { get; set; }

        public int SingleVersion { get; set; }
    }
}
