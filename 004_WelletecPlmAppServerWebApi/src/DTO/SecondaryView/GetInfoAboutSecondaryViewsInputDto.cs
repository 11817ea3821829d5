/*
 * Holds a list of ids that starts empty rather than null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;

public class GetInfoAboutSecondaryViewsInputDto
{
    public List<int> Ids { get; set; } = new List<int>();
}
