/*
 * Gives a version id, a rule id and a final product id together.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetTempFixedContextInputDto
    {
        public int VersionId { get; set; }
        public int EffRuleId { get; set; }
        public int FinalProductId { get; set; }
    }
}
