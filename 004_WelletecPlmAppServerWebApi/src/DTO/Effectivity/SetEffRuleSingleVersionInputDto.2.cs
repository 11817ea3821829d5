/*
 * Pairs a rule id with its integer SingleVersion setting.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetEffRuleSingleVersionInputDto
    {
        public int Id { get; set; }
        public int SingleVersion { get; set; }
    }
}
