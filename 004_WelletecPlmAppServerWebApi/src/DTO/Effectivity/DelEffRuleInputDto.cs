/*
 * Input whose single Id field carries the effectivity rule id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelEffRuleInputDto
{
    public int Id { get; set; }
}
