/*
 * Input with a rule id and its new SingleVersion value as an int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetEffRuleSingleVersionInputDto
    {
        public int Id { get; set; }

        public int SingleVersion { get; set; }
    }
}
