/*
 * Input carrying only the id of the condition group to clear.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class ClearCondGroupInputDto
    {
        public int ConditionGroupId { get; set; }
    }
}
